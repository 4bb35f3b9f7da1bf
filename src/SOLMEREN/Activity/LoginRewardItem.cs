/*
 * Drives one row of the login-reward list. It reads the row's name, rewards and state from
 * LoginRewardModel and distinguishes four states: claimed, finished, notGet and any other. Each
 * state shows its own status object and files the row into model sort list C, A, D or B. Only the
 * submit button is wired: after the activity status check it shows the UserInfoController message
 * box with UserOperation, which sends operation 1 with the row's item id.
 */
using UnityEngine;
using SOLMEREN.Lobby;
using GalveDor;
using System.Collections.Generic;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.UserInfo;

namespace SOLMEREN.Activity
{
	public class LoginRewardItem : MonoBehaviour
	{
		public GameObject taskName;
		public GameObject[] RewardItems;
		public GameObject UngetedLable;
		public GameObject TaskSubmit;
		public GameObject Geted;
		
		int actId;
		int itemId;
		void Start()
		{
			UIEventListener.Get(TaskSubmit).onClick = OnSubmit;
		}
		
		public void showExpire()
		{
			// The label's text is overwritten before the label is shown, so the same object serves
			// both the notGet look and the in-progress look.
			UngetedLable.GetComponent<UILabel>().SetText("未领取");
			UngetedLable.SetActive(true);
			TaskSubmit.SetActive(false);
			Geted.SetActive(false);
		}
		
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
			transform.Find("bg").GetComponent<UISprite>().alpha = 0.7f;
		}
		public void SetTaskId(int itId)
		{
			itemId = itId;
		}
		public void SetTasksName(string TasksName)
		{
			taskName.GetComponent<UILabel>().SetText(TasksName);
		}
		public void SetRewardItems(List<CommonItemNum> rewardListData)
		{
			for (int i = 0; i < RewardItems.Length; i++)
			{
				if (i < rewardListData.Count)
				{
					RewardItems[i].transform.Find("itemIcon").GetComponent<UISprite>().spriteName = Singleton<CfgModel>.Instance.GetCfgItem(rewardListData[i].itemId).PicID.ToString();
					RewardItems[i].transform.Find("itemNum").GetComponent<UILabel>().SetText(Lib.NumberUtil.ToWan(rewardListData[i].itemNum, 1));
					RewardItems[i].GetComponent<ItemHover>().SetDesc(Singleton<CfgModel>.Instance.GetCfgItem(rewardListData[i].itemId).Description);
				}
				else
				{
					RewardItems[i].SetActive(false);
				}
			}
		}
		
		public void SetData(int aId, int itemId)           //刷新时加载
		{
			actId = aId;
			LoginRewardModel model = LoginRewardModel.GetOne(actId);
			
			SetTaskId(itemId);
			SetTasksName(model.GetTaskName(itemId));
			SetRewardItems(model.GetTaskRewardList(itemId));
			// The model's sort lists, SortDList included, must be created before this call.
			if (model.GetTaskState(itemId) == RewardState.getted)
			{
				showGeted();
				gameObject.name = "0c" + itemId.ToString().Length + itemId;
				model.SortCList.Add(gameObject);
			}
			else if (model.GetTaskState(itemId) == RewardState.finish)
			{
				showFinish();
				gameObject.name = "0a" + itemId.ToString().Length + itemId;
				model.SortAList.Add(gameObject);
			}
			else if (model.GetTaskState(itemId) == RewardState.notGet)
			{
				// notGet rows use the letter d, so a name such as "0d15" for item 5 orders after
				// the claimed rows' "0c" names.
				showExpire();
				gameObject.name = "0d" + itemId.ToString().Length + itemId;
				model.SortDList.Add(gameObject);
			}
			else
			{
				showTasking();
				gameObject.name = "0b" + itemId.ToString().Length + itemId;
				model.SortBList.Add(gameObject);
			}
		}
		
		
		void OnSubmit(GameObject go)
		{
			//未到期
			if (LoginRewardModel.GetOne(actId).GetActivityStatus() == 0)
			{
				MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(16000010), MessageToast.speed.normal, "FFFFFF");
				return;
			}
			// The click is counted right after the box is requested; status-0 clicks have already
			// returned.
			Singleton<UserInfoController>.Instance.ShowFcmMessageBox(UserOperation, null);
			//有提交按钮出现则会进入Operation动作，用以得到领取奖励

			ClickMonitor.recordClick(ClickMonitorType.Activity_dengLu);
		}
		
		public void UserOperation(GameObject o)
		{
			// Operation 1 is sent for this activity with the item id as text, for example "5".
			Singleton<ActivityNet>.Instance.Send_Activity_UserOperation(actId, 1, itemId.ToString());
		}
		
	}
}
