/*
 * Lists cannon multiple levels returned by ForgeModel.GetCurrentCfg for the player's current
 * multiple. SetInfo destroys earlier rows and clones the hidden CannonItem template once per
 * config. It marks each row as reached (0), next to unlock (1) or further (2), and passes the
 * multiple, currency cost and gold reward to the row. The grid then repositions, and
 * ForgeController is notified through OnExit when the panel closes.
 */
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.Common;
using SOLMEREN.Common.Model;
using Spine.Unity;
using SOLMEREN.Newbie;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using ProtoBuf;
using GalveDor;
using SOLMEREN.Forge;
using SOLMEREN.UserInfo;

namespace SOLMEREN.Forge{
	public class UnlockPanel : BasePanel {
		public GameObject BtnClose;
		public GameObject CannonItem;

		[HideInInspector] public GameObject Ani;

		private List<Cfg_Multiple> currentInfo = new List<Cfg_Multiple>();
		private List<GameObject> CannonItems = new List<GameObject>();

		public UnlockPanel(){}

		public void Start(){
			UIEventListener.Get(BtnClose).onClick = OnClose;
		}

		public void OnClose(GameObject go){
			UIManager.GetInstance.CloseWin(this);
		}

        public override void OnExit()
		{
			ForgeController.Instance.CancelUnlockPanel();
		}

		public void SetInfo(){
			currentInfo.Clear();
			int curCannon = Singleton<UserInfoMoreModel>.Instance.UserMoreInfo.CurMultiple;
			currentInfo = Singleton<ForgeModel>.Instance.GetCurrentCfg(curCannon);

			// Rows built by an earlier call are destroyed before new ones are created.
			foreach (GameObject go in CannonItems) {
				Destroy(go.gameObject);
			}

			foreach (Cfg_Multiple m in currentInfo) {
				GameObject go = Instantiate (CannonItem) as GameObject;
				go.transform.SetParent (CannonItem.transform.parent);
				go.transform.localScale = Vector3.one;
				go.transform.localEulerAngles = Vector3.zero;
				go.SetActive (true);

				// Example: with a current multiple of 50, rows with Multiple ≤ 50 get 0, a row
				// whose Pre is 50 gets 1, and the rest get 2.
				int states;
				if(m.Multiple <= curCannon){
					states = 0;
				}else if(m.Pre == curCannon){
					states = 1;
				}else{
					states = 2;
				}

				// money2 takes the amount of item id 2 from NeedZuanshi; other ids are ignored,
				// and it stays 0 if none is listed.
				string needZuanshi = m.NeedZuanshi;
				int money2 = 0;
				List<CommonItemNum> CostItem = ArrayUtil.GetItemList(needZuanshi);
				foreach (CommonItemNum itemNum in CostItem) {
					if (itemNum.itemId == 2) {
						money2 = (int)itemNum.itemNum;
					}
				}

				go.GetComponent<CannonItem>().SetInfo(m.Multiple,money2,m.RewardGold,states);

				// The row that is next to unlock is drawn 10% larger.
				if(states == 1){
					go.transform.localScale = Vector3.one*1.1f;
				}else{
					go.transform.localScale = Vector3.one;
				}
				CannonItems.Add(go);

			}

			// Clones were activated one by one, so the template can be hidden once they are all
			// built.
			CannonItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
			CannonItem.SetActive (false);
		}

		public void playAni(){
			Ani.SetActive(true);
		}

	}
}
