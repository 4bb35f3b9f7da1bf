using SOLMEREN;
using SOLMEREN.GameBuyu;

/// <summary>
/// Shipwreck treasure: opens the box panel from the GetShipwreckTreasure reply and keeps the
/// in-room button's count current.
/// </summary>
public class ChenChuanController : Singleton<ChenChuanController>
{
    public ChenChuanPanel pnl;
    public ChenChuanButton pnl2;

    public void Show()
    {
        Singleton<ChenChuanNet>.Instance.GetShipwreckTreasureReq(true);
    }

    public void CancelPanel()
    {
        pnl = null;
    }

    public void refresh()
    {
        if (pnl == null)
        {
            pnl = (ChenChuanPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.ChenChuanPanel);
        }
        pnl.showContent();
    }

    public void setSceneButton(ChenChuanButton button)
    {
        pnl2 = button;
        Singleton<ChenChuanNet>.Instance.GetShipwreckTreasureReq();
    }

    public void refreshSceneButton()
    {
        if (pnl2 != null)
        {
            pnl2.showJiangChi();
        }
    }
}

/// <summary>What a shipwreck box held (ReceiveShipwreckTreasureRep.Type).</summary>
public enum ChenChuanBoxType
{
    NULL = 0,
    JIN_BI = 1,
    YIN_BI = 2,
    ZHA_DAN = 3
}

public struct ChenChuanBox
{
    public int index;
    public ChenChuanBoxType type;
    public int gold;
}
