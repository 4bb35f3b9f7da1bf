/*
 * Opens and updates the ChouJiang panels in answer to ChouJiangNet replies, holding the main
 * panel, the animation panel and the button. Show only sends an info request; the panel appears
 * when the reply calls refresh. firstGuide feeds a locally built reply through the same handler
 * instead of asking the server.
 */
using UnityEngine;
using SOLMEREN;
using Google.Protobuf;

public class ChouJiangController : Singleton<ChouJiangController>
{
    public ChouJiangPanel pnl;
    public ChouJiangAnimPanel pnl2;
    private SOLMEREN.GameBuyu.ChouJiangButton pnl3;

    public void Show()
    {
        Singleton<ChouJiangNet>.Instance.GetTicketInfoReq(true);
    }

    public void CancelPanel()
    {
        pnl = null;
    }

    public void refresh()
    {
        // Pushes the panel only when none is held, so later replies reuse the open one.
        if (pnl == null)
        {
            pnl = (ChouJiangPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.ChouJiangPanel);
        }

        if (pnl != null)
        {
            pnl.btnMenuClick(null);
        }
    }

    public void ShowAnim()
    {
        pnl2 = (ChouJiangAnimPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.ChouJiangAnim);
    }

    public void CancelPanel2()
    {
        pnl2 = null;
    }

    public void xuanZhuan()
    {
        if (pnl2 != null)
        {
            pnl2.chouJiangAfter();
        }
    }

    public void setShouJiangButton(SOLMEREN.GameBuyu.ChouJiangButton cb)
    {
        pnl3 = cb;
        Singleton<ChouJiangNet>.Instance.GetTicketInfoReq();
        BuryingPointManager.instance.GuildAddBuryingPointMsg(BuryingPointType.Guide_NewPlayer6, "GuideSetShouJiangButton");
	}

    public void refreshChouJiangButton()
    {
        if (pnl3 != null)
        {
            pnl3.showJiangChi(true);
        }
    }

    public void firstGuide(int step = 1)
    {
        Msg.GetTicketInfoRep GetTicketInfoRep = new Msg.GetTicketInfoRep();
        GetTicketInfoRep.CaiJin = 0;
        GetTicketInfoRep.NeedGoldFish = 5;
        GetTicketInfoRep.UserHaveGoldFish = 5;
        GetTicketInfoRep.TicketType = 0;
        // Step 0 has one fish fewer than needed and leaves isOpenWindow false, so only the model
        // and button are updated.
        if (step == 0)
        {
            GetTicketInfoRep.UserHaveGoldFish = 4;
            Singleton<ChouJiangNet>.Instance.GetTicketInfoRep(GetTicketInfoRep.ToByteArray());
            return;
        }

        // The handler runs synchronously and calls refresh, which assigns the pnl used on the next
        // lines.
        Singleton<ChouJiangNet>.Instance.isOpenWindow = true;
        Singleton<ChouJiangNet>.Instance.GetTicketInfoRep(GetTicketInfoRep.ToByteArray());
        pnl.BtnClose.SetActive(false);
        pnl.ButtonChouJiangFake.SetActive(true);
    }
}
