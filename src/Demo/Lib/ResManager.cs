/*
 * Lazily created singleton that loads assets from Resources by a path plus an optional suffix. The
 * ResKey overload uses the key's name and returns null when the asset is missing or is not a
 * GameObject.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Demo.Lib
{
    public class ResManager
    {
        private static ResManager _instance = null;

        public static ResManager getOne()
        {
            if (_instance == null)
            {
                _instance = new ResManager();
            }
            return _instance;
        }

        public GameObject Load(ResKey key, string param = "")
        {
            return Resources.Load(key.ToString() + param) as GameObject;
        }

        public UnityEngine.Object Load(string path, string param = "")
        {
            return Resources.Load(path + param);
        }

        public int NeedLoadCount()
        {
            return 0;
        }

        /// <summary>
        /// Waits one frame, then calls onFinish; onLoaded is not called.
        /// </summary>
        public IEnumerator preLoad(Action onFinish, Action onLoaded)
        {
            yield return null;
            onFinish();
        }
    }
}
