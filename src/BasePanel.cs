using UnityEngine;

/// <summary>
/// A panel that UIManager pushes: its type, the highest depth it takes on the stack, and the hooks
/// that panels override. OnExit runs when the panel goes away, hidden or destroyed.
/// </summary>
public class BasePanel : MonoBehaviour
{
    public UIPanelTypeEnum panelType;
    public int curMaxDepth = -1;
    protected UIType uiType;

    public BasePanel()
    {
    }

    protected BasePanel(UIType type)
    {
        uiType = type;
    }

    public void OnShow()
    {
        gameObject.SetActive(true);
    }

    public virtual void OnPause()
    {
    }

    public virtual void OnResume()
    {
    }

    public virtual void OnExit()
    {
    }

    protected void OnDisable()
    {
        OnExit();
    }
}

/// <summary>How a panel is shown.</summary>
public enum UIType
{
    PopOut
}
