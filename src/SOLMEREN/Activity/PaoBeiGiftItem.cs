/*
 * Drives one task row of a gift activity: it shows the task name, up to RewardItems.Length reward
 * icons, and exactly one of three states (in progress, finished, claimed). SetData reads
 * everything from PaoBeiGiftModel, names the row so that it sorts by state and id, and adds it to
 * one of the model's three sort lists. The finish button claims through a confirmation and
 * operation 1; the in-progress label closes the activities panel and starts a game.
 */
using UnityEngine;
using SOLMEREN.Common.View;
using SOLMEREN.Activity;
using GalveDor;
using SOLMEREN.GameBuyu;
using SOLMEREN.Common;
using SOLMEREN.Lib;

namespace SOLMEREN.Activity
{
    public class PaoBeiGiftItem : MonoBehaviour
    {

        public GameObject taskName;
        public GameObject[] RewardItems;
        public GameObject UngetedLable;
        public GameObject TaskSubmit;
        public GameObject Geted;

        private int actId;
        private int itemId;

        // Use this for initialization
        void Start()
        {
            // TaskSubmit claims the reward; UngetedLable leads to gameplay.
            UIEventListener.Get(TaskSubmit).onClick = this.OnSubmit;
            UIEventListener.Get(UngetedLable).onClick = this.onClickChooseTask;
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
            // Claimed rows also fade their background to 0.7 alpha.
            gameObject.transform.Find("bg").GetComponent<UISprite>().alpha = 0.7f;
        }

        public void SetTaskId(int itId)
        {
            this.itemId = itId;
        }

        public void SetTasksName(string TasksName)
        {
            TextAddFunc.SetText(taskName.GetComponent<UILabel>(), TasksName);
        }

        public void SetRewardItems(System.Collections.Generic.List<CommonItemNum> rewardListData)
        {
            // Slots beyond the reward count are hidden.
            for (int i = 0; i < RewardItems.Length; i++)
            {
                if (i < rewardListData.Count)
                {
                    RewardItems[i].transform.Find("itemIcon").GetComponent<UISprite>().spriteName = Singleton<CfgModel>.Instance.GetCfgItem((rewardListData[i]).itemId).PicID.ToString();
                    TextAddFunc.SetText(RewardItems[i].transform.Find("itemNum").GetComponent<UILabel>(), NumberUtil.ToWan(rewardListData[i].itemNum, 1));
                    RewardItems[i].GetComponent<ItemHover>().SetDesc(Singleton<CfgModel>.Instance.GetCfgItem(rewardListData[i].itemId).Description);
                }
                else
                {
                    RewardItems[i].SetActive(false);
                }
            }
        }

        public void SetData(int aId, int itemId)
        {
            this.actId = aId;
            PaoBeiGiftModel model = PaoBeiGiftModel.GetOne(actId);
            SetTaskId(itemId);
            SetTasksName(model.GetTaskName(itemId));

            SetRewardItems(model.GetTaskRewardList(itemId));
            // Rows are named prefix + digit count + id, for example finished id 57 becomes
            // "0a257". The digit count makes string order match numeric order within a group:
            // "0b257" sorts before "0b3123".
            if (model.GetTaskState(itemId) == RewardState.getted)
            {
                showGeted();
                gameObject.name = "0c" + itemId.ToString().Length + itemId;
                // Claimed rows go to SortCList, finished rows to SortAList and in-progress rows to
                // SortBList; the panel joins them in the order A, B, C.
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


        private void OnSubmit(GameObject go)
        {
            PaoBeiGiftModel model = PaoBeiGiftModel.GetOne(actId);
            int status = model.GetActivityStatus();
            // Status 0 shows a toast and stops; otherwise the claim is sent from UserOperation
            // after confirmation.
            if (status == 0)
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(16000010), MessageToast.speed.normal, "FFFFFF");
                return;
            }
            
            Singleton<SOLMEREN.UserInfo.UserInfoController>.Instance.ShowFcmMessageBox(this.UserOperation, null);
        }
        public void UserOperation(GameObject o)
        {
            // Sends operation 1 with this row's task id as a string.
            Singleton<ActivityNet>.Instance.Send_Activity_UserOperation(actId, 1, itemId.ToString());
        }
        private void onClickChooseTask(GameObject go)
        {
            PaoBeiGiftModel model = PaoBeiGiftModel.GetOne(actId);
            int status = model.GetActivityStatus();
            if (status == 0)
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(16000010), MessageToast.speed.normal, "FFFFFF");
                return;
            }
            // Closes the activities panel before FastStart.StartGame.
            Singleton<ActivityController>.Instance.ActivitiesPanelInstance.OnClose(null);
            FastStart.StartGame();

        }



    }
}
