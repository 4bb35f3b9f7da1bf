// Stands in for the Unity engine: Resources (placeholder prefabs and blank assets; TextAssets read from GAME_RESOURCES_DIR) and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;

        internal TextAsset(string name, byte[] data)
        {
            this.name = name;
            this.data = data;
        }

        public string text { get { using (var r = new StreamReader(new MemoryStream(data), Encoding.UTF8, true)) return r.ReadToEnd(); } }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        internal static string Segment(string path)
        {
            int i = path.LastIndexOfAny(new[] { '/', '\\' });
            return i < 0 ? path : path.Substring(i + 1);
        }

        static TextAsset ReadText(string path)
        {
            string dir = Environment.GetEnvironmentVariable("GAME_RESOURCES_DIR");
            dir = string.IsNullOrEmpty(dir) ? Path.Combine("data", "Resources") : dir;
            foreach (string ext in new[] { ".json", ".txt", ".bytes", "" })
            {
                string f = Path.Combine(dir, path + ext);
                if (File.Exists(f))
                {
                    return new TextAsset(Segment(path), File.ReadAllBytes(f));
                }
            }
            return null;
        }

        internal static Object Blank(string name, Type type)
        {
            if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type))
            {
                return null;
            }
            Object o;
            try
            {
                o = (Object)Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                o = (Object)RuntimeHelpers.GetUninitializedObject(type);
                o.NewId();
            }
            o.name = name;
            return o;
        }

        static Object Cached(string key, Func<Object> make)
        {
            if (!cache.TryGetValue(key, out Object o) || !Object.Alive(o))
            {
                cache[key] = o = make();
            }
            return o;
        }

        public static Object Load(string path) { return (Object)ReadText(path) ?? Load(path, typeof(GameObject)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        static Object Load(string path, Type t)
        {
            if (t == typeof(TextAsset))
            {
                return ReadText(path);
            }
            if (t == typeof(Object))
            {
                return Load(path);
            }
            // GameObject and Component types get a cached placeholder named after the path's last
            // segment, and other concrete Object types a cached blank, instead of the null Unity
            // returns for a missing asset.
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                var g = (GameObject)Cached(path, () => Placeholder.MakeRoot(Segment(path), true));
                return t == typeof(GameObject) ? g : g.GetComponent(t, true);
            }
            return Cached(path + "\n" + t.FullName, () => Blank(Segment(path), t));
        }

        /// <summary>
        /// Nothing is unloaded here and the operation is already done, while Unity frees unused
        /// assets in the background.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
    }
}
