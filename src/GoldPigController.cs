/*
 * Opens the gold pig panel in two steps: Show only asks for fresh data with the open flag set, and
 * the info reply then calls refresh, which pushes the panel on first use and redraws it.
 */
using SOLMEREN;
public class GoldPigController : Singleton<GoldPigController>
{
    GoldPigPanel pnl;
    public void Show()
    {
        Singleton<GoldPigNet>.Instance.ZaJinZhuInfoReq(true);
    }

    public void CancelPanel()
    {
        UnityEngine.Object.Destroy(pnl.gameObject);
        pnl = null;
    }

    public void refresh()
    {
        if (pnl == null)
        {
            pnl = (GoldPigPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.GoldPigPanel);
        }
        if (pnl != null)
        {
            pnl.refresh();
        }

    }

    public void actionCallBack()
    {
        if (pnl != null)
        {
            pnl.hitCallBack();
        }
    }
    public void checkVipRedPoint()
    {
    }
}
