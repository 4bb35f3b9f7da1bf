/*
 * Routes skill use between the skill panels, the SkillModel state and SkillNet. useSkill either
 * sends a request with the target fish, or puts the model into a ready state to wait for a fish
 * pick, which selectFish later completes by calling useSkill again. useSkillCallBack handles the
 * server's success reply for the local player: it starts cooldowns on the registered panels'
 * widgets, updates the model and asks the server for fresh bag and user data. useSkillReport and
 * BeiDongKuangBaoReport handle broadcasts about any player and play effects on that player's
 * cannon. Panels register through the setters and CancelPanel drops them. Several branches
 * dereference skillPanel or danTouPanel without a check, so those panels must be registered before
 * those ids arrive.
 */
using UnityEngine;
using System.Collections.Generic;
namespace SOLMEREN
{
	public class SkillController : Singleton<SkillController>
	{
		private SOLMEREN.GameBuyu.SkillPanel skillPanel;
		private SOLMEREN.GameBuyu.DanTouPanel danTouPanel;
		private SOLMEREN.GameBuyu.KuangBaoPanel kuangBaoPanel;
		public SkillController()
		{
			
		}
		
		/// <summary>
		/// Each skillPanel widget is checked on its own, because a panel may lack some buttons.
		/// danTouPanel.SkillZhaDan is used without a check once the panel exists.
		/// </summary>
		public void ClearSkillCDtime()
		{
			if (skillPanel)
			{
				if (skillPanel.SkillZhaoHuan){
					skillPanel.SkillZhaoHuan.GetComponent<SOLMEREN.GameBuyu.SkillWidget>().remainTime = 0;
				}

				if (skillPanel.SkillZhaoHuanRight){
					skillPanel.SkillZhaoHuanRight.GetComponent<SOLMEREN.GameBuyu.SkillWidget>().remainTime = 0;
				}
				if (skillPanel.SkillFreeze){
					skillPanel.SkillFreeze.GetComponent<SOLMEREN.GameBuyu.SkillWidget>().remainTime = 0;
				}

				if (skillPanel.SkillSuoDing){
					skillPanel.SkillSuoDing.GetComponent<SOLMEREN.GameBuyu.SkillWidget>().remainTime = 0;
				}
				if (skillPanel.SkillKuangBao1){
					skillPanel.SkillKuangBao1.GetComponent<SOLMEREN.GameBuyu.SkillWidget>().remainTime = 0;
				}
				if (skillPanel.SkillKuangBao2){
					skillPanel.SkillKuangBao2.GetComponent<SOLMEREN.GameBuyu.SkillWidget>().remainTime = 0;
				}
			}

			if(danTouPanel){
				
				danTouPanel.SkillZhaDan.GetComponent<SOLMEREN.GameBuyu.SkillWidget>().remainTime = 0;
			}

		}

        public void setSkillPanel(SOLMEREN.GameBuyu.SkillPanel sb)
        {
            skillPanel = sb;
        }

        public void setDanTouPanel(SOLMEREN.GameBuyu.DanTouPanel sb)
        {
            danTouPanel = sb;
        }

        public void setKuangBaoPanel(SOLMEREN.GameBuyu.KuangBaoPanel sb)
        {
            kuangBaoPanel = sb;
        }

        public void CancelPanel()
        {
            skillPanel = null;
            danTouPanel = null;
            kuangBaoPanel = null;
        }

		

		/// <summary>
		/// Returns the right summon button's position when the VIP level is 6 or more, the left one
		/// below that, and the zero vector when no panel is registered.
		/// </summary>
		public Vector3 getZhaoHuanStartPostion()
		{
			Vector3 v = new Vector3 (0,0,0);
			if (skillPanel != null) {
				if (Singleton<SOLMEREN.GameBuyu.SkillModel>.Instance.isCanUseKuangBao2 ()) {
					v = skillPanel.SkillZhaoHuanRight.position;
				} else {
					v = skillPanel.SkillZhaoHuan.position;
				}
			}
			return v;
		}
		
		public void selectFish()
		{
			// These ids match the set that setSelectSkillId accepts. With any other selection,
			// including the initial 0, all three ready flags are dropped.
			if (Singleton<SOLMEREN.GameBuyu.SkillModel>.Instance.selectSkillId == 301
				|| Singleton<SOLMEREN.GameBuyu.SkillModel>.Instance.selectSkillId == 308
				|| Singleton<SOLMEREN.GameBuyu.SkillModel>.Instance.selectSkillId == 309
				|| Singleton<SOLMEREN.GameBuyu.SkillModel>.Instance.selectSkillId == 304
				|| Singleton<SOLMEREN.GameBuyu.SkillModel>.Instance.selectSkillId == 307
				|| Singleton<SOLMEREN.GameBuyu.SkillModel>.Instance.selectSkillId == 306
				|| Singleton<SOLMEREN.GameBuyu.SkillModel>.Instance.selectSkillId == 305)
			{
				useSkill(Singleton<SOLMEREN.GameBuyu.SkillModel>.Instance.selectSkillId, Singleton<SOLMEREN.GameBuyu.SkillModel>.Instance.selectFishId);
			}
			else
			{
				Singleton<SOLMEREN.GameBuyu.SkillModel>.Instance.isSuoDingReady = false;
				Singleton<SOLMEREN.GameBuyu.SkillModel>.Instance.isKuangBaoReady = false;
				Singleton<SOLMEREN.GameBuyu.SkillModel>.Instance.isDanTouReady = false;
			}
		}

		public void useSkill(int skillId, int fishId = 0)
		{
			// When newbie tips are showing, nothing is sent and no ready state changes.
			if (SOLMEREN.Newbie.NewbieGuide.newbieTips())
			{
				return;
			}
			//鱼id数组
			List<int> fishIds = new List<int>();
			SOLMEREN.GameBuyu.Cannon rolePao = SOLMEREN.GameBuyu.Cannon.GetRolePao();
			switch (skillId)
			{
			// Summon and freeze go out with an empty fish list.
			case 303://召唤
				break;
			case 302://冰冻
				break;
			case 300://自爆
				// Self-destruct sends every on-screen fish returned by getScreenFishs(0).
				fishIds = Singleton<SOLMEREN.GameBuyu.FishManager>.Instance.getScreenFishs(0);
				break;
			case 301://锁定
				// 增加判断，如缓存有锁定的鱼，就不需要额外选定鱼了
				int fc = Singleton<SOLMEREN.GameBuyu.SkillModel>.Instance.selectFishId;
				if (Singleton<SOLMEREN.GameBuyu.FishManager>.Instance.checkFishInScreen(fc))
				{
					fishId = Singleton<SOLMEREN.GameBuyu.SkillModel>.Instance.selectFishId;
				}
				// With no target, the model enters the lock-ready state and aiming and the lock
				// effect are shown. The method returns without sending; selectFish sends later,
				// once a fish is picked.
				if (fishId == 0)
				{
					Singleton<SOLMEREN.GameBuyu.SkillModel>.Instance.changeReadyAction(skillId);
					SOLMEREN.GameBuyu.AimManager.HideNormalAim();
					SOLMEREN.GameBuyu.AimManager.ShowAim(0);
					SOLMEREN.GameBuyu.SuoDing.Show();
					SOLMEREN.Lib.YLog.Log("准备锁定====== ");
					return;
				}
				fishIds.Add(fishId);
				break;
			case 308:
			case 309:
				SOLMEREN.Common.Cfg_Item cfgSkill = Singleton<SOLMEREN.Common.CfgModel>.Instance.GetCfgItem(skillId);
				// For example, a UseLimitVip of 6 against a player VIP of 5 shows error 17000007
				// with "6" and sends nothing.
				if (cfgSkill.UseLimitVip > Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.UserInfo.Vip)
				{
					SOLMEREN.Common.View.MessageToast.Show(Singleton<SOLMEREN.Common.CfgModel>.Instance.GetErrMsg(17000007, cfgSkill.UseLimitVip.ToString()), SOLMEREN.Common.View.MessageToast.speed.normal, "FFFFFF");
					return;
				}
				
				// 增加判断，如缓存有锁定的鱼，就不需要额外选定鱼了
				fc = Singleton<SOLMEREN.GameBuyu.SkillModel>.Instance.selectFishId;
				if (Singleton<SOLMEREN.GameBuyu.FishManager>.Instance.checkFishInScreen(fc))
				{
					fishId = Singleton<SOLMEREN.GameBuyu.SkillModel>.Instance.selectFishId;
				}
				if (fishId == 0)
				{
					// Entering rage-ready clears the active lock flag first.
					Singleton<SOLMEREN.GameBuyu.SkillModel>.Instance.isSuoDing = false;
					Singleton<SOLMEREN.GameBuyu.SkillModel>.Instance.changeReadyAction(skillId);
					SOLMEREN.GameBuyu.AimManager.HideNormalAim();
					SOLMEREN.GameBuyu.AimManager.ShowAim(0);
					SOLMEREN.GameBuyu.KuangBao.Show(skillId);
					SOLMEREN.Lib.YLog.Log("准备狂暴" + (skillId == 308 ? "1" : "2") + "======");
					return;
				}
				fishIds.Add(fishId);
				break;
			case 304:// 大炸弹
			case 305:// 幸运子弹
			case 306:// 闪电子弹
			case 307:// 冰冻子弹
				// The target is picked automatically rather than by the player. A result of 0
				// means no fish qualifies, so a toast is shown and nothing is sent.
				fishId = Singleton<SOLMEREN.GameBuyu.FishManager>.Instance.GetSceneCanBombFish();
				SOLMEREN.Lib.YLog.Log("系统自动选择场内一个fishId====== " + fishId);
				if (fishId == 0)
				{
					SOLMEREN.Common.View.MessageToast.Show(Singleton<SOLMEREN.Common.CfgModel>.Instance.GetErrMsg(17001012), SOLMEREN.Common.View.MessageToast.speed.normal, "FFFFFF");
					return;
				}
				fishIds.Add(fishId);
				break;
			default:
				break;
			}
			// 发送技能
			Singleton<SkillNet>.Instance.UseSkillReq(skillId, fishIds);
		}

		
		/// <summary>
		/// Runs only for successful replies (Tag 1) passed on by SkillNet. For 308, the lock and
		/// rage-1 widgets get the item's CDTime; for 309, the rage-2 widget gets it as well.
		/// </summary>
		public void useSkillCallBack(Msg.UseSkillRep data)
		{
			
			int itemId = data.ItemId;
			SOLMEREN.GameBuyu.Cannon rolePao = SOLMEREN.GameBuyu.Cannon.GetRolePao();
			SOLMEREN.Common.Cfg_Item itemCfg = Singleton<SOLMEREN.Common.CfgModel>.Instance.GetCfgItem(itemId);
            switch (itemId)
			{
			case 303:
				skillPanel.resetZhaoHuanCD(itemCfg.CDTime);
				Singleton<SOLMEREN.GameBuyu.SkillModel>.Instance.isZhaoHuan = true;
				break;
			case 302:
				skillPanel.SkillFreeze.GetComponent<SOLMEREN.GameBuyu.SkillWidget>().setCDTime(itemCfg.CDTime);
                Singleton<SOLMEREN.GameBuyu.SkillModel>.Instance.isBingDong = true;
				break;
			case 300:
				danTouPanel.SkillZhaDan.GetComponent<SOLMEREN.GameBuyu.SkillWidget>().setCDTime(itemCfg.CDTime);
				Singleton<SOLMEREN.GameBuyu.SkillModel>.Instance.isZhaDan = true;
				break;
			case 301:
				skillPanel.SkillSuoDing.GetComponent<SOLMEREN.GameBuyu.SkillWidget>().setCDTime(itemCfg.CDTime);
				SOLMEREN.GameBuyu.SuoDing.Show();
				// changeAction clears every ready flag and sets the active lock state before the
				// cannon is told which fish to follow.
				Singleton<SOLMEREN.GameBuyu.SkillModel>.Instance.changeAction(itemId);
				if (rolePao)
				{
					rolePao.setSkill(itemId, rolePao.owner.Id, Singleton<SOLMEREN.GameBuyu.SkillModel>.Instance.selectFishId, 0);

				}
				// Lock and rage both turn on the auto-fire lock and hide the normal aim once the
				// server accepts them.
				SOLMEREN.GameBuyu.MousePos.SetLockAutoFire(true);
				SOLMEREN.GameBuyu.AimManager.HideNormalAim();
				break;
			case 308:
			case 309:
				skillPanel.SkillSuoDing.GetComponent<SOLMEREN.GameBuyu.SkillWidget>().setCDTime(itemCfg.CDTime);
				skillPanel.SkillKuangBao1.GetComponent<SOLMEREN.GameBuyu.SkillWidget>().setCDTime(itemCfg.CDTime);
				if (itemId == 309)
					skillPanel.SkillKuangBao2.GetComponent<SOLMEREN.GameBuyu.SkillWidget>().setCDTime(itemCfg.CDTime);
				SOLMEREN.GameBuyu.KuangBao.Show(itemId);
				Singleton<SOLMEREN.GameBuyu.SkillModel>.Instance.changeAction(itemId);
				if (rolePao)
				{
					rolePao.setSkill(itemId, rolePao.owner.Id, Singleton<SOLMEREN.GameBuyu.SkillModel>.Instance.selectFishId, 0);
				}
				SOLMEREN.GameBuyu.MousePos.SetLockAutoFire(true);
				SOLMEREN.GameBuyu.AimManager.HideNormalAim();
				break;
			// The bomb-type items change nothing local here; their visuals come from the broadcast
			// in useSkillReport.
			case 304:// 大炸弹
			case 305:// 幸运子弹
			case 306:// 闪电子弹
			case 307:// 冰冻子弹
				break;
			default:
				break;
			}
			// After any success, the bag and user info are re-requested. The bag reply then
			// refreshes kuangBaoPanel through bagCountChange.
			Singleton<SOLMEREN.Bag.BagNet>.Instance.Send_GetUserBagReq();
			Singleton<SOLMEREN.UserInfo.UserInfoNet>.Instance.Send();// 金币可能有减少
			
		}
		
		// 技能使用广播
		public void useSkillReport(Msg.ReportUseSkill data)
		{
			int itemId = data.ItemId;
			int userId = data.UserId;
			// Only the first fish id is used here, or 0 when the broadcast carries none.
			// Self-destruct passes the whole list on.
			int fishId = data.FishIds.Count > 0 ? data.FishIds[0] : 0;
			long gold = data.GetGold;
			// This is the cannon of the player named in the broadcast. It may be absent, so the
			// lock and rage branches check it first.
			SOLMEREN.GameBuyu.Cannon rolePao = SOLMEREN.GameBuyu.Cannon.GetUserPao((uint)userId);
			SOLMEREN.Common.Cfg_Item itemCfg = Singleton<SOLMEREN.Common.CfgModel>.Instance.GetCfgItem(itemId);
			
			bool bisMyself = data.UserId == Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.Id;

            switch (itemId)
			{
			case 303:
				SOLMEREN.GameBuyu.ZhaoHuan.Show(userId, fishId, data.FishType, data.PathId);
				break;
			case 302:
				// A freeze by any player triggers the local freeze effect, which restarts the
				// timer if one is already showing.
				SOLMEREN.GameBuyu.BingDong.Show();
				break;
			case 300:
				SOLMEREN.GameBuyu.ZhaDan.Show(userId, gold, data.FishIds);
				break;
			case 301:
				if (rolePao)
                {
                    rolePao.showSuoDingEffect(itemCfg.LastTime);
                }
				break;
			case 308:
			case 309:
				if (rolePao)
				{
					// The effect duration comes from the config item's LastTime, not from the
					// broadcast.
					if (itemId == 308)
						rolePao.showKuangBao1Effect(itemId, itemCfg.LastTime);
					else
						rolePao.showKuangBao2Effect(itemId, itemCfg.LastTime);
				}
				break;
			case 304:// 大炸弹
			case 305:// 幸运子弹
			case 306:// 闪电子弹
			case 307:// 冰冻子弹
				// The bomb-type visual receives the broadcast's DaoDanMul together with the gold
				// awarded.
				SOLMEREN.GameBuyu.DanTou.Show(userId, fishId, itemId, gold, data.DaoDanMul);
				break;
			default:
				break;
			}
		}
		
		// 玩家被动狂暴广播
		public void BeiDongKuangBaoReport(Msg.BeiDongKuangBaoReport data)
		{
			int userId = data.UserID;
			int lastTime = data.LastSec;
			SOLMEREN.GameBuyu.Cannon rolePao = SOLMEREN.GameBuyu.Cannon.GetUserPao((uint)userId);
            if (rolePao)
            {
                Debug.Log("用户 " + userId + " 触发被动狂暴 持续时间：" + lastTime + "秒 " + Test.showNowTime());
                // Every player's cannon shows the passive rage effect, while the extra panel below
                // appears only when the broadcast is about the local player.
                rolePao.showKuangBaoBeiDongEffect(lastTime);
            }
			
			if (Singleton<SOLMEREN.GameBuyu.SkillModel>.Instance.isSelf(userId))
			{
				SOLMEREN.GameBuyu.KuangBaoBeiDong.ShowBeiDong(lastTime);
			}
		}
		
		/// <summary>
		/// Called by SkillNet whenever a bag reply arrives.
		/// </summary>
		public void bagCountChange()
		{
			if (kuangBaoPanel != null)
			{
				kuangBaoPanel.countChange();
			}
		}
		
		public void hide()
		{
			if (kuangBaoPanel != null)
			{
				kuangBaoPanel.Hide();
			}
		}

		public void HideDaoDan()
		{
			if (danTouPanel != null)
			{
				danTouPanel.Hide();
			}
		}
		
		/// <summary>
		/// The boss appearing hides the summon button and its effect. Disappearing re-shows only
		/// the button; the effect stays off.
		/// </summary>
		public void JiJiaBossApear()
		{
		    SOLMEREN.GameBuyu.CallJiJiaShouButton.Instance.buttonJiJiaShou.SetActive(false);
		    
		    SOLMEREN.GameBuyu.CallJiJiaShouButton.Instance.ShowFx(false);
		}
		
		public void JiJiaBossDisapear()
		{
		    SOLMEREN.GameBuyu.CallJiJiaShouButton.Instance.buttonJiJiaShou.SetActive(true);
		}
	}
}
