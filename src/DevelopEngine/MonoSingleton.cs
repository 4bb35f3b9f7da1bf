/*
 * Gives each subclass T one shared component instance, created lazily. Instance first looks for an
 * existing T in the loaded scenes. If none is found, it builds a GameObject named "_" plus the
 * type name and adds T to it. Comparisons are cast to UnityEngine.Object so that Unity's
 * overloaded equality treats a destroyed instance as null and triggers a new lookup.
 * CreateInstance forces creation and then runs the OnCreate hook.
 */
using System;
using UnityEngine;

namespace DevelopEngine {
    public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T> {
        private static T instance;

        public MonoSingleton() {
        }

        public static T Instance {
            get {
                if ((UnityEngine.Object)MonoSingleton<T>.instance == (UnityEngine.Object)null) {
                    MonoSingleton<T>.instance = UnityEngine.Object.FindObjectOfType(typeof(T)) as T;
                    if ((UnityEngine.Object)MonoSingleton<T>.instance == (UnityEngine.Object)null) {
                        MonoSingleton<T>.instance = new GameObject("_" + typeof(T).Name).AddComponent<T>();
                        // Only a newly built host is kept across scene loads; an instance found in
                        // the scene keeps its own lifetime.
                        UnityEngine.Object.DontDestroyOnLoad((UnityEngine.Object)MonoSingleton<T>.instance);
                    }
                    if ((UnityEngine.Object)MonoSingleton<T>.instance == (UnityEngine.Object)null) {
                        SOLMEREN.Lib.YLog.Error("Failed to create instance of " + typeof(T).FullName + ".");
                    }
                }
                return MonoSingleton<T>.instance;
            }
        }

        public void OnApplicationQuit() {
            if ((UnityEngine.Object)MonoSingleton<T>.instance != (UnityEngine.Object)null) {
                // Once cleared, any later access to Instance searches and creates again.
                MonoSingleton<T>.instance = (T)null;
            }
        }

        /// <summary>
        /// OnCreate runs on every call to CreateInstance, not only on the call that creates the
        /// instance.
        /// </summary>
        public static T CreateInstance() {
            if ((UnityEngine.Object)MonoSingleton<T>.Instance != (UnityEngine.Object)null) {
                MonoSingleton<T>.Instance.OnCreate();
            }
            return MonoSingleton<T>.Instance;
        }

        protected virtual void OnCreate() {
        }
    }
}
