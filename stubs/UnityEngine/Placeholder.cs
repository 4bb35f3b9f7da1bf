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
            return g;
        }

        internal static GameObject MakeChild(GameObject parent, string name)
        {
            var g = new GameObject(name, parent.isAsset);
            g.placeholder = true;
            g.depth = parent.depth + 1;
            g.layer = parent.layer;
            g.transform.SetParent(parent.transform, false);
            return g;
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

        internal static bool IsEngineObject(Type t)
        {
            string an = t.Assembly.GetName().Name;
            return t == typeof(GameObject) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition
                && (t.Assembly == typeof(Object).Assembly || an == "Plugins"));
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
                else if (g.depth < MaxDepth && IsEngineObject(ft))
                {
                    Transform child = g.transform.children.FirstOrDefault(x => x.name == f.Name);
                    GameObject cg = child != null ? child.gameObject : MakeChild(g, f.Name);
                    f.SetValue(c, ft == typeof(GameObject) ? cg : (object)cg.GetComponent(ft, true));
                }
            }
        }
    }
}
