/*
 * Wraps Unity PlayerPrefs so that two channel IDs from SdkOthers.getCpsID get no local storage at
 * all. For those channels every getter returns an empty or zero value, HasKey returns false, and
 * every setter and DeleteAll does nothing. Other channels go straight through to PlayerPrefs,
 * which keeps key/value pairs on the device. The channel ID is fetched again on every call.
 */
using System.Text;
using UnityEngine;


namespace Demo.Lib   
{
    public class LocalStorage
    {
        public LocalStorage()
        {
        }
        /// <summary>
        /// 获取手机本地保存的字符串
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetString(string key)
        {
            int cpsid =SdkConnect.SdkOthers.getCpsID();
            if (cpsid == 136//amigo
                ||cpsid==172//atd91
                )
            {
                return string.Empty;
            }
            // PlayerPrefs returns "" for a missing key, so callers cannot tell a missing key from
            // a stored empty string.
            return PlayerPrefs.GetString(key);
        }

        public static int GetInt(string key)
        {
            int cpsid =SdkConnect.SdkOthers.getCpsID();
            if (cpsid == 136//amigo
                ||cpsid==172//atd91
                )
            {
                return 0;
            }
            // A missing key also returns 0 here, the same as a stored 0.
            return PlayerPrefs.GetInt(key);
        }

        public static float GetFloat(string key, float defaultValue = 0.0f)
        {
            int cpsid =SdkConnect.SdkOthers.getCpsID();
            if (cpsid == 136//amigo
                || cpsid == 172//atd91
                )
            {
                // For the two channels, 0 is returned even when the caller passes a different
                // defaultValue.
                return 0f;
            }
            return PlayerPrefs.GetFloat(key, defaultValue);
        }

        public static void SetFloat(string key, float value)
        {
            int cpsid =SdkConnect.SdkOthers.getCpsID();
            if (cpsid == 136//amigo
                || cpsid == 172//atd91
                )
            {
                return;
            }
            // Nothing in this class calls PlayerPrefs.Save, so a write reaches disk whenever Unity
            // saves on its own.
            PlayerPrefs.SetFloat(key, value);
        }

        public static void SetInt(string key, int value)
        {
            int cpsid =SdkConnect.SdkOthers.getCpsID();
            if (cpsid == 136//amigo
                || cpsid == 172//atd91
                )
            {
                return;
            }
            PlayerPrefs.SetInt(key, value);
        }

        public static void SetString(string key, string value)
        {
            int cpsid =SdkConnect.SdkOthers.getCpsID();
            if (cpsid == 136//amigo
                || cpsid == 172//atd91
                )
            {
                return;
            }
            PlayerPrefs.SetString(key, value);
        }

        public static bool HasKey(string key)
        {
            int cpsid =SdkConnect.SdkOthers.getCpsID();
            if (cpsid == 136//amigo
                || cpsid == 172//atd91
                )
            {
                return false;
            }
            return PlayerPrefs.HasKey(key);
        }

        /// <summary>
        /// 删除本地保存的信息（清空）
        /// </summary>
        public static void DeleteAll()
        {
            int cpsid =SdkConnect.SdkOthers.getCpsID();
            if (cpsid == 136//amigo
                || cpsid == 172//atd91
                )
            {
                return;
            }
            // Deletes every PlayerPrefs key the application has, not only keys written through
            // this class.
            PlayerPrefs.DeleteAll();
        }

    }
}
