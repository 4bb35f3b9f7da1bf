/*
 * Plays short game sounds by name. Each wrapper passes a fixed name to PlaySound, which fetches
 * the object at SoundList/<name> from GOManager and plays its AudioSource through
 * Lib.Sound.PlayPrefab.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Demo.NiuZai.Model
{
    public static class SoundNiuZai
    {
        /// <summary>
        /// Names of the sound objects; bgm has no wrapper here, and nothing in this class reads the
        /// list.
        /// </summary>
        public static List<string> soundList = new List<string>()
        {
            "begin",
            "bgm",
            "button",
            "chip",
            "chipfly",
            "dangdang",
            "fanpai",
            "fapai",
            "ying",
            "daojishi",
            "chouma",
            "trendWin",
        };

        public static void PlayBegin()
        {
            PlaySound("begin");
        }

        public static void PlayButton()
        {
            PlaySound("button");
        }

        public static void PlayChip()
        {
            PlaySound("chip");
        }

        public static void PlayChipFly()
        {
            PlaySound("chipfly");
        }

        public static void PlayDaoJiShi()
        {
            PlaySound("daojishi");
        }

        public static void PlayFanPai()
        {
            PlaySound("fanpai");
        }

        public static void PlayFaPai()
        {
            PlaySound("fapai");
        }

        public static void PlayChouMa()
        {
            PlaySound("chouma");
        }

        public static void PlayDangdang()
        {
            PlaySound("dangdang");
        }

        public static void PlayWINSound()
        {
            PlaySound("ying");
        }

        public static void PlayTrendWin()
        {
            PlaySound("trendWin");
        }

        public static void PlaySound(string sName, float delay = 0)
        {
            // The name must match an object under SoundList/ that carries an AudioSource; delay, 0
            // by default, is passed through unchanged.
            Lib.Sound.PlayPrefab(Lib.GOManager.getOne().Get("SoundList/" + sName, string.Empty, true).GetComponent<AudioSource>(), delay, 1F, false);
        }
    }
}
