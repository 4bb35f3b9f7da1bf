/*
 * Gives a UI button a visual press effect chosen by pressType. Start adds OnPressShowXiaoGuo to
 * the object's UIEventListener press event. On press down it runs the Do method for the type, and
 * on release it runs the matching Undo method; the none type does nothing. Each Do method saves
 * the current scale, color or flip into the nature fields before changing them, and its Undo puts
 * those saved values back. A release is therefore expected after the press it pairs with.
 */
using UnityEngine;
using SOLMEREN.Lib;

public class ButtonEx : MonoBehaviour
{
    public enum PressType
    {
        none,
        Close,
        Submit,
        LeftAndRight,
        Vertical,
        BuyBtn
    }
    /// <summary>
    /// Set in the Inspector; it picks which Do/Undo pair the press handler runs.
    /// </summary>
    public PressType pressType;
    /// <summary>
    /// Flip state that DoVertical saves and UndoVertical puts back.
    /// </summary>
    UIBasicSprite.Flip natureflip;

    /// <summary>
    /// These start as unit scale and opaque white, which is what an Undo restores if no Do ran
    /// before it.
    /// </summary>
    Vector3 natureScale = Vector3.one;
    Color natureColor = ColorUtil.GetColorByString("FFFFFFFF");
	// Use this for initialization
	void Start ()
	{
	    // Using += keeps any other press handlers already on this listener.
	    UIEventListener.Get(gameObject).onPress += OnPressShowXiaoGuo;
	}

    /// <summary>
    /// isPressed is true on press down and false on release. Both switches list the same types, so
    /// every change made on press is undone on release.
    /// </summary>
    void OnPressShowXiaoGuo(GameObject Button,bool isPressed)
    {
        if (isPressed)
        {
            switch (pressType)
            {
                case PressType.Close:
                    DoClose();
                    break;
                case PressType.Submit:
                    DoSubmit();
                    break;
                case PressType.LeftAndRight:
                    DoLeftAndRight();
                    break;
                case PressType.Vertical:
                    DoVertical();
                    break;
                case PressType.BuyBtn:
                    DoBuyBtn();
                    break;
            }
        }
        else
        {
            switch (pressType)
            {
                case PressType.Close:
                    UndoClose();
                    break;
                case PressType.Submit:
                    UndoSubmit();
                    break;
                case PressType.LeftAndRight:
                    UndoLeftAndRight();
                    break;
                case PressType.Vertical:
                    UndoVertical();
                    break;
                case PressType.BuyBtn:
                    UndoBuyBtn();
                    break;
            }
        }
    }

    void DoLeftAndRight()
    {
        natureScale = gameObject.transform.localScale;
        natureColor = gameObject.GetComponent<UISprite>().color;
        // Sets an absolute scale of 1.25, not one relative to the saved scale. The two-argument
        // Vector3 constructor sets the z scale to 0.
        gameObject.transform.localScale = new Vector3(1.25f, 1.25f);
        gameObject.GetComponent<UISprite>().color = ColorUtil.GetColorByString("DDDDDDFF");
    }

    void UndoLeftAndRight()
    {
        gameObject.transform.localScale = natureScale;
        gameObject.GetComponent<UISprite>().color = natureColor;
    }

    void DoClose()
    {
        natureScale = gameObject.transform.localScale;
        natureColor = gameObject.GetComponent<UISprite>().color;
        gameObject.transform.localScale = new Vector3(1.1f, 1.1f);
        gameObject.GetComponent<UISprite>().color = ColorUtil.GetColorByString("DDDDDDFF"); 
    }

    void UndoClose()
    {
        gameObject.transform.localScale = natureScale;
        gameObject.GetComponent<UISprite>().color = natureColor;
    }

    /// <summary>
    /// Turns off a running Animator first, so it does not drive the object while the button is
    /// shrunk.
    /// </summary>
    void DoSubmit()
    {
        natureScale = gameObject.transform.localScale;
        natureColor = gameObject.GetComponent<UISprite>().color;
        if (gameObject.GetComponent<Animator>() && gameObject.GetComponent<Animator>().enabled)
        {
            gameObject.GetComponent<Animator>().enabled = false;
        }
        gameObject.transform.localScale = new Vector3(0.95f, 0.95f);
        gameObject.GetComponent<UISprite>().color = ColorUtil.GetColorByString("DDDDDDFF");
    }

    void UndoSubmit()
    {
        // Turns on any Animator that exists and is disabled, then restores the saved scale. The
        // color is set to opaque white, not to the saved natureColor.
        if (gameObject.GetComponent<Animator>() && !gameObject.GetComponent<Animator>().enabled)
        {
            gameObject.GetComponent<Animator>().enabled = true;
        }
        gameObject.transform.localScale = natureScale;
        gameObject.GetComponent<UISprite>().color = ColorUtil.GetColorByString("FFFFFFFF");
    }
    /// <summary>
    /// Only the scale changes here; the color and any Animator are left alone.
    /// </summary>
    void DoBuyBtn()
    {
        natureScale = gameObject.transform.localScale;
        gameObject.transform.localScale = new Vector3(0.95f, 0.95f);
    }

    void UndoBuyBtn()
    {
        gameObject.transform.localScale = natureScale;
    }
	
	/// <summary>
	/// Toggles only the vertical part of the flip and keeps the horizontal part: Nothing and
	/// Vertically swap, and Horizontally and Both swap. UndoVertical restores the saved flip
	/// instead of toggling again.
	/// </summary>
	void DoVertical () {
        natureflip = gameObject.GetComponent<UISprite>().flip;
        switch (natureflip)
        {
            case UIBasicSprite.Flip.Nothing:
                gameObject.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Vertically;
                break;
            case UIBasicSprite.Flip.Horizontally:
                gameObject.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Both;
                break;
            case UIBasicSprite.Flip.Vertically:
                gameObject.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Nothing;
                break;
            case UIBasicSprite.Flip.Both:
                gameObject.GetComponent<UISprite>().flip = UIBasicSprite.Flip.Horizontally;
                break;
        }
	}

    void UndoVertical()
    {
        gameObject.GetComponent<UISprite>().flip = natureflip;
    }

}
