/*
 * Handles entering and leaving game rooms. SendSelectGameSvr first runs ChooseSence, which checks
 * VIP level, cannon multiple and gold against the scene config and shows a message for the first
 * check that fails. A request is sent only when every check passes, either by the room-create path
 * or by the plain net path. SelectGameSuccess maps the current game type to the scene to load.
 * Leaving starts in OnclickLeaveGame, which picks a confirmation dialog for each game mode;
 * LeaveGameSuccess and LeaveTableSuccess then tear down the round, refresh user data and return to
 * the main scene.
 */
using UnityEngine;
using Msg;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.Lobby;
using SOLMEREN.UserInfo;
using SOLMEREN.BaoShiMiCheng;
using SOLMEREN.DaNaoLongGong;
using SdkConnect;
using SOLMEREN.Bag;
using SOLMEREN.Newbie;
using SOLMEREN.ShenHaiXunBao;
namespace SOLMEREN.GameBuyu
{
	public class GamePuTongController : Singleton<GamePuTongController>
	{
		public Cfg_Scene GetGameCfg (int cfgId)
		{
			Cfg_Scene config = CfgModel.Instance.GetCfgScene (cfgId);
			return config;
		}

		//判断clicksence
		public bool ChooseSence(int SenceId){
			// The checks run in the order VIP, minimum cannon, maximum cannon, minimum gold,
			// maximum gold. Only the first failure is shown, and flag stays false unless all of
			// them pass.
			bool flag = false;
			Cfg_Scene SenceConfig = CfgModel.Instance.GetCfgScene (SenceId);
			UserInfoRep userInfo = UserInfoModel.Instance.GetUserInfo ();
			UserMoreInfoRep userMoreInfo = UserInfoMoreModel.Instance.UserMoreInfo;
			if (userInfo.Vip < SenceConfig.MinVip) {
				MessageBox.Show (
					CfgModel.Instance.GetErrMsg (13000017, SenceConfig.MinVip.ToString ()),
					MessageBox.ButtonType.Confirm,
					MessageBox.Skin.Normal,
					"关闭", null, null,
					"取消", null, null,
					"确定", null, null
				);
			} else if (userMoreInfo.CurMultiple < SenceConfig.EnterMinCannon) {
				// When the cannon multiple is below the entry minimum, a burying-point record is
				// added and the dialog's confirm button opens the gift pack through
				// ShowZhiSheng300.
				BuryingPointManager.instance.AddBuryingPointMsg (BuryingPointType.ZhiShengLiBao_ShowBox, "1");
				MessageBox.Show (
					CfgModel.Instance.GetErrMsg (17002015, SenceConfig.EnterMinCannon.ToString ()),
					MessageBox.ButtonType.Back_Confirm_Close,
					MessageBox.Skin.Normal,
					"关闭", null, null,
					"取消", null, null,
					"确定", ShowZhiSheng300, null
				);
			} else if (userMoreInfo.CurMultiple > SenceConfig.EnterMaxCannon && SenceConfig.EnterMaxCannon != 0) {
				// A cap of 0 means there is no maximum. When the classic-room panel is open, the
				// limit is shown as a toast instead of a dialog.
				if (Singleton<LobbyController>.Instance.jingDianpanel) {
					MessageToast.Show (CfgModel.Instance.GetErrMsg (13000019, SenceConfig.EnterMaxCannon.ToString ()), MessageToast.speed.normal, "FFFFFF");
				} else {
					MessageBox.Show (
						CfgModel.Instance.GetErrMsg (13000019, SenceConfig.EnterMaxCannon.ToString ()),
						MessageBox.ButtonType.Confirm,
						MessageBox.Skin.Normal,
						"关闭", null, null,
						"取消", null, null,
						"确定", null, null);
				}
			} else if (userInfo.Money1 < SenceConfig.MinGold) {
				MessageBox.Show (
					CfgModel.Instance.GetErrMsg (13000020, SenceConfig.MinGold.ToString ()),
					MessageBox.ButtonType.Confirm,
					MessageBox.Skin.Normal,
					"关闭", null, null,
					"取消", null, null,
					"确定", null, null
				);
			} else if (userInfo.Money1 > SenceConfig.MaxGold && SenceConfig.MaxGold != 0) {
				// As with the cannon cap, a MaxGold of 0 turns off the upper gold check.
				MessageBox.Show (
					CfgModel.Instance.GetErrMsg (13000021, SenceConfig.MaxGold.ToString ()),
					MessageBox.ButtonType.Confirm,
					MessageBox.Skin.Normal,
					"关闭", null, null,
					"取消", null, null,
					"确定", null, null
				);
			} else {
				flag = true;
			}
			if (!flag) {
				// On failure any pending asset-bundle loader is released. Unload(false) frees the
				// bundle but keeps assets already loaded from it; the loader is then disposed and
				// cleared.
				if (ABManager.ResLoader != null)
				{
					ABManager.ResLoader.assetBundle.Unload(false);
					ABManager.ResLoader.Dispose();
					ABManager.ResLoader = null;
				}
				if (Singleton<LobbyController>.Instance.jingDianpanel) {
					Singleton<LobbyController>.Instance.jingDianpanel.SetBtuClick (null);
				}
			}
			return flag;
		}

		public void ShowZhiSheng300(GameObject obj){
			Singleton<ZhiShengLiBaoCtrl>.Instance.ShowZhiShengLiBaoById (382, true);
		}

		/// <summary>
		/// 发送玩游戏请求
		/// </summary>
		/// <returns>The select game svr.</returns>
		/// <param name="serverType">Server type.</param>
		public void SendSelectGameSvr(int serverType,bool isTrue = false)
		{
			// With isTrue the checks use scene config 5, but the request still carries serverType.
			// Nothing is sent when the checks fail.
			if (ChooseSence (isTrue ? 5 : serverType)) {
				//房间相关的游戏都用http协议发送
				if(Game.GetOne().isNeedEnterRoom(serverType)){
					// For room games the server type is stored in RoomCreateModel first, because
					// the request reads it back from there.
					RoomCreateModel.Instance.setServerType(serverType,true);
					RoomCreateNet.Instance.GetGameSvrReq(RoomCreateModel.Instance.serverType,true);
				}else{
					GamePuTongNet.Instance.SendSelectServer(serverType);
				}
			}
		}
		
		/// <summary>
		/// 发送选桌请求
		/// </summary>
		/// <returns>The select game table.</returns>
		/// <param name="tableId">Table identifier.</param>
		public void SendSelectGameTable(int tableId)
		{
			GamePuTongNet.Instance.SendSelectTable(tableId, string.Empty);
		}
		
		/// <summary>
		/// 发送离开桌子请求
		/// </summary>
		/// <returns>The leave table.</returns>
		public void SendLeaveTabel()
		{
			GamePuTongNet.Instance.SendLeaveTable();
		}

		public void SendLeaveServer()
		{
			GamePuTongNet.Instance.SendLeaveServer();
		}

		/// <summary>
		/// 选游戏成功
		/// </summary>
		public void SelectGameSuccess()
		{
			// Reset first, so only the gem and dragon-palace types below set it to true; every
			// other branch leaves it false.
			Game.GetOne().IsSmallGame = false;
			// Each game type maps to one scene name, and any type not listed loads the default
			// Buyu scene. The tower and treasure-hunt types share SmallGame without setting
			// IsSmallGame.
			switch(Game.GetOne().GetGameType())
			{
			case GameType.DaJiang:
				SceneManager.Instance.LoadScene("BuyuDaJiang", false);
				break;
                case GameType.JuLong:		//巨龙深渊
                case GameType.ShenMi:		//神秘的海底
                case GameType.JuLongH:		//巨龙深渊
                case GameType.ShenMiH:      //神秘的海底
                {
				SceneManager.Instance.LoadScene("BuyuPet", false);
			}break;
			case GameType.BaoShiMiCheng:	//宝石迷城
            case GameType.DaNaoLongGong:	//大脑龙宫
                case GameType.DaNaoLongGong_BingJing://冰晶大脑龙宫
                case GameType.BaoShiMiCheng_BingJing://冰晶宝石迷城
                Game.GetOne().IsSmallGame = true;
                SceneManager.Instance.LoadScene("SmallGame", false);
                break;
            case GameType.PaTa:
                case GameType.ShenHaiXunBaoSaiL:
                case GameType.ShenHaiXunBaoSaiM:
                case GameType.ShenHaiXunBaoSaiH:
			 	SceneManager.Instance.LoadScene("SmallGame", false);
				break;
                case GameType.NewPaTa_JuQing:
			 		SceneManager.Instance.LoadScene("SmallGame", false);
				break;
			case GameType.NewPaTa_BossModel:
				 	SceneManager.Instance.LoadScene("SmallGame", false);
				break;
			case GameType.NewPaTa_DuoRen:
				 	SceneManager.Instance.LoadScene("SmallGame", false);
				break;
                case GameType.FriendlyMatch://友谊赛
                 SceneManager.Instance.LoadScene("BuyuFriendlyMatch", false);
                  break;
                case GameType.DaoDanDuoBao:	//导蛋夺宝
			 	SceneManager.Instance.LoadScene("BuyuDaoDanDuoBao", false);
				break;
                case GameType.BaiGuiYeXing:	//百鬼夜行
			 	SceneManager.Instance.LoadScene("BuyuBaiGui", false);
				break;
			default:	//捕鱼
				SceneManager.Instance.LoadScene("Buyu", false);
				break;
			}
		}
		/// <summary>
		/// 离开游戏界面成功・
		/// </summary>
		public void LeaveGameSuccess()
		{
			// Clears the game type, then runs the same teardown as leaving a table.
			Game.GetOne().SetGameType(GameType.NULL);
			LeaveTableSuccess();
		}

        public void LeaveTableSuccess(bool LoadMainScene = true)
		{
			// The round is exited only when a scene object exists. User info and bag are
			// re-requested in every case, and GameEnd is posted, which SocketHeart uses to stop
			// its heartbeat timer.
			if (Scene.GetOne())
				Director.ExitRoundGame();
			UserInfoNet.Instance.Send();
			BagNet.Instance.Send_GetUserBagReq();
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.GameEnd, null);

			// A finished big race, whose settlement screen is showing, or an ended treasure-hunt
			// game keeps the current scene and overrides the caller's LoadMainScene.
			if (SceneManager.GetCurrentScene () == "BuyuDaJiang"&&BuyuDaJiangSaiScene.Instance.raceState==DaJiangState.finished) {
				//大奖赛结算界面
				LoadMainScene=false;
			}else if(ShenHaiXunBaoController.Instance.ShenHaiXunBaoSaiSceneInstance!=null&&ShenHaiXunBaoController.Instance.ShenHaiXunBaoSaiSceneInstance.IsGameEnd){
				LoadMainScene=false;
			}
			if (LoadMainScene) {
                // A needShowPanel of 0 is replaced by panel 1; any other value is passed through
                // unchanged.
                SceneManager.Instance.LoadMainScene((ShowPanel)(HallController.needShowPanel == 0 ? 1 : (int)HallController.needShowPanel), false);
			}
		}

		public void OnclickLeaveGame ()
		{
            if (NewbieGuide.newbieTips ())
            {
				return;
			}
			// Branches are tested in order, so the first mode that matches decides the dialog.
			// Each confirm button ends in SendLeaveTabel unless that mode has its own exit.
			if (Game.GetOne().isPlayingBaoShiMiCheng()||Game.GetOne().isPlayingBaoShiMiCheng_BingJing()) {
				ManagerRoot.Instance.StartCoroutine (ManagerRoot.Instance.CloseBox (GemMessageBox.Show ("是否退出游戏？", GemMessageBox.ButtonType.Confirm_Back, "关闭", null, null,  "再玩一会", null, null,  "狠心离开", (go) => {
					// Leaving is refused with a toast while auto-play or a play is in progress.
					if (BaoShiMiChengModel.Instance.isAuto || BaoShiMiChengModel.Instance.isPlay) {
						GemMessageToast.Show (CfgModel.Instance.GetErrMsg (17000015), GemMessageToast.speed.normal, "FFFFFF");
						return;
					}
					GamePuTongController.Instance.SendLeaveTabel ();
				}, null), null));
			} else if (Game.GetOne().isPlayingDaNaoLongGong()||Game.GetOne().isPlayingDaNaoLongGong_BingJing()) {
				// Dragon-palace modes hand the exit to their main panel, and nothing happens if
				// that panel is absent.
				if (DaNaoLongGongController.Instance.DaNaoLongGongMainPanelInstance)
					DaNaoLongGongController.Instance.DaNaoLongGongMainPanelInstance.OnExitGame(null);
			} else if(Game.GetOne().IsPlayNewPaTa()) {
				ManagerRoot.Instance.StartCoroutine (ManagerRoot.Instance.CloseBox (MessageBox.Show ("是否退出幻境之塔？", MessageBox.ButtonType.Confirm_Back, MessageBox.Skin.PaTa, "关闭", null, null,  "再玩一会", null, null,  "狠心离开", (go) => {
					GamePuTongController.Instance.SendLeaveTabel ();
				}, null), null));
			} else if (Game.GetOne().isPlayingJuLong(GameType.NULL)||Game.GetOne().isPlayingDaJiangType()||SceneManager.GetCurrentScene()=="BuyuDaJiang"||Game.GetOne().isPlayingShenMi(GameType.NULL)||Game.GetOne().isPlayingBaoShiMiCheng()||Game.GetOne().isPlayingFriendlyMatch(GameType.NULL)||Game.GetOne().isPlayingDaoDanDuoBao())
            {
				ManagerRoot.Instance.StartCoroutine (ManagerRoot.Instance.CloseBox (MessageBox.Show ("是否退出游戏？", MessageBox.ButtonType.Confirm_Back, MessageBox.Skin.Normal, "关闭", null, null,  "再玩一会", null, null, "狠心离开", (go) => {
					// For a finished big race no leave request is sent. While still in game, the
					// round is exited and the main scene loads with no panel; a delayed task then
					// shows the race panel once whereAmI reaches Lobby.
					if (SceneManager.GetCurrentScene () == "BuyuDaJiang" && BuyuDaJiangSaiScene.Instance.raceState == DaJiangState.finished) {
						if(ManagerRoot.Instance.whereAmI==WhereAmI.Gaming){
							//大奖赛重置确定
							Director.ExitRoundGame();	
							SceneManager.Instance.LoadMainScene(ShowPanel.None, false);
							DelayedTask.Instance.AddDelayedTask(() => {
								DaJiangSaiPanel.Show();
							},  () => {
								return ManagerRoot.Instance.whereAmI==WhereAmI.Lobby;
							});
							
						}
					} else {
						GamePuTongController.Instance.SendLeaveTabel();
					}
				}, null), null));
			}else if(ShenHaiXunBaoController.Instance.ShenHaiXunBaoSaiSceneInstance!=null){
				ManagerRoot.Instance.StartCoroutine (ManagerRoot.Instance.CloseBox (MessageBox.Show ("是否退出游戏？", MessageBox.ButtonType.Confirm_Back, MessageBox.Skin.Normal, "关闭", null, null,  "再玩一会", null, null, "狠心离开", (go) => {
					// An ended treasure-hunt game exits through its scene object instead of
					// sending a leave request.
					if (ShenHaiXunBaoController.Instance.ShenHaiXunBaoSaiSceneInstance.IsGameEnd) {
						if(ManagerRoot.Instance.whereAmI==WhereAmI.Gaming){
							ShenHaiXunBaoController.Instance.ShenHaiXunBaoSaiSceneInstance.ExitGameScene(null);
						}
					} else {
						GamePuTongController.Instance.SendLeaveTabel();
					}
				}, null), null));
			}
            else
			{
                // For any other mode, the QR-code panel is shown when the SDK asks for it, and its
                // callback leaves the table; otherwise the leave panel is pushed.
                if (UNITY2SDK.instance.IsExitShowQRCodePanel())
                {
                    DownQRCodePanel.Show(null, null, (go) =>
                    {
                        GamePuTongController.Instance.SendLeaveTabel();
                    });
                }
                else {
				    UIManager.GetInstance.PushPanel (UIPanelTypeEnum.LeaveBuyuScenePanel, true, true);
                }
                YLog.Error(" 离开场景 弹出面板 ");
			}

		}
	}
}
