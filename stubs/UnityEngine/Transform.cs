// Stands in for the Unity engine: UnityEngine.Transform (the object tree, positions, rotations, scales) and RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        internal Vector3 lp;
        internal Quaternion lr = Quaternion.identity;
        internal Vector3 ls = Vector3.one;

        internal Transform ReplaceWith(Transform t)
        {
            t.go = go;
            t.parentT = parentT;
            t.children = children;
            t.lp = lp;
            t.lr = lr;
            t.ls = ls;
            foreach (Transform c in children)
            {
                c.parentT = t;
            }
            if (parentT != null)
            {
                parentT.children[parentT.children.IndexOf(this)] = t;
            }
            destroyed = true;
            return t;
        }

        internal override void DestroyNow() { Debug.LogError("Destroying the transform component is not allowed."); }

        public Transform parent { get { return parentT; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        internal Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }

        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (!Alive(p))
            {
                p = null;
            }
            if (ReferenceEquals(p, parentT))
            {
                return;
            }
            if (p != null && p.IsChildOf(this))
            {
                Debug.LogError("Cannot make " + name + " a child of its own child.");
                return;
            }
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            bool was = go.activeInHierarchy;
            bool dd = root.go.dontDestroy;
            Detach();
            parentT = p;
            if (p != null)
            {
                p.children.Add(this);
            }
            else if (!go.isAsset)
            {
                go.dontDestroy = dd;
                Engine.roots.Add(go);
            }
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = p != null ? p.lossyScale : Vector3.one;
                ls = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            if (was != go.activeInHierarchy)
            {
                GameObject.SetTreeActive(go, !was);
            }
        }

        internal void Detach()
        {
            if (parentT != null)
            {
                parentT.children.Remove(this);
                parentT = null;
            }
            else
            {
                Engine.roots.Remove(go);
            }
        }

        public void SetSiblingIndex(int index)
        {
            if (parentT == null)
            {
                Engine.roots.Remove(go);
                Engine.roots.Insert(Math.Clamp(index, 0, Engine.roots.Count), go);
                return;
            }
            List<Transform> list = parentT.children;
            list.Remove(this);
            list.Insert(Math.Clamp(index, 0, list.Count), this);
        }

        internal bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.parentT)
            {
                if (ReferenceEquals(t, p))
                {
                    return true;
                }
            }
            return false;
        }

        public Transform Find(string n)
        {
            Transform cur = this;
            foreach (string seg in n.Split('/'))
            {
                Transform next = cur.Visible().FirstOrDefault(c => c.go.name == seg);
                if (next == null)
                {
                    if (!cur.go.placeholder || cur.go.held)
                    {
                        return null;
                    }
                    next = Placeholder.MakeChild(cur.go, seg).transform;
                }
                cur = next;
            }
            return cur;
        }

        // The children that paths see: a placeholder's field holders are looked through.
        internal IEnumerable<Transform> Visible() { return children.ToArray().SelectMany(c => c.go.holder ? c.Visible() : new[] { c }); }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
        static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        static Quaternion Inv(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Quaternion localRotation { get { return lr; } set { lr = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 position { get { return parentT == null ? lp : parentT.TransformPoint(lp); } set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); } }
        public Quaternion rotation { get { return parentT == null ? lr : parentT.rotation * lr; } set { localRotation = parentT == null ? value : Inv(parentT.rotation) * value; } }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        internal Vector3 lossyScale { get { return parentT == null ? ls : Mul(parentT.lossyScale, ls); } }

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 r = lp + lr * Mul(ls, p);
            return parentT == null ? r : parentT.TransformPoint(r);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = Inv(lr) * ((parentT == null ? p : parentT.InverseTransformPoint(p)) - lp);
            return new Vector3(Div(q.x, ls.x), Div(q.y, ls.y), Div(q.z, ls.z));
        }

        public void Translate(Vector3 v) { position = position + rotation * v; }
        public void Rotate(Vector3 eulers) { localRotation = lr * Quaternion.Euler(eulers); }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Vector3 n = axis.normalized;
            float h = angle * (float)Math.PI / 360f, sin = (float)Math.Sin(h);
            var q = new Quaternion(n.x * sin, n.y * sin, n.z * sin, (float)Math.Cos(h));
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up); }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
    }
}
