/*
 * Fills one row of a seven-day task list from a config entry and the player's progress held in
 * SevenDaysModel, and wires the row's buttons. SetInfo first resets the title and every status
 * widget, then turns on what fits how the row's day compares with the player's current day and the
 * task's state. The claim button carries its day number on the button object itself. OnBtnGet
 * reads that number back into the days field, which the later callback sends to the server.
 */
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using Msg;
using UnityEngine;
using GalveDor;

namespace SOLMEREN.SevenDays
{
    public class TaskItem : MonoBehaviour
    {
        public GameObject Title; //标题
        public GameObject Task; //任务
        public GameObject Gifts;//礼物
        public GameObject Status;//状态

        /// <summary>
        /// Day taken from the last claim click; set in OnBtnGet and read when the callback passed
        /// to ShowFcmMessageBox runs.
        /// </summary>
        private int days;

        public void SetInfo(SOLMEREN.Common.Cfg_HappySevenDays data)
        {
            HappySevenDaysRep sevenData = Singleton<SevenDaysModel>.Instance.SevenData;
            int d = data.Days;
            Title.transform.Find("Days").GetComponent<UISprite>().spriteName = d.ToString() + "_h";

            // The non-today look is applied first, so a row set up again for another day does not
            // keep an earlier highlight.
            Title.transform.Find("Image").gameObject.SetActive(false);
            Title.transform.Find("TitleBg").GetComponent<UISprite>().spriteName = "hongdi";

            Title.transform.Find("Dates").GetComponent<UILabel>().SetText(Singleton<SevenDaysModel>.Instance.GetDate(d));
            //标题 
            if (sevenData.Days == d)
            {
                //是当天的情况
                Title.transform.Find("TitleBg").GetComponent<UISprite>().spriteName = "zidi";
                Title.transform.Find("Image").gameObject.SetActive(true);
                Title.transform.Find("Dates").GetComponent<UILabel>().SetText(Singleton<SOLMEREN.Common.CfgModel>.Instance.GetErrMsg(13000011, Singleton<SevenDaysModel>.Instance.GetDate(d)));
            }
            //任务
            Task.transform.Find("Desc").GetComponent<UILabel>().SetText(data.Description);
            // The 1.0f factor makes the division floating-point; e.g. 3 done of 5 required gives
            // 0.6 and the label below reads "3/5", where integer division would give 0.
            Task.transform.Find("Progress").GetComponent<ProgressBar>().SetProgress((1.0f * Singleton<SevenDaysModel>.Instance.GetTaskStatusNum(d)) / (data.RequirNum));
            Task.transform.Find("Progress/Text").GetComponent<UILabel>().SetText(Singleton<SevenDaysModel>.Instance.GetTaskStatusNum(d) + "/" + data.RequirNum);
            //奖励
            var rewardList = ArrayUtil.GetItemList(data.RewardList);
            // Only the first two reward entries are shown, so RewardList is expected to hold at
            // least two.
            Gifts.transform.Find("Item1/Icon").GetComponent<UISprite>().spriteName = rewardList[0].itemId.ToString();
            Gifts.transform.Find("Item1/Num").GetComponent<UILabel>().SetText(rewardList[0].itemNum.ToString());

            Gifts.transform.Find("Item2/Icon").GetComponent<UISprite>().spriteName = rewardList[1].itemId.ToString();
            Gifts.transform.Find("Item2/Num").GetComponent<UILabel>().SetText(rewardList[1].itemNum.ToString());

            //前往
            if (data.TaskType == 4)
            {
                UIEventListener.Get(Status.transform.Find("Todo").gameObject).onClick = this.OnDaJiang;
            }
            else
            {
                UIEventListener.Get(Status.transform.Find("Todo").gameObject).onClick = this.OnQuickStart;
            }
            //领取
            UIEventListener.Get(Status.transform.Find("BtnGet").gameObject).onClick = this.OnBtnGet;
            // Stores the day on the button so OnBtnGet can recover which row was clicked.
            GameObjectData.Get(Status.transform.Find("BtnGet").gameObject).SetValue(d);
            // All five status widgets are hidden before one is chosen; a status other than 0, 1 or
            // 2 leaves them all hidden.
            Status.transform.Find("Todo").gameObject.SetActive(false);
            Status.transform.Find("Not").gameObject.SetActive(false);
            Status.transform.Find("NotDo").gameObject.SetActive(false);
            Status.transform.Find("BtnGet").gameObject.SetActive(false);
            Status.transform.Find("Already").gameObject.SetActive(false);

            if (Singleton<SevenDaysModel>.Instance.GetTaskStatus(d) == 0)
            {
                //未完成的情况：1今日任务，2，未开始的任务，3，之前任务        
                if (sevenData.Days == d)
                {
                    Status.transform.Find("Todo").gameObject.SetActive(true);
                }
                else if (sevenData.Days < d)
                {
                    Status.transform.Find("NotDo").gameObject.SetActive(true);
                }
                else
                {
                    Status.transform.Find("Not").gameObject.SetActive(true);
                }
            }
            else if (Singleton<SevenDaysModel>.Instance.GetTaskStatus(d) == 1)
            {
                Status.transform.Find("BtnGet").gameObject.SetActive(true);
            }
            else if (Singleton<SevenDaysModel>.Instance.GetTaskStatus(d) == 2)
            {
                Status.transform.Find("Already").gameObject.SetActive(true);
            }
        }

        private void OnQuickStart(GameObject go)
        {
            SOLMEREN.GameBuyu.FastStart.StartGame();
            Singleton<SevenDaysController>.Instance.CloseForgeUI();
        }

        private void OnDaJiang(GameObject go)
        {
            UIManager.GetInstance.PushPanel(UIPanelTypeEnum.DaJiangSaiPanel, true, true);
            Singleton<SevenDaysController>.Instance.CloseForgeUI();
        }

        private void OnBtnGet(GameObject go)
        {
            // Casts the value stored in SetInfo back to int; the field keeps it until the callback
            // fires.
            days = (int)(GameObjectData.Get(go)).GetValue();
            SOLMEREN.UserInfo.UserInfoController.Instance.ShowFcmMessageBox(OnConfirmGetGifts, null);
        }

        private void OnConfirmGetGifts(GameObject go)
        {
            SevenDaysNet.Instance.SendReceive(days);
        }
    }
}
