/*
 * Sends and receives the skill protocol messages with protobuf. The constructor subscribes every
 * handler in MessageCenter, so the replies are only handled once this singleton has been created.
 * Request methods copy the arguments into a message and send it through SocketManager. Reply
 * handlers deserialize the message and forward it to SkillController or FishSkillController. A
 * failed skill reply rolls back the matching ready flag and shows the server's error.
 */
using System.Collections.Generic;
using Msg;
using Google.Protobuf;
using UnityEngine;

public class SkillNet : Singleton<SkillNet>
{
	public SkillNet()
	{
		SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.UseSkillRepId, new Callback_NetMessage_Handle(UseSkillRep));
		
		SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.ReportUseSkillItemId, new Callback_NetMessage_Handle(ReportUseSkill));
		
		SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.BeiDongKuangBaoReportId, new Callback_NetMessage_Handle(BeiDongKuangBaoReport));// 广播谁拥有被动狂暴状态
		
		SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.GetUserBagRepId, new Callback_NetMessage_Handle(CallBack_GetUserBagRep));// 用户背包响应
		
		SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.FishSkillAffectRepId, new Callback_NetMessage_Handle(FishSkillAffectRep));
	}
	
	
	/// <summary>
	/// The payload is not read. The reply only triggers a recount on the rage panel.
	/// </summary>
	void CallBack_GetUserBagRep(byte[] _msgData)
	{
		SOLMEREN.SkillController.Instance.bagCountChange();
		
	}
	
	public void UseSkillReq(int skillId, List<int> fishIds)
	{
		UseSkillReq req = new UseSkillReq();
		req.ItemId = skillId;
		// A null list sends a request with no fish ids and skips the log line.
		if (fishIds != null)
		{
			foreach (int fishId in fishIds)
			{
				req.FishId.Add(fishId);
			}
			SOLMEREN.Lib.YLog.Log("使用技能 ID=" + skillId + " FishID=" + (fishIds.Count > 0 ? fishIds[0] + "" : "0"));
		}
		SocketManager.Instance.SendMsg(PCK.UseSkillReqId, req);
	}
	
	void UseSkillRep(byte[] _msgData)
	{
		UseSkillRep repData = SocketManager.ProtoBuf_Deserialize<UseSkillRep>(_msgData);
		// Tag 1 is the success case. Every other value takes the rollback path.
		if (repData.Tag == 1)
		{
			if(repData.ItemId == 310)
			{
				// Item 310 sets the panel to the opposite of JiJiaPanelShow before the general
				// success handling runs.
				if(SOLMEREN.GameBuyu.CallJiJiaShouButton.Instance!=null)
					SOLMEREN.GameBuyu.CallJiJiaShouButton.Instance.mJiJiaLaiXiPanel.SetActive(!Singleton<SOLMEREN.GameBuyu.BuyuSceneModel>.Instance.JiJiaPanelShow);
			}
			Singleton<SOLMEREN.SkillController>.Instance.useSkillCallBack(repData);// 技能使用成功
		}
		else
		{
			Singleton<SOLMEREN.GameBuyu.SkillModel>.Instance.setSelectSkillId(0);// 技能使用选择ID还原
			// The ready flag cleared follows the item: lock for 301, rage for 308 and 309, and the
			// bomb flag for every other id.
			if (repData.ItemId == 301)
			{
				Singleton<SOLMEREN.GameBuyu.SkillModel>.Instance.isSuoDingReady = false;
			}
			else if (repData.ItemId == 308 || repData.ItemId == 309)
			{
				Singleton<SOLMEREN.GameBuyu.SkillModel>.Instance.isKuangBaoReady = false;
			}
			else {
				Singleton<SOLMEREN.GameBuyu.SkillModel>.Instance.isDanTouReady = false;
				
			}
			SOLMEREN.GameBuyu.AimManager.HideNormalAim();
			
			Singleton<SOLMEREN.GameBuyu.SkillModel>.Instance.selectFishId = 0;
			// The toast text comes from config, using the reply's MsgId with MsgParam filled in.
			SOLMEREN.Common.View.MessageToast.Show(Singleton<SOLMEREN.Common.CfgModel>.Instance.GetErrMsg(repData.MsgId, repData.MsgParam), SOLMEREN.Common.View.MessageToast.speed.normal, "FFFFFF");
		}
	}
	
	// 技能使用广播
	void ReportUseSkill(byte[] _msgData)
	{
		ReportUseSkill repData = SocketManager.ProtoBuf_Deserialize<ReportUseSkill>(_msgData);
		Singleton<SOLMEREN.SkillController>.Instance.useSkillReport(repData);
	}
	
	// 玩家被动狂暴广播
	void BeiDongKuangBaoReport(byte[] _msgData)
	{
		BeiDongKuangBaoReport repData = SocketManager.ProtoBuf_Deserialize<BeiDongKuangBaoReport>(_msgData);
		Singleton<SOLMEREN.SkillController>.Instance.BeiDongKuangBaoReport(repData);
	}
	
	
	
	
	
	public void FishSkillAffectReq(int fishSkillId, int fishX, int fishY, List<int> fishIds)
	{
		FishSkillAffectReq req = new FishSkillAffectReq();
		req.FishSkillId = fishSkillId;
		req.PositionX = fishX;
		req.PositionY = fishY;

		// Unlike UseSkillReq, this loop has no null check, so callers must pass a list; an empty
		// one sends no ids.
		foreach (int fishId in fishIds)
		{
			req.FishIds.Add(fishId);
		}
		SOLMEREN.Lib.YLog.Log("使用鱼技能：" + fishSkillId);
		SocketManager.Instance.SendMsg(PCK.FishSkillAffectReqId, req);
	}
	
	void FishSkillAffectRep(byte[] _msgData)
	{
		FishSkillAffectRep repData = SocketManager.ProtoBuf_Deserialize<FishSkillAffectRep>(_msgData);
		Singleton<FishSkillController>.Instance.useSkillReport(repData);
	}
}
