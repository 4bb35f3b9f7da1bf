/*
 * Drives one row of the RushDaJiang task list. SetData pulls the row's name, rewards and state
 * from RushDaJiangModel, shows the matching control and adds the row to one of the model's three
 * sort lists. The submit button checks that the activity is open, opens a confirmation box with
 * UserOperation as its callback and records the click; UserOperation sends operation 1 with this
 * row's stored itemId. The in-progress label closes the activities panel and opens the DaJiangSai
 * panel.
 */
namespace SOLMEREN.Activity {
	
	using System;
	using System.Collections.Generic;
	using Demo.Lib;
	using UnityEngine;
	using SOLMEREN.Common;
	using SOLMEREN.UserInfo;
	using SOLMEREN.Common.View;
	using GalveDor;
	
	public class RushItem : MonoBehaviour {
		public GameObject taskName;
		public GameObject[] RewardItems;
		public GameObject UngetedText;
		public GameObject TaskSubmit;
		public GameObject Geted;
		
		private int actId;
		private int itemId;	

		void Start() { 
			// Handlers are attached once at start and are not changed by SetData.
			UIEventListener.Get(TaskSubmit).onClick = OnSubmit;
			UIEventListener.Get(UngetedText).onClick = onClickChooseTask;
		}
		
		/// <summary>
		/// Each show method leaves exactly one of the in-progress text, the submit button and the
		/// claimed marker active.
		/// </summary>
		public void showTasking() {
			UngetedText.SetActive(true);
			TaskSubmit.SetActive(false);
			Geted.SetActive(false);
		}
		
		public void showFinish() {
			TaskSubmit.SetActive(true);
			UngetedText.SetActive(false);
			Geted.SetActive(false);
		}
		
		public void showGeted() {
			Geted.SetActive(true);
			UngetedText.SetActive(false);
			TaskSubmit.SetActive(false);
			// A claimed row also dims its bg sprite to 70% alpha.
			this.gameObject.transform.Find("bg").GetComponent<UISprite>().alpha = 0.7f;
		}
		
		public void SetTaskId(int itId) {
			itemId = itId;
		}
		
		public void SetTasksName(string TasksName) {
			TextAddFunc.SetText(taskName.GetComponent<UILabel>(), TasksName);
		}
		
		public void SetRewardItems(List<Common.CommonItemNum> rewardListData) {
			// Filled slots get their icon and description from the item config, with the count
			// passed through ToWan with 1 as the second argument. Slots beyond the reward count
			// are hidden; with 3 rewards and 4 slots, slot 3 is switched off.
			for (int i = 0; i < RewardItems.Length; i++)
			{
                if(i < rewardListData.Count)
                {
                    RewardItems[i].transform.Find("itemIcon").GetComponent<UISprite>().spriteName = CfgModel.Instance.GetCfgItem(rewardListData[i].itemId).PicID.ToString();
                    TextAddFunc.SetText(RewardItems[i].transform.Find("itemNum").GetComponent<UILabel>(), SOLMEREN.Lib.NumberUtil.ToWan(rewardListData[i].itemNum,1));
                    RewardItems[i].GetComponent<ItemHover>().SetDesc(CfgModel.Instance.GetCfgItem(rewardListData[i].itemId).Description);
                }
                else
                {
                    RewardItems[i].SetActive(false);
                }
			}
		}
		
		public void SetData(int aId,int itemId) {
			actId = aId;
			RushDaJiangModel model = RushDaJiangModel.GetOne(actId);
			// itemId is stored so that UserOperation can send it later, after the confirmation box
			// returns.
			SetTaskId(itemId);
			SetTasksName(model.GetTaskName(itemId));
			SetRewardItems(model.GetTaskRewardList(itemId));
			// 对达成情况重新排序
			if(model.GetTaskState(itemId) == RewardState.getted){
				showGeted();
				// A name is the state letter, the digit count and then the id, so id 9 gives 0c19
				// and id 10 gives 0c210. A sort by name groups a, b, c, and ids come out in
				// numeric order within each group.
				this.gameObject.name = "0c" + itemId.ToString().Length.ToString() + itemId;
				model.SortCList.Add(this.gameObject);
			}else if(model.GetTaskState(itemId) == RewardState.finish){
				showFinish();
				this.gameObject.name = "0a" + itemId.ToString().Length.ToString() + itemId;
				model.SortAList.Add(this.gameObject);
			}else{
				showTasking();
				this.gameObject.name = "0b" + itemId.ToString().Length.ToString() + itemId;
				model.SortBList.Add(this.gameObject);
			}
		}
		
		void OnSubmit(GameObject go) {
			// Status 0 means the activity is not open: a configured error toast is shown and
			// nothing is sent.
			if (RushDaJiangModel.GetOne(actId).GetActivityStatus() == 0) { 
				MessageToast.Show(CfgModel.Instance.GetErrMsg(16000010),MessageToast.speed.normal,"FFFFFF");
				return;
			}
			Singleton<UserInfoController>.Instance.ShowFcmMessageBox(new UIEventListener.VoidDelegate(UserOperation), null);
            ClickMonitor.recordClick(ClickMonitorType.Activity_rushDaJiang);
		}
		
		public void UserOperation(GameObject o) {
			// Sends the claim directly to the network layer, with operation 1 and the row id as a
			// string.
			Singleton<ActivityNet>.Instance.Send_Activity_UserOperation(actId, 1, itemId.ToString());
		}

        private void onClickChooseTask(GameObject go)
        {
            // The same open-status check guards the jump to the other panel.
            if (RushDaJiangModel.GetOne(actId).GetActivityStatus() == 0)
			{
				MessageToast.Show(CfgModel.Instance.GetErrMsg(16000010),MessageToast.speed.normal,"FFFFFF");
				return;
			} 
            // 打开大将赛面板
            Singleton<ActivityController>.Instance.ActivitiesPanelInstance.OnClose(null);
            UIManager.GetInstance.PushPanel(UIPanelTypeEnum.DaJiangSaiPanel, true, false);
        }
	}
}
