/*
 * Resizes a GameObject, or a UIPanel clip region, once in Start to fit the current screen against
 * a 16:9 design of 1920x1080 units. The ratio (Screen.width/16*9)/Screen.height is above 1 on
 * screens wider than 16:9 and below 1 on taller ones. Each mode stretches, uniformly scales or
 * widens on one or both sides of that test.
 */
using UnityEngine;

namespace SOLMEREN.Lib
{
    class SetScale : MonoBehaviour
    {
        //布局模式
        public enum mode
        {
            //全屏铺满显示全部内容
            fullScreenAllContent,
            //全屏铺满并且不变形
            fullScreenKeepScale,
            //宽度铺满全屏
            fullForizontalKeepScale,
            //全屏竖直保持显示全部
            fullVerticalKeepHorizontal,
            //全屏水平保持显示全部
            fullHorizontalKeepVertical,
            //全屏拉伸scrowview
            fullScrowView
        }
        //统一设置为这个布局模式
        public mode m_mode = mode.fullScreenKeepScale;
        // Use this for initialization
        void Start()
        {
            switch (m_mode)
            {
                case mode.fullScreenAllContent:
                    // For 2400x1080 the ratio is 1350/1080 = 1.25, so X scales by 1.25; for
                    // 1440x1080, Y scales by 1920/1440 ≈ 1.333.
                    if ((Screen.width / 16f * 9f) / Screen.height > 1)
                    {
                        gameObject.transform.localScale = new Vector3((Screen.width / 16f * 9f) / Screen.height, 1.0f, 1.0f);
                    }
                    else
                    {
                        gameObject.transform.localScale = new Vector3(1, (Screen.height / 9f * 16f) / Screen.width, 1.0f);
                    }
                    break;
                case mode.fullScreenKeepScale:
                    if ((Screen.width / 16f * 9f) / Screen.height > 1)
                    {
                        // The same factor on both axes covers the screen without distortion,
                        // cropping the other axis.
                        gameObject.transform.localScale = new Vector3((Screen.width / 16f * 9f) / Screen.height, (Screen.width / 16f * 9f) / Screen.height, 1.0f);
                    }
                    else
                    {
                        gameObject.transform.localScale = new Vector3((Screen.height / 9f * 16f) / Screen.width, (Screen.height / 9f * 16f) / Screen.width, 1.0f);
                    }
                    break;

                case mode.fullForizontalKeepScale:
                    // Only wider screens change; taller screens keep scale 1.
                    if ((Screen.width / 16f * 9f) / Screen.height > 1)
                    {
                        gameObject.transform.localScale = new Vector3((Screen.width / 16f * 9f) / Screen.height, 1.0f, 1.0f);
                    }
                    break;

                case mode.fullVerticalKeepHorizontal:
                    // Only taller screens change; an exact 16:9 screen (ratio 1) is left alone.
                    if ((Screen.width / 16f * 9f) / Screen.height < 1)
                    {
                        gameObject.transform.localScale = new Vector3(1, (Screen.height / 9f * 16f) / Screen.width, 1.0f);
                    }
                    break;

                case mode.fullHorizontalKeepVertical:
                    if ((Screen.width / 16f * 9f) / Screen.height > 1)
                    {
                        // This behaves the same as fullForizontalKeepScale.
                        gameObject.transform.localScale = new Vector3((Screen.width / 16f * 9f) / Screen.height, 1.0f, 1.0f);
                    }
                    break;
                case mode.fullScrowView:
                    if (gameObject.GetComponent<UIPanel>())
                    {
                        if ((Screen.width / 16f * 9f) / Screen.height > 1)
                        {
                            // The clip width grows by the extra design width around an unchanged
                            // center; for 2400x1080 that is 1920*1.25 - 1920 = 480.
                            float offset = 1920 * ((Screen.width / 16f * 9f) / Screen.height) - 1920;
                            gameObject.GetComponent<UIPanel>().baseClipRegion = gameObject.GetComponent<UIPanel>().baseClipRegion +
                           new Vector4(0, 0f, offset, 0f);
                        }
                        else
                        {
                            // On taller screens the clip height grows instead, for example by
                            // 1080*1.333 - 1080 ≈ 360 at 1440x1080.
                            float offset = 1080 * ((Screen.height / 9f * 16f) / Screen.width) - 1080;
                            gameObject.GetComponent<UIPanel>().baseClipRegion = gameObject.GetComponent<UIPanel>().baseClipRegion +
                           new Vector4(0, 0f, 0, offset);
                        }

                    }
                    break;
                default:
                    break;
            }
        }
    }
}
