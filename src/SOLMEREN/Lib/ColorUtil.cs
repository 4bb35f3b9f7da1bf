/*
 * Turns a hex color string into a Unity Color by parsing each two-digit byte and scaling it to the
 * 0 to 1 range; a non-hex digit makes int.Parse throw.
 */
namespace SOLMEREN.Lib
{
    using System.Globalization;
    using UnityEngine;

    public class ColorUtil
    {
        public static Color GetColorByString(string s)
        {
            int a = 0;
            int b = 0;
            int c = 0;
            // Alpha defaults to 255, so six-digit input comes out fully opaque.
            int alpha = 0xff;
            // A leading '#' is not stripped, so "#FF8000" (length 7) matches neither branch and
            // yields opaque black.
            if (s.Length == 8)
            {
                a = int.Parse(s.Substring(0, 2), NumberStyles.HexNumber);
                b = int.Parse(s.Substring(2, 2), NumberStyles.HexNumber);
                c = int.Parse(s.Substring(4, 2), NumberStyles.HexNumber);
                alpha = int.Parse(s.Substring(6, 2), NumberStyles.HexNumber);
            }
            else if (s.Length == 6)
            {
                a = int.Parse(s.Substring(0, 2), NumberStyles.HexNumber);
                b = int.Parse(s.Substring(2, 2), NumberStyles.HexNumber);
                c = int.Parse(s.Substring(4, 2), NumberStyles.HexNumber);
            }
            // Example: "FF8000" gives (1, 128/255 ≈ 0.502, 0, 1).
            return new Color(((float) a) / 255f, ((float) b) / 255f, ((float) c) / 255f, ((float) alpha) / 255f);
        }
    }
}
