/*
 * A single skill button. init reads the item config for skillId to get its goods id and mall
 * price, hooks the NGUI click, and subscribes to six hotkey events that OnDestroy removes again.
 * Each hotkey handler calls onClick only for its own skillId and only under mode checks. Update
 * counts the cooldown down every frame, fills the CD sprite, and polls the owned count from
 * UserItemsModel, switching to a price display when none are owned. onClick passes some guards,
 * optionally goes through an anti-addiction box, and then onConfirm either uses the skill or opens
 * a fast-buy panel whose callback uses it at once.
 */
using UnityEngine;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using SOLMEREN.ShoppingMall;
using SOLMEREN.Bag;
using SOLMEREN.UserInfo;
using SOLMEREN.Common.View;
using SOLMEREN.NewPaTa;
using GalveDor;

namespace SOLMEREN.GameBuyu {
	/// <summary>
	/// 技能icon
	/// </summary>
	public class SkillWidget : MonoBehaviour {

		/// <summary>
		/// 是否初始化过
		/// </summary>
		private bool isInit;

		/// <summary>
		/// Config item id of this skill, which the hotkey handlers also compare against. It must be
		/// set before init runs, because init looks up the config with it.
		/// </summary>
		public int skillId;
		/// <summary>
		/// cd图片
		/// </summary>
		public UISprite spriteCD;
		/// <summary>
		/// 数量
		/// </summary>
		public UILabel txtNum;

		public UILabel txtPrice;

		public GameObject priceIcon;

		/// <summary>
		/// cd时间
		/// </summary>
		private float CDTime = 10;
		/// <summary>
		/// 技能配置
		/// </summary>
		private Cfg_Item item;

		//该技能可以使用的道具ID
		private int GoodsId;
		//该技能的价格
		private long price;

		//剩余时间
		public float remainTime;
		//数量
		private int num;
		//上一个数量
		private int lastNum = -1;
		//是否确认
		private bool isConfirm;

		// Use this for initialization
		void Start () {
			this.remainTime = 0;
			this.init ();
			Transform hotKey = transform.Find ("HotKey");
			if (hotKey != null) {
				hotKey.gameObject.SetActive (false);
			}
		}

		/// <summary>
		/// 初始化
		/// </summary>
		public void init(){
			// init is public and Start also calls it, so this guard keeps an earlier outside call
			// from registering the listeners twice.
			if (this.isInit) {
				return;
			}
			this.isInit = true;
			if (spriteCD) {
				spriteCD.gameObject.SetActive (true);
				spriteCD.fillAmount = 0f;
			}
			// Both lookups are dereferenced directly, so skillId needs an item entry and its
			// GoodsId needs a mall entry, or init throws here.
			this.item = CfgModel.Instance.GetCfgItem (this.skillId);
			this.GoodsId = item.GoodsId;
			this.price = CfgModel.Instance.GetCfgMall (this.GoodsId).CostItemNum;

			UIEventListener.Get(this.gameObject).onClick = this.onClick;
			UIEventListener.Get(this.gameObject).onHover = this.onEnter;

			// Every widget subscribes to all six hotkeys, and each handler filters by its own
			// skillId, so a key press acts only on the matching button.
			MessageCenter.Instance.AddEventListener(eGameLogicEventType.HotKeyE, this.HotKeyEClick);
			MessageCenter.Instance.AddEventListener(eGameLogicEventType.HotKeyQ, this.HotKeyQClick);
			MessageCenter.Instance.AddEventListener(eGameLogicEventType.HotKeyW, this.HotKeyWClick);
			MessageCenter.Instance.AddEventListener(eGameLogicEventType.HotKeyR, this.HotKeyRClick);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.HotKeyT, this.HotKeyTClick);
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.HotKeyY, this.HotKeyYClick);
        }

		void OnDestroy () {
			this.remainTime = 0;
			// These removals mirror init's six registrations, so MessageCenter keeps no callbacks
			// into a destroyed widget.
			MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.HotKeyE, this.HotKeyEClick);
			MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.HotKeyQ, this.HotKeyQClick);
			MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.HotKeyW, this.HotKeyWClick);
			MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.HotKeyR, this.HotKeyRClick);
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.HotKeyT, this.HotKeyTClick);
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.HotKeyY, this.HotKeyYClick);
        }

        /// <summary>
        /// Returns true in a FuBen story stage or in DaoDanDuoBao mode. In those cases the E, Q and
        /// W hotkeys do nothing.
        /// </summary>
        private bool SetNoEffect()
        {
            bool noEffect = false;
            if (StoryModeController.Instance.IsFuBen || Game.GetOne().isPlayingDaoDanDuoBao())
                noEffect = true;
            return noEffect;
        }

		private void HotKeyEClick(object o) {
            if (SetNoEffect()) return;
			// The hotkey works only when neither JiJiaShou fish type is on the field.
			if (this.skillId == 302) {				//冰冻
				if (!Singleton<FishManager>.Instance.ContainsFishType (FishType.Fish_JiJiaShou) &&
				   !Singleton<FishManager>.Instance.ContainsFishType (FishType.Fish_XinJiJiaShou)) {
					this.onClick (null);
				}
			}
		}
		private void HotKeyQClick(object o) {
            if (SetNoEffect()) return;
            if (this.skillId == 303) {				//召唤
				if (!Singleton<FishManager>.Instance.ContainsFishType (FishType.Fish_JiJiaShou) &&
				   !Singleton<FishManager>.Instance.ContainsFishType (FishType.Fish_XinJiJiaShou)) {
					this.onClick (null);
				}
			}
		}
		private void HotKeyWClick(object o) {
            if (SetNoEffect()) return;
            if (this.skillId == 300) {				//炸弹
				if (!Singleton<FishManager>.Instance.ContainsFishType (FishType.Fish_JiJiaShou) &&
				   !Singleton<FishManager>.Instance.ContainsFishType (FishType.Fish_XinJiJiaShou)) {
					// The W hotkey is also blocked in DaJiang, JuLong and ShenMi modes.
					if (Game.GetOne().GetGameType () != GameType.DaJiang &&
					   !Game.GetOne().isPlayingJuLong() && !Game.GetOne().isPlayingShenMi()) {
						this.onClick (null);
					}
				}
			}
		}
		private void HotKeyRClick(object o) {
            // R and T skip SetNoEffect and are blocked instead while SkillModel.isKuangBao is
            // true.
            if (this.skillId == 301 && !Singleton<SkillModel>.Instance.isKuangBao) {	//锁定

				this.onClick (null);

			}
		}

		private void HotKeyTClick(object o) {
            if (this.skillId == 308 && !Singleton<SkillModel>.Instance.isKuangBao) {	//狂暴1

				this.onClick (null);

			}
		}
        private void HotKeyYClick(object o) {
            if (Game.GetOne().isPlayingDaoDanDuoBao())
            {
                return;
            }
            if (this.skillId == 309)
            {   //狂暴2
                this.onClick(null);
            }
        }

        //设置CD时间
        public void setCDTime(float time){
			Debug.Log ("设置技能" + this.skillId + " CD时间：" + time);
			// Both values are reset, so the fill restarts at 1. For example, time 5 gives
			// remainTime 5 and a fill of 5/5.
			CDTime = time;
			remainTime = time;
		}

		//Update
		void Update(){
			//刷新cd
			if (remainTime > 0) {
				// remainTime falls by the frame time and is clamped at 0. For example, with CDTime
				// 10 and remainTime 4 the sprite fill is 0.4.
				remainTime -= Time.deltaTime;
			} else {
				remainTime = 0;
			}
			if (spriteCD) {
				spriteCD.fillAmount = remainTime / CDTime;
			}
			//刷新数量  
			num = UserItemsModel.Instance.GetCountById (skillId);
			if (skillId == 311) {
				num = 1;
			}
			// Labels and visibility are rewritten only when the count changes.
			if (num != lastNum) {
				txtNum.SetText (num + "");
				lastNum = num;
				if (txtPrice != null && priceIcon != null) {
					// The price shows only when the count is 0 and a GoodsId exists; otherwise the
					// count shows. Without both txtPrice and priceIcon assigned, only the count
					// text is updated.
					if (num == 0 && this.GoodsId > 0) {
						priceIcon.SetActive (true);
						txtPrice.gameObject.SetActive (true);
						txtNum.gameObject.SetActive (false);
						txtPrice.SetText("" + this.price);
					} else {
						priceIcon.SetActive (false);
						txtPrice.gameObject.SetActive (false);
						txtNum.gameObject.SetActive (true);
					}
				}
			}
		}

		/// <summary>
		/// 鼠标移动上
		/// </summary>
		/// <param name="go"></param>
		/// <param name="b"></param>
		private void onEnter(GameObject go, bool b) {
			if (b) {
			} else {
			}
		}
		/// <summary>
		/// 移动出
		/// </summary>
		/// <param name="go"></param>
		private void onExit(GameObject go) {
		}
		/// <summary>
		/// 点击
		/// </summary>
		/// <param name="go"></param>
		public void onClick(GameObject go) {
            // Clicks are ignored when the player is dead in a NewPaTa FuBen stage, while a newbie
            // tip is up, or while the cooldown is running.
            if (Game.GetOne().IsPlayNewPaTa() && PlayerStatus.GetPlayerStatus((uint)UserInfoModel.Instance.Id).IsDead
                && StoryModeController.Instance.IsFuBen)
                return;
            if (Newbie.NewbieGuide.newbieTips())
                return;
            if (remainTime > 0) {		//技能还在cd中，无法点击  
				return;
			}
            //启用防沉迷
            if (skillId == 300 || skillId == 304 || skillId == 307 || skillId == 306 || skillId == 305)
            {
                if (!isConfirm)
                {
                    isConfirm = true;
                    UserInfoController.Instance.ShowFcmMessageBox(onConfirm, onConfirmRealName);
                    //防沉迷
                }
            }
            else
            {
                onConfirm(go);
            }
            // The click is recorded whether or not the skill ends up being used, and hotkey
            // presses are counted too.
            switch (skillId)
            {
                case 300:
                    ClickMonitor.recordClick(ClickMonitorType.Skill_ZhaDan);
                    break;
                case 301:
                    ClickMonitor.recordClick(ClickMonitorType.Skill_suoDing);
                    break;
                case 302:
                    ClickMonitor.recordClick(ClickMonitorType.Skill_bingDong);
                    break;
                case 303:
                    ClickMonitor.recordClick(ClickMonitorType.Skill_zhaoHuan);
                    break;
                case 304:
                    ClickMonitor.recordClick(ClickMonitorType.Skill_qingTong);
                    break;
                case 305:
                    ClickMonitor.recordClick(ClickMonitorType.Skill_baiYin);
                    break;
                case 306:
                    ClickMonitor.recordClick(ClickMonitorType.Skill_huangJin);
                    break;
                case 307:
                    ClickMonitor.recordClick(ClickMonitorType.Skill_baiYin);
                    break;
                case 308:
                    ClickMonitor.recordClick(ClickMonitorType.Skill_kuangBao1);
                    break;
                case 309:
                    ClickMonitor.recordClick(ClickMonitorType.Skill_kuangBao2);
                    break;
                default:
                    break;
            }
        }
		
		/// <summary>
		/// The count is reread from UserItemsModel here rather than taken from the cached num. With
		/// none owned, a known GoodsId opens fast buy with useOnBuy as the callback; otherwise a
		/// toast is shown.
		/// </summary>
		private void onConfirm (GameObject go){
			isConfirm = false;
			Singleton<SkillController>.Instance.hide();
			//拥有数量
			num = UserItemsModel.Instance.GetCountById(this.skillId);
			if (num < 1) {		//数量不够
				if(this.GoodsId != 0){
					Cfg_Item item = CfgModel.Instance.GetCfgItem(this.skillId);

					ShoppingMallController.Instance.ShowFastBuyPanel(this.GoodsId,useOnBuy);

				}else{
					MessageToast.Show("你还没有这个道具哦~", MessageToast.speed.normal, "FFFFFF");
				}
			} else {			//数量够
				useSkill ();
			}

		}

        private void onConfirmRealName(GameObject go)
        {
            isConfirm = false;
        }

        //需要点击直接使用的情况
        private void useOnBuy(int goodsId)
        {
			// The local count is bumped before use, but the next Update overwrites num from
			// UserItemsModel.
			AddNum (1);
			useSkill ();
		}

		//使用技能
		private void useSkill() {

			// SuoDing (301) is refused during KuangBao with an error toast. Otherwise the selected
			// id is stored in SkillModel before SkillController is asked to use it.
			if (skillId == 301 && Singleton<SkillModel>.Instance.isKuangBao) {	//狂暴状态
				MessageToast.Show (CfgModel.Instance.GetErrMsg (15000012), MessageToast.speed.normal, "FFFFFF");
				return;
			}
			//检查服务器是否同意
			Singleton<SkillModel>.Instance.setSelectSkillId (skillId);
			//auto effect 
			Singleton<SkillController>.Instance.useSkill (skillId, 0);
		}

		/// <summary>
		/// 设置数量
		/// </summary>
		public void SetNum(int num) {
			// SetNum and AddNum change only the local field, which Update replaces with
			// UserItemsModel's count on the next frame.
			this.num = num;
		}

		/// <summary>
		/// 增加数量
		/// </summary>
		/// <param name="num"></param>
		public void AddNum(int num) {
			this.num += num;
		}
		/// <summary>
		/// 获取数量
		/// </summary>
		/// <returns></returns>
		public int GetNum() {
			return this.num;
		}
	}
}
