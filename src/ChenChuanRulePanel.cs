/*
 * Shows a panel that closes when its close button or its child named zhezhao is clicked.
 */
using UnityEngine;
using SOLMEREN;

public class ChenChuanRulePanel : BasePanel
{
    public GameObject BtnClose;

    public void Start()
    {
        UIEventListener.Get(BtnClose).onClick = OnClose;
        UIEventListener.Get(transform.Find("zhezhao").gameObject).onClick = OnClose;
    }

    private void OnClose(GameObject go)
    {
        UIManager.GetInstance.CloseWin(this);
    }

    public override void OnExit()
    {
    }
}
