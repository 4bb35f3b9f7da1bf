/*
 * Plays and mutes ForestBall sound effects by name. Each effect lives as an AudioSource on a
 * "SoundList/<name>" object. Every play records the requested volume in soundsVolume, so
 * ParseAllSound can zero all of them and ContinueAllSound can restore them. Background-style
 * tracks call StopAllBg first so that only one of them is audible at a time. Stopping works by
 * muting: volume is set to 0 in both the source and the record.
 */
using DevelopEngine;
using System.Collections.Generic;
using strGlobalVar = System.String;


using UnityEngine;
using Demo.Common.View;
using Demo.Lib;


namespace Demo.ForestBall.Model
{
    public static class SoundForestBall
    {
        /// <summary>
        /// Maps each AudioSource that has been played to the volume it should resume at. Entries
        /// are added or overwritten and never removed.
        /// </summary>
        public static  Dictionary<AudioSource, float> soundsVolume = new Dictionary<AudioSource, float>();//声音列表
       
        #region 【Sound 操作相关】
       /// <summary>
       /// StopAllBg only mutes bg-waitting0 to bg-waitting3, so num should stay in that range for
       /// later tracks to silence this one.
       /// </summary>
       public static void PlayWaitting(int num)
        {
            StopAllBg();
            string soundName = "bg-waitting" + num;
            PlaySound(soundName, 0.0f, 0.3f, true);

        }
        public static void PlayZXHSound(int zxhType)
        {
            string soundName = "zxh-" + zxhType;
            PlaySound(soundName);
        }
        public static void PlayAnimalSound(int animalType)
        {
            string soundName = "animal-" + animalType;
            PlaySound(soundName);
        }
        public static void PlayColorAnimal(int colorType, int animalType)
        {
            string soundName = "bobao-" + colorType + "-" + animalType;
            PlaySound(soundName);
        }
        public static void PlayDSY()
        {
            string soundName = "dsy";
            PlaySound(soundName);
        }
        public static void PlayDSX()
        {
            string soundName = "dsx";
            PlaySound(soundName);
        }
        public static void PlayClock()
        {
            string soundName = "clock";
            PlaySound(soundName);
        }
        public static void PlayClock2(int second)
        {
            string soundName = "timer-" + second;
            PlaySound(soundName);
        }
        /// <summary>
        /// A coroutine: it must be started with StartCoroutine. "startchip" plays 1 s after
        /// "dangdangdang".
        /// </summary>
        public static System.Collections.IEnumerator PlayDangDang()
        {
            string soundName = "dangdangdang";
            PlaySound(soundName,0f,0.6f, false);
            yield return new WaitForSeconds(1f);
            string soundName2 = "startchip";
            PlaySound(soundName2);
        }
        public static void PlayBuYiYang()
        {
            string soundName = "buyiyang";
            PlaySound(soundName, 0f, 0.6f, false);
        }
        public static void PlayPointAnimal()
        {
            string soundName = "pointanimal";
            PlaySound(soundName, 0, 0.6f ,false);
        }
        public static void PlayRotate()
        {
            StopAllBg();
            string soundName = "rotate1";
            PlaySound(soundName,0f, 0.6f, false);
        }
        /// <summary>
        /// Muting the spin sound is followed directly by the point-animal cue.
        /// </summary>
        public static void StopRotate()
        {
            string soundName = "rotate1";
            StopSound(soundName);
            PlayPointAnimal();
        }
        public static void PlayDaSanYuan()
        {
            StopAllBg();
            string soundName = "bg-dasanyuan";
            PlaySound(soundName,0f,0.3f,false);
        }
        public static void PlayDaSiXi()
        {
            StopAllBg();
            string soundName = "bg-dasixi";
            PlaySound(soundName, 0f, 0.3f, false);
        }
        /// <summary>
        /// StopAllBg covers bg-putong0 to bg-putong4, so num should be 0 to 4.
        /// </summary>
        public static void PlayPuTongSound(int num)
        {
            StopAllBg();
            string soundName = "bg-putong" + num;
            PlaySound(soundName, 0.0f, 0.25f, false);
          
        }
        public static void PlayWin()
        {
            string soundName = "sound-win";
            PlaySound(soundName);
        }
        public static void PlayLose()
        {
            string soundName = "sound-lose";
            PlaySound(soundName);
        }
        public static void PlayAddGold()
        {
            string soundName = "add-gold";
            PlaySound(soundName);
        }


        /// <summary>
        /// 带控制的音效调用
        /// </summary>
        public static void PlaySound(strGlobalVar sName, float delay, float volume, bool isLoop)
        {
            // Finds the object under SoundList by name and adds an AudioSource if none is present.
            AudioSource ad = GOManager.getOne().Get("SoundList/" + sName).GetComponent<AudioSource>();
            if (ad == null)
            {
                ad = GOManager.getOne().Get("SoundList/" + sName).AddComponent<AudioSource>();
            }
            // Stored before playback so a later ContinueAllSound restores this volume.
            soundsVolume[ad] = volume;
            // Volume is zeroed before handing off to Sound.PlayPrefab, which receives the target
            // volume separately.
            ad.volume = 0;
            Demo.Lib.Sound.PlayPrefab(ad, delay, volume, isLoop);
        }
        /// <summary>
        /// 无控制的音效调用
        /// </summary>
        public static void PlaySound(strGlobalVar sName)
        {
            // Plays at full volume with no delay and no loop.
            PlaySound(sName, 0.0f, 1.0f, false);
        }
        /// <summary>
        /// 无控制的音效调用
        /// </summary>
        public static void PlaySound(strGlobalVar sName, float delay)
        {
            PlaySound(sName, delay, 1.0f, false);
        }
        public static void StopSound(string sName)
        {
            AudioSource ad = GOManager.getOne().Get("SoundList/" + sName).GetComponent<AudioSource>();
            // Only mutes; playback is not halted. Recording 0 keeps ContinueAllSound from bringing
            // it back.
            ad.volume = 0;
            soundsVolume[ad] = 0;
        }
        public static void StopAllBg()
        {
            // Loop bounds match the track numbers that PlayWaitting and PlayPuTongSound should
            // use.
            for (int i = 0; i < 4; i++)
            {
                string soundName = "bg-waitting" + i;
                StopSound(soundName);
            }
            for (int i = 0; i < 5; i++)
            {
                string soundName = "bg-putong" + i;
                StopSound(soundName);
            }
            string roate = "rotate1";
            StopSound(roate);
            
            string dasanyuan = "bg-dasanyuan";
            StopSound(dasanyuan);
            string dasixi = "bg-dasixi";
            StopSound(dasixi);
        }
        public static void ParseAllSound()
        {
            // Zeroes every source but leaves the recorded volumes intact for ContinueAllSound.
            foreach (KeyValuePair<AudioSource, float> kvp in soundsVolume)
            {
                kvp.Key.volume = 0;
            }
        }
        public static void ContinueAllSound()
        {
            foreach (KeyValuePair<AudioSource, float> kvp in soundsVolume)
            {
                // Restores each source to its last recorded volume. Sources stopped through
                // StopSound stay at 0.
                kvp.Key.volume = kvp.Value;
            }
        }
        #endregion


    }
}
