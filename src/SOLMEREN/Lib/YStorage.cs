/*
 * Wraps PlayerPrefs with a static per-key cache. A getter loads a key from PlayerPrefs the first
 * time and serves the cached object afterwards, while setters update the cache and PlayerPrefs
 * together. Save and GetValue store an object's public fields under keys of the form name.field.
 * HasRead and HasChongZhiConfirm keep flags as 0 or 1 ints through the same getters and setters.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace SOLMEREN.Lib {

    public class YStorage {
        /// <summary>
        /// The cache holds boxed values, and getters unbox them with a direct cast, so a key must
        /// always be read with the type it was first cached as, or the cast throws.
        /// </summary>
        private static Dictionary<string, object> storageValueMap = new Dictionary<string, object>();

        public static string GetString(string key) {
            if (!storageValueMap.ContainsKey(key)) {
                // A missing key reads as PlayerPrefs' default, the empty string, and that value is
                // cached too.
                storageValueMap[key] = PlayerPrefs.GetString(key);
            }
            return (string)storageValueMap[key];
        }

        public static int GetInt(string key) {
            if (!storageValueMap.ContainsKey(key)) {
                storageValueMap[key] = PlayerPrefs.GetInt(key);
            }

            return (int)storageValueMap[key];
        }

        public static float GetFloat(string key, float defaultValue = 0) {
            if (!storageValueMap.ContainsKey(key)) {
                // defaultValue only matters on the first read of a key; later reads return the
                // cached value whatever default is passed.
                storageValueMap[key] = PlayerPrefs.GetFloat(key, defaultValue);
            }
            return (float)storageValueMap[key];
        }

        public static void SetFloat(string key, float value) {
            storageValueMap[key] = value;
            PlayerPrefs.SetFloat(key, value);
        }

        public static void SetInt(string key, int value) {
            storageValueMap[key] = value;
            PlayerPrefs.SetInt(key, value);
        }

        public static void SetString(string key, string value) {
            storageValueMap[key] = value;
            PlayerPrefs.SetString(key, value);
        }

        public static bool HasKey(string key) {
            // Asks PlayerPrefs directly, not the cache.
            return PlayerPrefs.HasKey(key);
        }

        public static void DeleteAll() {
            PlayerPrefs.DeleteAll();
        }

        public static void DeleteKey(string key) {
            PlayerPrefs.DeleteKey(key);
        }

        public static void Save(string name, object o) {
            Type t = o.GetType();
            FieldInfo[] properties = t.GetFields();

            for (int i = 0; i < properties.Length; i++) {
                string tmpName = name + "." + properties[i].Name;
                // Dispatch is on the CLR type name, and fields of any other type are skipped.
                // Example: Save("player", p) with public string nick and int level writes
                // player.nick and player.level.
                switch (properties[i].FieldType.Name) {
                    case "String":
                        SetString(tmpName, Convert.ToString(properties[i].GetValue(o)));
                        break;
                    case "Int32":
                    case "Int64":
                    case "Int":
                    case "uInt":
                        // Int64 fields are narrowed with Convert.ToInt32, which throws
                        // OverflowException for values outside the int range.
                        SetInt(tmpName, Convert.ToInt32(properties[i].GetValue(o)));
                        break;
                    case "Single":
                    case "Float":
                        SetFloat(tmpName, (float)properties[i].GetValue(o));
                        break;
                }
            }
        }

        public static T GetValue<T>(string name) where T : new() {
            T ret = new T();
            Type t = ret.GetType();
            FieldInfo[] properties = t.GetFields();

            for (int i = 0; i < properties.Length; i++) {
                string tmpName = name + "." + properties[i].Name;
                switch (properties[i].FieldType.Name) {
                    case "String":
                        properties[i].SetValue(ret, GetString(tmpName));
                        break;
                    case "Int32":
                    case "Int64":
                    case "Int":
                    case "uInt":
                        // The stored int is converted back to the field's own type, so an Int64
                        // field receives a long.
                        properties[i].SetValue(ret, Convert.ChangeType(GetInt(tmpName), properties[i].FieldType));
                        break;
                    case "Single":
                    case "Float":
                        properties[i].SetValue(ret, GetFloat(tmpName, 0));
                        break;
                }
            }

            return ret;
        }

        //设置是否已经阅读
        public static bool HasRead {
            get {
                int value = YStorage.GetInt("hasRead");
                // Any positive stored value reads as true; a key never written reads as 0, so
                // false.
                bool flag = value > 0 ? true : false;
                return flag;
            }

            set {
                int intValue = 0;
                if (value) {
                    intValue = 1;
                }
                YStorage.SetInt("hasRead", intValue);
            }
        }

        //设置充值弹窗是否已经弹出
        public static bool HasChongZhiConfirm {
            get {
                int value = YStorage.GetInt("HasChongZhiConfirm");
                bool flag = value > 0 ? true : false;
                return flag;
            }

            set {
                int intValue = 0;
                if (value) {
                    intValue = 1;
                }
                YStorage.SetInt("HasChongZhiConfirm", intValue);
            }
        }
    }
}
