using System;

namespace SOLMEREN.Lib
{
    public class NumberUtil
    {
        /// <summary>
        /// A count for display: from 10000 up in 万, from 100000000 up in 亿, with at most
        /// the given number of decimals (cut off, not rounded).
        /// </summary>
        public static string ToWan(long num, int decimals = 0)
        {
            if (Math.Abs(num) >= 100000000L)
            {
                return Cut(num / 100000000.0, decimals) + "亿";
            }
            if (Math.Abs(num) >= 10000L)
            {
                return Cut(num / 10000.0, decimals) + "万";
            }
            return num.ToString();
        }

        private static string Cut(double value, int decimals)
        {
            double scale = Math.Pow(10, decimals);
            return (Math.Truncate(value * scale) / scale).ToString();
        }
    }
}
