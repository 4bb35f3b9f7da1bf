/*
 * Plays NiuNiu sound effects by name. Each sound is a prefab fetched from the object manager at
 * "SoundList/" plus its name, and that prefab's AudioSource goes to the shared Sound player with
 * an optional delay. PlayPokerTypeSound turns a hand-type code into one of the first fourteen
 * names, and the other methods each play one fixed name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Demo.NiuNiu.Model
{
    public static class SoundNiuNiu
    {
        /// <summary>
        /// The first fourteen entries are in hand-type order, so the entry at index code-1 is the
        /// same name the switch in PlayPokerTypeSound chooses.
        /// </summary>
        public static List<string> soundList = new List<string>()
    {
        "N0_1",
        "N1_1",
        "N2_1",
        "N3_1",
        "N4_1",
        "N5_1",
        "N6_1",
        "N7_1",
        "N8_1",
        "N9_1",
        "NN_1",
        "WHN_1",
        "ZD_1",
        "QX_1",

        "kaishixiazhu",
        "tingzhixiazhu",
        "chip",
        "daojishi",
        "fapai",
        "kaipai",
        "chouma",

        "lost",
        "win",
    };

        private const string basePath = "SmallGame/sound/niuniu/";

        /// <summary>
        /// Codes 1 to 14 map in order to the names above: 1 is N0_1, 11 is NN_1 and 14 is QX_1. Any
        /// other code leaves the name empty, and nothing plays.
        /// </summary>
        public static void PlayPokerTypeSound(int PokerType)
        {
            string tempSndName = string.Empty;
            switch (PokerType)
            {
                case 1:
                    tempSndName = "N0_1";
                    break;
                case 2:
                    tempSndName = "N1_1";
                    break;
                case 3:
                    tempSndName = "N2_1";
                    break;
                case 4:
                    tempSndName = "N3_1";
                    break;
                case 5:
                    tempSndName = "N4_1";
                    break;
                case 6:
                    tempSndName = "N5_1";
                    break;
                case 7:
                    tempSndName = "N6_1";
                    break;
                case 8:
                    tempSndName = "N7_1";
                    break;
                case 9:
                    tempSndName = "N8_1";
                    break;
                case 10:
                    tempSndName = "N9_1";
                    break;
                case 11:
                    tempSndName = "NN_1";
                    break;
                case 12:
                    tempSndName = "WHN_1";
                    break;
                case 13:
                    tempSndName = "ZD_1";
                    break;
                case 14:
                    tempSndName = "QX_1";
                    break;
                default:
                    break;
            }
            if (tempSndName != string.Empty)
            {
                string tempPath = tempSndName;
                PlaySound(tempPath);
            }
        }
        /// <summary>
        /// Each fixed-name wrapper plays one soundList entry with no delay.
        /// </summary>
        public static void PlayStartBetSound()
        {
            string tempSndName = "kaishixiazhu";
            PlaySound(tempSndName);
        }
        public static void PlayStopBetSound()
        {
            string tempSndName = "tingzhixiazhu";
            PlaySound(tempSndName);
        }
        public static void PlayDGSound()
        {
            string tempSndName = "chip";
            PlaySound(tempSndName);
        }
        public static void PlayDJSSound()
        {
            string tempSndName = "daojishi";
            PlaySound(tempSndName);
        }
        public static void PlayFPSound()
        {
            string tempSndName = "fapai";
            PlaySound(tempSndName);
        }
        public static void PlayKPSound()
        {
            string tempSndName = "kaipai";
            PlaySound(tempSndName);
        }
        public static void PlayCMSound()
        {
            string tempSndName = "chouma";
            PlaySound(tempSndName);
        }
        public static void PlayLOSTSound()
        {
            string tempSndName = "lost";
            PlaySound(tempSndName);
        }
        public static void PlayWINSound()
        {
            string tempSndName = "win";
            PlaySound(tempSndName);
        }
        /// <summary>
        /// delay is passed straight to Sound.PlayPrefab; every caller in this class uses the
        /// default of 0.
        /// </summary>
        public static void PlaySound(string sName, float delay = 0)
        {
            Lib.Sound.PlayPrefab(Demo.Lib.GOManager.getOne().Get("SoundList/" + sName).GetComponent<AudioSource>(), delay);
        }
    }
}
