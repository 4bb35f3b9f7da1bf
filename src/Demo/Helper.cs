/*
 * Static helpers for a Unity client: converting text between GB2312 and UTF-8, decoding received
 * byte buffers as GB2312, a press-and-hold button check, mouse-to-GUI coordinate flipping and
 * Unix-epoch time stamps. Both RepeatButton overloads read and write the shared static isPress
 * flag, so one held state is shared by every caller.
 */
using System;
using System.Text;
using System.Net.Sockets;
using LitJson;
using UnityEngine;

namespace Demo
{
    public class Helper
    {
        /// <summary>
        /// Set when a left click lands inside a RepeatButton rect and cleared on the next
        /// left-button release.
        /// </summary>
        public static bool isPress = false;
        #region 编码

        public static string GB2312ToUTF8(String str)
        {
            try
            {
                Encoding utf8 = Encoding.UTF8;
                Encoding gb = Encoding.GetEncoding("GB2312");
                // Characters GB2312 cannot encode are replaced here, so the returned string holds
                // only what survives that encoding.
                byte[] gbBytes = gb.GetBytes(str);
                byte[] utfBytes = Encoding.Convert(gb, utf8, gbBytes);
                char[] utfChar = new char[utf8.GetCharCount(utfBytes, 0, utfBytes.Length)];
                utf8.GetChars(utfBytes, 0, utfBytes.Length, utfChar, 0);
                string result = new string(utfChar);
                return result;
            }
            catch
            {
                // Any failure, including a null input, yields an empty string, whereas
                // UTF8ToGB2312 returns null instead.
                return string.Empty;
            }
        }

        public static string UTF8ToGB2312(String str)
        {
            try
            {
                Encoding utf8 = Encoding.GetEncoding(65001);
                Encoding gbEncoding = Encoding.GetEncoding("gb2312");
                byte[] utfBytes = utf8.GetBytes(str);
                byte[] gbBytes = Encoding.Convert(utf8, gbEncoding, utfBytes);
                string msgGBstr = gbEncoding.GetString(gbBytes);
                return msgGBstr;
            }
            catch
            {
                return null;
            }
        }


        public static string BytesToUTF8(byte[] data)
        {
            // Only an empty array is special-cased; other bytes are read as GB2312 and then passed
            // through GB2312ToUTF8.
            if (data.Length == 0)
                return string.Empty;
            string s = Encoding.GetEncoding("gb2312").GetString(data);
            return GB2312ToUTF8(s);
        }
        #endregion

        public static bool RepeatButton(Rect btnRect, string name, string style)
        {
            return RepeatButton(btnRect, name, style, 0, 0);
        }
        public static bool RepeatButton(Rect btnRect, string name, string style, int offsetX, int offsetY)
        {
            // The button's own click result is ignored; the return value is isPress, which stays
            // true every frame while held, even after the pointer leaves the rect.
            GUI.Button(btnRect, name, style);
            if (!isPress)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    //左上角为原点.
                    float x = Input.mousePosition.x;
                    // Input uses a bottom-left origin and GUI a top-left one, so y is flipped;
                    // with x=10, width=50 and offsetX=100, only 110 < x < 160 counts, with edges
                    // excluded.
                    float y = (Screen.height - Input.mousePosition.y);
                    if (x < offsetX + btnRect.x + btnRect.width && x > offsetX + btnRect.x &&
                        y < offsetY + btnRect.y + btnRect.height && y > offsetY + btnRect.y)
                    {
                        isPress = true;
                    }
                }
            }
            else
            {
                if (Input.GetMouseButtonUp(0))
                {
                    isPress = false;
                }
            }
            return isPress;
        }

        public static bool IsInRect(Vector2 p, Rect rect)
        {
            return p.x > rect.x && p.y > rect.y &&
                p.x < rect.x + rect.width && p.y < rect.y + rect.height;
        }
        public static Vector2 MousePos2ScreenPos(Vector2 mousePos)
        {
            mousePos.y = Screen.height - mousePos.y;
            return mousePos;
        }

        public static string getJson(byte[] recv, int length)
        {
            // The last of the first length bytes is dropped, so length 10 decodes bytes 0 to 8;
            // length 0 makes the count negative and GetString throws.
            string str = Encoding.GetEncoding("gb2312").GetString(recv, 0, (int)length - 1);
            return str;
        }

        public static long GetTimeStamp()
        {
            // Whole seconds since the Unix epoch in UTC, with the fraction rounded by
            // Convert.ToInt64.
            return Convert.ToInt64(DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
        }

        public static DateTime GetTimeByStamp(long timeStamp)
        {
            DateTime m_TimeZone = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // One second is 10,000,000 ticks, so 86400 adds exactly one day to the epoch already
            // shifted to local time.
            long timeTricks = timeStamp * 10000000;
            TimeSpan toNow = new TimeSpan(timeTricks);
            return m_TimeZone.Add(toNow);
        }
    }
}
