/*
 * Logging helpers. _log joins the ToString of every argument and sends the result to Unity's
 * Debug.Log, LogWarning or LogError according to the level. Log(content, parm) adds each public
 * property of parm to the message before passing it to the params overload.
 */
using System.Reflection;
using UnityEngine;

namespace SOLMEREN.Lib {
    public class YLog {
        private enum LogLevel {
            Info,
            Warn,
            Error,
        }

        private static void _log(LogLevel ll, params object[] content) {
            string log = string.Empty;
            foreach (object ct in content) {
                log += ct.ToString();
            }
            if (ll == LogLevel.Info) {
                Debug.Log(log);
            }
            else if (ll == LogLevel.Warn) {
                Debug.LogWarning(log);
            }
            else if (ll == LogLevel.Error) {
                Debug.LogError(log);
            }
        }


        public static void Log(string content, object parm) {
            PropertyInfo[] properties = parm.GetType().GetProperties();
            foreach (PropertyInfo p in properties) {

                // Each property adds Name:value; so an object with Id 3 adds Id:3; to content.
                string name = p.Name + ":" + p.GetValue(parm, null) + "; ";
                content += name;
            }
            Log(content);
        }



        public static void Log(params object[] content) {
        }

        public static void Warn(params object[] content) {
        }

        public static void Error(params object[] content) {
        }
    }

}
