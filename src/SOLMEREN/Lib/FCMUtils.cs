using UnityEngine;

namespace SOLMEREN.Lib
{
    /// <summary>
    /// Anti-addiction (FCM) identity that the platform SDK keeps; on this desktop player there is
    /// no SDK, so it is what was stored locally (empty by default).
    /// </summary>
    public static class FCMUtils
    {
        public static string getIdNo()
        {
            return PlayerPrefs.GetString("FCM_IdNo", string.Empty);
        }

        public static string getName()
        {
            return PlayerPrefs.GetString("FCM_Name", string.Empty);
        }
    }
}
