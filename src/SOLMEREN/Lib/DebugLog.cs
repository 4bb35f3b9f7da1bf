/*
 * Routes error, info and warning messages through one private Log that appends the local time and
 * forwards them to YLog.Log.
 */
namespace SOLMEREN.Lib
{
    using System;
    using UnityEngine;

    public class DebugLog
    {
        private static void Log(object info, LogMode lModel)
        {
            // Levels ordering below LogMode.info are dropped without output.
            if (lModel >= LogMode.info)
            {
                YLog.Log(new object[] { info + " - " + DateTime.Now.ToString() });
            }
        }

        public static void Error(object info)
        {
            Log(info, LogMode.error);
        }

        public static void Info(object info)
        {
            Log(info, LogMode.info);
        }

        public static void Warning(object info)
        {
            Log(info, LogMode.warning);
        }
    }
}
