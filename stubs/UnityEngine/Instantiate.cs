// Stands in for the Unity engine: Object.Instantiate (deep copy of a GameObject tree with its serialized component fields).
#pragma warning disable SYSLIB0050
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? pos, Quaternion? rot)
        {
            if (!Object.Alive(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                // Any other Object is copied with MemberwiseClone, so arrays, lists and other
                // objects it refers to stay shared with the original; Unity copies an Object's
                // serialized data into the clone instead.
                var copy = (Object)memberwise.Invoke(original, null);
                copy.NewId();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CopyTree(src, map, pairs);
            foreach (KeyValuePair<Component, Component> p in pairs)
            {
                CopyFields(p.Key, p.Value, map);
            }
            root.name = src.name + "(Clone)";
            Transform rt = root.transform;
            SetLive(root);
            if (Object.Alive(parent))
            {
                rt.parentT = parent;
                parent.children.Add(rt);
            }
            else
            {
                Engine.roots.Add(root);
            }
            if (pos.HasValue)
            {
                rt.position = pos.Value;
                rt.rotation = rot.Value;
            }
            else if (worldSpace && rt.parentT != null)
            {
                rt.position = src.transform.position;
                rt.rotation = src.transform.rotation;
            }
            if (root.activeInHierarchy)
            {
                GameObject.SetTreeActive(root, true);
            }
            return original is Component ? (Object)map[original] : root;
        }

        static void SetLive(GameObject g)
        {
            g.isAsset = false;
            foreach (Component c in g.components)
            {
                if (c is MonoBehaviour mb)
                {
                    Engine.behaviours.Add(mb);
                }
            }
            foreach (Transform t in g.transform.children)
            {
                SetLive(t.gameObject);
            }
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var g = new GameObject(src.name, true);
            g.tag = src.tag;
            g.layer = src.layer;
            g.placeholder = src.placeholder;
            g.holder = src.holder;
            g.held = src.held;
            g.soundList = src.soundList;
            g.depth = src.depth;
            if (!src.activeSelf)
            {
                g.SetActive(false);
            }
            map[src] = g;
            foreach (Component c in src.components)
            {
                if (c.destroyed)
                {
                    continue;
                }
                Component d;
                if (c is Transform ct)
                {
                    d = ct is RectTransform ? g.AddComponent(typeof(RectTransform)) : g.transform;
                    var dt = (Transform)d;
                    dt.lp = ct.lp;
                    dt.lr = ct.lr;
                    dt.ls = ct.ls;
                    if (ct is RectTransform sr)
                    {
                        ((RectTransform)dt).sizeDelta = sr.sizeDelta;
                    }
                }
                else
                {
                    d = (Component)Activator.CreateInstance(c.GetType(), true);
                    d.go = g;
                    g.components.Add(d);
                    if (c is Behaviour b && !b.enabled)
                    {
                        ((Behaviour)d).enabled = false;
                    }
                }
                map[c] = d;
                pairs.Add(new KeyValuePair<Component, Component>(c, d));
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cg = CopyTree(child.gameObject, map, pairs);
                cg.transform.parentT = g.transform;
                g.transform.children.Add(cg.transform);
            }
            return g;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth = 0)
        {
            foreach (FieldInfo f in Placeholder.SerializedFields(src.GetType()))
            {
                f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
            }
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsValueType)
            {
                return v;
            }
            if (v is Object o)
            {
                return map.TryGetValue(o, out object m) ? m : o;
            }
            Type t = v.GetType();
            if (v is Array a)
            {
                if (a.Rank != 1)
                {
                    return v;
                }
                Array r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    r.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                }
                return r;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (object x in (IList)v)
                {
                    l.Add(CopyValue(x, map, depth + 1));
                }
                return l;
            }
            if ((t.Attributes & TypeAttributes.Serializable) != 0 && depth < 7 && !(v is Delegate))
            {
                object r = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(v, r, map, depth + 1);
                return r;
            }
            return v;
        }
    }
}
