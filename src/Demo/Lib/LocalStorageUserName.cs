/*
 * Adds a second store, reached through Android native calls, for three channel IDs. The setters
 * write to LocalStorage and also call setData. The getters read LocalStorage first and call
 * getData only when the local value is empty or 0. The two channels that LocalStorage blocks are
 * not among the three, so nothing is stored for them.
 */
using SdkConnect;
using System.Text;

namespace Demo.Lib
{
    public class LocalStorageUserName
    {
        public LocalStorageUserName()
        {
        }
        public static string GetString(string key)
        {
            var result = LocalStorage.GetString(key);
            // Only an empty local result leads to the native lookup.
            if (result == string.Empty && isNeedSaveToSDK())
            {
                result = AndroidCallUtil.Call<string>("getData", key);
            }
            return result;
        }
        public static void SetString(string key, string value)
        {
            LocalStorage.SetString(key, value);
            if (isNeedSaveToSDK())
            {
                AndroidCallUtil.Call<bool>("setData", key, value);
            }
        }
        public static int GetInt(string key)
        {
            var result = LocalStorage.GetInt(key);
            if (result == 0 && isNeedSaveToSDK())
            {
                // A stored 0 always leads to a native lookup. A non-numeric string from getData
                // makes int.Parse throw a FormatException.
                var str = AndroidCallUtil.Call<string>("getData", key);
                if (str != string.Empty)
                {
                    result = int.Parse(str);
                }
            }
            return result;
        }
        public static void SetInt(string key, int value)
        {
            LocalStorage.SetInt(key, value);
            if (isNeedSaveToSDK())
            {
                AndroidCallUtil.Call<bool>("setData", key, value.ToString());
            }
        }
        public static bool isNeedSaveToSDK()
        {
            // getCpsID is called up to three times, once for each channel compared.
            if (SdkOthers.getCpsID() == 137//手机助手
                || SdkOthers.getCpsID() == 12//魅族
                || SdkOthers.getCpsID() == 14//oppo
                )
            {
                return true;
            }
            return false;
        }
    }
}
