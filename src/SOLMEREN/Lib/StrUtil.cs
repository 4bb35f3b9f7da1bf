/*
 * Display strings: the version label, item counts that use NumberUtil's 万/亿 shortening with one
 * decimal, and Chinese numerals for whole numbers.
 */
using SOLMEREN.Common;

namespace SOLMEREN.Lib
{
    public class StrUtil
    {
        public static string GetVersionText()
        {
            return "V" + CalcUtil.GetClientVersionFull();
        }

        /// <summary>An item count for display, shortened to 万/亿 when toWan is set.</summary>
        public static string ItemNumStr(int itemId, long itemNum, bool toWan = true)
        {
            return toWan ? NumberUtil.ToWan(itemNum, 1) : itemNum.ToString();
        }

        /// <summary>A whole number in Chinese numerals, e.g. "12" gives "十二", "105" gives "一百零五".</summary>
        public static string NumberToChinese(string number)
        {
            const string digits = "零一二三四五六七八九";
            const string units = "十百千万";
            long n = long.Parse(number);
            // A single digit maps straight to its numeral, so "0" gives "零".
            if (n < 10) return digits[(int)n].ToString();
            string s = n.ToString();
            string result = string.Empty;
            bool zero = false;
            for (int i = 0; i < s.Length; i++)
            {
                int d = s[i] - '0';
                int unit = s.Length - 1 - i;
                if (d == 0)
                {
                    // A run of zeros is only remembered, so trailing zeros add nothing ("100"
                    // gives "一百") and inner zeros collapse into one "零".
                    zero = true;
                    continue;
                }
                if (zero) result += "零";
                zero = false;
                // A leading 1 in the tens place drops its digit: for "12", the 1 with unit 1 gives
                // just "十" and the 2 adds "二", giving "十二"; "10" gives "十".
                result += (d == 1 && i == 0 && unit == 1 ? string.Empty : digits[d].ToString()) + (unit > 0 ? units[unit - 1].ToString() : string.Empty);
            }
            return result;
        }

        public static string ItemNumStr(CommonItemNum item, bool toWan = true)
        {
            return ItemNumStr(item.itemId, item.itemNum, toWan);
        }
    }
}
