/*
 * Tracks the fish-tide timing with one static timestamp: ChangeScene records it, spawns the wave
 * effect and posts ChangeBG, and isWaving and isYuChaoing compare the clock against it.
 */
using System;
using SOLMEREN.Common.Model;
using SOLMEREN.Lib;
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
    /// <summary>
    /// The wave that sweeps the room when the fish tide changes: it switches the background
    /// (ChangeBG) and blocks firing while it passes (7 s); the tide lasts 25 s.
    /// </summary>
    public class WaterWave : MonoBehaviour
    {
        public static int currentBGIndex = 0;
        public static int maxBGNum = 3;
        public static long lastWaveTime = 0;

        void Start()
        {
            Destroy(gameObject, 7f);
        }

        public static bool isWaving()
        {
            // DateTime ticks are 100 ns, so 70,000,000 is 7 s, matching the Destroy in Start, and
            // 250,000,000 below is 25 s; with lastWaveTime still 0 both checks are false.
            return DateTime.Now.Ticks - lastWaveTime < 70000000;
        }

        public static bool isYuChaoing()
        {
            return DateTime.Now.Ticks - lastWaveTime < 250000000;
        }

        public static string GetCurrBgName()
        {
            // Cycles through the backgrounds: index 4 gives "bg_1".
            return "bg_" + currentBGIndex % maxBGNum;
        }

        public static void ChangeScene()
        {
            lastWaveTime = DateTime.Now.Ticks;
            // Incremented before ChangeBG is posted, so listeners calling GetCurrBgName get the
            // new background.
            currentBGIndex++;
            GameObject obj = Instantiate(ResManager.Load(ResPrefabEnum.Buyu_Fx_WaterWave));
            obj.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            if (obj.GetComponent<WaterWave>() == null)
            {
                obj.AddComponent<WaterWave>();
            }
            SoundCommon.PlayWave();
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.ChangeBG, null);
        }
    }
}
