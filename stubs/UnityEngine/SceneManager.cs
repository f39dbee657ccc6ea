// Stand-in for UnityEngine.SceneManagement: scenes are builders the host registers by name, loaded asynchronously.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unity's AsyncOperation also has isDone, priority and a completed event; this one carries
    /// only progress and allowSceneActivation.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        sealed class Load
        {
            public AsyncOperation operation;
            public Action build;
            public int frame;
        }

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<object> loads = new List<object>();

        public static void Register(string name, Action build) => scenes[name] = build;

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!scenes.TryGetValue(sceneName, out var build))
            {
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return null;
            }
            var operation = new AsyncOperation();
            loads.Add(new Load { operation = operation, build = build, frame = Engine.frame });
            return operation;
        }

        internal static void Step()
        {
            foreach (Load load in loads.ToArray())
            {
                if (load.operation.progress < 0.9f)
                {
                    if (Engine.frame > load.frame) load.operation.progress = 0.9f;
                    continue;
                }
                if (!load.operation.allowSceneActivation) continue;
                loads.Remove(load);
                Engine.UnloadScene();
                EngineLoop.BeginScene();
                try { load.build(); }
                catch (Exception e) { Debug.LogException(e); }
                finally { EngineLoop.EndScene(); }
                load.operation.progress = 1f;
            }
        }
    }
}
