// Stand-in for UnityEngine.Object: null-equality once destroyed, Destroy, Instantiate and the Find functions.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        internal readonly int id = ++nextId;
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        internal virtual bool IsAlive => !destroyed;

        public static bool operator ==(Object a, Object b)
        {
            if (a is null) return b is null || !b.IsAlive;
            if (b is null) return !a.IsAlive;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => o is not null && o.IsAlive;

        public override bool Equals(object other) => other is Object o ? this == o : other is null && !IsAlive;

        public override int GetHashCode() => id;

        public override string ToString() => $"{name} ({GetType().FullName})";

        public static void Destroy(Object obj, float t = 0f) => Engine.ScheduleDestroy(obj, t);

        public static void DestroyObject(Object obj, float t = 0f) => Engine.ScheduleDestroy(obj, t);

        public static T Instantiate<T>(T original) where T : Object => Clone(original, SourcePosition(original));

        static Vector3? SourcePosition(Object original) => (original as GameObject ?? (original as Component)?.gameObject)?.transform.position;

        static T Clone<T>(T original, Vector3? position) where T : Object
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var source = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (source is null)
            {
                var copy = (Object)SerializedData.New(original.GetType());
                SerializedData.CopyFields(original, copy, map, 0);
                copy.name = original.name + "(Clone)";
                return (T)copy;
            }
            var pairs = new List<(Component, Component)>();
            GameObject root;
            Engine.suspend++;
            try
            {
                root = CloneTree(source, null, map, pairs);
                foreach (var (from, to) in pairs) SerializedData.CopyFields(from, to, map, 0);
                root.name = source.name + "(Clone)";
                if (position.HasValue) root.transform.position = position.Value;
            }
            finally { Engine.suspend--; }
            if (Engine.CanRun(root)) Engine.ActiveChanged(root, true);
            return original is GameObject ? (T)(Object)root : (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform);
            copy.tag = source.tag;
            copy.activeField = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.CopyLocal(source.transform);
            if (parent is not null) copy.transform.Attach(parent);
            foreach (var c in source.components)
            {
                if (c is Transform) continue;
                var nc = (Component)SerializedData.New(c.GetType());
                copy.Attach(nc);
                map[c] = nc;
                pairs.Add((c, nc));
            }
            foreach (var child in source.transform.children.ToArray())
                CloneTree(child.gameObject, copy.transform, map, pairs);
            return copy;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Engine.FindComponents(type);
            var result = (Object[])Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) result[i] = (Object)found[i];
            return result;
        }

        public static T[] FindObjectsOfType<T>() where T : Object => Engine.FindComponents(typeof(T)).ConvertAll(c => (T)(Object)c).ToArray();
    }
}
