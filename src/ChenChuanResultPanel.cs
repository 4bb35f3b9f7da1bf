/*
 * Shows the round's gold from ChenChuanModel; closing it also closes the box panel held by
 * ChenChuanController, when one is set.
 */
using UnityEngine;
using SOLMEREN;

public class ChenChuanResultPanel : BasePanel
{
    public GameObject BtnClose;
    public UILabel txtGold;

    // Use this for initialization
    public void Start()
    {
        UIEventListener.Get(BtnClose).onClick = OnClose;
        txtGold.text = Singleton<ChenChuanModel>.Instance.gold + "";
    }

    private void OnClose(GameObject go)
    {
        UIManager.GetInstance.CloseWin(this);
        if (Singleton<ChenChuanController>.Instance.pnl != null)
        {
            Singleton<ChenChuanController>.Instance.pnl.OnClose(null);
        }
    }

    public override void OnExit()
    {
    }
}
