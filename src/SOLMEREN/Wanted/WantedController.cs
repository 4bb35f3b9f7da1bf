/*
 * Coordinates three bounty kinds: a per-player beginner bounty driven by local game events, plus a
 * multiplayer bounty and a big-race bounty driven by server reports. The beginner bounty counts
 * cannon shots from XSBStart until the configured NeedBullet is reached, then opens its panel and
 * listens for kills, jackpot draws and cannon unlocks. Each counted event updates
 * WantedModel.beginnerAlreadyNum, refreshes the panel and, at RequirNum, sends a reward request
 * through WantedNet. CancelXSB uses the stored reply to load the next task and restart counting.
 * The other two bounties open a panel on start, forward updates and ends only while it is open and
 * active, and reset on cancel.
 */
using UnityEngine;
using System;
using SOLMEREN.Lib;
using SOLMEREN.Common;
using SOLMEREN.GameBuyu;
using SOLMEREN.UserInfo;
using Msg;

namespace SOLMEREN.Wanted {
		public class WantedController:Singleton<WantedController>
		{


				/// <summary>
				/// 启用新手悬赏（需要在解锁后再新手悬赏）
				/// </summary>
				private bool XSBUnlock = true;
				/// <summary>
				/// 新手悬赏界面
				/// </summary>
				private Wanted_BeginnerPanel XSBPanel;
				/// <summary>
				/// 打将悬赏界面
				/// </summary>
				public Wanted_DaJiangPanel XSDJPanel;
				/// <summary>
				/// 多人悬赏界面
				/// </summary>
				private Wanted_TaskPanel XSTPanel;
				/// <summary>
				/// 新手悬赏统计炮弹
				/// </summary>
				public bool XSBLogShot;

				/// <summary>
				/// 新手悬赏已发送炮弹数量
				/// </summary>
				private int XSBShotNum;

				/// <summary>
				/// 新手悬赏是否正在生效中
				/// </summary>
				public bool XSBTasking;

				/// <summary>
				/// 多人是否正在生效中
				/// </summary>
				public bool XSTTasking;

				/// <summary>
				/// 打将是否正在生效中
				/// </summary>
				public bool XSDJTasking;
		

				/// <summary>
				/// Last reward reply; CancelXSB reads its NextId to pick the next beginner task. It
				/// is null until the first reply, in which case the request is built with NextId
				/// left unset.
				/// </summary>
				private NewPlayerXuanShangGetRewardRep NextData;

				/// <summary>
				/// 显示新手悬赏
				/// </summary>
				public void ShowXSB()
				{
						// While a panel is open, a second call opens nothing and adds no duplicate
						// listeners.
						if(this.XSBPanel == null){
								// The panel opens only in a game accepted by
								// isPlayingJingDianType; otherwise nothing opens. Since XSBShotPao
								// has already stopped counting, only another XSBStart resumes it.
								if(ManagerRoot.Instance.whereAmI == WhereAmI.Gaming  && Game.instance.isPlayingJingDianType())
								{
									this.XSBPanel = Wanted_BeginnerPanel.OnShow ();
										SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.FishDead,XSBKillfish);//监听捕获
										SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.CaiJinChouJiangFinish,XSBCaijin);
										SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UnlockCannonSuccess,XSBUnlockPao);
								}
                                    
						   
						}
				}

				/// <summary>
				/// 取消新手悬赏
				/// </summary>
				public void CancelXSB()
				{
						// Clearing the panel reference lets ShowXSB open a new panel later.
						this.XSBPanel = null;
						this.XSBTasking = false;
						SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.FishDead,XSBKillfish);//监听捕获
						SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.CaiJinChouJiangFinish,XSBCaijin);
						SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.UnlockCannonSuccess,XSBUnlockPao);
						// Moves on to the next task from the stored reward reply; if WantedModel
						// knows that ID, shot counting restarts for it.
						NewPlayerXuanShangGetNextRep data = new NewPlayerXuanShangGetNextRep();
						if (this.NextData != null) {
							data.NextId = this.NextData.NextId;
						} 
						if (WantedModel.Instance.SetXSBData (data)) {
							this.XSBStart ();
						}
				}

				/// <summary>
				/// 显示多人悬赏
				/// </summary>
				/// <param name="data">Data.</param>
				public void ShowXST(PublicXuanShangStartReport data)
				{
						if(this.XSTPanel == null){
								// Ignored while a panel is already open; the data is stored in
								// WantedModel before OnShow runs.
								this.XSTTasking = true;
								WantedModel.Instance.XSTData = data;
								this.XSTPanel = Wanted_TaskPanel.OnShow ();
						}
				}

				/// <summary>
				/// 取消多人悬赏
				/// </summary>
				public void CancelXST()
				{
						// Resetting both lets the next start report open a new panel.
						this.XSTPanel = null;
						this.XSTTasking = false;
				}

				/// <summary>
				/// 更新多人悬赏
				/// </summary>
				/// <param name="data">Data.</param>
				public void UpdateXST(PublicXuanShangUpdateReport data)
				{
						// Reports arriving with no open or active panel are dropped.
						if(this.XSTPanel != null && this.XSTTasking == true){
								this.XSTPanel.setTaskInfo (data);
						}
				}

				/// <summary>
				/// 结束多人悬赏
				/// </summary>
				/// <param name="data">Data.</param>
				public void EndXST(PublicXuanShangEndReport data)
				{
						if(this.XSTPanel != null && this.XSTTasking == true){
								this.XSTPanel.SomeoneDone (data);
						}
				}

				/// <summary>
				/// 显示大将悬赏
				/// </summary>
				/// <param name="data">Data.</param>
				public void ShowXSDJ(BigRaceXuanShangStart data)
				{
						// Follows the same rules as the multiplayer bounty, for big-race reports.
						if(this.XSDJPanel == null){
								this.XSDJTasking = true;
								WantedModel.Instance.XSDJData = data;
								this.XSDJPanel = Wanted_DaJiangPanel.OnShow ();
						}
				}

				/// <summary>
				/// 取消大将悬赏
				/// </summary>
				public void CancelXSDJ()
				{
						this.XSDJPanel = null;
						this.XSDJTasking = false;
				}

				/// <summary>
				/// 更新大将悬赏
				/// </summary>
				/// <param name="data">Data.</param>
				public void UpdateXSDJ(BigRaceXuanShangUpdate data)
				{
						if(this.XSDJPanel != null && this.XSDJTasking == true){
								this.XSDJPanel.setTaskInfo (data);
						}
				}

				/// <summary>
				/// 结束大将悬赏
				/// </summary>
				/// <param name="data">Data.</param>
				public void EndXSDJ(BigRaceXuanShangEnd data)
				{
						if(this.XSDJPanel != null && this.XSDJTasking == true){
								this.XSDJPanel.SomeoneDone (data);
						}
				}

				/// <summary>
				/// 新手悬赏解锁设定
				/// </summary>
				/// <param name="data">If set to <c>true</c> data.</param>
				public void XSBSetUnlock(bool data)
				{
						XSBUnlock = data;
						// Any lock or unlock restarts the shot count from zero, so the full
						// NeedBullet is counted again.
						XSBShotNum = 0;
				}

				/// <summary>
				/// 新手悬赏开始
				/// </summary>
				public void XSBStart()
				{
						// Only a task with a positive TaskID starts counting; SetXSBData installs
						// the task beforehand.
						if (WantedModel.Instance.GetXSBData ().TaskID > 0) {
								XSBLogShot = true;
								SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener (eGameLogicEventType.CannonShot, XSBShotPao); //监听发炮
						}
				}

				/// <summary>
				/// 发炮
				/// </summary>
				/// <param name="o">Object.</param>
				private void XSBShotPao(System.Object o)
				{
						// Shots count only while unlocked (outside the newbie guide and world
						// boss) and while logging is on.
						if (XSBUnlock == true && XSBLogShot == true) {
								XSBShotNum++;
								// With NeedBullet 50, for example, the 50th counted shot stops
								// counting, removes this listener and tries to open the panel.
								if (WantedModel.Instance.GetXSBData ().NeedBullet <= XSBShotNum) {
										
										XSBLogShot = false;
										XSBShotNum = 0;
										SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener (eGameLogicEventType.CannonShot, XSBShotPao); //监听发炮
										ShowXSB ();
								}
						}
				}
				/// <summary>
				/// 捕获
				/// </summary>
				/// <param name="o">Object.</param>
				private void XSBKillfish(System.Object o)
				{
						// The FishDead payload is cast to FishModel.
						this.XSBUpdate ((FishModel)o);
				}


				/// <summary>
				/// 新手悬赏进度
				/// </summary>
				/// <param name="fishModel">Fish model.</param>
				private void XSBUpdate(FishModel fishModel)
				{
						if (this.XSBTasking == true) {
								Cfg_NewPlayerXuanShang cfg = WantedModel.Instance.GetXSBData ();

								// TaskType 1 counts every kill; TaskType 2 counts only gold fish.
								if (cfg.TaskType == 1) {
										WantedModel.Instance.beginnerAlreadyNum += 1;
										this.XSBUpdateProgress ();
										this.XSBCheckTask ();
								}
								if (cfg.TaskType == 2 && fishModel.isGoldFish()) {
										WantedModel.Instance.beginnerAlreadyNum += 1;
										this.XSBUpdateProgress ();
										this.XSBCheckTask ();
								}
						}
				}
				/// <summary>
				/// 开启彩金抽奖
				/// </summary>
				/// <param name="o">Object.</param>
				private void XSBCaijin(System.Object o)
				{
						// Counts a jackpot draw, but only for TaskType 5.
						this.XSBUpdate (WantedModel.XSBTaskType.caiJinChouJiang);
				}

				/// <summary>
				/// 新手悬赏进度
				/// </summary>
				/// <param name="type">Task type.</param>
				private void XSBUpdate(WantedModel.XSBTaskType type)
				{
					if (this.XSBTasking == true) {
						if(WantedModel.Instance.GetXSBData ().TaskType == (int)type){
								WantedModel.Instance.beginnerAlreadyNum += 1;
								this.XSBUpdateProgress ();
								this.XSBCheckTask ();

						}
					}
				}
				/// <summary>
				/// 解锁炮弹
				/// </summary>
				/// <param name="o">Object.</param>
				private void XSBUnlockPao(System.Object o)
				{
						// For unlock tasks, progress is the current cannon multiple rather than a
						// count.
						this.XSBUpdate (WantedModel.XSBTaskType.unlockPao, UserInfoMoreModel.Instance.UserMoreInfo.CurMultiple);
				}
				/// <summary>
				/// 新手悬赏进度
				/// </summary>
				/// <param name="type">Task type.</param>
				/// <param name="otherNum">Progress value.</param>
				public void XSBUpdate(WantedModel.XSBTaskType type, int otherNum)
				{
					if (this.XSBTasking == true) {
						if(WantedModel.Instance.GetXSBData ().TaskType == (int)type){
								// Overwrites progress instead of adding. For example, unlocking up
								// to multiple 50 on a task with RequirNum 100 leaves it unfinished
								// at 50.
								WantedModel.Instance.beginnerAlreadyNum = otherNum;
								this.XSBUpdateProgress ();
								this.XSBCheckTask ();

						}
					}
				}	



				/// <summary>
				/// 更新悬赏进度
				/// </summary>
				public void XSBUpdateProgress()
				{
						if(this.XSBPanel != null){
								this.XSBPanel.setJinDu ();
						}
				}

				/// <summary>
				/// 检查悬赏任务是否完成
				/// </summary>
				public void XSBCheckTask()
				{
						if (this.XSBTasking == true) {
				
								Cfg_NewPlayerXuanShang cfg = WantedModel.Instance.GetXSBData ();
				
								// XSBTasking is cleared before the request, so later events cannot
								// send it again.
								if (WantedModel.Instance.beginnerAlreadyNum >= cfg.RequirNum) {
									this.XSBTasking =false;
									WantedNet.Instance.SendNewPlayerXuanShangGetRewardReqId(cfg.TaskID);
								}
						}
				}

				/// <summary>
				/// 新手悬赏任务完成
				/// </summary>
				/// <param name="data">Data.</param>
				public void XSBGetRewardBack(NewPlayerXuanShangGetRewardRep data)
				{
						// Kept even when no panel is open, so CancelXSB can still advance.
						this.NextData = data;
						if(this.XSBPanel != null){
		
							this.XSBPanel.TaskReward (data);
		
						}
				}

				public void BXSHide()
				{
						if(this.XSBPanel != null){

								// Moves the panel off-screen instead of deactivating it, so the
								// panel and the controller's listeners stay as they are; BXSShow
								// puts it back at the origin.
								this.XSBPanel.transform.localPosition = new Vector3(10000, 10000, 0);
						}
				}

				public void BXSShow()
				{
						if(this.XSBPanel != null){
								
								this.XSBPanel.transform.localPosition = Vector3.zero;
						}
				}

		}
}
