/*
 * Animates a sprite by setting its name to a prefix plus a frame number, computed from time
 * accumulated in FixedUpdate. Loop mode wraps frames modulo maxFrame and can hold on a cycle's
 * last frame for interval seconds. OneTime mode pauses near the end. The static helpers attach or
 * reuse the component and configure and restart it, or remove it.
 */
using UnityEngine;

namespace Demo.Common.View
{
    public class PlaySequenceFrameOld : MonoBehaviour
    {

        public UISprite spritePao;

        public PlayType playType = PlayType.Loop;           

        public int maxFrame = 8;            

        public int framePerSec = 8;        
        public int startOffset = 0;   

        public string spriteNamePrefix = string.Empty;           

        int state = StateContinue;                             
        const int StateContinue = 1;                        
        const int StatePause = 0;

        public float interval = 0;                        
        bool canInterval = false;                           
        float intervalLastTime = 0;               


        void FixedUpdate()
        {
            if (state == StateContinue)
            {
                // Inside FixedUpdate, Time.deltaTime returns the fixed step, so time advances once
                // per physics step.
                time += Time.deltaTime;
                // The raw index is time times framePerSec plus startOffset. For example, 1.3 s at
                // 8 fps with offset 2 gives 10 + 2 = 12, shown as (12 + 1) % 8 = 5.
                spriteIndex = (int)(time * framePerSec) + startOffset;
                // OneTime pauses once the raw index reaches maxFrame - 1. Shown frames are raw +
                // 1, so raw 6 of 8 draws frame 7, the last one shown.
                if (playType == PlayType.OneTime && spriteIndex >= maxFrame - 1)
                {
                    Pause();
                    return;
                }
                spriteIndex = (spriteIndex + 1) % maxFrame;

                // The name is set only when the frame changes. canInterval marks that a new frame
                // was drawn, so the hold fires once per cycle.
                if (lastFrameIndex != spriteIndex)
                {
                    spritePao.spriteName = spriteNamePrefix + spriteIndex;
                    lastFrameIndex = spriteIndex;
                    canInterval = true;
                }
            }
                       
            // The hold applies on the cycle's last frame, (startOffset + maxFrame - 1) % maxFrame;
            // for example, offset 3 with 8 frames gives 2.
            if (playType == PlayType.Loop && interval > 0 && lastFrameIndex == (startOffset + maxFrame - 1) % maxFrame && canInterval)
            {
                
                // While held, state stays paused, so time stops advancing. After interval seconds
                // the hold clears and playback resumes.
                if (intervalLastTime < interval)
                {                    
                    Pause();
                    intervalLastTime += Time.deltaTime;
                }
                else
                {                    
                    canInterval = false;
                    intervalLastTime = 0;
                    Continue();
                }
            }
        }


        private float time = 0;
        private int lastFrameIndex = 0;
        /// <summary>
        /// 当前帧
        /// </summary>
        private int spriteIndex = 0;
        
       

        /// <summary>
        /// lastFrameIndex is not cleared, so a restart that lands on the same index does not
        /// rewrite the sprite name.
        /// </summary>
        public void Reset()
        {
            this.time = 0;
            this.spriteIndex = 0;
        }

        public void Pause()
        {
            state = StatePause;

        }

        public void Continue()
        {
            state = StateContinue;
        }

        public void Play()
        {
            Reset();
            state = StateContinue;
        }

		
        /// <summary>
        /// An existing component is reused, so calling this again retargets it. startOffset and
        /// interval keep their current values.
        /// </summary>
        public static void PlayAnimate(GameObject go, string prefix, int totalFrame, int constFramePerSec = 8, PlayType playType = PlayType.Loop)
        {
            PlaySequenceFrameOld com = GetAnimateCom(go);
            com.spritePao = go.GetComponent<UISprite>();
            com.maxFrame = totalFrame;
            com.framePerSec = constFramePerSec;
            com.spriteNamePrefix = prefix;
            com.playType = playType;
            com.Play();       
        }

        public static PlaySequenceFrameOld GetAnimateCom(GameObject go)
        {
            PlaySequenceFrameOld given = go.GetComponent<PlaySequenceFrameOld>();
            if (given == null)
            {
                given = go.AddComponent<PlaySequenceFrameOld>();
            }
            return given;
        }


        public static void RemoveAnimateCom(GameObject go)
        {
            PlaySequenceFrameOld given = go.GetComponent<PlaySequenceFrameOld>();
            if (given != null)
            {               
                GameObject.Destroy(go.GetComponent<PlaySequenceFrameOld>());
            }
        }


    }
}
