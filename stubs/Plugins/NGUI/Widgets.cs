// Stands in for the NGUI plug-in: widgets, labels, sprites, textures, panels, atlases, fonts and HUD text.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }

    // The nearest widget or panel above this one.
    public UIRect parent
    {
        get { return transform.parent != null ? transform.parent.GetComponentInParent<UIRect>() : null; }
    }
}

public class UIWidget : UIRect
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    public Color color = new Color(1f, 1f, 1f, 1f);
    public Pivot pivot = Pivot.Center;
    public int depth;
    /// <summary>
    /// These are plain fields here, so any size sticks, while NGUI's width and height properties
    /// raise values below the widget's minimum size.
    /// </summary>
    public int width = 100;
    public int height = 100;

    public override float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    public Vector2 localSize
    {
        get { return new Vector2(width, height); }
    }
}

public class UIBasicSprite : UIWidget
{
    public enum Type
    {
        Simple,
        Sliced,
        Tiled,
        Filled,
        Advanced,
    }

    public enum FillDirection
    {
        Horizontal,
        Vertical,
        Radial90,
        Radial180,
        Radial360,
    }

    public enum Flip
    {
        Nothing,
        Horizontally,
        Vertically,
        Both,
    }

    public Type type = Type.Simple;
    public FillDirection fillDirection = FillDirection.Radial360;
    public Flip flip = Flip.Nothing;
    [SerializeField] float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = value < 0f ? 0f : value > 1f ? 1f : value; }
    }
}

public class UISprite : UIBasicSprite
{
    UIAtlas mAtlas;
    public string spriteName;

    // Art is not copied by Instantiate, and a placeholder gets no atlas of its own.
    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture;
}

public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Shadow,
        Outline,
        Outline8,
    }

    public enum Overflow
    {
        ShrinkContent,
        ClampContent,
        ResizeFreely,
        ResizeHeight,
    }

    /// <summary>
    /// A plain field here, so null stays null, while NGUI's text property stores an empty string
    /// for null.
    /// </summary>
    public string text = "";
    public int fontSize = 16;
    UIFont mFont;
    public Effect effectStyle = Effect.None;
    public Color effectColor = new Color(0f, 0f, 0f, 1f);
    public Vector2 effectDistance = new Vector2(1f, 1f);
    public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f, 1f);
    public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
    public Overflow overflowMethod = Overflow.ShrinkContent;
    public int maxLineCount;

    public UIFont bitmapFont
    {
        get { return mFont; }
        set { mFont = value; }
    }
}

public static class NGUIText
{
    public enum Alignment
    {
        Automatic,
        Left,
        Center,
        Right,
        Justified,
    }
}

public class UIAtlas : MonoBehaviour
{
}

public class UIFont : MonoBehaviour
{
}

public class UIPanel : UIRect
{
    [SerializeField] float mAlpha = 1f;
    public int depth;
    public int sortingOrder;
    public Vector2 clipOffset;
    public Vector4 baseClipRegion = new Vector4(0f, 0f, 300f, 200f);

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = value < 0f ? 0f : value > 1f ? 1f : value; }
    }

    // The clip region as (centre x, centre y, width, height), moved by the clip offset.
    public Vector4 finalClipRegion
    {
        // This stub always builds the region from the base region, while NGUI's panel gives the
        // screen's size when it does not clip.
        get { return new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, baseClipRegion.z, baseClipRegion.w); }
    }

    public void SetRect(float x, float y, float width, float height)
    {
        baseClipRegion = new Vector4(x + width * 0.5f, y + height * 0.5f, width, height);
    }

    // Nothing is drawn here, so there is no geometry to rebuild.
    public void Refresh()
    {
    }
}

// Floating texts (damage, gold) shown as child labels for their stay time plus one second.
public class HUDText : MonoBehaviour
{
    class Entry
    {
        public UILabel label;
        public float end;
    }

    readonly List<Entry> mList = new List<Entry>();
    float mTime;

    public void Add(object obj, Color c, float stayDuration)
    {
        GameObject go = new GameObject("HUDText" + mList.Count);
        go.transform.SetParent(transform, false);
        go.layer = gameObject.layer;
        UILabel label = go.AddComponent<UILabel>();
        label.text = obj == null ? "" : obj.ToString();
        label.color = c;
        // Labels sit still at full alpha in this stub, while NGUI's HUD text moves, fades and
        // scales them along curves.
        mList.Add(new Entry { label = label, end = mTime + stayDuration + 1f });
    }

    protected virtual void Update()
    {
        mTime += Time.deltaTime;
        for (int i = mList.Count - 1; i >= 0; i--)
        {
            if (mList[i].end <= mTime)
            {
                if (mList[i].label != null)
                {
                    Destroy(mList[i].label.gameObject);
                }
                mList.RemoveAt(i);
            }
        }
    }
}

// A sprite that can be shown grey; a disabled one is grey and its collider takes no clicks.
public class UISprite_shader : UISprite
{
    public bool isGray;

    public void SetGray()
    {
        isGray = true;
    }

    public void SetNormal()
    {
        isGray = false;
    }

    public void SetEnabled(bool isEnabled)
    {
        isGray = !isEnabled;
        Collider col = GetComponent<Collider>();
        if (col != null)
        {
            col.enabled = isEnabled;
        }
    }
}
