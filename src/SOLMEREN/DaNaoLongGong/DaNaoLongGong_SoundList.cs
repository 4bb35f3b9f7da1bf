/*
 * Plays the game's sound effects. Sound templates are child objects of one scene object, each
 * found by name. Every sound plays on a new GameObject that copies the template's clip and is
 * recorded in the model's SoundAudioSourceList. Non-looping sounds are removed and destroyed by a
 * task queued for the clip's length. SetAudioSourcePlay uses that list to stop everything when
 * sound is turned off. The named Play wrappers all use no delay, full volume and no looping; some
 * return the AudioSource so callers can hold on to that sound.
 */
using UnityEngine;
using System.Collections.Generic;
using SOLMEREN.Lib;


namespace SOLMEREN.DaNaoLongGong
{
    public class DaNaoLongGong_SoundList : MonoBehaviour
    {
        /// <summary>
        /// Set in Start. Play reads it without a null check, so it must not be called before this
        /// component has started.
        /// </summary>
        private static DaNaoLongGong_SoundList instance;

        void Start()
        {
            instance = this;
        }
        /// <summary>
        /// Turning sound off disables the background music and stops every tracked effect. Turning
        /// it on re-enables only the music; stopped effects are not restarted.
        /// </summary>
        public static void SetAudioSourcePlay(bool isSoundOpen)
        {
            if (null != Singleton<DaNaoLongGongModel>.Instance.bgmAudio)
            {
                Singleton<DaNaoLongGongModel>.Instance.bgmAudio.enabled = isSoundOpen;
            }

            for( int i = 0; i < Singleton<DaNaoLongGongModel>.Instance.SoundAudioSourceList.Count; i++ )
            {
                if (!isSoundOpen)
                {
                    Singleton<DaNaoLongGongModel>.Instance.SoundAudioSourceList[i].Stop();
                }
            }         
        }
        public static void PlayDelivery()
        {
            Play("LongGong_Delivery", 0f, 1f, false);
        }

        public static void PlayBigwin()
        {
            Play("LongGong_Bigwin", 0f, 1f, false);
        }

        public static void PlayBoss_attack()
        {
            Play("LongGong_Boss_attack", 0f, 1f, false);
        }

        public static void PlayBoss_dead()
        {
            Play("LongGong_Boss_dead", 0f, 1f, false);
        }

        public static void PlayDasheng_attack_1()
        {
            Play("LongGong_Dasheng_attack_1", 0f, 1f, false);
        }

        public static void PlayDasheng_attack_2()
        {
            Play("LongGong_Dasheng_attack_2", 0f, 1f, false);
        }

        public static void PlayLijing_attack_1()
        {
            Play("LongGong_Lijing_attack_1", 0f, 1f, false);
        }

        public static void PlayLijing_attack_2()
        {
            Play("LongGong_Lijing_attack_2", 0f, 1f, false);
        }

        public static void PlayNezha_attack_1()
        {
            Play("LongGong_Nezha_attack_1", 0f, 1f, false);
        }

        public static void PlayNezha_attack_2()
        {
            Play("LongGong_Nezha_attack_2", 0f, 1f, false);
        }

        public static void PlayCrush()
        {
            Play("LongGong_Crush", 0f, 1f, false);
        }
       
        public static void PlayCrush_normal()
        {
            Play("LongGong_Crush_normal", 0f, 1f, false);
        }

        public static void PlayCrush_special()
        {
            Play("LongGong_Crush_special", 0f, 1f, false);
        }

        /// <summary>
        /// Returns the playing source, or null when the template has no clip.
        /// </summary>
        public static AudioSource PlayFly_money()
        {
            return Play("LongGong_Fly_money", 0f, 1f, false);
        }

        public static AudioSource Playkill_boss()
        {
            return Play("LongGong_kill_boss", 0f, 1f, false);
        }

        public static void PlayResult_excellent()
        {
            Play("LongGong_Result_excellent", 0f, 1f, false);
        }

        public static void PlayResult_great()
        {
            Play("LongGong_Result_great", 0f, 1f, false);
        }

        public static void PlayResult_perfect()
        {
            Play("LongGong_Result_perfect", 0f, 1f, false);
        }

        public static void PlayBtnCommit()
        {
            Play("LongGong_BtnCommit", 0f, 1f, false);
        }

        public static void PlayBtnClose()
        {
            Play("LongGong_BtnClose", 0f, 1f, false);
        }

        public static AudioSource PlayCrush_lightning()
        {
            return Play("LongGong_Crush_lightning", 0f, 1f, false);
        }

        /// <summary>
        /// Builds a new AudioSource from the template child named sName and plays it after the
        /// delay. When music is off, the sound still plays and is tracked, but at volume 0. Returns
        /// null, and creates nothing that lasts, if the template has no clip. The default
        /// volScaling of 0.5 applies only when a caller leaves it out.
        /// </summary>
        public static AudioSource Play(string sName, float delay = 0f, float volScaling = 0.5f, bool isloop = false)
        {
            AudioSource _audio = instance.transform.Find(sName).GetComponent<AudioSource>();

            bool bMusicOn = Singleton<DaNaoLongGongController>.Instance.GetIsMusicOpen();
            if (!bMusicOn)
            {
                //不播放
                volScaling = 0f;
            }

            GameObject obj = new GameObject();
            AudioSource Sound01 = obj.AddComponent<AudioSource>();
            Sound01.clip = _audio.clip;
            if (Sound01.clip == null)
            {
                Destroy(obj);
                return null;
            }
            Sound01.playOnAwake = false;
            Sound01.loop = isloop;
            Sound01.volume = volScaling;
            Sound01.PlayDelayed(delay);
            // The new object takes the template's name, so it can be identified in the hierarchy.
            Sound01.gameObject.name = _audio.name;

            Singleton<DaNaoLongGongModel>.Instance.SoundAudioSourceList.Add(Sound01);
            // Looping sounds are not scheduled for cleanup. They stay in the list until something
            // stops or destroys them.
            if (!isloop)
            {
                GlobalTaskQueue.AddTask(() =>
                {
                    // The checks skip the cleanup when the source or its object has already been
                    // destroyed elsewhere.
                    if (Sound01)
                    {
                        Singleton<DaNaoLongGongModel>.Instance.SoundAudioSourceList.Remove(Sound01);
                        if (Sound01.gameObject)
                        {
                            Destroy(Sound01.gameObject);
                        }
                    }

                }, Sound01.clip.length, string.Empty);
            }

            return Sound01;
        }
    }
}
