/*
 * Plays a scrolling water-wave transition that swaps the fishing scene's background. ChangeScene
 * stamps lastWaveTime and spawns the wave prefab off to the right. Start then slides this wave
 * left at a fixed speed and brings in a new background behind it. When the slide ends, moveEnd
 * destroys the wave and the previous background. The static timestamp lets isWaving and
 * isYuChaoing report how recently a wave began.
 */
using Demo.Common.Model;
using Demo.Lib;
using System;
using System.Collections;
using UnityEngine;

namespace Demo.Buyu.View
{
    public class WaterWave : MonoBehaviour
    {
        /// <summary>
        /// Number of wave sprite frames ("waterWave_0" and "waterWave_1") that Update cycles
        /// through.
        /// </summary>
        private int MaxFrame = 2;
        private int framePerSec = 10;
        /// <summary>
        /// Pixels per second. Tween durations are derived from it, so both the wave and the new
        /// background move at the same rate.
        /// </summary>
        private float speed = 500.0f; //水面流动的速度

        private float time = 0.0f;

        private GameObject bgOld = null;
        public static int currentBGIndex = 0;
        public static double YuQunLeaveTime = 0;
        /// <summary>
        /// Background sprite names wrap modulo this value: index 4 gives "bg_1".
        /// </summary>
        public static int maxBGNum = 3;
        int lastSpriteIndex = 0;
        /// <summary> 最近泛波的时间 Ticks </summary>
        public static long lastWaveTime = 0;

        // Use this for initialization
        void Start()
        {
            // The slide and background swap are skipped during these two modes, so moveEnd never
            // runs and the wave object stays. The BGM check still runs.
            if (!Game.GetOne().isPlayingJuLong() && !Game.GetOne().isPlayingBingJing())
            {
                // setTime replaces the 8-second duration with distance/speed. A wave spawned at
                // x=1940 takes (1940+1600)/500 = 7.08 s to reach -1600.
                LeanTween.moveLocalX(gameObject, -1600, 8).setEase(LeanTweenType.linear).setTime((gameObject.transform.localPosition.x + 1600) / speed).setOnComplete(moveEnd);
                changeBG();
            }
            StartCoroutine(changeBGM());
        }

        void changeBG()
        {
            currentBGIndex = currentBGIndex + 1;
            // The current background is captured before the new one is named "background", so
            // moveEnd destroys the old one rather than its replacement.
            bgOld = GOManager.getOne().Get("background").gameObject;
            // Lowered depth keeps the old background drawn beneath the incoming one while both are
            // visible.
            bgOld.GetComponent<UISprite>().depth = -2;
            GameObject temp = ResManager.getOne().Load(ResKey.Buyu_Common_Background) as GameObject;
            GameObject bg = GameObject.Instantiate(temp);
            bg.transform.parent = GOManager.getOne().Get("UI Root/Resolution/2DUI/backgroundParent", "", true).transform;
            // Starts at x=2720, so it reaches 0 after 2720/500 = 5.44 s, before the wave finishes
            // its 7.08 s run.
            bg.transform.localPosition = new Vector3(1260 + 1460, 0, 10000);
            bg.transform.localEulerAngles = Vector3.zero;
            bg.transform.localScale = Vector3.one;
            bg.name = "background";
            bg.GetComponent<UISprite>().spriteName = "bg_" + currentBGIndex % maxBGNum;
            LeanTween.moveLocalX(bg, 0, 7).setTime(bg.transform.localPosition.x / speed).setEase(LeanTweenType.linear);
        }

        void moveEnd()
        {
            // Runs when the wave's tween completes and removes both the wave and the background it
            // covered.
            GameObject.Destroy(gameObject);
            GameObject.Destroy(bgOld);
        }

        // Update is called once per frame
        void Update()
        {
            time += Time.deltaTime;
            // Adding 1 and taking modulo MaxFrame alternates frames at framePerSec. At time 0.25,
            // (int)2.5 = 2, then 3 % 2 = 1.
            int frameCount = (int)(time * framePerSec);
            frameCount = (frameCount + 1) % MaxFrame;
            // The sprite is reassigned only when the frame index changes, not on every frame.
            if (lastSpriteIndex != frameCount)
            {
                gameObject.GetComponent<UISprite>().spriteName = "waterWave_" + frameCount;
                lastSpriteIndex = frameCount;
            }
        }
        /// <summary> 是否正在泛波 </summary>
        public static bool isWaving()
        {
            /// 波纹3秒，所以可能会有3秒差异
            return DateTime.Now.Ticks - lastWaveTime < 70000000;
        }
        /// <summary> 是否正在渔潮 </summary>
        public static bool isYuChaoing()
        {
            /// 波纹3秒，所以可能会有3秒差异
            return DateTime.Now.Ticks - lastWaveTime < 250000000;
        }
        public static void ChangeScene()
        {
            // DateTime ticks are 100 ns units. isWaving stays true for 70,000,000 ticks (7 s)
            // after this stamp, and isYuChaoing for 250,000,000 ticks (25 s).
            lastWaveTime = DateTime.Now.Ticks;
            GameObject temp = ResManager.getOne().Load(ResKey.Buyu_Common_WaterWave) as GameObject;
            GameObject obj = GameObject.Instantiate(temp);
            obj.transform.parent = GOManager.getOne().Get("UI Root/Resolution/2DUI/backgroundParent", "", true).transform;
            // Spawn point x=1940, the starting position that Start's duration formula measures
            // from.
            obj.transform.localPosition = new Vector3(1460 + 480, 0, 0);
            obj.transform.localEulerAngles = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            SoundCommon.PlayWave();
        }

        IEnumerator changeBGM()
        {
            yield return new WaitForSeconds(3f);
            // Only switches the background music after 3 s if no world boss is flagged, so the
            // boss music is not replaced.
            if (!WordBossMessage.mIsHasBoss){
                Common.View.BGMAudio.trunBGM();
            }
        }
    }
}
