/*
 * Drives one row of the recharge-by-day task list. SetData reads the row's name, rewards and state
 * from the activity model, shows the matching control and registers the row in one of the model's
 * sort lists. A finish-state row stores its id on the submit button. Clicking that button checks
 * that the activity is open, keeps the id in Dangwei and opens a confirmation box with
 * UserOperation as its callback, which hands the id to the model. Clicking an in-progress row's
 * label opens the gold mall instead.
 */
namespace SOLMEREN.Activity {
	using System;
	using System.Collections.Generic;
	using Demo.Lib;
	using UnityEngine;
	using SOLMEREN.Common;
	using SOLMEREN.Common.View;
	using SOLMEREN.ShoppingMall;
	using SOLMEREN.UserInfo;
	using GalveDor;

	public class RechargeByDayTaskItem :MonoBehaviour {
		private string Dangwei;

		public GameObject taskName;
		public GameObject[] RewardItems;
		public GameObject UngetedLable;
		public GameObject TaskSubmit;
		public GameObject Geted;
		int actId;
		int itemId;

		void Start(){
			// Click handlers are attached once when the row starts; SetData does not change them.
			UIEventListener.Get(TaskSubmit).onClick = OnSubmit;
			UIEventListener.Get(UngetedLable).onClick = onClickChooseTask;
		}

		/// <summary>
		/// Each of the three show methods leaves exactly one of these active: the in-progress
		/// label, the submit button or the claimed marker.
		/// </summary>
		public void showTasking()
		{
			UngetedLable.SetActive(true);
			TaskSubmit.SetActive(false);
			Geted.SetActive(false);
		}
		
		public void showFinish()
		{
			TaskSubmit.SetActive(true);
			UngetedLable.SetActive(false);
			Geted.SetActive(false);
		}
		
		public void showGeted()
		{
			Geted.SetActive(true);
			UngetedLable.SetActive(false);
			TaskSubmit.SetActive(false);
			// Claimed rows also dim their bg sprite to 70% alpha.
			this.gameObject.transform.Find("bg").GetComponent<UISprite>().alpha = 0.7f;
		}

		public void SetTaskId(int itId){
			itemId = itId;
		}

		public void SetTasksName(string TasksName){
			TextAddFunc.SetText(taskName.GetComponent<UILabel>(),TasksName);
		}

		public void SetRewardItems(List<Common.CommonItemNum> rewardListData){
			int min = Math.Min(rewardListData.Count,RewardItems.Length);
			// Slots beyond the reward count are switched off; with 2 rewards and 4 slots, slots 2
			// and 3 are hidden. Each reward's icon and description come from its item config, and
			// its count is formatted with ToWan.
			for(int i = 0;i < RewardItems.Length;i++){
				if(i < rewardListData.Count){
					RewardItems[i].transform.Find("itemIcon").GetComponent<UISprite>().spriteName = CfgModel.Instance.GetCfgItem(rewardListData[i].itemId).PicID.ToString();
					TextAddFunc.SetText(RewardItems[i].transform.Find("itemNum").GetComponent<UILabel>(),Demo.Lib.NumberUtil.ToWan(rewardListData[i].itemNum));
					RewardItems[i].GetComponent<ItemHover>().SetDesc(CfgModel.Instance.GetCfgItem(rewardListData[i].itemId).Description);
				}
				else{
					RewardItems[i].SetActive(false);
				}
			}
		}

		public void SetData(int aId,int itemId){
			actId = aId;
			RechargeByDayModel model = RechargeByDayModel.GetOne(actId);
			SetTaskId(itemId);
			SetTasksName(model.GetTaskName(itemId));
			SetRewardItems(model.GetTaskRewardList(itemId));
			// 对达成情况重新排序
			if(model.GetTaskState(itemId) == RewardState.getted){
				showGeted();
				// A row name is the state letter, then the digit count of the id, then the id, so
				// id 7 gives 0c17 and id 12 gives 0c212. Sorted by name, rows group by letter a,
				// b, c, and inside a group shorter ids come first, which puts ids in numeric
				// order.
				this.gameObject.name = "0c" + itemId.ToString().Length.ToString() + itemId;
				model.SortCList.Add(this.gameObject);
			}else if(model.GetTaskState(itemId) == RewardState.finish){
				showFinish();
				this.gameObject.name = "0a" + itemId.ToString().Length.ToString() + itemId;
				// Only finish-state rows store their id on the submit button, and OnSubmit reads
				// it back from there.
				GameObjectData.Get(TaskSubmit).SetValue(itemId);
				model.SortAList.Add(this.gameObject);
			}else{
				showTasking();
				this.gameObject.name = "0b" + itemId.ToString().Length.ToString() + itemId;
				model.SortBList.Add(this.gameObject);
			}
		}

		void OnSubmit(GameObject go) {
			// An activity status of 0 blocks the claim: a configured error toast is shown and no
			// request is made.
			if (RechargeByDayModel.GetOne(actId).GetActivityStatus() == 0){
				MessageToast.Show(CfgModel.Instance.GetErrMsg(16000010),MessageToast.speed.normal,"FFFFFF");
				return;
			}
			// The id is kept in a field because the confirmation callback receives no id of its
			// own.
			Dangwei= GameObjectData.Get(go).GetValue().ToString();
			Singleton<UserInfoController>.Instance.ShowFcmMessageBox(new UIEventListener.VoidDelegate(UserOperation), null);
			ClickMonitor.recordClick(ClickMonitorType.Activity_dayRecharge);
		}

		public void UserOperation(GameObject o){
			// Passes operation code 1 and the stored id string to the model, which handles the
			// request.
			RechargeByDayModel.GetOne(actId).UserOperation(1,Dangwei);

		}

		private void onClickChooseTask(GameObject go){
			//打开充值界面
			if (RechargeByDayModel.GetOne(actId).GetActivityStatus() == 0){
				MessageToast.Show(CfgModel.Instance.GetErrMsg(16000010),MessageToast.speed.normal,"FFFFFF");
				return;
			}
			Singleton<ShoppingMallController>.Instance.ShowNormalMallPanel(MallType.Gold);
		}
	}
}
