/*
 * Keeps one lazily created GOManager and looks up scene objects by name through GameObject.Find,
 * which only finds active objects in loaded scenes. GetGlobalMono finds the first MonoBehaviour on
 * the object named "nodie" and keeps it in a static field, so later calls skip the search. Clear
 * empties SceneGOMap and drops the instance, so the next getOne builds a new one; the cached
 * MonoBehaviour is kept.
 */
using Demo.Common.Model;
using UnityEngine;
using System.Collections.Generic;

namespace Demo.Lib {

    class GOManager
    {
        private static GOManager _instance = null;
        private static MonoBehaviour globalMono = null;

        public Dictionary<string, Dictionary<string, GameObject>> SceneGOMap = new Dictionary<string, Dictionary<string, GameObject>>();

        public GOManager() { }

        public static GOManager getOne()
        {
            if (_instance == null)
            {
                _instance = new GOManager();
            }

            return _instance;
        }

        public GameObject Get(string goName, string sceneName="", bool isCache = true)
        {
            return GameObject.Find(goName);
        }

        public void Clear()
        {
            this.SceneGOMap.Clear();
            _instance = null;
        }

        public static MonoBehaviour GetGlobalMono()
        {
            if (globalMono == null)
            {
                // If no active object named "nodie" exists, Get returns null and this line throws.
                globalMono = getOne().Get("nodie").GetComponent<MonoBehaviour>();
            }
            return globalMono;
        }
    }
}
