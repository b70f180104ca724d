// A stand-in for the Unity engine: the transform hierarchy (local and world pose composed through
// the parents) and the RectTransform data model of the UI.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 lp;
        internal Quaternion lr = Quaternion.identity;
        internal Vector3 ls = Vector3.one;

        internal Transform() { }

        internal virtual void CopyLocal(Transform src) { lp = src.lp; lr = src.lr; ls = src.ls; }
        internal void AttachTo(Transform p) { parentT = p; p.children.Add(this); }
        internal string Path() { return parentT == null ? name : parentT.Path() + "/" + name; }

        public virtual Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }

        Vector3 Local(Vector3 p) { return localPosition + lr * Vector3.Scale(ls, p); }
        Vector3 InverseLocal(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(lr) * (p - localPosition);
            return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
        }
        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        public Vector3 TransformPoint(Vector3 p) { p = Local(p); return parentT == null ? p : parentT.TransformPoint(p); }
        public Vector3 InverseTransformPoint(Vector3 p) { return InverseLocal(parentT == null ? p : parentT.InverseTransformPoint(p)); }

        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
            set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentT == null ? lr : parentT.rotation * lr; }
            set { lr = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        /// <summary>
        /// Each axis here is the product of the parents' local scales, and their rotation is
        /// ignored. Unity derives lossyScale from the world matrix, so under a rotated parent with
        /// non-uniform scale the two give different values.
        /// </summary>
        public Vector3 lossyScale { get { return parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Transform parent { get { return parentT; } set { SetParent(value, true); } }
        public Transform root { get { return parentT == null ? this : parentT.root; } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT) return;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if (parentT != null) parentT.children.Remove(this);
            parentT = null;
            if (p != null) AttachTo(p);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                ls = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            StandIn.Wake(gameObject);
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string n) { return Find(n); }
        /// <summary>
        /// This stub enumerates a copy of the child list, so reparenting or destroying children
        /// inside a foreach loop visits every child that was there at the start. Unity's enumerator
        /// reads the live children by index.
        /// </summary>
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            if (relativeTo == Space.Self) lr = lr * Quaternion.Euler(eulers);
            else rotation = Quaternion.Euler(eulers) * rotation;
        }
    }

    public sealed class RectTransform : Transform
    {
        Vector2 min = new Vector2(0.5f, 0.5f), max = new Vector2(0.5f, 0.5f), anchored, size = new Vector2(100, 100), piv = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMin { get { return min; } set { min = value; } }
        public Vector2 anchorMax { get { return max; } set { max = value; } }
        public Vector2 anchoredPosition { get { return anchored; } set { anchored = value; } }
        public Vector2 sizeDelta { get { return size; } set { size = value; } }
        public Vector2 pivot { get { return piv; } set { piv = value; } }

        internal RectTransform() { }

        internal override void CopyLocal(Transform src)
        {
            base.CopyLocal(src);
            if (src is RectTransform r) { min = r.min; max = r.max; anchored = r.anchored; size = r.size; piv = r.piv; }
        }

        RectTransform ParentRect { get { return parentT as RectTransform; } }
        Vector2 ParentSize { get { return ParentRect == null ? new Vector2(Screen.width, Screen.height) : ParentRect.rect.size; } }

        /// <summary>The anchor point's offset from the parent's pivot, in the parent's space.</summary>
        Vector2 AnchorRef
        {
            get
            {
                var pr = ParentRect;
                if (pr == null) return Vector2.zero;
                Rect r = pr.rect;
                Vector2 a = new Vector2(Mathf.LerpUnclamped(anchorMin.x, anchorMax.x, pivot.x), Mathf.LerpUnclamped(anchorMin.y, anchorMax.y, pivot.y));
                return new Vector2(r.x + r.width * a.x, r.y + r.height * a.y);
            }
        }

        public override Vector3 localPosition
        {
            get { if (ParentRect == null) return lp; Vector2 p = AnchorRef + anchoredPosition; return new Vector3(p.x, p.y, lp.z); }
            set { if (ParentRect == null) { lp = value; return; } anchoredPosition = (Vector2)value - AnchorRef; lp.z = value.z; }
        }

        public Rect rect
        {
            get
            {
                Vector2 s = ParentSize;
                s = new Vector2(s.x * (max.x - min.x), s.y * (max.y - min.y)) + size;
                if (ParentRect == null && GetComponent<Canvas>() != null) s = new Vector2(Screen.width, Screen.height);
                return new Rect(-piv.x * s.x, -piv.y * s.y, s.x, s.y);
            }
        }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
            set { Vector2 hi = offsetMax; sizeDelta = hi - value; anchoredPosition = value + Vector2.Scale(sizeDelta, pivot); }
        }
        public Vector2 offsetMax
        {
            get { return offsetMin + sizeDelta; }
            set { Vector2 lo = offsetMin; sizeDelta = value - lo; anchoredPosition = lo + Vector2.Scale(sizeDelta, pivot); }
        }
    }
}
