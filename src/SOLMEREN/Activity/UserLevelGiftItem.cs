/*
 * Drives one row of the user-level-gift list. SetData reads the task's name, rewards and state
 * from UserLevelGiftModel and shows one of three states. It names the GameObject with a state
 * prefix and files it into the model's SortA (finished), SortB (in progress) or SortC (claimed)
 * list. The model's sort lists must exist before SetData runs. The claim button checks the
 * activity status and then hands UserOperation to ShowFcmMessageBox, which is what sends the claim
 * request. The in-progress label closes the activities panel and starts a fast game.
 */
using System.Collections.Generic;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.GameBuyu;
using SOLMEREN.Lib;
using SOLMEREN.ShoppingMall;
using SOLMEREN.UserInfo;
using UnityEngine;
using GalveDor;

namespace SOLMEREN.Activity
{
    public class UserLevelGiftItem : MonoBehaviour
    {
        public GameObject taskName;
        public GameObject[] RewardItems;
        public GameObject UngetedLable;
        public GameObject TaskSubmit;
        public GameObject Geted;

        /// <summary>
        /// Activity and task ids set by SetData and read later by the click handlers.
        /// </summary>
        int actId;
        int itemId;

        void Start()
        {
            // Handlers are bound once on Start; assigning onClick replaces any earlier handler
            // rather than adding one.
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
            // Claimed rows also fade the child named "bg" to 0.7 alpha.
            base.gameObject.transform.Find("bg").GetComponent<UISprite>().alpha = 0.7f;
        }
        /// <summary>
        /// 设置任务Id
        /// </summary>
        /// <param name="itId"></param>
        public void SetTaskId(int itId)
        {
            itemId = itId;
        }
        public void SetTasksName(string TasksName)
        {
            TextAddFunc.SetText(taskName.GetComponent<UILabel>(), TasksName);
        }

        public void SetRewardItems(List<CommonItemNum> rewardListData)
        {
            // Slots past the reward count are hidden, e.g. three slots and two rewards hide slot
            // index 2; rewards beyond the slot count are not shown.
            for (int i = 0; i < RewardItems.Length; i++)
            {
                if (i < rewardListData.Count)
                {
                    UISprite rewardItemIcon = RewardItems[i].transform.Find("itemIcon").GetComponent<UISprite>();
                    var commonItem = rewardListData[i];
                    var cfgItem = CfgModel.Instance.GetCfgItem(commonItem.itemId);
                    // The icon's sprite name is the item config's PicID as text.
                    rewardItemIcon.spriteName = cfgItem.PicID.ToString();

                    TextAddFunc.SetText(RewardItems[i].transform.Find("itemNum").GetComponent<UILabel>(), NumberUtil.ToWan(rewardListData[i].itemNum));
                    RewardItems[i].GetComponent<ItemHover>().SetDesc(CfgModel.Instance.GetCfgItem(rewardListData[i].itemId).Description);
                }
                else
                {
                    RewardItems[i].SetActive(false);
                }
            }
        }

        public void SetData(int aId, int itemId)
        {
            actId = aId;
            var m = UserLevelGiftModel.GetOne(actId);
            SetTaskId(itemId);
            SetTasksName(m.GetTaskName(itemId));
            SetRewardItems(m.GetTaskRewardList(itemId));
            // States are tested in order: claimed, then finished, and anything else counts as in
            // progress.
            if (m.GetTaskState(itemId) == RewardState.getted) // 已获取
            {
                showGeted();
                // Name is a state prefix plus the id's digit count plus the id, e.g. claimed task
                // 42 becomes "0c242".
                gameObject.name = "0c" + itemId.ToString().Length + itemId.ToString();
                m.SortCList.Add(gameObject);
            }
            else if (m.GetTaskState(itemId) == RewardState.finish) // 已完成
            {
                showFinish();
                gameObject.name = "0a" + itemId.ToString().Length + itemId.ToString();
                // Finished task 7 becomes "0a17".
                m.SortAList.Add(gameObject);
            }
            else // 任务中
            {
                showTasking();
                gameObject.name = "0b" + itemId.ToString().Length + itemId.ToString();
                m.SortBList.Add(gameObject);
            }
        }

        /// <summary>
        /// 领取按钮
        /// </summary>
        /// <param name="go"></param>
        void OnSubmit(GameObject go)
        {
            var m = UserLevelGiftModel.GetOne(actId);
            // A status of 0 shows the activity-closed message and stops before any request.
            if (m.GetActivityStatus() == 0)
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg((int)ErrorCodeEnum.ActivityClosed));
                return;
            }
            // UserOperation is passed to ShowFcmMessageBox as a callback rather than called here.
            UserInfoController.Instance.ShowFcmMessageBox(UserOperation);
        }

        public void UserOperation(GameObject o)
        {
            // Sends the activity id, operation code 1 and the task id as a string.
            ActivityNet.Instance.Send_Activity_UserOperation(actId, 1, itemId.ToString());
        }

        void onClickChooseTask(GameObject go)
        {
            var m = UserLevelGiftModel.GetOne(actId);
            if (m.GetActivityStatus() == 0)
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg((int)ErrorCodeEnum.ActivityClosed));
                return;
            }
            // The activities panel is closed before the fast game starts.
            ActivityController.Instance.ActivitiesPanelInstance.OnClose(null);
            FastStart.StartGame();
        }
    }
}
