using UnityEngine;

/// <summary>
/// A panel that UIManager pushes: its type, the highest depth it takes on the stack, and the hooks
/// that panels override. OnExit runs when the panel goes away (destroyed, or a parent hidden), not when only
/// the panel itself is hidden and shown again (DouEBaPanel.OnClose shows the lobby that DouEBa hid).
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
        if (gameObject.activeSelf)
        {
            OnExit();
        }
    }
}

/// <summary>How a panel is shown.</summary>
public enum UIType
{
    PopOut
}
