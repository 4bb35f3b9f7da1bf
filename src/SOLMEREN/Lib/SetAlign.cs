/*
 * Shifts a UI element toward a screen edge by the extra margin the screen has beyond a 1920x1080
 * design. The first Awake of any instance computes static scales and offsets from Screen, and
 * later instances reuse them without recomputing. The mode picks the shift direction, and the
 * ScrowView modes also widen the UIPanel clip region. Any TweenPosition endpoints move by the same
 * offset.
 */
using UnityEngine;

namespace SOLMEREN.Lib
{
    class SetAlign : MonoBehaviour
    {
        public enum Mode
        {
            None = 0,
            Left,
            Right,
            Top,
            Bottom,
            Left_Top,
            Right_Top,
            Left_Bottom,
            Right_Bottom,

            Left_ScrowView,
            Stop_Left_ScrowView,
            Right_ScrowView,
            Stop_Right_ScrowView,

        }


        public Mode m_mode;
        private static float scaleV = 1.0f;
        private static float scaleH = 1.0f;
        private static bool scaleClaced = false;
        public static float offsetV = 0.0f;
        public static float offsetH = 0.0f;
        private void Awake()
        {
            if (!scaleClaced)
            {
                float width = Screen.width;
                float height = Screen.height;
                // The aspect is capped at 2:1, so 2400x1080 is treated as 2160x1080.
                if (width / height > 2) width = height * 2;
                // Only one axis scales: 2160x1080 gives scaleH 1215/1080 = 1.125, while 1440x1080
                // gives scaleV 1920/1440 ≈ 1.333.
                if ((width / 16 * 9) / height > 1)
                    scaleH = ((width / 16 * 9) / height);
                else
                    scaleV = ((height / 9 * 16) / width);
                offsetV = (1080 * scaleV - 1080) / 2;
                // This is half the extra design width per side: 1.125 gives (2160 - 1920) / 2 =
                // 120, and the untouched axis stays at 0.
                offsetH = (1920 * scaleH - 1920) / 2;
                scaleClaced = true;
            }

            Vector3 offset = Vector3.zero;

            switch (m_mode)
            {
                case SetAlign.Mode.Left:
                    offset = new Vector3(-offsetH, 0.0f, 0.0f);
                    break;
                case SetAlign.Mode.Right:
                    offset = new Vector3(offsetH, 0.0f, 0.0f);
                    break;
                case SetAlign.Mode.Top:
                    offset = new Vector3(0.0f, offsetV, 0.0f);
                    break;
                case SetAlign.Mode.Bottom:
                    offset = new Vector3(0.0f, -offsetV, 0.0f);
                    break;
                case SetAlign.Mode.Left_Top:
                    offset = new Vector3(-offsetH, offsetV, 0.0f);
                    break;
                case SetAlign.Mode.Right_Top:
                    offset = new Vector3(offsetH, offsetV, 0.0f);
                    break;
                case SetAlign.Mode.Left_Bottom:
                    offset = new Vector3(-offsetH, -offsetV, 0.0f);
                    break;
                case SetAlign.Mode.Right_Bottom:
                    offset = new Vector3(offsetH, -offsetV, 0.0f);
                    break;
                case SetAlign.Mode.Stop_Left_ScrowView:
                    // baseClipRegion is center x, center y, width, height; moving the center by
                    // half the added width keeps the left edge and extends the right edge by
                    // offsetH.
                    if (gameObject.GetComponent<UIPanel>())
                        gameObject.GetComponent<UIPanel>().baseClipRegion = gameObject.GetComponent<UIPanel>().baseClipRegion +
                      new Vector4(offsetH / 2, 0f, offsetH, 0f);
                    break;
                case SetAlign.Mode.Left_ScrowView:

                    // Here the clip widens by 2*offsetH with its center moved +offsetH, while the
                    // object moves -offsetH, so the world center stays and both edges extend by
                    // offsetH.
                    if (gameObject.GetComponent<UIPanel>())
                        gameObject.GetComponent<UIPanel>().baseClipRegion = gameObject.GetComponent<UIPanel>().baseClipRegion +
                            new Vector4(offsetH, 0f, offsetH * 2, 0f);
                    
                    offset = new Vector3(-offsetH, 0.0f, 0.0f);
                    break;
                case SetAlign.Mode.Stop_Right_ScrowView:
                    if (gameObject.GetComponent<UIPanel>())
                        gameObject.GetComponent<UIPanel>().baseClipRegion = gameObject.GetComponent<UIPanel>().baseClipRegion +
                            new Vector4(-offsetH / 2, 0f, offsetH, 0f);
                    break;
                case SetAlign.Mode.Right_ScrowView:
                    if (gameObject.GetComponent<UIPanel>())
                        gameObject.GetComponent<UIPanel>().baseClipRegion = gameObject.GetComponent<UIPanel>().baseClipRegion +
                           new Vector4(-offsetH, 0f, offsetH * 2, 0f);
                    
                    offset = new Vector3(offsetH, 0.0f, 0.0f);
                    break;
                default:
                    break;
            }
            // None and the Stop modes leave offset at zero, so their position is unchanged.
            transform.localPosition += offset;
            TweenPosition tp = GetComponent<TweenPosition>();
            if (tp != null)
            {
                // Tween endpoints move too, otherwise the first tween would snap the element back
                // to its unshifted place.
                tp.from += offset;
                tp.to += offset;
            }
        }

    }
}
