/*
 * Handles the wheel's network messages. The constructor registers reply handlers, and user entry
 * and system-time replies trigger silent info requests. An info reply updates the model and opens
 * the panel only for a Show request made during a free spin. A spin reply with Tag 1 stores the
 * prize, starts the spin and refreshes user info and bag. Any other tag shows the server's error
 * text.
 */
using UnityEngine;

public class ZhuanPanNet : Singleton<ZhuanPanNet> {

	bool isOpenWindow = false;
	bool isFirst = true;
	public ZhuanPanNet ()
	{
		MessageCenter sm = SingletonMonoBehaviour<MessageCenter>.Instance;		
		sm.addObsever(Msg.PCK.GetTurntableInfoRepId, GetTurntableInfoRep);
		sm.addObsever(Msg.PCK.GetTurntableRepId, GetTurntableRep);
		sm.AddEventListener(eGameLogicEventType.UserEnter, (o) => {
			GetTurntableInfoReq(false);
		});
		
		sm.addObsever(Msg.PCK.GetSystemTimeRepId, GetSystemTimeRep);
	}

	void GetSystemTimeRep(byte[] _msgData)
	{
		GetTurntableInfoReq (false);
	}
	
	public void GetTurntableInfoReq(bool isOpen)
	{
		// Only Show passes true. Silent requests leave the window closed.
		isOpenWindow = isOpen;
		Msg.GetTurntableInfoReq req = new Msg.GetTurntableInfoReq ();
		SocketManager.Instance.SendMsg (Msg.PCK.GetTurntableInfoReqId, req);
	}

	void GetTurntableInfoRep(byte[] _msgData)
	{

		Msg.GetTurntableInfoRep rep = SocketManager.ProtoBuf_Deserialize<Msg.GetTurntableInfoRep>(_msgData);
		Singleton<ZhuanPanModel>.Instance.setData (rep);
		if (Singleton<ZhuanPanModel>.Instance.isFree == 1 && isOpenWindow) {
			Singleton<ZhuanPanController>.Instance.refresh();
		}
		// Reset after every reply, so a later silent reply cannot open the panel.
		isOpenWindow = false;
	}

	public void GetTurntableReq()
	{
		SOLMEREN.Common.View.ClickMonitor.recordClick (SOLMEREN.Common.View.ClickMonitorType.Sign_Button);
		Msg.GetTurntableReq req = new Msg.GetTurntableReq ();
		SocketManager.Instance.SendMsg (Msg.PCK.GetTurntableReqId, req);
	}


	void GetTurntableRep(byte[] _msgData)
	{		
		Msg.GetTurntableRep rep = SocketManager.ProtoBuf_Deserialize<Msg.GetTurntableRep>(_msgData);
		if (rep.Tag == 1) {
			Singleton<ZhuanPanModel>.Instance.setPrize(rep.PrizeId, rep.RewardList);
			Singleton<ZhuanPanController>.Instance.xuanZhuan();
			Singleton<SOLMEREN.UserInfo.UserInfoNet>.Instance.Send();		
			Singleton<SOLMEREN.Bag.BagNet>.Instance.Send_GetUserBagReq();
		}else{
			SOLMEREN.Common.View.MessageToast.Show(Singleton<SOLMEREN.Common.CfgModel>.Instance.GetErrMsg(rep.MsgId), SOLMEREN.Common.View.MessageToast.speed.normal, "FFFFFF");
		}
	}
}
