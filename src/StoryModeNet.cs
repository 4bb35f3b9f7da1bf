/*
 * Sends story-mode requests and routes their responses. The constructor registers one handler per
 * response id with MessageCenter, plus an AllFishDead listener. Send_ methods post requests
 * through SocketManager, most without a body. Most callbacks deserialize a protobuf message and
 * pass it to StoryModeController. The star and cannon reward callbacks handle success themselves:
 * they re-request config, user info and bag, show the rewards, and register an "HJRefresh"
 * DragonBall task tied to those three response ids that refreshes the story panel and main UI.
 */
using UnityEngine;
using System.Collections.Generic;

using SOLMEREN.GameBuyu;
using SOLMEREN.Common;
using SOLMEREN.Bag;
using SOLMEREN.UserInfo;

using SOLMEREN.Common.View;
using SOLMEREN.Lib;

using Msg;

/// <summary>
/// 剧情模式协议收发
/// </summary>
public class StoryModeNet : Singleton<StoryModeNet>
{
    static Callback_GameLogic_Handle m_HandleAllFishDeadGameLogic;
    static SOLMEREN.Lib.DragonBall.DragonBallTask startDuoRenEnterMsgDragonBallTask;
    static SOLMEREN.Lib.DragonBall.DragonBallTask storyModeReportUserScoreRewardDragonBallTask;

    public StoryModeNet()
	{
		SingletonMonoBehaviour<MessageCenter>.Instance.addObsever (PCK.GetJuQingConfigRepId,CallBack_GetJuQingConfigRep);
		SingletonMonoBehaviour<MessageCenter>.Instance.addObsever (PCK.StartJuQingRepId,CallBack__StartJuQingRep);
		SingletonMonoBehaviour<MessageCenter>.Instance.addObsever (PCK.StartBossRepId,CallBack__StartBossRep);
		SingletonMonoBehaviour<MessageCenter>.Instance.addObsever (PCK.StartDuoRenRepId,CallBack__StartDuoRenRep);
		SingletonMonoBehaviour<MessageCenter>.Instance.addObsever (PCK.ReportJuQingEndId,Back_ReportJuQingEnd);
		SingletonMonoBehaviour<MessageCenter>.Instance.addObsever (PCK.GetJuQingStarRewardRepId,CallBack__JuQingStarReward);
		SingletonMonoBehaviour<MessageCenter>.Instance.addObsever (PCK.GetJuQingCannonRewardRepId,CallBack__JuQingCannonReward);
		SingletonMonoBehaviour<MessageCenter>.Instance.addObsever (PCK.SelectShouLingAwardRepId,CallBack_SelectShouLingAwardRep);
        SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.RoportDuoRenChangeStangeId, Back_RoportDuoRenChangeStange_ID);
        SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.UseStartDuoRenItemRepId,CallBack_UseStartDuoRenItemRep);
        SingletonMonoBehaviour<MessageCenter>.Instance.addObsever (PCK.ReportUserScoreRewardId,Back_ReportUserScoreReward);
        SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.ReInitUserStatusRepId, CallBack_ReInitUserStatusRep);
        SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.GetShouLingConfigRepId, CallBack_GetShouLingConfigRep);
        // 添加事件监听 玩家带入鱼群死的时候炸弹跳转到鱼群中央位置
        SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.AllFishDead, (object o) =>
        {
            // Acts only during story mode in game; the payload is cast to FishModel.
            if (StoryModeController.Instance.mStoryModeInGame)
            {
                var deadFish = (FishModel)o;
                // Unity's bool conversion skips users with no cannon; otherwise that user's cannon
                // is pointed at the dead fish's id.
                if (Cannon.GetUserPao((uint)deadFish.DeadInfo.UserId))
                {
                    Cannon.GetUserPao((uint)deadFish.DeadInfo.UserId).SetShaoBingPos(deadFish.DeadInfo.FishId);
                }
            }
        });
    }

	#region 请求
	//-------剧情配置刷新请求--在剧情模式界面上需要不断刷新，保证显示上的一致，比如静能量
	public void Send_GetJuQingConfigReq()
	{
		// Request sent with only its id, no body.
		SocketManager.Instance.SendMsg (PCK.GetJuQingConfigReqId);
	}
	
	//-------兽灵配置刷新请求
	public void Send_GetShouLingConfigReq()
	{
		SocketManager.Instance.SendMsg (PCK.GetShouLingConfigReqId);
	}
	
	//-------剧情星星馆领取请求
	public void Send_GetJuQingStarRewardReq(GetJuQingStarRewardReq data)
	{
		SocketManager.Instance.SendMsg (PCK.GetJuQingStarRewardReqId, data);
	}
	
	//-------剧情炮台馆领取请求
	public void Send_JuQingCannonRewardReq()
	{
		// Sent with an empty request object as its body.
		GetJuQingCannonRewardReq data = new GetJuQingCannonRewardReq();
		SocketManager.Instance.SendMsg (PCK.GetJuQingCannonRewardReqId, data);
	}
	
	//-------剧情开启下一关请求
	public void Send_StartJuQingReq()
	{
		SocketManager.Instance.SendMsg (PCK.StartJuQingReqId);
	}
	
	//-------boss开启请求
	public void Send_StartBossReq()
	{
		SocketManager.Instance.SendMsg (PCK.StartBossReqId);
	}
	
	//-------多人开启请求
	public void Send_StartDuoRenReq()
	{
		SocketManager.Instance.SendMsg (PCK.StartDuoRenReqId);
	}
	
	//-------使用开启多人关卡道具
	public void Send_UseStartDuoRenItemReq()
	{
		SocketManager.Instance.SendMsg (PCK.UseStartDuoRenItemReqId);
	}
	
	//-------状态回满请求
	public void Send_ReInitUserStatusReq()
	{
		SocketManager.Instance.SendMsg (PCK.ReInitUserStatusReqId);
		Debug.Log("=================  状态回满 ");
	}
	
	//-------兽灵选择奖励
	public void Send_SelectShouLingAwardReq()
	{
		SocketManager.Instance.SendMsg (PCK.SelectShouLingAwardReqId);
	}

	#endregion

	#region callBack
	/// <summary>
	/// 剧情回调
	/// </summary>
	/// 
	public void CallBack_GetJuQingConfigRep(byte[] _data)
	{
		// Pattern shared by the pass-through callbacks: deserialize the protobuf bytes and hand
		// the result to StoryModeController.
		Msg.GetJuQingConfigRep rep = SocketManager.ProtoBuf_Deserialize<Msg.GetJuQingConfigRep> (_data);
		
		SingletonMonoBehaviour<StoryModeController>.Instance.Back_GetJuQingConfig (rep);
	}
	
	public void CallBack_GetShouLingConfigRep(byte[] _data)
	{
		Msg.GetShouLingConfigRep rep = SocketManager.ProtoBuf_Deserialize<Msg.GetShouLingConfigRep> (_data);
		SingletonMonoBehaviour<StoryModeController>.Instance.Back_GetShouLingConfigRep (rep);

	}
	
	public void CallBack__StartJuQingRep(byte[] _data)
	{
		Msg.StartJuQingRep rep = SocketManager.ProtoBuf_Deserialize<Msg.StartJuQingRep> (_data);
		
		SingletonMonoBehaviour<StoryModeController>.Instance.Back_StartJuQingRep (rep);
	}
	
	public void CallBack__StartBossRep(byte[] _data)
	{
		Msg.StartBossRep rep = SocketManager.ProtoBuf_Deserialize<Msg.StartBossRep> (_data);
		
		SingletonMonoBehaviour<StoryModeController>.Instance.Back_StartBossRep (rep);
	}
	
	public void CallBack__StartDuoRenRep(byte[] _data)
	{
		Msg.StartDuoRenRep rep = SocketManager.ProtoBuf_Deserialize<Msg.StartDuoRenRep> (_data);

        SingletonMonoBehaviour<StoryModeController>.Instance.Back_StartDuoRenRep (rep);
	}
	
	//服务器通知双人关卡状态改变
	public void Back_RoportDuoRenChangeStange_ID(byte[] _data)
	{
        RoportDuoRenChangeStange rep = SocketManager.ProtoBuf_Deserialize<RoportDuoRenChangeStange>(_data);
        SingletonMonoBehaviour<StoryModeController>.Instance.BackRoportDuoRenChangeStange(rep);
    }
	
	public void CallBack_UseStartDuoRenItemRep(byte[] _data)
	{
		Msg.UseStartDuoRenItemRep rep = SocketManager.ProtoBuf_Deserialize<Msg.UseStartDuoRenItemRep> (_data);
		
		SingletonMonoBehaviour<StoryModeController>.Instance.BackUseStartDuoRenItemRep (rep);
	}
	
	//通关评分播放
	public void Back_ReportUserScoreReward(byte[] _data)
	{
		Msg.ReportUserScoreReward rep = SocketManager.ProtoBuf_Deserialize<Msg.ReportUserScoreReward> (_data);
		
		SingletonMonoBehaviour<StoryModeController>.Instance.BackReportUserScoreReward (rep);
	}
	
	//状态回满
	public void CallBack_ReInitUserStatusRep(byte[] _data)
	{
		Msg.ReInitUserStatusRep rep = SocketManager.ProtoBuf_Deserialize<Msg.ReInitUserStatusRep> (_data);
		
		SingletonMonoBehaviour<StoryModeController>.Instance.BackReInitUserStatusRep (rep);
	}
	
	//领取星级奖励回调
	public void CallBack__JuQingStarReward(byte[] _data)
	{
		Msg.GetJuQingStarRewardRep rep = SocketManager.ProtoBuf_Deserialize<Msg.GetJuQingStarRewardRep> (_data);
		
		// Tag 1 means success; any other value shows the error text built from MsgId and MsgParam.
		if (rep.Tag == 1)
		{
            // Config, user info and bag are re-requested so the displayed values catch up with the
            // reward.
            Send_GetJuQingConfigReq();

			 //主界面数据更新
			UserInfoNet.Instance.Send();//--取信息
			BagNet.Instance.Send_GetUserBagReq();
			//领取奖励显示
			SOLMEREN.NewPaTa.OpenComplete.Show(rep.RewardList,rep.ItemID,rep.ItemNum);
			 //连续界面数据更新
			List<PCK> id = new List<PCK>()
            {
                PCK.GetJuQingConfigRepId,
				PCK.GetUserBagRepId,
				PCK.GetUserInfoRepId
            };
			// The task is keyed by "HJRefresh" and the three response ids; it checks
			// mStoryModePanel for null because the story panel may be closed.
			DragonBall.Instance.AddConfig("HJRefresh", id, new DragonBall.DragonBallTask(() =>
            {
                if (SingletonMonoBehaviour<StoryModeController>.Instance.mStoryModePanel != null)
                {
                	SingletonMonoBehaviour<StoryModeController>.Instance.mStoryModePanel.SetData ();
                }

                SOLMEREN.NewPaTa.NewPaTaController.Instance.RefreshMainUI();
            }));
		}
		else
		{
			MessageToast.Show(CfgModel.Instance.GetErrMsg(rep.MsgId, rep.MsgParam), MessageToast.speed.normal);
		}
	}
	
	//领取炮台奖励回调
	public void CallBack__JuQingCannonReward(byte[] _data)
	{
		Msg.GetJuQingCannonRewardRep rep = SocketManager.ProtoBuf_Deserialize<Msg.GetJuQingCannonRewardRep> (_data);
		
		if (rep.Tag == 1)
		{
            Send_GetJuQingConfigReq();
			//主界面数据更新
			UserInfoNet.Instance.Send();//--取信息
			BagNet.Instance.Send_GetUserBagReq();
			//领取奖励显示
            if (SOLMEREN.NewPaTa.NewPaTaController.Instance.exchangePanel != null)
            {
                // Closes the exchange panel, if open, before the reward popup appears.
                SOLMEREN.NewPaTa.NewPaTaController.Instance.exchangePanel.OnClose(null);
            }
            // Shows the reward list at the origin using the normal title.
            SOLMEREN.OpenGift.Show(rep.RewardList, Vector3.zero, SOLMEREN.OpenGift.TitleType.normol, string.Empty, 0, null, "领 取", false, 0, true, false);
			 //连续界面数据更新

			List<PCK> id = new List<PCK>()
            {
                PCK.GetJuQingConfigRepId,
				PCK.GetUserBagRepId,
				PCK.GetUserInfoRepId
            };
			// Same refresh task as the star reward callback, under the same "HJRefresh" key.
			DragonBall.Instance.AddConfig("HJRefresh", id, new DragonBall.DragonBallTask(() =>
            {
                if (SingletonMonoBehaviour<StoryModeController>.Instance.mStoryModePanel != null)
                {
                	SingletonMonoBehaviour<StoryModeController>.Instance.mStoryModePanel.SetData ();
                }
                SOLMEREN.NewPaTa.NewPaTaController.Instance.RefreshMainUI();
            }));
		}
		else
		{
			MessageToast.Show(CfgModel.Instance.GetErrMsg(rep.MsgId,rep.MsgParam), MessageToast.speed.normal);
		}
	}
	
	//回馈剧情结束，玩家上报剧情结束 - 中途失败或者退出时候触发
	public void Back_ReportJuQingEnd(byte[] _data)
	{
        ReportJuQingEnd rep = SocketManager.ProtoBuf_Deserialize<ReportJuQingEnd>(_data);
        // Reports of a story run ending early or failing are passed straight to the controller.
        SingletonMonoBehaviour<StoryModeController>.Instance.BackReportJuQingEnd(rep);
    }
	
	//选中兽灵奖励回调
	public void CallBack_SelectShouLingAwardRep(byte[] _data)
	{
		Msg.SelectShouLingAwardRep rep = SocketManager.ProtoBuf_Deserialize<Msg.SelectShouLingAwardRep> (_data);
		
		SingletonMonoBehaviour<StoryModeController>.Instance.BackSelectShouLingAwardRep (rep);
	}
	#endregion
}
