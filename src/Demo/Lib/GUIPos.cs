/*
 * Scales rectangles laid out for a 1920×1080 screen to the current resolution: x and width by
 * Screen.width/1920, y and height by Screen.height/1080. For example, on 1280×720 the rect (960,
 * 540, 192, 108) becomes (640, 360, 128, 72).
 */
using UnityEngine;

namespace Demo.Lib
{
    class GUIPos
    {
        static public float UnitW
        {
            get
            {
                return Screen.width / 1920f;
            }
        }
        static public float UnitH
        {
            get
            {
                return Screen.height / 1080f;
            }
        }

        public static Rect GetRealRect(Rect solideRect)
        {
            var realRect = new Rect(solideRect.x * GUIPos.UnitW,
                solideRect.y * GUIPos.UnitH,
                solideRect.width * GUIPos.UnitW,
                solideRect.height * GUIPos.UnitH);
            return realRect;
        }
    }
}
