// Stands in for the Unity engine: AssetBundle (a zip archive whose entries are named after the assets) and Caching.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        static readonly string[] textExtensions = { ".txt", ".json", ".bytes", ".xml", ".csv" };
        readonly Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        internal static AssetBundle FromBytes(byte[] data, string name)
        {
            try
            {
                var ab = new AssetBundle { name = name };
                using (var zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
                {
                    foreach (ZipArchiveEntry e in zip.Entries.Where(e => e.Name != ""))
                    {
                        using (var s = e.Open())
                        using (var m = new MemoryStream())
                        {
                            s.CopyTo(m);
                            ab.entries[e.FullName] = m.ToArray();
                        }
                    }
                }
                return ab;
            }
            catch (InvalidDataException)
            {
                Debug.LogError("Failed to read data for the AssetBundle '" + name + "'.");
                return null;
            }
        }

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            return FromBytes(File.ReadAllBytes(path), Path.GetFileName(path));
        }

        // The entry named name, or the one whose file name (less its extension) is name.
        string Entry(string name)
        {
            if (entries.ContainsKey(name))
            {
                return name;
            }
            return entries.Keys.FirstOrDefault(k => string.Equals(Path.GetFileNameWithoutExtension(k), Path.GetFileNameWithoutExtension(name), StringComparison.OrdinalIgnoreCase));
        }

        public Object LoadAsset(string name)
        {
            string e = Entry(name);
            bool text = e != null && (Path.GetExtension(e) == "" || textExtensions.Contains(Path.GetExtension(e).ToLowerInvariant()));
            return LoadAsset(name, text ? typeof(TextAsset) : typeof(GameObject));
        }

        public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }

        Object LoadAsset(string name, Type type)
        {
            string e = Entry(name);
            string asset = Path.GetFileNameWithoutExtension(name);
            if (type == typeof(TextAsset))
            {
                return e == null ? null : new TextAsset(asset, entries[e]);
            }
            string key = name + "\n" + type.FullName;
            if (!loaded.TryGetValue(key, out Object o) || !Alive(o))
            {
                // Made even when the bundle has no such entry, so a missing name still gives an
                // object; Unity returns null for an asset the bundle does not hold.
                o = type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) ? Placeholder.MakeRoot(asset, true) : Resources.Blank(asset, type);
                loaded[key] = o;
            }
            return o is GameObject g && type != typeof(GameObject) ? g.GetComponent(type, true) : o;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object o in loaded.Values)
                {
                    o.destroyed = true;
                }
            }
            destroyed = true;
        }
    }

    public static class Caching
    {
        public static bool ClearCache()
        {
            WWW.ClearCache();
            return true;
        }
    }
}
