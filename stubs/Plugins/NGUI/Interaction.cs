// Stands in for the NGUI plug-in: event delegates, event listener, buttons, toggles, inputs, drag items and NGUITools.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// A callback; one on a MonoBehaviour's named method also keeps target and method name, so that Instantiate
// points the copy at the cloned target (then it is called by reflection).
[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;
    Callback mCallback;
    public bool oneShot;

    public EventDelegate(Callback call)
    {
        mCallback = call;
        if (call != null && call.Target is MonoBehaviour mb && !call.Method.Name.Contains("<"))
        {
            mTarget = mb;
            mMethodName = call.Method.Name;
        }
    }

    public bool isValid
    {
        get { return mCallback != null || (mTarget != null && !string.IsNullOrEmpty(mMethodName)); }
    }

    bool Matches(Callback call)
    {
        return mCallback != null ? mCallback == call : call != null && ReferenceEquals(mTarget, call.Target) && mMethodName == call.Method.Name;
    }

    public bool Execute()
    {
        if (mCallback == null && mTarget != null && !string.IsNullOrEmpty(mMethodName))
        {
            MethodInfo m = mTarget.GetType().GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m != null)
            {
                mCallback = (Callback)Delegate.CreateDelegate(typeof(Callback), mTarget, m);
            }
        }
        if (mCallback == null)
        {
            return false;
        }
        mCallback();
        return true;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        foreach (EventDelegate del in list.ToArray())
        {
            if (del == null || !list.Contains(del))
            {
                continue;
            }
            if (del.oneShot)
            {
                list.Remove(del);
            }
            del.Execute();
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        return Add(list, callback, false);
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null || callback == null)
        {
            return null;
        }
        foreach (EventDelegate del in list)
        {
            if (del != null && del.Matches(callback))
            {
                return del;
            }
        }
        EventDelegate added = new EventDelegate(callback) { oneShot = oneShot };
        list.Add(added);
        return added;
    }

    public static void Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
        {
            return;
        }
        list.Clear();
        Add(list, callback);
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
        {
            return false;
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null && list[i].Matches(callback))
            {
                list.RemoveAt(i);
                return true;
            }
        }
        return false;
    }
}

// Per-object event hooks; the input side raises them by SendMessage("OnClick"), ("OnPress", bool), ...
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    /// <summary>
    /// Only these five hooks exist here; NGUI's UIEventListener also has onSelect, onScroll,
    /// onDrop, onKey, onDoubleClick and more.
    /// </summary>
    public VoidDelegate onClick;
    public VoidDelegate onDragEnd;
    public BoolDelegate onPress;
    public BoolDelegate onHover;
    public VectorDelegate onDrag;

    protected virtual void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }

    protected virtual void OnPress(bool isPressed)
    {
        if (onPress != null)
        {
            onPress(gameObject, isPressed);
        }
    }

    protected virtual void OnHover(bool isOver)
    {
        if (onHover != null)
        {
            onHover(gameObject, isOver);
        }
    }

    protected virtual void OnDrag(Vector2 delta)
    {
        if (onDrag != null)
        {
            onDrag(gameObject, delta);
        }
    }

    protected virtual void OnDragEnd()
    {
        if (onDragEnd != null)
        {
            onDragEnd(gameObject);
        }
    }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }
}

/// <summary>
/// Only normalSprite exists here, with no onClick list, state colours or hover and pressed sprites,
/// so clicking this UIButton runs nothing, unlike NGUI's.
/// </summary>
public class UIButton : MonoBehaviour
{
    [SerializeField] string mNormalSprite;

    // The sprite shown in the normal state; setting it shows it on this object's sprite.
    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null)
            {
                sprite.spriteName = value;
            }
        }
    }
}

public class UIToggle : MonoBehaviour
{
    public static UIToggle current;
    static readonly List<UIToggle> mActive = new List<UIToggle>();

    // Toggles sharing a non-zero group are radio buttons: turning one on turns the others off.
    public int group;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] bool mValue;

    public bool value
    {
        get { return mValue; }
        set
        {
            if (mValue == value)
            {
                return;
            }
            mValue = value;
            if (value && group != 0)
            {
                foreach (UIToggle other in mActive.ToArray())
                {
                    if (other != this && other.group == group)
                    {
                        other.value = false;
                    }
                }
            }
            UIToggle prev = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = prev;
        }
    }

    protected virtual void OnEnable()
    {
        mActive.Add(this);
    }

    protected virtual void OnDisable()
    {
        mActive.Remove(this);
    }

    protected virtual void OnClick()
    {
        if (enabled && !(group != 0 && mValue))
        {
            value = !mValue;
        }
    }
}

// Shows the activate list and hides the deactivate list while the toggle on this object is on (and the reverse).
public class UIToggledObjects : MonoBehaviour
{
    public List<GameObject> activate = new List<GameObject>();
    public List<GameObject> deactivate = new List<GameObject>();

    protected virtual void Awake()
    {
        UIToggle toggle = GetComponent<UIToggle>();
        if (toggle != null)
        {
            EventDelegate.Add(toggle.onChange, Toggle);
        }
    }

    public void Toggle()
    {
        bool val = UIToggle.current.value;
        foreach (GameObject go in activate)
        {
            if (go != null)
            {
                go.SetActive(val);
            }
        }
        foreach (GameObject go in deactivate)
        {
            if (go != null)
            {
                go.SetActive(!val);
            }
        }
    }
}

public class UIInput : MonoBehaviour
{
    /// <summary>
    /// NGUI also has Float, Alphanumeric, Username, Name and Filename validation.
    /// </summary>
    public enum Validation
    {
        None,
        Integer,
    }

    public Validation validation = Validation.None;
    public int characterLimit;
    /// <summary>
    /// Selection and typing are not simulated; this is a plain field, while NGUI's isSelected
    /// follows and sets input focus.
    /// </summary>
    public bool isSelected;
    // The label that shows the text.
    public UILabel label;
    [SerializeField] string mValue = "";

    // The text (shown in the label); an Integer input keeps only digits (and a leading minus), a limit cuts the rest.
    public string value
    {
        get { return mValue; }
        // Setting the value here runs no callbacks; NGUI's UIInput also fires its onChange list.
        set
        {
            string text = value ?? "";
            if (validation == Validation.Integer)
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                foreach (char ch in text)
                {
                    if ((ch >= '0' && ch <= '9') || (ch == '-' && sb.Length == 0))
                    {
                        sb.Append(ch);
                    }
                }
                text = sb.ToString();
            }
            if (characterLimit > 0 && text.Length > characterLimit)
            {
                text = text.Substring(0, characterLimit);
            }
            mValue = text;
            if (label != null)
            {
                label.text = text;
            }
        }
    }

    public string text
    {
        get { return value; }
        set { this.value = value; }
    }
}

// An item that follows the drag and is dropped where the drag ends.
public class UIDragDropItem : MonoBehaviour
{
    protected virtual void OnDrag(Vector2 delta)
    {
        transform.localPosition = transform.localPosition + (Vector3)delta;
    }

    protected virtual void OnDragEnd()
    {
        OnDragDropRelease(null);
    }

    // Called with the object under the drop point (none here, as nothing is hit-tested).
    protected virtual void OnDragDropRelease(GameObject surface)
    {
    }
}

// Passes drags on this object to its scroll view.
public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    protected virtual void OnDrag(Vector2 delta)
    {
        UIScrollView sv = scrollView != null ? scrollView : GetComponentInParent<UIScrollView>();
        if (sv != null && enabled)
        {
            sv.MoveRelative(delta);
        }
    }
}

/// <summary>
/// This plays only when Play is called; NGUI's UIPlayTween also starts on its trigger, which by
/// default is a click on the object.
/// </summary>
public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public int tweenGroup;
    public bool includeChildren;

    public void Play(bool forward)
    {
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>(true) : go.GetComponents<UITweener>();
        foreach (UITweener tw in tweens)
        {
            if (tw.tweenGroup == tweenGroup)
            {
                tw.Play(forward);
            }
        }
    }
}

public static class NGUITools
{
    /// <summary>
    /// This is a plain field starting at 1; NGUI reads and saves this volume in PlayerPrefs.
    /// </summary>
    public static float soundVolume = 1f;
}
