/*
 * Shows one reward task row and registers it with the model for ordering. SetData fills the stock
 * count, description and reward icons, then asks model.GetTaskState for the state. It switches to
 * one of four displays, renames the GameObject with a sort key and adds it to the matching sort
 * list. Both buttons first check GetActivityStatus and show a toast when it is 0. Otherwise submit
 * goes through ShowFcmMessageBox to UserOperation, and the other button closes the activities
 * panel and calls the lobby's OnJingdian.
 */
using SOLMEREN.Activity;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;
using System.Collections.Generic;
using UnityEngine;
using GalveDor;

namespace SOLMEREN.Activity
{
    public class KaiXinYingDaJiangItem : MonoBehaviour {
        public UILabel NameLabel;
        public UILabel CurStockNumLabel;
        public GameObject[] RewardItems;
        public GameObject UngetedLable;
        public GameObject TaskSubmit;
        public GameObject Geted;
        public GameObject None;

        void Start()
        {
            UIEventListener.Get(TaskSubmit).onClick = OnSubmit;
            UIEventListener.Get(UngetedLable).onClick = onClickChooseTask;
        }

        /// <summary>
        /// Each show method turns on one of the four state objects and turns off the other three.
        /// </summary>
        public void showTasking()
        {
            UngetedLable.SetActive(true);
            TaskSubmit.SetActive(false);
            Geted.SetActive(false);
            None.SetActive(false);
        }

        public void showFinish()
        {
            TaskSubmit.SetActive(true);
            UngetedLable.SetActive(false);
            Geted.SetActive(false);
            None.SetActive(false);
        }

        public void showGeted()
        {
            Geted.SetActive(true);
            UngetedLable.SetActive(false);
            TaskSubmit.SetActive(false);
            None.SetActive(false);
        }

        public void showNone()
        {
            Geted.SetActive(false);
            UngetedLable.SetActive(false);
            TaskSubmit.SetActive(false);
            None.SetActive(true);
        }

        /// <summary>
        /// 动态设置 item 图片
        /// </summary>
        public void SetRewardItems(List<CommonItemNum> rewardListData)
        {
            for (int i = 0; i < RewardItems.Length; i++)
            {
                // Slots beyond the number of rewards are hidden.
                if (i < rewardListData.Count)
                {
                    RewardItems[i].transform.Find("itemIcon").GetComponent<UISprite>().spriteName = CfgModel.Instance.GetCfgItem(rewardListData[i].itemId).PicID.ToString();
                    RewardItems[i].transform.Find("itemNum").GetComponent<UILabel>().SetText(NumberUtil.ToWan(rewardListData[i].itemNum,1));
                    RewardItems[i].GetComponent<ItemHover>().SetDesc(CfgModel.Instance.GetCfgItem(rewardListData[i].itemId).Description);
                }
                else
                {
                    RewardItems[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// SetData sets actId and ID, and both click handlers use them, so SetData must run before
        /// any click.
        /// </summary>
        int actId;
        int ID;
        /// <summary>
        /// 设置每条开心赢大奖任务具体数据
        /// KaiXinYingDaJiangPanel  刷新任务列表
        /// </summary>
        public void SetData(int aId, KaiXinYingDaJiangModel.DetailCfg detailCfg, KaiXinYingDaJiangModel.PrizeGetStatus PrizeGetStatus)
        {
            actId = aId;
            ID = PrizeGetStatus.ID;
            long                   requireNum = detailCfg.requireNum;
            int    PlayerGetStatus        = PrizeGetStatus.PlayerGetStatus;
            int    AlreadyGetNum          = PrizeGetStatus.AlreadyGetNum;
            int                stockNum = detailCfg.stockNum;
                  KaiXinYingDaJiangModel model = KaiXinYingDaJiangModel.GetOne(aId);

            CurStockNumLabel.SetText("(" + AlreadyGetNum + "/" + stockNum + ")");
            NameLabel.SetText(detailCfg.description);

            SetRewardItems(model.GetTaskRewardList(detailCfg.rewardList));
              

            // Whatever state GetTaskState returns decides the display, the name prefix and which
            // sort list gets the row.
            if (model.GetTaskState(requireNum, PlayerGetStatus, AlreadyGetNum, stockNum) == RewardState.getted)
            {
                showGeted();
                // The name is "0", a state letter, the digit count of requireNum, then requireNum;
                // for example, 500 gives 0d3500. Because of the digit count, comparing names with
                // the same letter as text follows numeric order, so 0a3500 comes before 0a512000.
                this.name = "0d" + requireNum.ToString().Length + requireNum;
                model.SortDList.Add(this.gameObject);
            }
            else if (model.GetTaskState(requireNum, PlayerGetStatus, AlreadyGetNum, stockNum) == RewardState.notGet)
            {
                showNone();
                this.name = "0c" + requireNum.ToString().Length + requireNum;
                model.SortCList.Add(this.gameObject);
            }
            else if (model.GetTaskState(requireNum, PlayerGetStatus, AlreadyGetNum, stockNum) == RewardState.finish)
            {
                showFinish();
                // Letters map finish to a, in progress to b, notGet to c and getted to d.
                this.name = "0a" + requireNum.ToString().Length + requireNum;
                model.SortAList.Add(this.gameObject);
            }
            else
            {
                showTasking();
                this.name = "0b" + requireNum.ToString().Length + requireNum;
                model.SortBList.Add(this.gameObject);
            }
        }


        /// <summary>
        /// 提交任务
        /// </summary>  
        private void OnSubmit(GameObject go)
        {
            if (KaiXinYingDaJiangModel.GetOne(actId).GetActivityStatus() == 0)
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg(16000010));
            }
            else
            {
               
                // The request is sent only through the callback passed to ShowFcmMessageBox.
                UserInfoController.Instance.ShowFcmMessageBox(UserOperation);
               
               
            }
        }

        public void UserOperation(GameObject o)
        {
            // Operation 1 sends this row's ID as the parameter.
            ActivityNet.Instance.Send_Activity_UserOperation(actId, 1, ID.ToString());
        }
        /// <summary>
        /// 去选项卡
        /// </summary>
        private void onClickChooseTask(GameObject go)
        {
            if (KaiXinYingDaJiangModel.GetOne(actId).GetActivityStatus() == 0)
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg(16000010));
            }
            else
            {
                // Closes the activities panel before switching the lobby view.
                Singleton<ActivityController>.Instance.ActivitiesPanelInstance.OnClose(null);
                Singleton<SOLMEREN.Lobby.LobbyController>.Instance.OnJingdian(null);
            }
        }
    }
}
