/*
 * Shows a percentage on NGUI widgets: either scales the progress sprite's width or sets its
 * fillAmount. It optionally writes "N%" into a label. The float overload turns a 0–1 fraction into
 * an integer percent.
 */
using UnityEngine;
using System;
using SOLMEREN.Common.Model;

namespace SOLMEREN.Common.View
{
    /// <summary>
    /// 进度条
    /// </summary>
    public class ProgressBar : MonoBehaviour
    {
        public enum ImageType
        {
            /// <summary>
            /// 设置根据Width值屏蔽疑问
            /// </summary>
            Width,
            FillAmount,
        };

        /// <summary>
        /// 进度条图片
        /// </summary>
        public UISprite ProgressBg;

        /// <summary>
        /// 进度条进度图片
        /// </summary>
        public UISprite ProgressImg;

        /// <summary>
        /// 进度条进度提示文本
        /// </summary>
        public UILabel ProgressText;

        /// <summary>
        /// 类型
        /// </summary>
        public ImageType type;
        /// <summary>
        /// 设置精灵图片的宽度，此值相当于最大值
        /// </summary>
        public int totalWidth = -1;

        public void SetProgress(float progress = 0)
        {
            // Floors to a whole percent; for example 0.456 becomes 45.
            SetProgress((int)Math.Floor(progress * 100));
        }
        /// <summary>
        /// 设置进度条的值
        /// </summary>
        /// <param name="progress"></param>
        public void SetProgress(int progress = 0)
        {
            switch (type)
            {
                case ImageType.Width:
                    if (ProgressImg != null && ProgressBg != null)
                    {
                        // Integer arithmetic on the full width: with totalWidth 200 and progress
                        // 45 the width is 200 * 45 / 100 = 90. With totalWidth -1 the background
                        // sprite's width is the base.
                        ProgressImg.width = (totalWidth == -1 ? ProgressBg.width : totalWidth) * progress / 100;
                        // Only the explicit totalWidth is clamped; widths taken from ProgressBg
                        // are not capped.
                        if (totalWidth != -1 && ProgressImg.width >= totalWidth)
                        {
                            ProgressImg.width = totalWidth;
                        }
                    }
                    break;
                case ImageType.FillAmount:
                    if (ProgressImg != null && ProgressBg != null)
                    {
                        // Maps 0–100 to 0–1, so 45 gives 0.45. Both sprites must be set even
                        // though only ProgressImg is changed.
                        ProgressImg.fillAmount = progress * 0.01f;
                    }
                    break;
            }
            if (ProgressText != null)
            {
                // The label shows the raw percent, so values outside 0–100 appear as they are.
                GalveDor.TextAddFunc.SetText(ProgressText, progress.ToString() + "%");
            }
        }
    }
}
