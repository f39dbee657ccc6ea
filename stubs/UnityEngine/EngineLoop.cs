// Stand-in for the Unity player loop: the host's frame driver, object registry, lifecycle calls and deferred destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public static float fixedDeltaTime = 0.02f;

        public static event Action Tick;

        public static void Reset(string persistentDataPath)
        {
            foreach (var go in Engine.objects)
            {
                go.destroyed = true;
                foreach (var c in go.components) c.destroyed = true;
            }
            foreach (var co in Engine.waiting) co.done = true;
            Engine.objects.Clear();
            Engine.behaviours.Clear();
            Engine.pendingStart.Clear();
            Engine.waiting.Clear();
            Engine.invokes.Clear();
            Engine.timedDestroys.Clear();
            Engine.destroyQueue.Clear();
            SceneManager.loads.Clear();
            Engine.building = false;
            Engine.suspend = 0;
            Engine.frame = 0;
            Engine.time = 0;
            Time.timeScale = 1f;
            Screen.SetResolution(640, 1136, true);
            Input.current = Input.next = new Touch[0];
            Directory.CreateDirectory(persistentDataPath);
            Application.persistentDataPath = Path.GetFullPath(persistentDataPath);
            PlayerPrefs.Reload();
        }

        public static void BeginScene() => Engine.building = true;

        public static void EndScene()
        {
            Engine.building = false;
            var held = new HashSet<GameObject>();
            foreach (var go in Engine.objects)
                if (go.held) { held.Add(go); go.held = false; }
            foreach (var b in Engine.behaviours.ToArray())
                if (held.Contains(b.gameObject) && !b.destroyed && Engine.CanRun(b.gameObject)) Engine.Activate(b);
        }

        public static GameObject CreatePrefab(string name) => new GameObject(name) { isAsset = true, held = false };

        public static void SetTouches(params Touch[] touches) => Input.next = (Touch[])(touches ?? new Touch[0]).Clone();

        /// <summary>
        /// No FixedUpdate runs in this stub, whereas Unity calls FixedUpdate zero or more times per
        /// frame before Update.
        /// </summary>
        public static void Frame(Action beforeUpdate = null)
        {
            Engine.frame++;
            Engine.time += Time.deltaTime;
            Input.current = Input.next;
            SceneManager.Step();
            Engine.RunStarts();
            beforeUpdate?.Invoke();
            Engine.RunCallback("Update");
            Engine.RunCoroutines(false);
            Engine.RunInvokes();
            if (Tick is not null)
                foreach (Action a in Tick.GetInvocationList())
                    try { a(); } catch (Exception e) { Debug.LogException(e); }
            Engine.RunCallback("LateUpdate");
            Engine.RunCoroutines(true);
            Engine.RunTimedDestroys();
            Engine.FlushDestroys();
        }
    }

    internal static class Engine
    {
        internal sealed class InvokeCall
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> waiting = new List<Coroutine>();
        internal static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        internal static readonly List<(Object obj, double due)> timedDestroys = new List<(Object, double)>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static bool building;
        internal static int suspend, frame;
        internal static double time;
        const double Epsilon = 1e-5;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static bool CanRun(GameObject go) => suspend == 0 && !go.held && !go.destroyed && go.activeInHierarchy && !go.IsAsset;

        internal static void Activate(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
                if (!b.IsAlive || !b.gameObject.activeInHierarchy) return;
            }
            if (b.enabled && !b.onEnabled)
            {
                b.onEnabled = true;
                Call(b, "OnEnable");
                if (!b.started && !b.startQueued)
                {
                    b.startQueued = true;
                    pendingStart.Add(b);
                }
            }
        }

        internal static void Deactivate(MonoBehaviour b)
        {
            if (!b.onEnabled) return;
            b.onEnabled = false;
            Call(b, "OnDisable");
        }

        internal static void ActiveChanged(GameObject go, bool on)
        {
            if (go.activeInHierarchy != on) return;
            foreach (var c in go.components.ToArray())
            {
                if (c is not MonoBehaviour b || b.destroyed) continue;
                if (!on)
                {
                    Deactivate(b);
                    b.StopAllCoroutines();
                }
                else if (CanRun(go)) Activate(b);
            }
            foreach (var child in go.tr.children.ToArray())
                if (child.gameObject.activeSelf) ActiveChanged(child.gameObject, on);
        }

        internal static MethodInfo FindMethod(Type type, string name, int arity)
        {
            if (methods.TryGetValue((type, name, arity), out var found)) return found;
            const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (var t = type; found is null && t is not null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(flags))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == arity) { found = m; break; }
            return methods[(type, name, arity)] = found;
        }

        internal static object Call(MonoBehaviour b, string name)
        {
            var m = FindMethod(b.GetType(), name, 0);
            if (m is null) return null;
            try { return m.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return null;
        }

        internal static bool CallMessage(MonoBehaviour b, string name, object value)
        {
            var type = b.GetType();
            var m = (value is null ? null : FindMethod(type, name, 1)) ?? FindMethod(type, name, 0) ?? FindMethod(type, name, 1);
            if (m is null) return false;
            try
            {
                object[] args = null;
                if (m.GetParameters().Length == 1)
                {
                    var pt = m.GetParameters()[0].ParameterType;
                    args = new[] { value is null || pt.IsInstanceOfType(value) ? value : Convert.ChangeType(value, pt) };
                }
                m.Invoke(b, args);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return true;
        }

        internal static void Resume(Coroutine co)
        {
            if (!co.owner.IsAlive || !co.owner.gameObject.activeInHierarchy) { co.Stop(); return; }
            bool moved;
            try { moved = co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); co.Stop(); return; }
            if (co.done) return;
            if (!moved) { co.Stop(); return; }
            co.endOfFrame = co.routine.Current is WaitForEndOfFrame;
            // Any other yielded value, such as a Coroutine, resumes on the next frame in this
            // stub, whereas Unity waits for a yielded coroutine to finish.
            co.resumeAt = co.routine.Current is WaitForSeconds w ? time + w.seconds : 0;
            co.yieldFrame = frame;
            waiting.Add(co);
        }

        internal static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                var list = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (var b in list)
                {
                    b.startQueued = false;
                    if (b.started || !b.IsAlive || !b.onEnabled || !CanRun(b.gameObject)) continue;
                    b.started = true;
                    if (Call(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
                }
            }
        }

        internal static void RunCallback(string name)
        {
            foreach (var b in behaviours.ToArray())
                if (b.started && b.onEnabled && b.IsAlive && b.isActiveAndEnabled) Call(b, name);
        }

        internal static void RunCoroutines(bool endOfFrame)
        {
            var list = waiting.ToArray();
            waiting.Clear();
            foreach (var co in list)
            {
                if (co.done) continue;
                bool due = co.endOfFrame == endOfFrame && (endOfFrame ||
                    (co.yieldFrame < frame && time + Epsilon >= co.resumeAt));
                if (due) Resume(co);
                else waiting.Add(co);
            }
        }

        internal static void RunInvokes()
        {
            foreach (var call in invokes.ToArray())
            {
                if (!call.owner.IsAlive) invokes.Remove(call);
                else if (time + Epsilon >= call.due)
                {
                    invokes.Remove(call);
                    Call(call.owner, call.method);
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (obj is null) return;
            if (t > 0) timedDestroys.Add((obj, time + t));
            else if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        internal static void RunTimedDestroys()
        {
            foreach (var entry in timedDestroys.ToArray())
                if (time + Epsilon >= entry.due)
                {
                    timedDestroys.Remove(entry);
                    destroyQueue.Add(entry.obj);
                }
        }

        internal static void FlushDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                var list = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (var o in list) DestroyNow(o);
            }
            Compact();
        }

        internal static void Compact()
        {
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            switch (obj)
            {
                case GameObject go:
                    var all = new List<GameObject>();
                    Subtree(go, all);
                    foreach (var g in all)
                        foreach (var c in g.components.ToArray())
                            if (c is MonoBehaviour b) Deactivate(b);
                    foreach (var g in all)
                        foreach (var c in g.components.ToArray())
                            if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy");
                    foreach (var g in all)
                    {
                        g.destroyed = true;
                        foreach (var c in g.components)
                        {
                            c.destroyed = true;
                            if (c is MonoBehaviour b) b.StopAllCoroutines();
                        }
                    }
                    go.tr.parentTr?.children.Remove(go.tr);
                    break;
                case Component c:
                    if (c is MonoBehaviour mb)
                    {
                        Deactivate(mb);
                        if (mb.awoken) Call(mb, "OnDestroy");
                        mb.StopAllCoroutines();
                    }
                    c.go?.components.Remove(c);
                    c.destroyed = true;
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
        }

        static void Subtree(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (var child in go.tr.children) Subtree(child.gameObject, all);
        }

        internal static void UnloadScene()
        {
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.tr.parentTr is null && !go.isAsset) DestroyNow(go);
            Compact();
        }

        internal static List<Component> FindComponents(Type type)
        {
            var list = new List<Component>();
            foreach (var go in objects)
                if (!go.destroyed && go.activeInHierarchy && !go.IsAsset)
                    foreach (var c in go.components)
                        if (type.IsInstanceOfType(c)) list.Add(c);
            return list;
        }
    }
}
