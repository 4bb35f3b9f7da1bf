/*
 * TelephoneBillActivityNet registers its reply handler and a UserEnter listener in its
 * constructor, so nothing is requested or handled until its Instance is first touched. Each reply
 * goes through TelephoneBillActivityCtrl.SetData. SetData stores the reply, derives the open flag
 * and reward amount, and posts ContinuitySevenStatusChange. It also refreshes the panel if one is
 * open. GameItemCfgUtl turns "id:count" lists into items for the panel's rewards.
 */
using System.Collections.Generic;
using Msg;
using SOLMEREN;
using SOLMEREN.Common;

/// <summary>
/// The seven-day top-up (phone credit) activity: keeps the last SevenDayChargeGetInfoRep and
/// shows it on TelephoneBillActivityPanel.
/// </summary>
public class TelephoneBillActivityCtrl : Singleton<TelephoneBillActivityCtrl>
{
    public SevenDayChargeGetInfoRep data;
    public bool isOpenActivity;
    public bool isHaveShowInActivity;
    public int RewardHFNum;
    private TelephoneBillActivityPanel panel;

    public void SetData(SevenDayChargeGetInfoRep rep)
    {
        data = rep;
        // The activity counts as open only while NeedChargeDay is above zero.
        isOpenActivity = rep.NeedChargeDay > 0;
        RewardHFNum = rep.RewardHuaFei;
        SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.ContinuitySevenStatusChange, null);
        if (panel != null)
        {
            panel.InitPanel(rep);
        }
    }

    /// <summary>Today's top-up is still open.</summary>
    public bool IsHaveRedPoint()
    {
        // isOpenActivity is set only together with data, so the && stops before data is read when
        // no reply has come yet.
        return isOpenActivity && data.ChargedToday == 0;
    }

    public void ShowPanel()
    {
        if (data == null)
        {
            // Before the first reply nothing opens. Unlike the sea gold control, this does not
            // send a request itself.
            return;
        }
        if (panel == null)
        {
            panel = (TelephoneBillActivityPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.TelephoneBillActivityPanel, true, false);
        }
        panel.InitPanel(data);
    }

    public void ClosePanel()
    {
        panel = null;
    }

    /// <summary>
    /// The data parameter hides the field of the same name and is passed straight on.
    /// </summary>
    public void BuryIngPointEvent(BuryingPointType type, string data)
    {
        BuryingPointManager.instance.AddBuryingPointMsg(type, data);
    }
}

/// <summary>Asks for the seven-day top-up state on entering and after each purchase.</summary>
public class TelephoneBillActivityNet : Singleton<TelephoneBillActivityNet>
{
    public TelephoneBillActivityNet()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.SevenDayChargeGetInfoRepId, OnInfoRep);
        // Every UserEnter event sends a fresh info request, so the state is re-read on each entry.
        SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserEnter, o => SendInfoReq());
    }

    public void SendInfoReq()
    {
        SocketManager.Instance.SendMsg(PCK.SevenDayChargeGetInfoReqId, new SevenDayChargeGetInfoReq());
    }

    private void OnInfoRep(byte[] msgData)
    {
        TelephoneBillActivityCtrl.Instance.SetData(SocketManager.ProtoBuf_Deserialize<SevenDayChargeGetInfoRep>(msgData));
    }
}

/// <summary>An item and count written "id:count".</summary>
public class GameItemCfgUtl
{
    public int ItemId;
    public long ItemCount;

    public GameItemCfgUtl(string item)
    {
        string[] pair = item.Split(':');
        ItemId = int.Parse(pair[0]);
        // A piece without a colon gets count 0, for example "5" gives item 5 with count 0, while
        // "1:200" gives item 1 with count 200. Parts after a second colon are ignored. Text that
        // is not numeric throws.
        ItemCount = pair.Length > 1 ? long.Parse(pair[1]) : 0;
    }

    public static List<GameItemCfgUtl> GameItemCfgUtlList(string items, char separator)
    {
        List<GameItemCfgUtl> list = new List<GameItemCfgUtl>();
        foreach (string item in items.Split(separator))
        {
            // Empty pieces are skipped, so "1:5||2:3|" gives two items and an empty string gives
            // an empty list.
            if (item != string.Empty)
            {
                list.Add(new GameItemCfgUtl(item));
            }
        }
        return list;
    }
}
