/*
 * Renders one row of a time-limited gift-bag list and handles its purchase. SetData loads the
 * row's name, rewards and claim state from TimeLimitedGiftBagModel. It renames the GameObject with
 * a sort key and appends it to the model's SortAList (unclaimed) or SortBList (claimed), and the
 * owning panel joins those lists into display order. A click on UngetedText checks the activity
 * status first. It then goes through ShowFcmMessageBox and a confirmation box showing the price,
 * and only on confirm sends the operation for prizeId.
 */
using UnityEngine;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using GalveDor;
using System.Collections.Generic;
using SOLMEREN.Common.View;

namespace SOLMEREN.Activity
{
    public class TimeLimitedGiftBagItem : MonoBehaviour
    {
        public GameObject taskName;
        public GameObject[] RewardItems;
        public GameObject UngetedText;
        public GameObject Geted;
        
        /// <summary>
        /// Both are filled by SetData (prizeId through SetTaskId) and read by the click handlers,
        /// so SetData must run before any click.
        /// </summary>
        private int actId;
        private int prizeId;
        // Use this for initialization
        void Start()
        {
            // Registered in Start, which Unity runs after the Instantiate call, so the listener is
            // in place regardless of when SetData ran.
            UIEventListener.Get(UngetedText).onClick = OnSubmit;
        }


        public void SetData(int aId, int itemId)
        {
            actId = aId;
            TimeLimitedGiftBagModel model = TimeLimitedGiftBagModel.GetOne(actId);
            SetTaskId(itemId);
            SetTasksName(model.GetTaskName(itemId));
            SetRewardItems(model.GetTaskRewardList(itemId));

            if (model.GetTaskState(itemId) == RewardState.getted)
            {
                ShowGeted();
                // Sort key built from a state letter, the id's digit count, and the id. Id 12
                // gives "0b212" and id 5 gives "0a15". Alphabetic order therefore puts unclaimed
                // before claimed, and within a group shorter ids before longer ones, which matches
                // numeric order for ids under ten digits.
                this.gameObject.name = "0b" + itemId.ToString().Length + itemId;
                model.SortBList.Add(this.gameObject);
            }
            else
            {
                ShowDaily();
                this.gameObject.name = "0a" + itemId.ToString().Length + itemId;
                model.SortAList.Add(this.gameObject);

            }

        }

        public void SetRewardItems(List<CommonItemNum> rewardListData)
        {
            // Slots past the reward count are hidden. Rewards past the slot count are not shown.
            for (int i = 0; i < RewardItems.Length; i++)
            {

                if (i < rewardListData.Count)
                {

                    UISprite IconImage=RewardItems[i].transform.Find("itemIcon").GetComponent<UISprite>();
                    CfgModel itemModel = Singleton<CfgModel>.Instance;
                    CommonItemNum itemInfo = rewardListData[i];
                    Cfg_Item itemData = itemModel.GetCfgItem(itemInfo.itemId);
                    // The item's PicID, as text, is used as the sprite name.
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

        void OnSubmit(GameObject go)
        {
            // A status of 0 shows an error toast and sends nothing.
            if (TimeLimitedGiftBagModel.GetOne(actId).GetActivityStatus() == 0)
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(16000010), MessageToast.speed.normal, "FFFFFF");
                return;
            }

            // UserOperation is handed over as the callback, so the confirmation box only appears
            // through ShowFcmMessageBox.
            Singleton<UserInfo.UserInfoController>.Instance.ShowFcmMessageBox(UserOperation, null);

            // The click is recorded after the status check passes, whatever the message box
            // result.
            SOLMEREN.Common.View.ClickMonitor.recordClick(SOLMEREN.Common.View.ClickMonitorType.Activity_limitBuy);
        }
      
        public void UserOperation(GameObject o)
        {
            // Fills the message with the required amount and the name of the required item for
            // prizeId. The confirm button is bound to SendBuyItem.
            MessageBox.Show(Singleton<CfgModel>.Instance.GetErrMsg(16000006,
               new string[2] { TimeLimitedGiftBagModel.GetOne(actId).GetItemrequirNum(prizeId).ToString()
                               , Singleton<CfgModel>.Instance.GetCfgItem(TimeLimitedGiftBagModel.GetOne(actId).GetItemrequirItemId(prizeId)).ItemName}),
               MessageBox.ButtonType.Back_Confirm, MessageBox.Skin.Normal, "关闭", null, null, "返回", null, null, "确定", SendBuyItem
               , null);
        }

        public void SendBuyItem(GameObject button)
        {
            // Sends operation type 1 with the prize id as a string.
            Singleton<ActivityNet>.Instance.Send_Activity_UserOperation(actId, 1, prizeId.ToString());
        }


        public void SetTaskId(int itId)
        {
            prizeId = itId;
        }
        public void SetTasksName(string TasksName)
        {
            TextAddFunc.SetText(taskName.GetComponent<UILabel>(), TasksName);
        }
       

        public void ShowDaily()
        {
            UngetedText.SetActive(true);
            Geted.SetActive(false);
        }
       
        public void ShowGeted()
        {
            Geted.SetActive(true);
            UngetedText.SetActive(false);
            // Claimed rows dim their "bg" sprite to 0.7. ShowDaily does not restore this.
            this.gameObject.transform.Find("bg").GetComponent<UISprite>().alpha = 0.7f;
        }

    }

}
