// Stands in for the Unity engine: the immediate-mode GUI (GUI, GUIStyle, TextAnchor, TextEditor and the clipboard); nothing is drawn and no button is ever pressed.
namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        public string name { get; set; } = "";
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }

        public static implicit operator GUIStyle(string str) { return new GUIStyle { name = str }; }
    }

    // The system clipboard, kept in memory.
    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }

    public class TextEditor
    {
        string selected = "";

        public string text { get; set; } = "";

        public void SelectAll() { selected = text ?? ""; }
        public void Copy() { if (selected.Length > 0) GUIUtility.systemCopyBuffer = selected; }
    }

    public static class GUI
    {
        public static bool Button(Rect position, string text) { return false; }
        public static bool Button(Rect position, string text, GUIStyle style) { return false; }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static void DrawTexture(Rect position, Texture image) { }
    }
}
