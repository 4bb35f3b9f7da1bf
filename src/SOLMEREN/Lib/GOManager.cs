/*
 * Lazily created single instance with a map keyed by scene and then object name. Get skips that
 * map and its extra parameters and calls GameObject.Find by name each time. Clear empties the map
 * and drops the instance so that getOne creates a fresh one.
 */
namespace SOLMEREN.Lib
{
    using System.Collections.Generic;
    using UnityEngine;

    internal class GOManager
    {
        private static GOManager _instance = null;
        public Dictionary<string, Dictionary<string, GameObject>> SceneGOMap = new Dictionary<string, Dictionary<string, GameObject>>();

        public void Clear()
        {
            this.SceneGOMap.Clear();
            _instance = null;
        }

        public GameObject Get(string goName, string sceneName = "", bool isCache = true)
        {
            return GameObject.Find(goName);
        }

        public static GOManager getOne()
        {
            if (_instance == null)
            {
                _instance = new GOManager();
            }
            return _instance;
        }
    }
}
