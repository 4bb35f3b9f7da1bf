// Stands in for the NGUI plug-in: grids, scroll views, scroll bars, wrap content and the panel spring.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Lays the children out in cells, sorted by name, row by row (maxPerLine cells a row; 0 is one row).
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;
    public bool hideInactive = true;
    public bool repositionNow;

    protected virtual void OnEnable()
    {
        repositionNow = true;
    }

    protected virtual void Start()
    {
        Reposition();
    }

    protected virtual void Update()
    {
        if (repositionNow)
        {
            Reposition();
        }
    }

    public void Reposition()
    {
        repositionNow = false;
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf)
            {
                list.Add(t);
            }
        }
        int n = 0;
        foreach (Transform t in list.OrderBy(c => c.name, System.StringComparer.Ordinal))
        {
            int x = maxPerLine > 0 ? n % maxPerLine : n;
            int y = maxPerLine > 0 ? n / maxPerLine : 0;
            t.localPosition = new Vector3(cellWidth * x, 0f - cellHeight * y, t.localPosition.z);
            n++;
        }
    }

    public void AddChild(Transform trans)
    {
        if (trans != null)
        {
            trans.SetParent(transform, false);
            Reposition();
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    public enum DragEffect
    {
        None,
        Momentum,
        MomentumAndSpring,
    }

    public delegate void OnDragNotification();

    public DragEffect dragEffect = DragEffect.MomentumAndSpring;
    public OnDragNotification onStoppedMoving;

    // Moves the content by the amount and the clip region the other way, so the view shows another part.
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition = transform.localPosition + relative;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.clipOffset = panel.clipOffset - new Vector2(relative.x, relative.y);
        }
    }

    public void ResetPosition()
    {
        SetDragAmount(0f, 0f, false);
    }

    // 0 puts the content's left/top edge at the clip region's left/top edge, 1 its right/bottom edge at the
    // region's right/bottom edge; an axis on which the content fits in the region does not move.
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        UIPanel panel = GetComponent<UIPanel>();
        UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
        if (panel == null || widgets.Length == 0)
        {
            return;
        }
        float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
        foreach (UIWidget w in widgets)
        {
            Vector3 p = Vector3.zero;
            for (Transform t = w.transform; t != null && t != transform; t = t.parent)
            {
                p = new Vector3(p.x * t.localScale.x, p.y * t.localScale.y, 0f) + t.localPosition;
            }
            minX = Mathf.Min(minX, p.x - w.width * 0.5f);
            maxX = Mathf.Max(maxX, p.x + w.width * 0.5f);
            minY = Mathf.Min(minY, p.y - w.height * 0.5f);
            maxY = Mathf.Max(maxY, p.y + w.height * 0.5f);
        }
        Vector4 clip = panel.finalClipRegion;
        float clipLeft = clip.x - clip.z * 0.5f, clipTop = clip.y + clip.w * 0.5f;
        float dx = 0f, dy = 0f;
        if (maxX - minX > clip.z)
        {
            dx = clipLeft - (minX + x * (maxX - minX - clip.z));
        }
        if (maxY - minY > clip.w)
        {
            dy = clipTop - (maxY - y * (maxY - minY - clip.w));
        }
        MoveRelative(new Vector3(dx, dy, 0f));
    }
}

public class UIScrollBar : MonoBehaviour
{
    // Nothing is drawn here, so there is no bar to redraw.
    public void ForceUpdate()
    {
    }
}

public class UIWrapContent : MonoBehaviour
{
    // Puts the children in order of their place, top to bottom and then left to right.
    public void SortBasedOnScrollMovement()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            list.Add(transform.GetChild(i));
        }
        list = list.OrderBy(t => -t.localPosition.y).ThenBy(t => t.localPosition.x).ToList();
        for (int i = 0; i < list.Count; i++)
        {
            list[i].SetSiblingIndex(i);
        }
    }
}

// Moves the panel's position towards target each frame (faster with more strength), then calls onFinished.
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target;
    public float strength = 10f;
    public OnFinished onFinished;

    // A spring added by lookup rests where it is until it is given a target.
    protected virtual void Awake()
    {
        target = transform.localPosition;
    }

    protected virtual void Update()
    {
        Vector3 before = transform.localPosition;
        if (before == target)
        {
            enabled = false;
            if (onFinished != null)
            {
                onFinished();
            }
            return;
        }
        float f = 1f - (float)System.Math.Exp(-strength * Time.deltaTime);
        Vector3 after = before + (target - before) * f;
        bool done = (after - target).sqrMagnitude < 0.0001f;
        if (done)
        {
            after = target;
        }
        transform.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.clipOffset = panel.clipOffset - new Vector2(after.x - before.x, after.y - before.y);
        }
        if (done)
        {
            enabled = false;
            if (onFinished != null)
            {
                onFinished();
            }
            UIScrollView sv = GetComponent<UIScrollView>();
            if (sv != null && sv.onStoppedMoving != null)
            {
                sv.onStoppedMoving();
            }
        }
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPanel>();
        }
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}
