/*
 * Maps logical resource names to Resources paths using a text asset "ResMap" with one name=path
 * pair per line. The static constructor loads the map before first use. Load then translates the
 * name and passes it to Resources.Load.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class ResourceManager : MonoBehaviour {
    private static Dictionary<string, string> map;

    static ResourceManager() {
        map = new Dictionary<string, string>();
        // If this throws, for example on a bad map line, the type fails to initialise and every
        // later use of the class throws.
        Load();
    }

    private static void Load() {
        string mapTxt = Resources.Load<TextAsset>("ResMap").text;
        string lineTxt = null;
        using (StringReader sr = new StringReader(mapTxt)) {
            while((lineTxt = sr.ReadLine()) != null) {
                // A line without '=' makes kv[1] throw. Text after a second '=' is dropped.
                string[] kv = lineTxt.Split('=');
                // Dictionary.Add throws on a repeated name.
                map.Add(kv[0], kv[1]);
            }
        }
    }

    private static string GetValue(string resName) {
        if(map.ContainsKey(resName)) {
            return map[resName];
        }
        // An unmapped name yields a null path for the caller's Resources.Load.
        return null;
    }

    public static T Load<T>(string path) where T : UnityEngine.Object
    {
        return Resources.Load<T>(GetValue(path));
    }

    public static UnityEngine.Object Load(string path)
    {
        return Resources.Load(GetValue(path));
    }
}
