// Stand-in for UnityEngine's GameObject, Component and Behaviour.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform tr;
        internal bool activeField = true;
        internal bool isAsset;
        internal bool held;
        string tagName = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (var t in components) AddComponent(t);
        }

        internal GameObject(string name, bool rect)
        {
            this.name = name;
            held = Engine.building;
            tr = rect ? new RectTransform() : new Transform();
            Attach(tr);
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public Transform transform => tr;
        /// <summary>
        /// Any string is accepted as a tag in this stub, whereas Unity throws when the tag is not
        /// defined in the Tag Manager.
        /// </summary>
        public string tag { get => tagName; set => tagName = value; }
        public bool activeSelf => activeField;
        public bool activeInHierarchy => activeField && (tr.parentTr is null || tr.parentTr.gameObject.activeInHierarchy);

        internal bool IsAsset
        {
            get
            {
                var t = tr;
                while (t.parentTr is not null) t = t.parentTr;
                return t.gameObject.isAsset;
            }
        }

        public void SetActive(bool value)
        {
            if (activeField == value) return;
            bool before = activeInHierarchy;
            activeField = value;
            if (before != activeInHierarchy) Engine.ActiveChanged(this, value);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour b) Engine.behaviours.Add(b);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            // Asking for a plain Transform hands back the existing one here, whereas Unity logs an
            // error and returns null because the object already has one.
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && tr is not RectTransform) UseRectTransform();
                return tr;
            }
            if (typeof(UIBehaviour).IsAssignableFrom(type) && tr is not RectTransform) UseRectTransform();
            // DisallowMultipleComponent is not checked here, while Unity refuses to add a second
            // component of a type marked with it.
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) is null) AddComponent(req.m_Type0);
            var c = (Component)SerializedData.New(type);
            Attach(c);
            if (c is MonoBehaviour b && Engine.CanRun(this)) Engine.Activate(b);
            return c;
        }

        void UseRectTransform()
        {
            var old = tr;
            var rt = new RectTransform();
            rt.go = this;
            rt.CopyLocal(old);
            rt.parentTr = old.parentTr;
            if (old.parentTr is not null) old.parentTr.children[old.parentTr.children.IndexOf(old)] = rt;
            rt.children.AddRange(old.children);
            foreach (var child in rt.children) child.parentTr = rt;
            components[components.IndexOf(old)] = rt;
            tr = rt;
            old.destroyed = true;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components) if (c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (var c in go.components) if (c is T t) list.Add(t);
            foreach (var child in go.tr.children) Collect(child.gameObject, includeInactive, list);
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            int received = 0;
            if (activeInHierarchy)
                foreach (var c in components.ToArray())
                    if (c is MonoBehaviour b && !b.destroyed && Engine.CallMessage(b, methodName, value)) received++;
            if (received == 0 && options == SendMessageOptions.RequireReceiver)
                Debug.LogError($"SendMessage {methodName} has no receiver!");
        }

        public static GameObject Find(string name)
        {
            foreach (var go in Engine.objects)
                if (!go.destroyed && go.name == name && go.activeInHierarchy && !go.IsAsset) return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        internal override bool IsAlive => !destroyed && go is not null && !go.destroyed;

        public GameObject gameObject => go;
        public Transform transform => go?.tr;
        public override string name { get => go?.name ?? ""; set { if (go is not null) go.name = value; } }
        public string tag { get => go.tag; set => go.tag = value; }

        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessage(methodName, value, options);
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour b && go is not null)
                {
                    if (!value) Engine.Deactivate(b);
                    else if (Engine.CanRun(go)) Engine.Activate(b);
                }
            }
        }

        public bool isActiveAndEnabled => m_Enabled && go is not null && go.activeInHierarchy;
    }
}
