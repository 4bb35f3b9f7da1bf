/*
 * Represents one player seat. It holds the seated User, shows their gold, diamonds, nickname and
 * VIP level, and briefly pops up gain labels and the skill in use. SitePanel matches seats by
 * GetOwnerId, and BaoXiang calls the gain methods through that lookup.
 */
using UnityEngine;
using System.Collections.Generic;

using Demo.LongGong.Model;
using Demo.Common;
using Demo.Common.View;
using Demo.Lib;

namespace Demo.LongGong.View{
	public class UserSite : MonoBehaviour {	
		/// <summary>
		/// 炮台金币位置列表
		/// </summary>
		private static List<Vector3> coinPosList = new List<Vector3>{
			new Vector3 (1650, 40, 0), 
			new Vector3 (1650, 1040, 0), 
			new Vector3 (50, 1040, 0), 
			new Vector3 (50, 40, 0)
		};

		/// <summary>
		/// 成绩单位置
		/// </summary>
		public Vector3 scorePanelPos;
	
		/// <summary>
		/// 金币
		/// </summary>
		public UILabel labelGold;
		/// <summary>
		/// 钻石
		/// </summary>
		public UILabel labelDiamond;
		/// <summary>
		/// 昵称
		/// </summary>
		public UILabel labelNick;
		/// <summary>
		/// VIP
		/// </summary>
		public WidgetVip vip;

		public UILabel labelGainGold;
		public UILabel labelGainDiamond;

		public GameObject UsingSkill;
	
		//炮台内的用户
		private User _owner;
	
		/// <summary>
		/// 设置用户
		/// </summary>
		/// <param name="owner">Owner.</param>
		public void SetOwner(User owner){
			_owner = owner;
		}

		/// <summary>
		/// 获取用户ID
		/// </summary>
		/// <returns>The owner identifier.</returns>
		public uint GetOwnerId(){
			if (_owner != null) {
				return _owner.Id;
			}
			return 0;
		}
	
		/// <summary>
		/// 更新玩家金币值
		/// </summary>
		/// <param name="gold">Gold.</param>
		/// <param name="zuanshi">Zuanshi.</param>
		public void updateUserGold(long gold , long zuanshi){
			// Requires SetOwner to have been called first; with no owner, _owner is null and this
			// throws.
			_owner.Gold = gold;
			_owner.Diamond = zuanshi;
			UpdateUserInfo();
		}
	
		/// <summary>
		/// 更新玩家信息
		/// </summary>
		public void UpdateUserInfo(){
			// Displayed balances subtract the outside amounts and are clamped at zero. For
			// example, Gold 5000 with OutsideCoin 8000 displays 0.
			long reDisplayGold = (long)Mathf.Max(0, (_owner.Gold - _owner.OutsideCoin));
			labelGold.text = reDisplayGold.ToString();
			long reDisplayDiamond = (long)Mathf.Max(0, (_owner.Diamond - _owner.OutsideDiamond));
			labelDiamond.text = reDisplayDiamond.ToString();
			labelNick.text = _owner.NickName;
			vip.setVipLv(_owner.VipLevel);
		}

		/// <summary>
		/// 显示金币
		/// </summary>
		/// <param name="num">Number.</param>
		public void showGainGold(long num = 0){
			// Zero or negative amounts and a missing label are ignored. Otherwise the amount is
			// shown, and a queued task hides the label 2 s later.
			if (num > 0) {
				if (labelGainGold == null) {
					return;
				}
				labelGainGold.text = num + "";
				labelGainGold.gameObject.SetActive(true);
				GlobalTaskQueue.AddTask (() => {
					labelGainGold.gameObject.SetActive(false);
				}, 2f);
			}
		}

		/// <summary>
		/// 显示钻石
		/// </summary>
		/// <param name="num">Number.</param>
		public void showGainDiamond(long num = 0){
			// Follows the same rules as showGainGold, for diamonds.
			if(num > 0){
				if (labelGainDiamond == null) {
					return;
				}
				labelGainDiamond.text = num + "";
				labelGainDiamond.gameObject.SetActive(true);
				GlobalTaskQueue.AddTask (() => {
					labelGainDiamond.gameObject.SetActive(false);
				}, 2f);
			}
		}

		/// <summary>
		/// 显示使用技能
		/// </summary>
		/// <param name="itemId">Item identifier.</param>
		public void ShowUsingSkill(int itemId){
			// Ids 1 to 4 each pick a sprite. Any other id leaves the previous sprite in place but
			// still shows the indicator for 3 s.
			if (itemId == 1) {
				UsingSkill.GetComponent<UISprite>().spriteName = "hongyingqiang";
			} else if (itemId == 2) {
				UsingSkill.GetComponent<UISprite>().spriteName = "qianhunquan";
			} else if (itemId == 3) {
				UsingSkill.GetComponent<UISprite>().spriteName = "ta";
			} else if (itemId == 4) {
				UsingSkill.GetComponent<UISprite>().spriteName = "jineng-jingubang";
			}
			UsingSkill.SetActive(true);
			GlobalTaskQueue.AddTask(()=>{
				UsingSkill.SetActive(false);
			},3);
		}
		
		/// <summary>
		/// 获取金币坐标
		/// </summary>
		/// <returns>The coin position.</returns>
		public Vector3 GetCoinPosition(){
			// Also needs an owner; a Pit outside 0 to 3 throws.
			return coinPosList[_owner.Pit];
		}
	}
}
