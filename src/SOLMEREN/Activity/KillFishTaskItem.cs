/*
 * Drives one row of the kill-fish task list. SetData reads the row's name, rewards and state from
 * the activity's KillFishModel, switches on one of three status objects, and appends the row to
 * the model sort list for that state. The submit button asks UserInfoController to show its
 * message box with UserOperation as the callback, which sends operation 1 with this row's item id.
 * The unclaimed label instead closes the activities panel and calls the lobby's OnJingdian. While
 * the activity status is 0, both clicks show a configured toast and stop.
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
    public class KillFishTaskItem : MonoBehaviour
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
            // Handlers are wired in Start rather than in SetData and read actId and itemId only
            // when clicked, so they always act on the data set last.
            UIEventListener.Get(TaskSubmit).onClick = OnSubmit;
            UIEventListener.Get(UngetedLable).onClick = onClickChooseTask;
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
            // Claimed rows also dim their background to 0.7 alpha; the other show methods leave
            // the alpha unchanged.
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
            // Slots past the reward count are hidden. For example, three slots with two rewards
            // leave slot index 2 inactive, and rewards beyond the slot count are not shown.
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
            KillFishModel model = KillFishModel.GetOne(actId);

            SetTaskId(itemId);
            SetTasksName(model.GetTaskName(itemId));
            SetRewardItems(model.GetTaskRewardList(itemId));
            // The model's sort lists must already exist, as the panel creates them before cloning
            // rows. The name holds a state letter, the id's digit count and the id, so a finished
            // item 12 becomes "0a212" and item 7 becomes "0a17". Names therefore order by state a,
            // b, c, then by id.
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
            if (KillFishModel.GetOne(actId).GetActivityStatus() == 0)
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(16000010), MessageToast.speed.normal, "FFFFFF");
                return;
            }
            // The click is recorded right after the box is requested; a status-0 click has already
            // returned and is not recorded.
            Singleton<UserInfoController>.Instance.ShowFcmMessageBox(UserOperation, null);
            //有提交按钮出现则会进入Operation动作，用以得到领取奖励

            ClickMonitor.recordClick(ClickMonitorType.Activity_killFish);
        }

        public void UserOperation(GameObject o)
        {
            // Operation 1 is sent for this activity with the item id as text, for example "12".
            Singleton<ActivityNet>.Instance.Send_Activity_UserOperation(actId, 1, itemId.ToString());
        }

        private void onClickChooseTask(GameObject go)
        {
            if (KillFishModel.GetOne(actId).GetActivityStatus() == 0)
            {
                //未到期
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(16000010), MessageToast.speed.normal, "FFFFFF");
                return;
            }
            // The activities panel is closed first, then control passes to the lobby.
            Singleton<ActivityController>.Instance.ActivitiesPanelInstance.OnClose(null);
            Singleton<LobbyController>.Instance.OnJingdian(null);
        }
    }
}
