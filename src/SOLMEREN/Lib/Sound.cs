/*
 * Plays sound effects only when SetPanel.GetSoundSwith reports that sound is on. The Play
 * overloads create a throwaway game object with an AudioSource, load the clip from Resources,
 * start it after the delay, and schedule the object's destruction for after it should have
 * finished. PlayPrefab and setSound configure an AudioSource that the caller already owns, and
 * mute it instead of skipping it when sound is off.
 */
using System;
using UnityEngine;
using SOLMEREN.Set;
//播放声音工具类
namespace SOLMEREN.Lib
{
	public static class Sound
    {
        /// <summary>
        /// 播放声音
        /// </summary>
        /// <param name="pathName">音效路径（resource下路径）</param>
        /// <param name="delay">播放延迟</param>
        /// <param name="volScaling">音量大小</param>
        public static AudioSource Play(string pathName, float delay = 0, float volScaling = 0.5f)
        {
            bool isSound = SetPanel.GetSoundSwith();
            // With sound off, nothing is created and null is returned, so callers must check the
            // result.
            if (isSound == false) return null;
            GameObject go = new GameObject();
            AudioSource auSou = go.AddComponent(typeof(AudioSource)) as AudioSource;
            auSou.clip = Resources.Load(pathName) as AudioClip;
            // A missing path, or an asset that is not an AudioClip, leaves clip null; the empty
            // object is destroyed at once.
            if (auSou.clip == null)
            {
                UnityEngine.Object.Destroy(go);
                return null;
            }
            auSou.volume = volScaling;
            auSou.PlayDelayed(delay);
            // The object lives for delay plus clip length plus 0.2 seconds. With delay 1 and a
            // 2.5-second clip, it is destroyed after 3.7 seconds, and the returned AudioSource
            // goes with it.
            UnityEngine.Object.Destroy(go, delay + auSou.clip.length + 0.2f);
            return auSou;
        }
        /// <summary>
        /// 播放声音
        /// </summary>
        /// <param name="pathName">音效路径（resource下路径）</param>
        /// <param name="delay">播放延迟</param>
        /// <param name="volScaling">音量大小</param>
        /// <param name="produceParent">位置</param>
        public static AudioSource Play(string pathName, float delay = 0, float volScaling = 0.5f,
            GameObject produceParent = null)
        {
            bool isSound = SetPanel.GetSoundSwith(); 
            if (isSound == false) return null;
            GameObject go = new GameObject();
            // Destroying the parent also destroys this object. Assigning transform.parent keeps
            // the world position, which for a new object is the origin.
            if (produceParent != null)
            {
                go.transform.parent = produceParent.transform;
            }
            AudioSource auSou = go.AddComponent(typeof(AudioSource)) as AudioSource;
            auSou.clip = Resources.Load(pathName) as AudioClip;
            if (auSou.clip == null)
            {
                UnityEngine.Object.Destroy(go);
                return null;
            }
            auSou.volume = volScaling;
            auSou.PlayDelayed(delay);
            UnityEngine.Object.Destroy(go, delay + auSou.clip.length + 0.2f);
            return auSou;
        }
        /// <summary>  
        /// 播放声音预制体
        /// </summary>  
        /// <param name="Sound">预制声音组件</param>  
        /// <param name="delay">延迟</param>  
        /// <param name="volScaling">音量</param>  
        public static AudioSource PlayPrefab(AudioSource Sound, float delay = 0, float volScaling = 0.5f, bool isloop = false)
        {
            bool isopen = SetPanel.GetSoundSwith();
            // With sound off, the source still starts, but at volume 0, whereas Play returns null.
            if (!isopen)
            {
                volScaling=0;
            }
            Sound.playOnAwake = false;
            Sound.loop = isloop;
            Sound.volume = volScaling;
            Sound.PlayDelayed(delay);
            return Sound;

        }
        /// <summary>
        /// Applies the same settings as PlayPrefab but does not start playback.
        /// </summary>
        public static AudioSource setSound(AudioSource Sound, float delay = 0, float volScaling = 0.5f, bool isloop = false)
        {
            bool isopen = SetPanel.GetSoundSwith();
            if (!isopen)
            {
                volScaling = 0;
            }
            Sound.playOnAwake = false;
            Sound.loop = isloop;
            Sound.volume = volScaling;
            return Sound;

        }
    }
}
