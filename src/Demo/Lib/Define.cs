/*
 * Process-wide settings held in static fields that start empty, zero or false, except mode, which
 * starts at LogMode.error. Any code can assign them at any time.
 */
using SOLMEREN.Lib;

namespace Demo.Lib
{
    public class Define
    {
        public static string serverIp = string.Empty;
        public static int serverPort = 0;
        public static string hostName = string.Empty;
        public static string loginType = string.Empty;
        public static string WebService = string.Empty;
        public static string PopupAdUrl = string.Empty;
        public static string gatewayTag = string.Empty;
        public static bool isShiMing = false;
        public static bool isMemInfo = false;
        public static int Cpsid = 0;
        public static LogMode mode = LogMode.error;
    }
}
