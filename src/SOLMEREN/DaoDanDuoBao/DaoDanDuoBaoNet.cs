/*
 * Sends the DaoDanDuoBao requests and handles the server's replies, storing results in
 * DaoDanDuoBaoModel and driving panels through DaoDanDuoBaoController. When loading finishes in
 * the BuyuDaoDanDuoBao scene, it asks for the za dan info. That reply either opens the za dan
 * panel, with firing disabled, or applies the score and bullets and enables firing. The za dan and
 * reset replies update the per-round record. The end report resets the model, then shows either a
 * fail panel or a gift that leaves the table when collected.
 */
using System.Collections.Generic;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.GameBuyu;
using SOLMEREN.Lib;
using Msg;

namespace SOLMEREN.DaoDanDuoBao
{
	public class DaoDanDuoBaoNet:Singleton<DaoDanDuoBaoNet>
	{
		public DaoDanDuoBaoNet()
		{
			// Handlers are registered only in the constructor, so replies are handled only after
			// Instance has been created.
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.DaoDanDuoBaoGetLogRepId, CallBack_ProtoBuff_DaoDanDuoBaoGetLogRep);
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.DaoDanDuoBaoStartRepId, CallBack_ProtoBuff_DaoDanDuoBaoStartRep);
			SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener (eGameLogicEventType.LoadingPanelClose, DaoDanDuoBaoKaiShi);
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.DaoDanDuoBaoZaDanInfoRepId, CallBack_ProtoBuff_DaoDanDuoBaoZaDanInfoRep);
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.DaoDanDuoBaoZaDanRepId, CallBack_ProtoBuff_DaoDanDuoBaoZaDanRep);
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.DaoDanDuoBaoZaDanResetRepId, CallBack_ProtoBuff_DaoDanDuoBaoZaDanResetRep);
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.DaoDanDuoBaoEndReportId, CallBack_ProtoBuff_DaoDanDuoBaoEndReport);
		}

		/// <summary>
		/// Daos the dan duo bao kai shi.
		/// 战斗场景加载完成之后进入倒弹赠送流程
		/// </summary>
		/// <param name="o">O.</param>
		void DaoDanDuoBaoKaiShi(object o)
		{
			// The loading-close event fires for any scene, so the info request is sent only for
			// this scene name.
			if(SceneManager.GetCurrentScene () == "BuyuDaoDanDuoBao")
			{
				SendDaoDanDuoBaoZaDanInfoReq();
			}
		}

		public void SendSelectGameSvr()
		{
			// The select-server request is sent only when ChooseSence accepts server 26.
			int svrId = 26;
			if (GamePuTongController.Instance.ChooseSence (svrId)) 
			{
				GamePuTongNet.Instance.SendSelectServer (svrId);
			}
		}

		/// <summary>
		/// 发送日志页面
		/// </summary>
		public void SendDaoDanDuoBaoGetLogReq()
		{
			SocketManager.Instance.SendMsg(PCK.DaoDanDuoBaoGetLogReqId);
		}
		/// <summary>
		/// 获取公告log
		/// </summary>
		/// <param name="_data">Data.</param>
		void CallBack_ProtoBuff_DaoDanDuoBaoGetLogRep(byte[] _data)
		{
			DaoDanDuoBaoGetLogRep rep = SocketManager.ProtoBuf_Deserialize<DaoDanDuoBaoGetLogRep>(_data);
			// Error message 17001020 is the default text and is kept when the reply has no logs.
			string logStr = Singleton<CfgModel>.Instance.GetErrMsg(17001020);
			if(rep.Logs.Count > 0)
			{
				logStr = string.Empty;
				for(int i=0;i<rep.Logs.Count;i++)
				{
					// Entries are joined with a blank line between them and none after the last;
					// for example, logs "a","b" give "a\n\nb".
					logStr += rep.Logs[i];
					if(i != (rep.Logs.Count - 1))
					{
						logStr += "\n\n";
					}
				}

			}

			// The text is stored in the model before the refresh, so it is still kept when no
			// panel is open.
			Singleton<DaoDanDuoBaoModel>.Instance.GongGaoLog = logStr;
			Singleton<SOLMEREN.DaoDanDuoBao.DaoDanDuoBaoController>.Instance.RefreshGongGao();
		}

		/// <summary>
		/// 第一轮开始战斗消耗道具请求
		/// </summary>
		public void SendDaoDanDuoBaoStartReq(bool ensureCost = false)
		{
			DaoDanDuoBaoStartReq req = new DaoDanDuoBaoStartReq();
			// The current DaoDanType enum value is sent as the item id.
			req.CostDaoDanID = (int)Singleton<DaoDanDuoBaoModel>.Instance.curType;
			// The first request goes out with ensureCost false; only the confirm button resends it
			// with true.
			req.EnsureCostDaoDan = ensureCost;
			SocketManager.Instance.SendMsg(PCK.DaoDanDuoBaoStartReqId, req);
		}
		/// <summary>
		/// 消耗道具回包
		/// </summary>
		/// <param name="_data">Data.</param>
		void CallBack_ProtoBuff_DaoDanDuoBaoStartRep(byte[] _data)
		{
			DaoDanDuoBaoStartRep rep = SocketManager.ProtoBuf_Deserialize<DaoDanDuoBaoStartRep>(_data);
			YLog.Log("DaoDanDuoBaoStart----NeedCostDaoDan:" + rep.NeedCostDaoDan);
			// Tag 0 means the start did not go through. If the server asks for a cost, a confirm
			// box shows the scene config's CostItemNum and the item name, looked up by
			// CostDaoDanID. Any other Tag 0 shows the server's message as a toast. Other tags show
			// nothing here.
			if(rep.Tag == 0 && rep .NeedCostDaoDan == true)
			{
				SOLMEREN.Common.Cfg_DaoDanDuoBao_Scene dataCfg = Singleton<DaoDanDuoBaoModel>.Instance.GetDaoDanDuoBaoSceneById(rep.CostDaoDanID);
				string costItemName = CfgModel.Instance.GetCfgItem(rep.CostDaoDanID).ItemName;
				string tipStr = CfgModel.Instance.GetErrMsg(17001017,new[] {dataCfg.CostItemNum.ToString(),costItemName});
				MessageBox.Show(tipStr,MessageBox.ButtonType.Back_Confirm,MessageBox.Skin.Normal,null,null,null,"取消",null,null,null
					,delegate(UnityEngine.GameObject d) {
						SendDaoDanDuoBaoStartReq(true);
					},null);
			}
			else if(rep.Tag == 0)
			{
				MessageToast.Show(CfgModel.Instance.GetErrMsg(rep.MsgId,rep.MsgParam),MessageToast.speed.normal,"FFFFFF");
			}
		}

		//----------------------------查看赠送道具信息相关-------------------------//
		/// <summary>
		/// Sends the dao dan duo bao za dan info req.
		/// </summary>
		public void SendDaoDanDuoBaoZaDanInfoReq()
		{
			SocketManager.Instance.SendMsg(PCK.DaoDanDuoBaoZaDanInfoReqId);
		}

		void CallBack_ProtoBuff_DaoDanDuoBaoZaDanInfoRep(byte[] _data)
		{
			DaoDanDuoBaoZaDanInfoRep rep = SocketManager.ProtoBuf_Deserialize<DaoDanDuoBaoZaDanInfoRep>(_data);

			YLog.Log("DuoBaoZaDanInfo----RemainTimes:" + rep.RemainTimes);
			// RemainTimes is stored whatever its value, before the branch.
			Singleton<SOLMEREN.DaoDanDuoBao.DaoDanDuoBaoModel>.Instance.RemainTimes = rep.RemainTimes;
			// With throws left, the za dan panel opens and firing stays off. At zero, firing is
			// enabled and the server's score and bullets are applied.
			if(rep.RemainTimes > 0)
			{
				Singleton<SOLMEREN.DaoDanDuoBao.DaoDanDuoBaoController>.Instance.ShowDuoBaoZaDanPanel();
				Singleton<SOLMEREN.DaoDanDuoBao.DaoDanDuoBaoModel>.Instance.isCanFire = false;
			}
			else
			{
				Singleton<SOLMEREN.DaoDanDuoBao.DaoDanDuoBaoModel>.Instance.isCanFire = true;
				Singleton<SOLMEREN.DaoDanDuoBao.DaoDanDuoBaoModel>.Instance.SetEnterGameData(rep.Score,rep.Bullet);
			}

		}
		//------------------------------------赠送道具------------------------------//
		/// <summary>
		/// Sends the dao dan duo bao za dan req.
		/// </summary>
		public void SendDaoDanDuoBaoZaDanReq(int position)
		{
			DaoDanDuoBaoZaDanReq req = new DaoDanDuoBaoZaDanReq();
			req.Position = position;
			SocketManager.Instance.SendMsg(PCK.DaoDanDuoBaoZaDanReqId,req);
		}

		void CallBack_ProtoBuff_DaoDanDuoBaoZaDanRep(byte[] _data)
		{
			DaoDanDuoBaoZaDanRep rep = SocketManager.ProtoBuf_Deserialize<DaoDanDuoBaoZaDanRep>(_data);
			// Tag 1 is success here. The item is counted in the model and the score updated before
			// the panel shows the result.
			if(rep.Tag == 1)
			{
				Singleton<SOLMEREN.DaoDanDuoBao.DaoDanDuoBaoModel>.Instance.AddZaDanState(rep.ID);
				Singleton<SOLMEREN.DaoDanDuoBao.DaoDanDuoBaoModel>.Instance.SetEnterGameData(rep.NewScore,rep.NewBullet);
				Singleton<SOLMEREN.DaoDanDuoBao.DaoDanDuoBaoController>.Instance.ZaDanShow(rep.ID,rep.Position);
			}
			else
			{
				MessageToast.Show(CfgModel.Instance.GetErrMsg(rep.MsgId,rep.MsgParam),MessageToast.speed.normal,"FFFFFF");
			}
		}
		//----------------------------重置赠送道具-----------------------//
		/// <summary>
		/// Sends the dao dan duo bao za dan reset req.
		/// </summary>
		public void SendDaoDanDuoBaoZaDanResetReq()
		{
			SocketManager.Instance.SendMsg(PCK.DaoDanDuoBaoZaDanResetReqId);
		}

		void CallBack_ProtoBuff_DaoDanDuoBaoZaDanResetRep(byte[] _data)
		{
			DaoDanDuoBaoZaDanResetRep rep = SocketManager.ProtoBuf_Deserialize<DaoDanDuoBaoZaDanResetRep>(_data);
			if(rep.Tag == 1)
			{
				// On reset, the model's per-round counts and buffId are cleared, then RemainTimes
				// is set, before the panel is told.
				Singleton<SOLMEREN.DaoDanDuoBao.DaoDanDuoBaoModel>.Instance.ClearLstAlreadyZaDan();
				Singleton<SOLMEREN.DaoDanDuoBao.DaoDanDuoBaoModel>.Instance.RemainTimes = rep.RemainTimes;
				Singleton<SOLMEREN.DaoDanDuoBao.DaoDanDuoBaoController>.Instance.ResetSuccess();
			}
			else
			{
				MessageToast.Show(CfgModel.Instance.GetErrMsg(rep.MsgId,rep.MsgParam),MessageToast.speed.normal,"FFFFFF");
			}

		}
		//-------------------------停止战斗,放弃机会----------------------//
		/// <summary>
		/// Sends the dao dan duo bao give up req.
		/// </summary>
		public void SendDaoDanDuoBaoGiveUpReq()
		{
			// No handler for a give-up reply is registered in this class; the outcome arrives
			// through the end report handler.
			SocketManager.Instance.SendMsg(PCK.DaoDanDuoBaoGiveUpReqId);
		}

		void CallBack_ProtoBuff_DaoDanDuoBaoEndReport(byte[] _data)
		{
			DaoDanDuoBaoEndReport  rep = SocketManager.ProtoBuf_Deserialize<DaoDanDuoBaoEndReport>(_data);
			// Score and bullets go back to the config start values before the result is shown.
			Singleton<SOLMEREN.DaoDanDuoBao.DaoDanDuoBaoModel>.Instance.SetInitData();
			// A null or empty RewardList counts as a loss. Otherwise the string is parsed into
			// items by ArrayUtil.GetItemList.
			if(rep.RewardList == string.Empty || rep.RewardList == null)
			{
				Singleton<SOLMEREN.DaoDanDuoBao.DaoDanDuoBaoController>.Instance.ShowDuoBaoFailPanel();
			}
			else
			{
				List<CommonItemNum> rewardData = ArrayUtil.GetItemList(rep.RewardList);
				OpenGift.Show(rewardData,UnityEngine.Vector3.zero, OpenGift.TitleType.normol, string.Empty, 0, delegate
					{
						// Leaving the table happens only from the gift's callback.
						SendLeaveTabel();
					}, "领取", false, 0, false, false);
			}
		}

		public void SendLeaveTabel()
		{
			GamePuTongController.Instance.SendLeaveTabel ();
		}
	}
}
