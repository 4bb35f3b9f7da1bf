/*
 * Extension methods that give UILabel and UnityEngine.UI Text the same SetText call, plus GetText
 * for UILabel; each one reads or writes the text property.
 */
using UnityEngine.UI;

namespace GalveDor
{
    public static class TextAddFunc
    {
        public static void SetText(this UILabel label, string text)
        {
            label.text = text;
        }

        public static void SetText(this Text text, string value)
        {
            text.text = value;
        }

        public static string GetText(this UILabel label)
        {
            return label.text;
        }
    }
}
