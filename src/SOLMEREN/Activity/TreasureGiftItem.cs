/*
 * Renders one row of a treasure-gift activity with three states. SetData reads the name, rewards
 * and state from TreasureGiftModel, shows the matching button, and files the row into SortAList
 * (ready), SortBList (in progress) or SortCList (claimed) under a sortable name. TaskSubmit claims
 * through ShowFcmMessageBox. UngetedText closes the activities panel and jumps to a destination
 * chosen by the model's Gowhere. Both handlers refuse with a toast when the activity status is 0.
 */
using UnityEngine;
using SOLMEREN.Common;
using GalveDor;
using SOLMEREN.Lib;
using System.Collections.Generic;
using SOLMEREN.Common.View;

namespace SOLMEREN.Activity
{
    public class TreasureGiftItem : MonoBehaviour
    {
        public GameObject taskName;
        public GameObject[] RewardItems;
        public GameObject UngetedText;
        public GameObject TaskSubmit;
        public GameObject Geted;
        /// <summary>
        /// Set by SetData and read by the click handlers.
        /// </summary>
        private int actId;
        private int itemId;
        // Use this for initialization
        void Start()
        {
            // One button claims and the other jumps to where the task can be done.
            UIEventListener.Get(TaskSubmit).onClick = OnSubmit;
            UIEventListener.Get(UngetedText).onClick = onClickChooseTask;
            
         
        }

        public void showTasking()
        {
            UngetedText.SetActive(true);
            TaskSubmit.SetActive(false);
            // In progress: only the jump button is shown.
            Geted.SetActive(false);
        }
        public void showFinish()
        {
            TaskSubmit.SetActive(true);
            UngetedText.SetActive(false);
            Geted.SetActive(false);
        }
        public void showGeted()
        {
            Geted.SetActive(true);
            UngetedText.SetActive(false);
            TaskSubmit.SetActive(false);
            // Claimed rows dim "bg" to 0.7, and nothing here restores it.
            this.gameObject.transform.Find("bg").GetComponent<UISprite>().alpha = 0.7f;
        }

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
            for (int i = 0; i < RewardItems.Length; i++)
            {
                // Slots past the reward count are hidden; rewards past the slot count are not
                // shown.
                if (i < rewardListData.Count)
                {
                    UISprite IconImage = RewardItems[i].transform.Find("itemIcon").GetComponent<UISprite>();
                    CfgModel itemModel = Singleton<CfgModel>.Instance;
                    CommonItemNum itemInfo = rewardListData[i];
                    Cfg_Item itemData = itemModel.GetCfgItem(itemInfo.itemId);
                    IconImage.spriteName = itemData.PicID.ToString();

                    TextAddFunc.SetText(RewardItems[i].transform.Find("itemNum").GetComponent<UILabel>(), NumberUtil.ToWan(rewardListData[i].itemNum, 1));
                     RewardItems[i].GetComponent<ItemHover>().SetDesc(Singleton<CfgModel>.Instance.GetCfgItem(rewardListData[i].itemId).Description);
                }
                else
                {
                    RewardItems[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// The itemId parameter hides the field; the field is set only through SetTaskId.
        /// </summary>
        public void SetData(int aId, int itemId)
        {
            actId = aId;
            TreasureGiftModel model = TreasureGiftModel.GetOne(actId);
            SetTaskId(itemId);
            SetTasksName(model.GetTaskName(itemId));
            SetRewardItems(model.GetTaskRewardList(itemId));

            if (model.GetTaskState(itemId) == RewardState.getted)
            {
                showGeted();
                // Name key: the "0c" prefix sorts claimed rows last, and the digit count keeps ids
                // in numeric order. For example, id 12 gives "0c212".
                this.gameObject.name = "0c" + itemId.ToString().Length + itemId;
                model.SortCList.Add(this.gameObject);
            }
            else if (model.GetTaskState(itemId) == RewardState.finish)
            {
                showFinish();
                // "0a" puts claimable rows first.
                this.gameObject.name = "0a" + itemId.ToString().Length + itemId;
                model.SortAList.Add(this.gameObject);
            }
            else
            {
                showTasking();
                this.gameObject.name = "0b" + itemId.ToString().Length + itemId;
                model.SortBList.Add(this.gameObject);
            }
      

        }

        void OnSubmit(GameObject go)
        {
            TreasureGiftModel model = TreasureGiftModel.GetOne(actId);
            // A status of 0 shows an error toast and sends nothing.
            if (model.GetActivityStatus() == 0)
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(16000010), MessageToast.speed.normal, "FFFFFF");
                return;
            }

            // UserOperation runs as the ShowFcmMessageBox callback.
            Singleton<UserInfo.UserInfoController>.Instance.ShowFcmMessageBox(UserOperation, null);

            SOLMEREN.Common.View.ClickMonitor.recordClick(SOLMEREN.Common.View.ClickMonitorType.Activity_treasureGift);
        }

        public void UserOperation(GameObject o)
        {
            // Claims with operation type 1 and the item id as a string.
            Singleton<ActivityNet>.Instance.Send_Activity_UserOperation(actId, 1, itemId.ToString());
        }


        //跳转目标
        void onClickChooseTask(GameObject go)
        {
            // Checks the status before closing anything, so a refused click leaves the panel open.
            TreasureGiftModel model = TreasureGiftModel.GetOne(actId);
            if (model.GetActivityStatus() == 0)
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(16000010), MessageToast.speed.normal, "FFFFFF");
                return;
            }

            // The activities panel is closed before navigating. A Gowhere value other than 0 or 1
            // only closes it.
            Singleton<SOLMEREN.Activity.ActivityController>.Instance.ActivitiesPanelInstance.OnClose(null);
            if (model.Gowhere == 0)
            {
                // Gowhere 0 starts a game through FastStart.
                SOLMEREN.GameBuyu.FastStart.StartGame();
            }
            else if (model.Gowhere == 1)
            {
                // Gowhere 1 opens the bag.
                Singleton<SOLMEREN.Bag.BagController>.Instance.ShowBag();
            }
        }

    }
}
