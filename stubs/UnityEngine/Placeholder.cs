// Stands in for the Unity engine: blank placeholder art (prefabs whose missing children, components and serialized references are made on demand).
#pragma warning disable SYSLIB0050
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Placeholder
    {
        const int MaxDepth = 4;

        internal static GameObject MakeRoot(string name, bool asset)
        {
            var g = new GameObject(name, asset);
            g.placeholder = true;
            Type t = Engine.FindType(name, typeof(MonoBehaviour));
            if (t != null && !t.IsAbstract && !t.IsGenericTypeDefinition)
            {
                g.AddComponent(t);
            }
            if (Engine.prefabs.TryGetValue(name, out Action<GameObject> shape))
            {
                shape(g);
            }
            return g;
        }

        internal static GameObject MakeChild(GameObject parent, string name, int depth = 1)
        {
            var g = new GameObject(name, parent.isAsset);
            g.placeholder = true;
            g.depth = parent.depth + depth;
            g.layer = parent.layer;
            g.transform.SetParent(parent.transform, false);
            return g;
        }

        // A holder is skipped by paths (Find, the player's tree) and shows only in the parent chain.
        static GameObject MakeHolder(GameObject parent, string name)
        {
            GameObject h = MakeChild(parent, name, 0);
            h.holder = true;
            return h;
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.IsPublic || f.GetCustomAttributes(true).Any(a => a.GetType().Name == "SerializeField")) && (f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        yield return f;
                    }
                }
            }
        }

        static bool IsGameType(Type t) { return t.Assembly != typeof(Object).Assembly && t.Assembly.GetName().Name != "Plugins"; }

        // A game component that the object or an ancestor carries (a back reference to the owning panel).
        static Component Owner(Component c, Type t)
        {
            for (Transform p = c.transform; p != null; p = p.parentT)
            {
                Component o = p.go.components.FirstOrDefault(x => x != c && !x.destroyed && t.IsInstanceOfType(x));
                if (o != null)
                {
                    return o;
                }
            }
            return null;
        }

        internal static void Fill(Component c)
        {
            GameObject g = c.gameObject;
            foreach (FieldInfo f in SerializedFields(c.GetType()))
            {
                Type ft = f.FieldType;
                if (f.GetValue(c) != null)
                {
                    continue;
                }
                if (ft == typeof(string))
                {
                    f.SetValue(c, "");
                }
                else if (ft.IsArray && ft.GetArrayRank() == 1)
                {
                    f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                }
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                {
                    f.SetValue(c, Activator.CreateInstance(ft));
                }
                else if (ft == typeof(GameObject) || (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && !ft.IsGenericTypeDefinition))
                {
                    // Unity leaves an unassigned reference field null, but this fills it: first
                    // with a game component on the object or an ancestor, else with a named child
                    // object made below it, up to MaxDepth levels.
                    Component o = IsGameType(ft) ? Owner(c, ft) : null;
                    if (o != null)
                    {
                        f.SetValue(c, o);
                    }
                    else if (g.depth < MaxDepth)
                    {
                        // Each field object sits in its own holder, as prefab objects sit in their containers.
                        Transform child = g.transform.Visible().FirstOrDefault(x => x.name == f.Name);
                        GameObject cg = child != null ? child.gameObject : MakeChild(MakeHolder(g, "(" + f.Name + ")"), f.Name);
                        f.SetValue(c, ft == typeof(GameObject) ? cg : (object)cg.GetComponent(ft, true));
                    }
                }
            }
        }
    }
}
