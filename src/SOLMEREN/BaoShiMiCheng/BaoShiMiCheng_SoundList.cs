/*
 * Plays BaoShiMiCheng sounds by looking up template AudioSources under a SoundList object in the
 * scene. Play copies a template's clip onto a new GameObject and records the copy in the model's
 * mAudioSourceList, so SetAudioSourcePlay can stop or restart every live sound. For one-shot
 * sounds it also schedules removal and destruction after the clip length. Background tracks go
 * through Play as loops and are kept in the static bgms map, so starting one stops and destroys
 * the earlier ones. Volume is forced to zero while the model's music setting is off.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SOLMEREN.BaoShiMiCheng
{
    public class BaoShiMiCheng_SoundList : MonoBehaviour
    {
        /// <summary>
        /// The map is static and keyed by track name, so it outlives any instance. Entries stay
        /// after their AudioSource is destroyed, and the bool check on a destroyed Unity object
        /// skips them later.
        /// </summary>
        static Dictionary<string , AudioSource> bgms = new Dictionary<string, AudioSource>();

        //开启或者关闭声音
        public static void SetAudioSourcePlay(bool isTrue)
        {
            // Acts on every source Play has registered and not yet removed, background tracks
            // included. Turning on calls Play with no delay.
            for (var i = 0; i < Singleton<BaoShiMiChengModel>.Instance.mAudioSourceList.Count; i++)
            {
                if (isTrue)
                {
                    Singleton<BaoShiMiChengModel>.Instance.mAudioSourceList[i].Play();
                }
                else
                {
                     Singleton<BaoShiMiChengModel>.Instance.mAudioSourceList[i].Stop();
                }
            }
        }
        /// <summary>
        /// 播放背景音乐1
        /// </summary>
        /// 
        public static void PlayBGM_1()
        {
            // Each earlier background source is stopped, unregistered and destroyed before track 1
            // starts, so only one track from these three methods plays at a time.
            foreach (var bgm in bgms.Values)
            {
                if (bgm)
                {
                    bgm.Stop();
                    Singleton<BaoShiMiChengModel>.Instance.mAudioSourceList.Remove(bgm);
                    UnityEngine.Object.Destroy(bgm);
                }
            }
            bgms["BaoShiMiCheng_bg_1"] = Play("BaoShiMiCheng_bg_1", 0, 0.8f, true);
        }
        /// <summary>
        /// 播放背景音乐2
        /// </summary>
        /// 
        public static void PlayBGM_2()
        {
            // Same swap as PlayBGM_1, for track 2.
            foreach (var bgm in bgms.Values)
            {
                if (bgm)
                {
                    bgm.Stop();
                    Singleton<BaoShiMiChengModel>.Instance.mAudioSourceList.Remove(bgm);
                    UnityEngine.Object.Destroy(bgm);
                }
            }
            bgms["BaoShiMiCheng_bg_2"] = Play("BaoShiMiCheng_bg_2", 0, 0.8f, true);
        }
        /// <summary>
        /// 播放背景音乐3
        /// </summary>
        public static void PlayBGM_3()
        {
            // Same swap as PlayBGM_1, for track 3.
            foreach (var bgm in bgms.Values)
            {
                if (bgm)
                {
                    bgm.Stop();
                    Singleton<BaoShiMiChengModel>.Instance.mAudioSourceList.Remove(bgm);
                    UnityEngine.Object.Destroy(bgm);
                }
            }
            bgms["BaoShiMiCheng_bg_3"] = Play("BaoShiMiCheng_bg_3", 0, 0.8f, true);
        }
        /// <summary>
        /// 播放 炸弹歌谣语音_0
        /// </summary>
        /// 
        public static void PlayBomb_0()
        {
            // Every one-shot effect below uses volume scale 1 with no delay, and gets null back if
            // its template has no clip.
            Play("BaoShiMiCheng_bomb_0", 0, 1f);
        }
        /// <summary>
        /// 播放 炸弹歌谣语音_1
        /// </summary>
        /// 
        public static void PlayBomb_1()
        {
            Play("BaoShiMiCheng_bomb_1", 0, 1f);
        }
        /// <summary>
        /// 播放 炸弹歌谣语音_100
        /// </summary>
        /// 
        public static void PlayBomb_100()
        {
            Play("BaoShiMiCheng_bomb_100", 0, 1f);
        }
        /// <summary>
        /// 播放 炸死炸弹音效
        /// </summary>
        public static void PlayKill_Bomb()
        {
            Play("BaoShiMiCheng_kill_bomb", 0, 1f);
        }
        /// <summary>
        /// 播放 清理桌子的音效
        /// </summary>
        /// 
        public static void PlaycLean_Table()
        {
            Play("BaoShiMiCheng_clean_table", 0, 1f);
        }
        /// <summary>
        /// 播放 高速掉落音效
        /// </summary>
        public static void PlayDrop()
        {
            Play("BaoShiMiCheng_drop", 0, 1f);
        }
        /// <summary>
        /// 播放 金币飞行效果
        /// </summary>
        public static void PlayMoney_Fly()
        {
            Play("BaoShiMiCheng_money_fly", 0, 1f);
        }
        /// <summary>
        /// 播放 清理干净后的音效
        /// </summary>
        /// 
        public static void PlayPass_All()
        {
            Play("BaoShiMiCheng_pass_all", 0, 1f);
        }
        /// <summary>
        /// 播放 搓牌音效
        /// </summary>
        public static void PlayCuo_Card()
        {
            Play("BaoShiMiCheng_baohe_cuo_card", 0, 1f);
        }
        /// <summary>
        /// 播放 扇牌音效
        /// </summary>
        /// 
        public static void PlayFan()
        {
            Play("BaoShiMiCheng_baohe_fan", 0, 1f);
        }
        /// <summary>
        /// 扑克移动音效
        /// </summary>
        public static void PlayMove()
        {
            Play("BaoShiMiCheng_baohe_move", 0, 1f);
        }
        /// <summary>
        /// 翻牌子音效
        /// </summary>
        public static void PlayOpenCard()
        {
            Play("BaoShiMiCheng_baohe_open_card", 0, 1f);
        }
        /// <summary>
        /// 亮牌
        /// </summary>
        /// 
        public static void PlayShow_Card()
        {
            Play("BaoShiMiCheng_baohe_show_card", 0, 1f);
        }
        /// <summary>
        /// 点击按钮
        /// </summary>
        public static void PlayBtu()
        {
            Play("BaoShiMiCheng_btn", 0, 1f);
        }
        /// <summary>
        /// 获取终极大奖出来的超好
        /// </summary>
        public static void PlayExcellent()
        {
            Play("BaoShiMiCheng_result_excellent", 0, 1f);
        }
        /// <summary>
        /// 获取终极大奖出来的很棒
        /// </summary>
        /// 
        public static void PlayGreat()
        {
            Play("BaoShiMiCheng_result_great", 0, 1f);
        }
        /// <summary>
        /// 获取终极大奖出来的完美
        /// </summary>
        public static void PlayPerfect()
        {
            Play("BaoShiMiCheng_result_perfect", 0, 1f);
        }

        /// <summary>
        /// Unlike Play, this plays the scene template itself at volume 1. A second call restarts
        /// that same source instead of overlapping, and the source is never added to
        /// mAudioSourceList.
        /// </summary>
        public static AudioSource PlaySound(string sName, float delay = 0, bool isLoop = false)
        {
            return PlayPrefab(GameObject.Find("SoundList/" + sName).GetComponent<AudioSource>(), delay, 1, isLoop);
        }

        public static AudioSource PlayPrefab(AudioSource Sound, float delay = 0, float volScaling = 0.5f, bool isloop = false)
        {
            // The default volScaling of 0.5 applies only when callers omit it; the muted setting
            // overrides any value with 0.
            bool isMusic = Singleton<BaoShiMiChengModel>.Instance.GetIsMusic();
            if (!isMusic)
            {
                volScaling = 0;
            }
            Sound.playOnAwake = false;
            Sound.loop = isloop;
            Sound.volume = volScaling;
            Sound.PlayDelayed(delay);
            return Sound;
        }
      
        public static AudioSource Play(string sName, float delay = 0, float volScaling = 0.5f, bool isloop = false)
        {
            // The template is only read for its clip and name and is never played; the lookup
            // expects the SoundList child to exist.
            AudioSource Sound = GameObject.Find("SoundList/" + sName).GetComponent<AudioSource>();
            bool isMusic = Singleton<BaoShiMiChengModel>.Instance.GetIsMusic();
            if (!isMusic)
            {
                volScaling = 0;
            }
            // A fresh GameObject per call lets the same effect overlap with itself.
            GameObject go1 = new GameObject();
            var Sound01 = go1.AddComponent<AudioSource>();
            Sound01.clip = Sound.clip;
            // A template without a clip makes Play return null, so callers must handle a null
            // result.
            if (Sound01.clip == null)
            {
                UnityEngine.Object.Destroy(go1);
                return null;
            }
            Sound01.playOnAwake = false;
            Sound01.loop = isloop;
            Sound01.volume = volScaling;
            Sound01.PlayDelayed(delay);
            Sound01.gameObject.name = Sound.name;
            ///把播放的音效保存，离开界面时候切换
            Singleton<BaoShiMiChengModel>.Instance.mAudioSourceList.Add(Sound01);
            // Looping sounds get no cleanup task and stay registered until a PlayBGM method swaps
            // them out.
            if (!isloop)
            {
                Lib.GlobalTaskQueue.AddTask(() =>
                {
                    // The copy may already have been destroyed, for example by a BGM swap; Unity's
                    // bool check on a destroyed object is false.
                    if (Sound01)
                    {
                        Singleton<BaoShiMiChengModel>.Instance.mAudioSourceList.Remove(Sound01);
                        UnityEngine.Object.Destroy(Sound01.gameObject);
                    }
                }, Sound01.clip.length);
            }
            return Sound01;
        }
    }
}
