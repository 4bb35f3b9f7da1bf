using System;

namespace SOLMEREN.Lib
{
    /// <summary>
    /// Unix timestamps (seconds) in local time, and countdowns as text.
    /// </summary>
    public class TimeUtil
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static long GetTimeStamp()
        {
            return GetTimeStampByDateTime(DateTime.Now);
        }

        public static long GetTimeStampByDateTime(DateTime time)
        {
            return (long)(time.ToUniversalTime() - Epoch).TotalSeconds;
        }

        public static DateTime Timestamp2Datetime(long timestamp)
        {
            return Epoch.AddSeconds(timestamp).ToLocalTime();
        }

        /// <summary>The day an item runs out.</summary>
        public static string Timestamp2ExpireTime1(long timestamp)
        {
            return Timestamp2Datetime(timestamp).ToString("yyyy-MM-dd");
        }

        /// <summary>The moment of a record, to the second.</summary>
        public static string Timestamp2ExpireTime2(long timestamp)
        {
            return Timestamp2Datetime(timestamp).ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>Whole days from d1 to d2.</summary>
        public static int DateDiff(DateTime d1, DateTime d2)
        {
            return (int)(d2.Date - d1.Date).TotalDays;
        }

        /// <summary>hh:mm:ss, hours not wrapped at a day.</summary>
        public static string seconds2FormatStr(long seconds)
        {
            if (seconds < 0) seconds = 0;
            return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, seconds / 60 % 60, seconds % 60);
        }

        /// <summary>mm:ss, minutes not wrapped at an hour.</summary>
        public static string seconds2FormatStr1(long seconds)
        {
            if (seconds < 0) seconds = 0;
            return string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
        }

        /// <summary>hh:mm:ss, with "N天" in front from one day up.</summary>
        public static string seconds2FormatStr2(long seconds)
        {
            if (seconds < 0) seconds = 0;
            string time = string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600 % 24, seconds / 60 % 60, seconds % 60);
            return seconds >= 86400 ? seconds / 86400 + "天" + time : time;
        }

        /// <summary>The largest whole unit: "N天", "N小时", "N分钟" or "N秒".</summary>
        public static string seconds2FormatStr4(long seconds)
        {
            if (seconds >= 86400) return seconds / 86400 + "天";
            if (seconds >= 3600) return seconds / 3600 + "小时";
            if (seconds >= 60) return seconds / 60 + "分钟";
            return seconds + "秒";
        }
    }
}
