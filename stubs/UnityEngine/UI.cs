// Stands in for the Unity engine: UnityEngine.UI (Text, Image, Button, InputField, GridLayoutGroup) as plain state, and the UnityEngine.EventSystems pointer handlers.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        [field: SerializeField] public Sprite sprite { get; set; }
    }

    public class Text : Behaviour
    {
        const int fontSize = 14;

        [field: SerializeField] public string text { get; set; } = "";

        // Lines of the text, wrapped at the rect's width with square glyphs of the font size.
        public float preferredHeight
        {
            get
            {
                float width = transform is RectTransform rt ? rt.sizeDelta.x : 0f;
                int perLine = width >= fontSize ? (int)(width / fontSize) : int.MaxValue, lines = 0;
                foreach (string line in (text ?? "").Split('\n'))
                {
                    lines += line.Length == 0 ? 1 : (line.Length - 1) / perLine + 1;
                }
                return lines * fontSize;
            }
        }
    }

    public class Button : Behaviour { }

    public class InputField : Behaviour
    {
        [field: SerializeField] public string text { get; set; } = "";
    }

    public class GridLayoutGroup : Behaviour
    {
        [field: SerializeField] public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
        [field: SerializeField] public Vector2 spacing { get; set; }
        [field: SerializeField] public int constraintCount { get; set; } = 2;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
