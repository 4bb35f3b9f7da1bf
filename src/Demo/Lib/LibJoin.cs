/*
 * Puts SOLMEREN.Lib helpers under Demo.Lib names. Most classes here only derive from their base,
 * and Sound forwards each call unchanged. A few add small helpers for hashing, formatting and item
 * lists. Static members inherited from the bases can be reached through these names, and the
 * ArrayUtil here hides its base's GetItemList.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.Common.Network;

namespace Demo.Lib
{
    public class DebugLog : SOLMEREN.Lib.DebugLog
    {
    }

    public class TweenUtil : SOLMEREN.Lib.TweenUtil
    {
    }

    public class ColorUtil : SOLMEREN.Lib.ColorUtil
    {
    }

    class ABManager : SOLMEREN.Lib.ABManager
    {
    }

    public static class Sound
    {
        public static AudioSource Play(string pathName, float delay = 0, float volScaling = 0.5f, GameObject produceParent = null)
        {
            return SOLMEREN.Lib.Sound.Play(pathName, delay, volScaling, produceParent);
        }

        public static AudioSource PlayPrefab(AudioSource sound, float delay = 0, float volScaling = 0.5f, bool isloop = false)
        {
            return SOLMEREN.Lib.Sound.PlayPrefab(sound, delay, volScaling, isloop);
        }
    }

    public class CalcUtil : SOLMEREN.Lib.CalcUtil
    {
        /// <summary>
        /// Returns the inherited CheckIDCard result for id unchanged.
        /// </summary>
        public static bool CheckIDCard18(string id)
        {
            return CheckIDCard(id);
        }

        /// <summary>
        /// Returns 1 for every depth, so a size multiplied by it stays the same.
        /// </summary>
        public static float ScaleSizeByZDeep(float z)
        {
            return 1f;
        }

        /// <summary>
        /// Hashes the UTF-8 bytes of str, and the 16-byte MD5 digest becomes 32 lowercase hex
        /// characters. A null str throws from GetBytes.
        /// </summary>
        public static string StrToMD5(string str)
        {
            byte[] hash = System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(str));
            return System.Convert.ToHexString(hash).ToLowerInvariant();
        }
    }

    public class TimeUtil : SOLMEREN.Lib.TimeUtil
    {
        public static string limitTimeString(long seconds)
        {
            return seconds2FormatStr(seconds);
        }
    }

    public class NumberUtil : SOLMEREN.Lib.NumberUtil
    {
    }

    public class PositionUtil : SOLMEREN.Lib.PositionUtil
    {
        /// <summary>
        /// Both flags start false and change only through the setters below. They are static, so
        /// one value holds for the whole process.
        /// </summary>
        private static bool transformX = false;
        private static bool transformY = false;

        public static void SetTransformX(bool value)
        {
            transformX = value;
        }

        public static void SetTransformY(bool value)
        {
            transformY = value;
        }

        public static bool GetTransformX()
        {
            return transformX;
        }

        public static bool GetTransformY()
        {
            return transformY;
        }
    }

    public class Global : SOLMEREN.Lib.Global
    {
    }

    public class GameObjectData : SOLMEREN.Lib.GameObjectData
    {
    }

    public class StrUtil : SOLMEREN.Lib.StrUtil
    {
        /// <summary>
        /// Fills the {0}, {1} and later placeholders with args through string.Format, which throws
        /// FormatException when a placeholder index has no matching argument.
        /// </summary>
        public static string GetText(string text, params object[] args)
        {
            return string.Format(text, args);
        }
    }

    public class FormatOutput
    {
        public static string GetItemShow(int itemId, long itemNum)
        {
            return StrUtil.ItemNumStr(itemId, itemNum);
        }

        /// <summary>
        /// With toWan set, the value goes through NumberUtil.ToWan; otherwise it is the plain
        /// integer text, so 12345 gives "12345".
        /// </summary>
        public static string ShowGold(long gold, bool toWan = false)
        {
            return toWan ? NumberUtil.ToWan(gold) : gold.ToString();
        }

        public static string ShowYuanbao(long yuanbao, bool toWan = false)
        {
            return toWan ? NumberUtil.ToWan(yuanbao) : yuanbao.ToString();
        }

        public static string ShowHuaFei(long huafei)
        {
            return huafei.ToString();
        }
    }

    public class FileUtil : SOLMEREN.Lib.FileUtil
    {
    }

    public class ArrayUtil : SOLMEREN.Lib.ArrayUtil
    {
        /// <summary>
        /// Hides the base method. It parses items with the SOLMEREN version, then copies each
        /// entry's itemId and itemNum into a new CommonItemNum, keeping the order.
        /// </summary>
        public new static List<CommonItemNum> GetItemList(string items)
        {
            List<CommonItemNum> list = new List<CommonItemNum>();
            foreach (SOLMEREN.Common.CommonItemNum item in SOLMEREN.Lib.ArrayUtil.GetItemList(items))
            {
                list.Add(new CommonItemNum { itemId = item.itemId, itemNum = item.itemNum });
            }
            return list;
        }
    }
}
