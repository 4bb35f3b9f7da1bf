/*
 * Skill buttons with a shared cooldown. A click sends a use request when the button is off
 * cooldown and the player has enough gold, and Update drives the radial cooldown fill.
 */
using UnityEngine;
using System.Collections.Generic;

using Demo.LongGong.Network;
using Demo.Common.View;
using Demo.LongGong.Model;
using Demo.Lib;
using Demo.Common.Model;

namespace Demo.LongGong.View{
	public class SkillButton : MonoBehaviour {
		private static int maxskill = 4;

		//技能图标
		public UILabel labelPrice;
		public UISprite spriteCD;
		public GameObject cdEnd;

		/// <summary>
		/// 道具ID
		/// </summary>
		public int itemId;

		/// <summary>
		/// cd剩余时间
		/// </summary>
		private float residueTime;

		/// <summary>
		/// 总CD时间
		/// </summary>
		private float CDTime = 6;

		/// <summary>
		/// 技能坐标
		/// </summary>
		public static List<Vector3> posList = new List<Vector3>{
			new Vector3 (720, 200), 
			new Vector3 (880, 200), 
			new Vector3 (1040, 200), 
			new Vector3 (1200, 200)
		};

		//价格
		private static List<long> priceList = new List<long>{100000, 250000, 500000, 1000000};

		/// <summary>
		/// 根据技能Id获取对应技能对象
		/// </summary>
		/// <returns>The by identifier.</returns>
		/// <param name="itemId">Item identifier.</param>
		public static SkillButton GetById(int itemId){
			return SitePanel.GetOne().skillButton[itemId].GetComponent<SkillButton>();
		}
			
		// Use this for initialization
		void Start () {
			UIEventListener.Get(this.gameObject).onClick = onSkill;
			spriteCD.fillAmount = 0;
			cdEnd.SetActive(false);
		}
		
		public void onSkill(GameObject button) {
			if (residueTime <= 0) {
				// priceList is indexed by itemId - 1, so item 1 costs 100000 gold and item 4 costs
				// 1000000. With too little gold, the mall opens instead.
				if(Demo.LongGong.Model.User.Role.Gold < priceList[itemId-1]){
					Window_Mall.show(0);
					return;
				}
				tmp_num = maxskill;
				RequestSender.Instance.Send_USE_SKILL_REQUEST(itemId, 1);
			}
		}

		/// <summary>
		/// This field is static, so one click sets it to maxskill. The next Update calls of any
		/// SkillButton instances each consume one and restart their own cooldown, not only the
		/// clicked button's.
		/// </summary>
		static int tmp_num = 0; 
		void Update () {

			if(tmp_num > 0)
			{	
					residueTime = CDTime;
					tmp_num --;
			
			}
			
			if (residueTime >= 0) {
				residueTime -= Time.deltaTime;
				// fillAmount falls from 1 to 0 over CDTime; for example, 3 s left out of 6 gives
				// 0.5.
				spriteCD.fillAmount = (residueTime / CDTime);
				if (residueTime <= 0.1f) {
					cdEnd.SetActive(true);
					GlobalTaskQueue.AddTask (() => {
						cdEnd.SetActive(false);
					}, 2);
				}
			}
		}

	}
}
