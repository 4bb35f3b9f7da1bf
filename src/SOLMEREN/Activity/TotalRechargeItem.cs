/*
 * Renders one row of a cumulative-recharge activity with three states. SetData reads the name,
 * rewards and state from TotalRechargeModel. It shows the matching button and files the row into
 * SortAList (ready to claim), SortBList (in progress) or SortCList (claimed), with a name key that
 * follows the same order. TaskSubmit claims the reward through ShowFcmMessageBox, while
 * UngetedLable opens the gold mall. Both handlers first refuse when the activity status is 0.
 */
using UnityEngine;
using SOLMEREN.Common;
using GalveDor;
using SOLMEREN.Lib;
using System.Collections.Generic;
using SOLMEREN.Common.View;

namespace SOLMEREN.Activity
{
    public class TotalRechargeItem : MonoBehaviour
    {
        public GameObject taskName;
        public GameObject[] RewardItems;
        public GameObject UngetedLable;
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
            // The two buttons map to two actions: claim, or go to recharge.
            UIEventListener.Get(TaskSubmit).onClick = OnSubmit;
            UIEventListener.Get(UngetedLable).onClick = onClickChooseTask;
        }

        /// <summary>
        /// In progress: only the recharge button is shown.
        /// </summary>
        public void showTasking()
        {
            UngetedLable.SetActive(true);
            TaskSubmit.SetActive(false);
            Geted.SetActive(false);
        }
        /// <summary>
        /// Reached target: only the claim button is shown.
        /// </summary>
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
            // The "bg" sprite is dimmed to 0.7 and is not restored by the other show methods.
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
                // Slots past the reward count are hidden; extra rewards beyond the slots are
                // dropped.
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
        /// The itemId parameter hides the field of the same name, so the field is set only through
        /// SetTaskId.
        /// </summary>
        public void SetData(int aId, int itemId)
        {
            actId = aId;
            TotalRechargeModel model = TotalRechargeModel.GetOne(actId);
            SetTaskId(itemId);
            SetTasksName(model.GetTaskName(itemId));
            SetRewardItems(model.GetTaskRewardList(itemId));

            if (model.GetTaskState(itemId) == RewardState.getted)
            {
                showGeted();
                // "0c" orders claimed rows last. For example, id 7 gives "0c17".
                this.gameObject.name = "0c" + itemId.ToString().Length + itemId;
                model.SortCList.Add(this.gameObject);
            }
            else if (model.GetTaskState(itemId) == RewardState.finish)
            {
                showFinish();
                // "0a" puts rows ready to claim first.
                this.gameObject.name = "0a" + itemId.ToString().Length + itemId;
                model.SortAList.Add(this.gameObject);
            }
            else
            {
                showTasking();
                // "0b" places in-progress rows between ready and claimed.
                this.gameObject.name = "0b" + itemId.ToString().Length + itemId;
                model.SortBList.Add(this.gameObject);
            }
      

        }
        void OnSubmit(GameObject go)
        {
            // A status of 0 shows an error toast and sends nothing.
            if (TotalRechargeModel.GetOne(actId).GetActivityStatus() == 0)
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(16000010), MessageToast.speed.normal, "FFFFFF");
                return;
            }

            // UserOperation is the callback passed to ShowFcmMessageBox.
            Singleton<UserInfo.UserInfoController>.Instance.ShowFcmMessageBox(UserOperation, null);

            SOLMEREN.Common.View.ClickMonitor.recordClick(SOLMEREN.Common.View.ClickMonitorType.Activity_totalRecharge);
            
        }

        public void UserOperation(GameObject o)
        {
            // Sends the claim (operation 1) straight away, with no extra confirmation box.
            Singleton<ActivityNet>.Instance.Send_Activity_UserOperation(actId, 1, itemId.ToString());
        }




        void onClickChooseTask(GameObject go)
        {
            // Repeats the status check so a closed activity does not open the mall.
            if (TotalRechargeModel.GetOne(actId).GetActivityStatus() == 0)
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(16000010), MessageToast.speed.normal, "FFFFFF");
                return;
            }


            // Opens the mall on its gold page.
            Singleton<SOLMEREN.ShoppingMall.ShoppingMallController>.Instance.ShowNormalMallPanel(SOLMEREN.ShoppingMall.MallType.Gold);
        }
    }
}
