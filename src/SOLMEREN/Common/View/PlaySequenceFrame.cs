/*
 * Plays a frame animation on an NGUI UISprite by switching spriteName to prefix plus frame index
 * at framePerSec. Update works out the frame from the accumulated play time, and Pause, Continue
 * and Play switch the state flag that Update checks. Loop mode can hold on the last frame for
 * interval seconds before resuming. Once mode pauses near the end. The static helpers attach or
 * reuse the component on a GameObject and set it up for playback.
 */
using UnityEngine;

namespace SOLMEREN.Common.View
{
    public class PlaySequenceFrame : MonoBehaviour
    {
        /// <summary>
        /// UISprite对象
        /// </summary>
        public UISprite spritePao;
        /// <summary>
        /// 总帧数
        /// </summary>
        public int maxFrame = 8;
        /// <summary>
        /// 开始偏移帧数
        /// </summary>
        public int startOffset;
        /// <summary>
        /// 每秒播放多少帧X
        /// </summary>
        public int framePerSec = 8;
        /// <summary>
        /// 命名前缀
        /// </summary>
        public string spriteNamePrefix = string.Empty;
        /// <summary>
        /// 播放类型
        /// </summary>
        public PlayType playType = PlayType.Loop;

        /// <summary>
        /// 间隔的时间,只在循环类型动画中有使用,0表示不间隔
        /// </summary>
        public float interval = 0f;

        /// <summary>
        /// 可以间隔
        /// </summary>
        private bool canInterval;

        /// <summary>
        /// 间隔上次经过的时间S
        /// </summary>
        private float intervalLastTime;
        /// <summary>
        /// 播放动画时间
        /// </summary>
        private float time;
        /// <summary>
        /// 上一帧
        /// </summary>
        private int lastFrameIndex = 0;
        /// <summary>
        /// 状态
        /// </summary>
        private int state = 1;
        /// <summary>
        /// 当前图片
        /// </summary>
        private int spriteIndex = 0;

        private void Awake()
        {
            // Falls back to a UISprite on the same GameObject when none was assigned in the
            // inspector.
            if(!spritePao)
            {
                spritePao = GetComponent<UISprite>();
            }
        }
        
        private void Update()
        {
            //播放中
            if(state == 1)
            {
                //添加时间
                time += Time.deltaTime;

                //算出当前帧
                spriteIndex = (int)(time * framePerSec) + startOffset;

                //改变帧
                if ((int)playType == (int)PlayType.Once && spriteIndex >= (maxFrame - 1))
                {
                    Pause();
                    return;
                }
                else
                {
                    // The shown frame is one past the raw index, wrapped by maxFrame. Example: raw
                    // index 9 with 8 frames shows frame 2.
                    spriteIndex = (spriteIndex + 1) % maxFrame;
                    //图片不是上一帧时
                    if (lastFrameIndex != spriteIndex)
                    {
                        // The sprite name is set only when the frame changes. canInterval is then
                        // raised so the loop pause below can fire once per pass through the last
                        // frame.
                        spritePao.spriteName = spriteNamePrefix + spriteIndex;
                        lastFrameIndex = spriteIndex;
                        canInterval = true;
                    }
                }
            }

            //播放结束时间隔
            if (playType == PlayType.Loop && interval > 0 && lastFrameIndex == (startOffset + maxFrame - 1) % maxFrame && canInterval)
            {
                if (intervalLastTime < interval)
                {
                    // Pausing stops time from growing, so after the wait the loop continues from
                    // the same point.
                    Pause();
                    intervalLastTime += Time.deltaTime;
                }
                else
                {
                    // Clearing canInterval keeps the next Update from pausing again on the same
                    // frame; only a frame change raises it again.
                    canInterval = false;
                    intervalLastTime = 0;
                    Continue();
                }
            }
        }
        /// <summary>
        /// 重置
        /// </summary>
        public void Reset()
        {
            // lastFrameIndex is left as it is, so if the first frame after a restart matches it,
            // the sprite is not set again.
            time = 0;
            spriteIndex = 0;
        }

        /// <summary>
        /// 暂停
        /// </summary>
        public void Pause()
        {
            state = 0;
        }

        /// <summary>
        /// 继续
        /// </summary>
        public void Continue()
        {
            state = 1;
        }

        /// <summary>
        /// 播放
        /// </summary>
        public void Play()
        {
            Reset();
            state = 1;
        }

        /// <summary>
        /// 播放动画，调用完后只需显示对应节点，动画便会播放
        /// </summary>
        /// <param name="go">动画节点</param>
        /// <param name="prefix">动画前缀</param>
        /// <param name="totalFrame">总帧数</param>
        /// <param name="constFramePerSec">每秒播放帧数</param>
        public static void PlayAnimate(GameObject go, string prefix, int totalFrame, int constFramePerSec = 8, PlayType playType = PlayType.Loop)
        {
            // Reuses an existing component or adds one. startOffset and interval keep whatever
            // values the component already had.
            PlaySequenceFrame animate = GetAnimateCom(go);

            animate.spritePao = go.GetComponent<UISprite>();
            animate.maxFrame = totalFrame;
            animate.framePerSec = constFramePerSec;
            animate.spriteNamePrefix = prefix;
            animate.playType = playType;

            animate.Play();
        }

        /// <summary>
        /// 获取AnimateCom组件
        /// </summary>
        public static PlaySequenceFrame GetAnimateCom(GameObject go)
        {
            PlaySequenceFrame com = go.GetComponent<PlaySequenceFrame>();

            if (com == null)
            {
                com = go.AddComponent<PlaySequenceFrame>();
            }

            return com;
        }

        /// <summary>
        /// 移除组件
        /// </summary>
        public static void RemoveAnimateCom(GameObject go)
        {
            PlaySequenceFrame com = go.GetComponent<PlaySequenceFrame>();

            if (com != null)
            {
                // Unity's Destroy removes the component at the end of the current frame, not at
                // once.
                Destroy(go.GetComponent<PlaySequenceFrame>());
            }
        }

    }
}
