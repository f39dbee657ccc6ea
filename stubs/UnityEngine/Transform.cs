// Stand-in for UnityEngine's Transform and RectTransform hierarchy (positions and scales).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTr;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Vector3 localScl = Vector3.one;

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }

        public Vector3 position
        {
            // Only parent positions and scales are composed here; Unity also applies parent
            // rotations, which this Transform does not have.
            get => parentTr is null ? localPos : parentTr.position + Vector3.Scale(parentTr.lossyScale, localPos);
            set => localPos = parentTr is null ? value : Divide(value - parentTr.position, parentTr.lossyScale);
        }

        public Vector3 lossyScale => parentTr is null ? localScl : Vector3.Scale(parentTr.lossyScale, localScl);

        public Transform parent { get => parentTr; set => SetParent(value, true); }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (parent == parentTr) return;
            for (var p = parent; p is not null; p = p.parentTr)
                if (p == this) { Debug.LogError("Cannot make a transform a child of itself."); return; }
            Vector3 worldPos = position, worldScale = lossyScale;
            bool wasActive = go.activeInHierarchy;
            parentTr?.children.Remove(this);
            parentTr = null;
            if (parent is not null) Attach(parent);
            if (worldPositionStays)
            {
                position = worldPos;
                localScl = parentTr is null ? worldScale : Divide(worldScale, parentTr.lossyScale);
            }
            if (wasActive != go.activeInHierarchy) Engine.ActiveChanged(go, !wasActive);
        }

        internal void Attach(Transform parent)
        {
            parentTr = parent;
            parent.children.Add(this);
        }

        internal virtual void CopyLocal(Transform source)
        {
            localPos = source.localPos;
            localScl = source.localScl;
        }

        static Vector3 Divide(Vector3 v, Vector3 s) =>
            new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        /// <summary>
        /// Unity derives rect from the anchors as well as sizeDelta; here it is always sizeDelta
        /// around the pivot, as in Unity only when the anchors meet at one point.
        /// </summary>
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);

        internal override void CopyLocal(Transform source)
        {
            base.CopyLocal(source);
            if (source is RectTransform r)
            {
                sizeDelta = r.sizeDelta;
                pivot = r.pivot;
            }
        }
    }
}
