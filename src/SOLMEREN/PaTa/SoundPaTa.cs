/*
 * Plays the PaTa sounds by name, each from an AudioSource on a GameObject found under SoundList.
 * The three BGM methods first stop every music source remembered in bgms, then start their own
 * track looping and store it under its name. Only the BGM started last by these methods keeps
 * playing.
 */
using SOLMEREN.Common.Model;
using SOLMEREN.Lib;
using System.Collections.Generic;
using UnityEngine;

namespace SOLMEREN.PaTa
{
    public static class SoundPaTa
    {
        static Dictionary<string, AudioSource> bgms = new Dictionary<string, AudioSource>();

        public static void PlayMainBGM()
        {
            foreach (AudioSource bgm in bgms.Values)
            {
                // The bool test skips sources whose objects have been destroyed, since Unity
                // treats those as false.
                if (bgm)
                    bgm.Stop();
            }
            bgms["mainbgm"] = PlaySound("mainbgm", 0, true);
        }

        public static void PlayBossBGM()
        {
            foreach (AudioSource bgm in bgms.Values)
            {
                if (bgm)
                    bgm.Stop();
            }
            bgms["bossbgm"] = PlaySound("bossbgm", 0, true);
        }

        public static void PlayNormalBGM()
        {
            foreach (AudioSource bgm in bgms.Values)
            {
                if (bgm)
                    bgm.Stop();
            }
            bgms["normalbgm"] = PlaySound("normalbgm", 0, true);
        }

        public static void PlayBegin()
        {
            // One-shot sounds are not stored in bgms, so the BGM methods never stop them.
            PlaySound("begin");
        }

        public static void PlayTaskFail()
        {
            PlaySound("taskfail");
        }

        public static void PlayTaskCompelete()
        {
            PlaySound("taskcomp", 0.3f);
        }

        public static void PlayGongXiTongGuan()
        {
            PlaySound("gongxitongguan");
        }
        public static void PlayOpenBox()
        {
            PlaySound("openbox2");
        }

        public static void PlayYaoShaiZi()
        {
            PlaySound("yashaizi", 0.5f);
        }

        public static void PlayYaZhong()
        {
            PlaySound("yazhong");
        }

        public static void PlayChuanSong()
        {
            PlaySound("chuansong", 0.5f);
        }

        public static void PlayMoveUp()
        {
            PlaySound("moveup");
        }

        public static AudioSource PlaySound(string sName, float delay = 0, bool isLoop = false)
        {
            // The object is looked up on every call. If SoundList/<name> is missing,
            // GameObject.Find returns null and GetComponent throws.
            return SOLMEREN.Lib.Sound.PlayPrefab(GameObject.Find("SoundList/" + sName).GetComponent<AudioSource>(), delay,1, isLoop);
        }
    }
}
