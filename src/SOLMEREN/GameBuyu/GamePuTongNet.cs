/*
 * Runs the client side of the fishing-table protocol. The constructor subscribes a handler for
 * each server reply or broadcast id on MessageCenter, and the public Send methods build protobuf
 * requests for SocketManager. A session goes: select game server, enter table, send scene-ready,
 * exchange fire and catch reports, then leave table and leave server; several replies send the
 * next request in that chain themselves. Handlers share UserData.UserMap as per-user state: join
 * and list messages add users, other messages update only entries already present, and most of
 * them call Director.Start to refresh the scene. Two flags set by UI events hold back delayed
 * tasks until the scene has loaded.
 */
using SOLMEREN.Common;
using SOLMEREN.Common.Model;
using SOLMEREN.Common.View;
using SOLMEREN.FriendlyMatch;
using SOLMEREN.GameBuyu.Model;
using SOLMEREN.Lib;
using SOLMEREN.Lobby;
using SOLMEREN.NewPaTa;
using Google.Protobuf;
using Msg;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
	/// <summary>
	/// Singleton, so the constructor's registrations are made once, when the shared instance is
	/// built.
	/// </summary>
	public class GamePuTongNet : Singleton<GamePuTongNet>
	{
		/// <summary>
		/// Set by the SelectServerEnterScene event and read by the delayed task queued in
		/// GetUserInfoRep_F, which clears it again after running Director.Start.
		/// </summary>
		private bool isEnterBuYuScene;

		/// <summary>
		/// Set when LoadingPanelClose fires after the local user appeared in a table list; gates
		/// the local VIP arrival panel and is cleared once that panel is shown.
		/// </summary>
		private bool isShowVip;

		public GamePuTongNet()
		{
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.SelectGameSvrRepId, new Callback_NetMessage_Handle(SelectServerRep_F));
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.EnterTableRepId, new Callback_NetMessage_Handle(EnterTableRep_F));
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.LeaveGameSvrRepId, new Callback_NetMessage_Handle(LeaveGameSvrRep_F));
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.LeaveTableRepId, new Callback_NetMessage_Handle(LeaveTableRep_F));
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.ReportReconnectionId, new Callback_NetMessage_Handle(ReportReconnection_F));
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.HeartRepId, new Callback_NetMessage_Handle(HeartRep_F));
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.ReportUserLeaveTableId, new Callback_NetMessage_Handle(ReportUserLeaveTable_F));
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.ReportTableNewUserId, new Callback_NetMessage_Handle(ReportTableNewUser_F));
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.ReportTableUserListId, new Callback_NetMessage_Handle(GetUserInfoRep_F));
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.ReportSendFishId, new Callback_NetMessage_Handle(ReportSendFish_F));
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.ReportUserCannonMulId, new Callback_NetMessage_Handle(ReportUserCannonMul_F));
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.ReportUserCannonSkinId, new Callback_NetMessage_Handle(ReportUserCannonSkin_F));
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.ReportUserWingId, new Callback_NetMessage_Handle(ReportUserWing_F));
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.FireRepId, new Callback_NetMessage_Handle(FireRep_F));
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.ReportCatchFishId, new Callback_NetMessage_Handle(ReportCatchFish_F));
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.ReportFireId, new Callback_NetMessage_Handle(ReportFire_F));
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.GetFishLeaveTimeRepId, new Callback_NetMessage_Handle(GetJjsleaveTimeRep_F));
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.ReportChangeSceneId, new Callback_NetMessage_Handle(ReportChangeScene_F));
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.ReportTableUserInfoChangeId, new Callback_NetMessage_Handle(ReportTableUserInfoChange_F));
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.ReportUserChouJiangId, new Callback_NetMessage_Handle(ReportUserChouJiang_F));
			// Shows the keyboard tips panel every time the loading panel closes, independent of
			// table state.
			SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.LoadingPanelClose, KeyboardTipsPanel.Show);
			SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.SelectServerEnterScene, new Callback_GameLogic_Handle(IsEnterBuYuScene));
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.ChangeTableRepId, new Callback_NetMessage_Handle(ChangeTableRep_F));
		}

		public void SendHeart()
		{
			// The heartbeat carries no body; HeartRep_F ignores the reply payload.
			SocketManager.Instance.SendMsg(Msg.PCK.HeartReqId);
		}

		private void HeartRep_F(byte[] _data)
		{
		}

		/// <summary>
		/// Closes the waiting panel and marks the socket as reconnected and connected before
		/// looking at State, so those flags are set whatever State holds. Only states 2 and 3
		/// trigger further action.
		/// </summary>
		private void ReportReconnection_F(byte[] _data)
		{
			ReportReconnection rrc = SocketManager.ProtoBuf_Deserialize<ReportReconnection>(_data);
			SOLMEREN.Common.View.WaitingPanel.Close();
			SocketHeart.IsReconnect = true;
			SocketHeart.Isconnect = true;
			switch(rrc.State)
			{
			case 2:
				if (ManagerRoot.Instance.whereAmI == WhereAmI.Gaming)
				{
					// State 2 while in a game: the confirm button of this box is the only path
					// here that calls LeaveGameSuccess.
					SOLMEREN.Common.View.MessageBox.Show("返回大厅", SOLMEREN.Common.View.MessageBox.ButtonType.Confirm, SOLMEREN.Common.View.MessageBox.Skin.Normal, string.Empty, null, null, string.Empty, null, null, "确定", delegate(UnityEngine.GameObject go)
					{
						Singleton<GamePuTongController>.Instance.LeaveGameSuccess();
					}, null);
				}
				break;
			case 3:
				if (ManagerRoot.Instance.whereAmI == WhereAmI.Gaming)
				{
					// State 3 while in a game re-sends scene-ready so the server resumes the
					// table; outside a game the client leaves the server instead.
					this.SendGameReady();
				}
				else
				{
					this.SendLeaveServer();
				}
				break;
			}
		}

		private void ReportChangeScene_F(byte[] _data)
		{
			// Scene-change effects are skipped entirely in these two play modes.
			if (Game.GetOne().IsPlayNewPaTa())
			{
				return;
			}
			if (Game.GetOne().isPlayBaiGuiYeXing())
			{
				return;
			}
			// Shows the fish-wave banner, then the fish manager's Kuaidianpao, then the water
			// transition, in that order.
			YuChaoLaiLin.Show();
			Singleton<FishManager>.Instance.Kuaidianpao();
			WaterWave.ChangeScene();
		}

		public void SendTableUserInfoChange()
		{
			SocketManager.Instance.SendMsg(Msg.PCK.TableUserInfoChangeReqId);
		}

		private void ReportTableUserInfoChange_F(byte[] _data)
		{
			// Only Money2 is copied from this report; Director.Start still runs even when the user
			// is absent from the map.
			ReportTableUserInfoChange gsp = SocketManager.ProtoBuf_Deserialize<ReportTableUserInfoChange>(_data);
			// The user may already have left the table, so the map entry is only updated if it
			// still exists.
			if (UserData.UserMap.ContainsKey((uint)gsp.UserId))
			{
				UserData.UserMap[(uint)gsp.UserId].Money2 = gsp.Money2;
			}
			Director.Start(false);
		}

		private void ReportUserChouJiang_F(byte[] _data)
		{
			ReportUserChouJiang gsp = SocketManager.ProtoBuf_Deserialize<ReportUserChouJiang>(_data);
			// The local user's own draw is not shown here, only other players' draws.
			if (!Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.IsMyself(gsp.UserId))
			{
				ChouJiangZhong.Show(gsp);
			}
		}

		private void GetJjsleaveTimeRep_F(byte[] _data)
		{
			GetFishLeaveTimeRep gsp = SocketManager.ProtoBuf_Deserialize<GetFishLeaveTimeRep>(_data);
			Debug.Log("boss剩余时间：" + gsp.LeaveTime);
			// The server's LeaveTime is passed straight to the boss countdown panel;
			// SendUpdateBossLeaveTime is the request that produces this reply.
			Scene.GetOne().BossCountDown.GetComponent<BossCountDownPanel>().SetEndTime(gsp.LeaveTime);
		}

		public void SendUpdateBossLeaveTime(int fishId)
		{
			GetFishLeaveTimeReq GFLTReq = new GetFishLeaveTimeReq();
			GFLTReq.FishId = fishId;
			SocketManager.Instance.SendMsg(Msg.PCK.GetFishLeaveTimeReqId, GFLTReq);
		}

		private void ReportUserLeaveTable_F(byte[] _data)
		{
			ReportUserLeaveTable gsp = SocketManager.ProtoBuf_Deserialize<ReportUserLeaveTable>(_data);
			// The local user's own leave report is ignored; this handler only tears down other
			// players.
			if (gsp.UserId == Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.Id)
			{
				return;
			}
			// Teardown runs only for known users: mark the status dead, reset its effects, clear
			// that user's JixieXiao and bullets, and finally drop the map entry.
			if (UserData.UserMap.ContainsKey((uint)gsp.UserId))
			{
				if (PlayerStatus.GetPlayerStatus((uint)gsp.UserId))
				{
					PlayerStatus.GetPlayerStatus((uint)gsp.UserId).IsDead = true;
					PlayerStatus.GetPlayerStatus((uint)gsp.UserId).ResetFx();
				}
				JixieXiao.ClearByUser(gsp.UserId);
				Bullet.KillByOwnerId(gsp.UserId);
				UserData.UserMap.Remove((uint)gsp.UserId);
			}
			// The scene refresh and the UserLeaveTable event happen even if the user was not in
			// the map.
			Director.Start(false);
			SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.UserLeaveTable, null);
			YLog.Log("用户：" + gsp.UserId + "退出了渔场！");
		}

		private void ReportFire_F(byte[] _data)
		{
			ReportFire gsp = SocketManager.ProtoBuf_Deserialize<ReportFire>(_data);
			// For other players the cannon replays the shot: lock-skill state first, then the
			// queued bullet built from this report.
			if (gsp.UserId != Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.Id)
			{
				Cannon cannon = Cannon.GetUserPao((uint)gsp.UserId);
				if (cannon)
				{
					cannon.setSkill(gsp.LockItem, gsp.UserId, gsp.LockFishId, gsp.LockRemainSec);
					cannon.AddWaitingBullet(gsp);
				}
			}
			// Money and remaining bullets are overwritten for any known user, the local one
			// included.
			if (UserData.UserMap.ContainsKey((uint)gsp.UserId))
			{
				UserData.UserMap[(uint)gsp.UserId].Money1 = gsp.Money;
				UserData.UserMap[(uint)gsp.UserId].BulletCounts = gsp.RemainBullet;
			}
			if (gsp.UserId != Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.Id && Cannon.GetUserPao((uint)gsp.UserId) != null)
			{
				Cannon.GetUserPao((uint)gsp.UserId).UpdateBulletTypeScore(gsp.Mul);
			}
			// For the local user the server's RemainBullet overwrites the count that SendFireReq
			// lowered locally. Example: local count 9 after firing, server reports 8, so both the
			// model and the panel show 8.
			if (gsp.UserId == Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.Id && Cannon.GetUserPao((uint)gsp.UserId) != null)
			{
				if (Game.GetOne().isPlayingDaJiangType())
				{
					Singleton<DaJiangSaiUserModel>.Instance.DaJiaSaiUserInfo.RemainBullet = (int)gsp.RemainBullet;
					BuyuDaJiangSaiScene.Instance.SetCurrentBulletNum((int)gsp.RemainBullet);
				}
				if (Game.GetOne().isPlayingShenHaiXunBaoSai())
				{
					Singleton<SOLMEREN.ShenHaiXunBao.ShenHaiXunBaoModel>.Instance.GameStartInfoData.RemainBullet = (int)gsp.RemainBullet;
					Singleton<SOLMEREN.ShenHaiXunBao.ShenHaiXunBaoController>.Instance.SetPanelCurrentBulletNum((int)gsp.RemainBullet);
				}
				if (Game.GetOne().isPlayingDaoDanDuoBao())
				{
					// In DaoDanDuoBao the role score and the mode model score both take gsp.Score,
					// and UpdateNeedScore tells listeners to recompute.
					SOLMEREN.GameBuyu.Model.User.Role.UserScore = gsp.Score;
					Singleton<SOLMEREN.DaoDanDuoBao.DaoDanDuoBaoModel>.Instance.curScore = gsp.Score;
					SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.UpdateNeedScore, null);
				}
			}
		}

		private void ReportCatchFish_F(byte[] _data)
		{
			ReportCatchFish gsp = SocketManager.ProtoBuf_Deserialize<ReportCatchFish>(_data);
			// The fish may already be gone, so FishDead runs only when FishManager still returns
			// it.
			if (Singleton<FishManager>.Instance.GetFish(gsp.FishId) && Singleton<FishManager>.Instance.GetFish(gsp.FishId) != null)
			{
				Singleton<FishManager>.Instance.GetFish(gsp.FishId).FishDead(gsp);
			}
			if (gsp.UserId == Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.Id)
			{
				if (Game.GetOne().isPlayingDaJiangType())
				{
					BuyuDaJiangSaiScene.Instance.SetCurrentScore(gsp.Score1);
				}
				if (Game.GetOne().isPlayingShenHaiXunBaoSai())
				{
					Singleton<SOLMEREN.ShenHaiXunBao.ShenHaiXunBaoController>.Instance.SetPanelCurrentScore(gsp.Score1);
				}
			}
			// Stays 0 unless the catch belongs to the local user, so the OutsideGold adjustment
			// below only moves by the local user's AddGold.
			long totalAddGold = 0L;
			// Dropped items are added to the bag only for the local user's own catches.
			List<CommonItemNum> items = ArrayUtil.GetItemList(gsp.Drop);
			if (gsp.UserId == Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.Id)
			{
				if (items.Count > 0)
				{
					foreach (CommonItemNum i in items)
					{
						Singleton<SOLMEREN.Bag.UserItemsModel>.Instance.AddItemNum(i.itemId, Convert.ToInt32(i.itemNum));
						if (i.itemId == 2)
						{
							// Item id 2 also triggers a fresh money request for type 2 after the
							// bag update.
							Singleton<SOLMEREN.UserInfo.UserInfoNet>.Instance.GetUserMoneyReq(2);
						}
					}
				}
				totalAddGold += gsp.AddGold;
			}
			// Gold and score are overwritten for any known user from this catch report.
			if (UserData.UserMap.ContainsKey((uint)gsp.UserId))
			{
				UserData.UserMap[(uint)gsp.UserId].Money1 = gsp.Gold;
				UserData.UserMap[(uint)gsp.UserId].UserScore = gsp.Score1;
			}
			// OutsideGold is raised now on the map entry and lowered on the role three seconds
			// later through GlobalTaskQueue. Example: AddGold 500 adds 500 at once and subtracts
			// 500 after 3 s. The lambda captures totalAddGold, which is not changed after this
			// point.
			if (SOLMEREN.GameBuyu.Model.User.Role != null && gsp.UserId == SOLMEREN.GameBuyu.Model.User.Role.Id)
			{
				if (UserData.UserMap.ContainsKey((uint)gsp.UserId))
				{
					UserData.UserMap[(uint)gsp.UserId].OutsideGold += totalAddGold;
				}
				GlobalTaskQueue.AddTask(delegate
				{
					SOLMEREN.GameBuyu.Model.User.Role.OutsideGold -= totalAddGold;
				}, 3f, string.Empty);
			}
			// Friendly-match and DaoDanDuoBao models receive the whole report to update their own
			// score tables.
			if (Game.GetOne().isPlayingFriendlyMatch(GameType.NULL))
			{
				Singleton<FriendlyMatchModel>.Instance.UpdateUserScore(gsp);
			}
			if (Game.GetOne().isPlayingDaoDanDuoBao())
			{
				Singleton<SOLMEREN.DaoDanDuoBao.DaoDanDuoBaoModel>.Instance.UpdateUserScore(gsp);
			}
		}

		private void FireRep_F(byte[] _data)
		{
			FireRep rep = SocketManager.ProtoBuf_Deserialize<FireRep>(_data);
			// Tag 1 ends here; any other tag means the shot was refused and a toast follows.
			if (rep.Tag == 1)
			{
				return;
			}
			// Unless MsgId is 1, the bullet that SendFireReq took off locally is given back in the
			// two bullet-count modes. Example: 10 before firing, 9 after SendFireReq, back to 10
			// here.
			if (rep.MsgId != 1)
			{
				if (Game.GetOne().isPlayingDaJiangType())
				{
					Singleton<DaJiangSaiUserModel>.Instance.DaJiaSaiUserInfo.RemainBullet++;
					BuyuDaJiangSaiScene.Instance.SetCurrentBulletNum(Singleton<DaJiangSaiUserModel>.Instance.DaJiaSaiUserInfo.RemainBullet);
				}
				if (Game.GetOne().isPlayingShenHaiXunBaoSai())
				{
					int num;
					// num and RemainBullet hold the same incremented value; the model is written
					// first, then the panel.
					int RemainBullet = num = Singleton<SOLMEREN.ShenHaiXunBao.ShenHaiXunBaoModel>.Instance.GameStartInfoData.RemainBullet + 1;
					Singleton<SOLMEREN.ShenHaiXunBao.ShenHaiXunBaoModel>.Instance.GameStartInfoData.RemainBullet = num;
					Singleton<SOLMEREN.ShenHaiXunBao.ShenHaiXunBaoController>.Instance.SetPanelCurrentBulletNum(RemainBullet);
				}
			}
			MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(rep.MsgId, rep.MsgParam), MessageToast.speed.normal, "FFFFFF");
		}

		/// <summary>
		/// Lowers the remaining-bullet count locally before sending so the panel updates at once,
		/// clamping at 0; ReportFire_F or FireRep_F later correct it from the server.
		/// </summary>
		public void SendFireReq(int bulletId, float angle)
		{
			if (Game.GetOne().isPlayingDaJiangType())
			{
				Singleton<DaJiangSaiUserModel>.Instance.DaJiaSaiUserInfo.RemainBullet--;
				if (Singleton<DaJiangSaiUserModel>.Instance.DaJiaSaiUserInfo.RemainBullet < 0)
				{
					Singleton<DaJiangSaiUserModel>.Instance.DaJiaSaiUserInfo.RemainBullet = 0;
				}
				BuyuDaJiangSaiScene.Instance.SetCurrentBulletNum(Singleton<DaJiangSaiUserModel>.Instance.DaJiaSaiUserInfo.RemainBullet);
			}
			if (Game.GetOne().isPlayingShenHaiXunBaoSai())
			{
				int remainBullet = Singleton<SOLMEREN.ShenHaiXunBao.ShenHaiXunBaoModel>.Instance.GameStartInfoData.RemainBullet;
				remainBullet--;
				if (remainBullet < 0)
				{
					remainBullet = 0;
				}
				Singleton<SOLMEREN.ShenHaiXunBao.ShenHaiXunBaoController>.Instance.SetPanelCurrentBulletNum(remainBullet);
				Singleton<SOLMEREN.ShenHaiXunBao.ShenHaiXunBaoModel>.Instance.GameStartInfoData.RemainBullet = remainBullet;
			}
			FireReq fr = new FireReq();
			fr.Id = bulletId;
			// The local angle is converted through two PositionUtil steps into the server's
			// rotation space before sending.
			fr.Angle = PositionUtil.RotationLocal2Server(PositionUtil.HuduTransform2Server(angle));
			fr.Mul = SOLMEREN.GameBuyu.Model.User.Role.CurrCannonMul;
			// The cannon multiplier is sent as 0 in friendly matches and DaoDanDuoBao; other modes
			// send the role's current multiplier.
			if (Game.GetOne().isPlayingFriendlyMatch(GameType.NULL) || Game.GetOne().isPlayingDaoDanDuoBao())
			{
				fr.Mul = 0;
			}
			// Sends the fish selected by the lock skill, taken from SkillModel.
			fr.LockFishId = Singleton<SkillModel>.Instance.selectFishId;
			SocketManager.Instance.SendMsg(Msg.PCK.FireReqId, fr);
			// Collision reports go out one per shot: only the first entry in enumeration order is
			// sent, and this method leaves it in CollisionFishDir.
			if (Singleton<FishManager>.Instance.CollisionFishDir.Count > 0)
			{
				// The new instance is replaced by the first dictionary value before use, since the
				// loop breaks after one item.
				CollisionFishReq req = new CollisionFishReq();
				foreach (KeyValuePair<long, CollisionFishReq> item in Singleton<FishManager>.Instance.CollisionFishDir)
				{
					req = item.Value;
					break;
				}
				this.SendCollisonFish(req);
			}
		}

		private void ReportUserCannonSkin_F(byte[] _data)
		{
			ReportUserCannonSkin gsp = SocketManager.ProtoBuf_Deserialize<ReportUserCannonSkin>(_data);
			if (UserData.UserMap.ContainsKey((uint)gsp.UserId))
			{
				UserData.UserMap[(uint)gsp.UserId].CannonSkin = gsp.SkinId;
			}
			// The user whose skin changed becomes ComeInSceneID before Director.Start(true)
			// rebuilds the scene.
			Director.ComeInSceneID = gsp.UserId;
			Director.Start(true);
		}

		private void ReportUserWing_F(byte[] _data)
		{
			ReportUserWing gsp = SocketManager.ProtoBuf_Deserialize<ReportUserWing>(_data);
			if (UserData.UserMap.ContainsKey((uint)gsp.UserId))
			{
				UserData.UserMap[(uint)gsp.UserId].wingId = gsp.WingId;
			}
			// CurWing takes the wing id from this report whichever user it names, not only the
			// local user.
			Singleton<SOLMEREN.ChangeCannon.ChangeCannonModel>.Instance.CurWing = gsp.WingId;
			Director.Start(true);
			Debug.Log("换翅膀成功");
		}

		private void ReportUserCannonMul_F(byte[] _data)
		{
			// The multiplier is stored only for known users, and the cannon display is updated
			// only if that user's cannon exists.
			ReportUserCannonMul gsp = SocketManager.ProtoBuf_Deserialize<ReportUserCannonMul>(_data);
			if (UserData.UserMap.ContainsKey((uint)gsp.UserId))
			{
				UserData.UserMap[(uint)gsp.UserId].CurrCannonMul = gsp.CannonMul;
				// A user in UserMap may not have a cannon yet, or it may already be removed.
				Cannon cannon = Cannon.GetUserPao((uint)gsp.UserId);
				if (cannon != null)
				{
					cannon.UpdateBulletTypeScore(gsp.CannonMul);
				}
			}
		}

		private void ReportSendFish_F(byte[] _data)
		{
			ReportSendFish gsp = SocketManager.ProtoBuf_Deserialize<ReportSendFish>(_data);
			// Each fish in the batch is created under the same UI parent path.
			foreach (NewFishInfo sendFish in gsp.Fishs)
			{
				Singleton<FishManager>.Instance.CreateOne(sendFish, "UI Root/Resolution");
			}
		}

		private void ReportTableNewUser_F(byte[] _data)
		{
			YLog.Log("来新人了----");
			ReportTableUser gsp = SocketManager.ProtoBuf_Deserialize<ReportTableUser>(_data);
			YLog.Log("玩家昵称：" + gsp.User.Nick);
			// The User object is built before the map check, but it is stored and announced only
			// for a user not yet in the map, so a repeated report neither replaces the entry nor
			// repeats the VIP panel.
			SOLMEREN.GameBuyu.Model.User user = new SOLMEREN.GameBuyu.Model.User(gsp.User.UserId);
			user.SetUserInfo(gsp.User);
			if (!UserData.UserMap.ContainsKey((uint)gsp.User.UserId))
			{
				UserData.UserMap[(uint)gsp.User.UserId] = user;
				VipComingPanel.Show(gsp.User.AvatarId, gsp.User.VipLevel, gsp.User.Nick, gsp.User.UserId);
				// The newcomer becomes ComeInSceneID before Director.Start(false) runs the
				// entrance.
				Director.ComeInSceneID = user.Id;
				Director.Start(false);
			}
		}

		private void GetUserInfoRep_F(byte[] _data)
		{
			ReportTableUserList gsp = SocketManager.ProtoBuf_Deserialize<ReportTableUserList>(_data);
			// Handles the full table list sent on entry; every listed user, the local one
			// included, is processed in the loop.
			YLog.Log("当前有" + gsp.Tablelist.Count + "个其他玩家");
			using (IEnumerator<TableUserInfo> enumerator = gsp.Tablelist.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					// userInfo is declared inside the loop, so each delayed lambda below captures
					// its own entry.
					TableUserInfo userInfo = enumerator.Current;
					SOLMEREN.GameBuyu.Model.User user = new SOLMEREN.GameBuyu.Model.User(userInfo.UserId);
					user.SetUserInfo(userInfo);
					// A money request of type 1 is sent once per listed user, not once per list.
					Singleton<SOLMEREN.UserInfo.UserInfoNet>.Instance.GetUserMoneyReq(1);
					// In small games the list does not fill UserMap; existing entries are never
					// replaced.
					if (!Game.GetOne().IsSmallGame && !UserData.UserMap.ContainsKey((uint)userInfo.UserId))
					{
						UserData.UserMap[(uint)userInfo.UserId] = user;
					}
					// For the local user the VIP arrival panel waits on isShowVip, which becomes
					// true only after the loading panel closes, so it is not shown behind the
					// loading screen.
					if (userInfo.UserId == Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.Id)
					{
						SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.LoadingPanelClose, new Callback_GameLogic_Handle(this.IsShowVip));
						Singleton<SOLMEREN.ChangeCannon.ChangeCannonModel>.Instance.CurWing = userInfo.WingId;
						DelayedTask.Instance.AddDelayedTask(delegate
						{
							VipComingPanel.Show(userInfo.AvatarId, userInfo.VipLevel, userInfo.Nick, userInfo.UserId);
							this.isShowVip = false;
						}, () => this.isShowVip);
					}
				}
			}
			// The scene entrance for the local user is queued behind the isEnterBuYuScene
			// condition; the task clears the flag so the next list starts from false.
			DelayedTask.Instance.AddDelayedTask(delegate
			{
				this.isEnterBuYuScene = false;
				Director.ComeInSceneID = Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.Id;
				Director.Start(false);
			}, () => this.isEnterBuYuScene);
		}

		private void IsEnterBuYuScene(object o)
		{
			this.isEnterBuYuScene = true;
		}

		/// <summary>
		/// Unsubscribes itself on first call, so each subscription from GetUserInfoRep_F fires
		/// once.
		/// </summary>
		private void IsShowVip(object o)
		{
			this.isShowVip = true;
			SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.LoadingPanelClose, new Callback_GameLogic_Handle(this.IsShowVip));
		}

		private void LeaveTableRep_F(byte[] _data)
		{
			LeaveTableRep gsp = SocketManager.ProtoBuf_Deserialize<LeaveTableRep>(_data);
			// With either tag, a reply whose SceneId differs from the current game type is
			// ignored.
			if (gsp.Tag == 2)
			{
				if (gsp.SceneId != (int)Game.GetOne().GetGameType())
				{
					return;
				}
				// Tag 2 only leaves the table and does not continue to leave the server.
				Singleton<GamePuTongController>.Instance.LeaveTableSuccess(true);
			}
			else if (gsp.Tag == 1)
			{
				if (gsp.SceneId != (int)Game.GetOne().GetGameType())
				{
					return;
				}
				// DaoDanDuoBao leaves the table only, like tag 2.
				if (Game.GetOne().isPlayingDaoDanDuoBao())
				{
					Singleton<GamePuTongController>.Instance.LeaveTableSuccess(true);
					return;
				}
				YLog.Log("退桌成功！");
				// Room-based games return to the room list by requesting table info; other games
				// continue with SendLeaveServer, and LeaveGameSvrRep_F finishes the exit.
				if (Game.GetOne().isNeedEnterRoom(-1))
				{
					Singleton<GamePuTongController>.Instance.LeaveTableSuccess(true);
					Singleton<RoomCreateNet>.Instance.GetTableInfoListReq();
				}
				else
				{
					this.SendLeaveServer();
				}
			}
		}

		private void LeaveGameSvrRep_F(byte[] _data)
		{
			LeaveGameSvrRep gsp = SocketManager.ProtoBuf_Deserialize<LeaveGameSvrRep>(_data);
			// With Tag 1 the game is left whether or not MsgId is 0; a nonzero MsgId also shows
			// the error box one second after leaving. Other tags only record the click below.
			if (gsp.Tag == 1)
			{
				if (gsp.MsgId == 0)
				{
					YLog.Log("退server成功！");
					Singleton<GamePuTongController>.Instance.LeaveGameSuccess();
				}
				else
				{
					Singleton<GamePuTongController>.Instance.LeaveGameSuccess();
					DelayedTask.Instance.AddDelayedTask(delegate
					{
						SOLMEREN.Common.View.MessageBox.Show(Singleton<CfgModel>.Instance.GetErrMsg(gsp.MsgId, gsp.MsgParam), SOLMEREN.Common.View.MessageBox.ButtonType.Confirm, SOLMEREN.Common.View.MessageBox.Skin.Normal, string.Empty, null, null, string.Empty, null, null, "确定", delegate(UnityEngine.GameObject o)
						{
						}, null);
					}, 1f);
				}
			}
			ClickMonitor.recordClick(ClickMonitorType.buyu_leave);
		}

		private void EnterTableRep_F(byte[] _data)
		{
			EnterTableRep gsp = SocketManager.ProtoBuf_Deserialize<EnterTableRep>(_data);
			YLog.Log("进入桌子返回：      " + gsp.Tag);
			// The lobby start button's collider is re-enabled first, for success and failure
			// alike.
			Singleton<LobbyController>.Instance.SetStartGameBoxCollider(true);
			// On success the password panel closes and fish paths load before SelectGameSuccess,
			// then the seat from gsp.Pos and the stage id are stored.
			if (gsp.Tag == 1)
			{
				UIManager.GetInstance.CloseWin(UIPanelTypeEnum.RoomCreatePwdPanel);
				FishPath.LoadPathData();
				Singleton<GamePuTongController>.Instance.SelectGameSuccess();
				UserData.setRoleSeat(gsp.Pos);
				Singleton<StoryModeModel>.Instance.CurrectStageID = gsp.StageID;
				if (MousePos.GetOne())
				{
					MousePos.GetOne().runing = false;
				}
			}
			else
			{
				// On failure the lobby and room-selection start buttons become clickable again and
				// the queue's isDaJiang flag is set.
				if (Singleton<LobbyController>.Instance.SeletSmallGame)
				{
					Singleton<LobbyController>.Instance.SeletSmallGame.SetBtuClick(true);
				}
				if (Singleton<LobbyController>.Instance.jingDianpanel)
				{
					Singleton<LobbyController>.Instance.jingDianpanel.SetBtuClick(null);
				}
				if (Singleton<SOLMEREN.ShenHaiXunBao.ShenHaiXunBaoController>.Instance.SHXBChooseRoomPanelInstance)
				{
					Singleton<SOLMEREN.ShenHaiXunBao.ShenHaiXunBaoController>.Instance.SHXBChooseRoomPanelInstance.EnableBtnStart();
				}
				Singleton<QueueWindowNet>.Instance.isDaJiang = true;
				// For MsgId 87 the CurMultiple thresholds pick a box: below 2000 offers the 2000
				// pack, 2000 to 2999 the 3000 pack, and 3000 or more shows the plain toast.
				// Example: CurMultiple 2500 takes the second branch.
				if (gsp.MsgId == 87)
				{
					Debug.Log("gsp.MsgParam --> " + gsp.MsgParam);
					if (Singleton<SOLMEREN.UserInfo.UserInfoMoreModel>.Instance.UserMoreInfo.CurMultiple < 2000)
					{
						BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.ZhiShengLiBao_ShowBox, "2");
						SOLMEREN.Common.View.MessageBox.Show(Singleton<CfgModel>.Instance.GetErrMsg(17002015, "2000"), SOLMEREN.Common.View.MessageBox.ButtonType.Back_Confirm_Close, SOLMEREN.Common.View.MessageBox.Skin.Normal, "关闭", null, null, "取消", null, null, "确定", new UIEventListener.VoidDelegate(this.ShowZhiSheng2000), null);
						// These two branches return early, so neither scene-ready nor the click
						// record is sent; every other path reaches SendGameReady, failures
						// included.
						return;
					}
					else if (Singleton<SOLMEREN.UserInfo.UserInfoMoreModel>.Instance.UserMoreInfo.CurMultiple < 3000)
					{
						BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.ZhiShengLiBao_ShowBox, "3");
						SOLMEREN.Common.View.MessageBox.Show(Singleton<CfgModel>.Instance.GetErrMsg(17002015, "3000"), SOLMEREN.Common.View.MessageBox.ButtonType.Back_Confirm_Close, SOLMEREN.Common.View.MessageBox.Skin.Normal, "关闭", null, null, "取消", null, null, "确定", new UIEventListener.VoidDelegate(this.ShowZhiSheng3000), null);
						return;
					}
					else
					{
						MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(gsp.MsgId, gsp.MsgParam), MessageToast.speed.normal, "FFFFFF");
					}
				}
				else
				{
					MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(gsp.MsgId, gsp.MsgParam), MessageToast.speed.normal, "FFFFFF");
				}
			}
			this.SendGameReady();
			ClickMonitor.recordClick(ClickMonitorType.buyu_enter);
		}

		/// <summary>
		/// Confirm callback for the 2000 box; opens a gift pack by fixed id.
		/// </summary>
		public void ShowZhiSheng2000(UnityEngine.GameObject obj)
		{
			Singleton<ZhiShengLiBaoCtrl>.Instance.ShowZhiShengLiBaoById(392, true);
		}

		/// <summary>
		/// Confirm callback for the 3000 box; opens a gift pack by fixed id.
		/// </summary>
		public void ShowZhiSheng3000(UnityEngine.GameObject obj)
		{
			Singleton<ZhiShengLiBaoCtrl>.Instance.ShowZhiShengLiBaoById(393, true);
		}

		private void SelectServerRep_F(byte[] _data)
		{
			SelectGameSvrRep gsp = SocketManager.ProtoBuf_Deserialize<SelectGameSvrRep>(_data);
			if (gsp.Tag == 1)
			{
				// On success the server's game server type becomes the current game type, and the
				// small-game type follows from it.
				Game.GetOne().SetGameType((GameType)gsp.GameServerType);
				SmallGameController.SetSmallGameType(Game.instance.GetGameType());
				if (Game.GetOne().isAutoEnterTable(-1))
				{
					// Auto-enter games go straight to table 0; otherwise only server type 26 opens
					// its own panel, and other types wait for the user.
					Singleton<GamePuTongController>.Instance.SendSelectGameTable(0);
				}
				else if (!Game.GetOne().isAutoEnterTable(-1) && gsp.GameServerType == 26)
				{
					Singleton<SOLMEREN.DaoDanDuoBao.DaoDanDuoBaoController>.Instance.ShowDaoDanDuoBaoPanel();
				}
			}
			else
			{
				// On failure the same start buttons as in EnterTableRep_F are re-enabled before
				// the error toast.
				if (Singleton<LobbyController>.Instance.SeletSmallGame)
				{
					Singleton<LobbyController>.Instance.SeletSmallGame.SetBtuClick(true);
				}
				if (Singleton<LobbyController>.Instance.jingDianpanel)
				{
					Singleton<LobbyController>.Instance.jingDianpanel.SetBtuClick(null);
				}
				if (Singleton<SOLMEREN.ShenHaiXunBao.ShenHaiXunBaoController>.Instance.SHXBChooseRoomPanelInstance)
				{
					Singleton<SOLMEREN.ShenHaiXunBao.ShenHaiXunBaoController>.Instance.SHXBChooseRoomPanelInstance.EnableBtnStart();
				}
				MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(gsp.MsgId, gsp.MsgParam), MessageToast.speed.normal, "FFFFFF");
			}
		}

		public void SendSelectServer(int serverType)
		{
			SelectGameSvrReq sgsr = new SelectGameSvrReq();
			// serverType is a local config key; the request carries that config's SceneId instead.
			sgsr.GameServerType = Singleton<GamePuTongController>.Instance.GetGameCfg(serverType).SceneId;
			SocketManager.Instance.SendMsg(Msg.PCK.SelectGameSvrReqId, sgsr);
		}

		public void SendGameReady()
		{
			SceneReadyReq srr = new SceneReadyReq();
			SocketManager.Instance.SendMsg(Msg.PCK.SceneReadyReqId, srr);
		}

		public void SendSelectTable(int tableId, string pwd = "")
		{
			// Before entering, one asset bundle download starts for the JiJiaShou or JuLong/ShenMi
			// families; other games pass NULL and load nothing.
			this.ResLoader(Game.GetOne().isPlayingJiJiaShou(GameType.NULL) ? GameType.JiJiaShouH : ((Game.GetOne().isPlayingJuLong(GameType.NULL) || Game.GetOne().isPlayingShenMi(GameType.NULL)) ? GameType.JuLongH : GameType.NULL));
			EnterTableReq etr = new EnterTableReq();
			etr.TableId = tableId;
			// Seat is sent as -1; EnterTableRep_F takes the actual seat from the reply's Pos.
			etr.Pos = -1;
			etr.Pwd = pwd;
			etr.StageID = 0;
			SocketManager.Instance.SendMsg(Msg.PCK.EnterTableReqId, etr);
		}

		private void ResLoader(GameType type)
		{
			// Starts at most one bundle load: nothing happens if a loader already exists or the
			// type is NULL. int.Parse throws FormatException if the configured version is not
			// numeric.
			if (ABManager.ResLoader == null && type != GameType.NULL)
			{
				string url = Define.ABInfo[Game.GameName[type]].downloadUrl;
				ABManager.ResLoader = WWW.LoadFromCacheOrDownload(url, int.Parse(Define.ABInfo[Game.GameName[type]].version));
			}
		}

		public void SendLeaveTable()
		{
			LeaveTableReq ltr = new LeaveTableReq();
			SocketManager.Instance.SendMsg(Msg.PCK.LeaveTableReqId, ltr);
			YLog.Log("发送退桌请求了！");
		}

		public void SendLeaveServer()
		{
			LeaveGameSvrReq lgsr = new LeaveGameSvrReq();
			SocketManager.Instance.SendMsg(Msg.PCK.LeaveGameSvrReqId, lgsr);
			YLog.Log("发送LeaveServer请求了！");
		}

		public void SendChangeTableReq()
		{
			ChangeTableReq ctr = new ChangeTableReq();
			SocketManager.Instance.SendMsg(Msg.PCK.ChangeTableReqId, ctr);
			YLog.Log("发送换桌请求了！");
		}

		private void ChangeTableRep_F(byte[] _data)
		{
			ChangeTableRep gsp = SocketManager.ProtoBuf_Deserialize<ChangeTableRep>(_data);
			// A successful change needs no action here; only failures show a toast.
			if (gsp.Tag != 1)
			{
				MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(gsp.MsgId, gsp.MsgParam), MessageToast.speed.normal, "FFFFFF");
			}
		}

		public void SendCollisonFish(CollisionFishReq collision)
		{
			// Called by SendFireReq with one pending collision per shot, and usable directly.
			SocketManager.Instance.SendMsg(Msg.PCK.CollisionFishReqId, collision);
		}
	}
}
