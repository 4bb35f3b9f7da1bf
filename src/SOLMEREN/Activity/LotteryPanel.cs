/*
 * Runs a lottery wheel activity panel. setContent fills the wheel prize slots, the task rows and
 * the daily-use label from the LotteryModel for activityId. The one-draw and ten-draw buttons
 * check the activity status, ask for confirmation through ShowFcmMessageBox, send operation 1 or
 * 2, and disable all draw buttons. OnRotation10Times takes the resulting prize ids and reward list
 * and starts two coroutines at once: OneByOne spins the wheel to each id, and DoMove flies a
 * reward icon in for each reward. When DoMove finishes, the icons are cleared, the buttons are
 * re-enabled and the gift popup is shown. The skip button sets one flag for each coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using SOLMEREN.Activity;
using SOLMEREN.Common;
using SOLMEREN.Common.Model;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using UnityEngine;
using GalveDor;

namespace SOLMEREN.Activity
{
    public class LotteryPanel : ActivityBasePanel
    {
        public UILabel UILabelLimitTime;

        #region 动画效果
        /// <summary>
        /// Reward icons cloned by DoMove; DoMove destroys and clears them all when it ends.
        /// </summary>
        List<GameObject> rewardItemList;
        Vector3 rewardItemStartPos;
        /// <summary>
        /// DoMove sends the i-th icon to X = rewardEndPosX + i * rewardEndPosDelX, at Y 0.
        /// </summary>
        float rewardEndPosX;
        float rewardEndPosDelX;
        /// <summary>
        /// Both skip flags are set together by OnBtnBreakAnimation. OneByOne clears flag 1 and
        /// DoMove clears flag 2, each at the top of its next loop pass.
        /// </summary>
        bool IsBreakAnimation1 = false;
        bool IsBreakAnimation2 = false;
        /// <summary>
        /// OnRotation10Times shows this button and turns its collider on; OnBtnBreakAnimation turns
        /// the collider off and DoMove hides the button at the end.
        /// </summary>
        public GameObject BreakAnimationBtn;
        #endregion


        /// <summary>
        /// DoItemAim raises the sorting order and depth of both panels from ActivitiesPanelDepth,
        /// and Hide resets them to 0.
        /// </summary>
        public UIPanel ActivityWindowPanel;
        public UIPanel RewardMovePanel;
        public GameObject RewardPrefab;

        public GameObject Title;
        public GameObject Desc;
        public GameObject TitleTime;

        public GameObject CJBtn;
        public GameObject CJBtn1Time;
        public GameObject CJBtn10Times;

        public GameObject CJDesc;
        public GameObject CJNums;

        /// <summary>
        /// Filled by index in dictionary enumeration order, so it needs at least as many entries as
        /// the model has tasks; taskStatusList is used with the same index.
        /// </summary>
        public List<GameObject> taskList;
        public List<GameObject> taskStatusList;
        /// <summary>
        /// Wheel object whose TweenRotation is driven by OnRotation.
        /// </summary>
        public GameObject zhuanPan;
        /// <summary>
        /// These three lists are indexed in parallel with model.GetZhuanInfo(), so each needs at
        /// least as many entries as there are prizes.
        /// </summary>
        public List<GameObject> jiangpinLableList;
        public List<GameObject> jiangpinSpriteList;
        public List<GameObject> jiangpinNumList;


        /// <summary>
        /// 月度开奖
        /// </summary>
        void Start()
        {
            rewardItemList = new List<GameObject>();
            // These animation values must be set here, before DoMove can run.
            rewardItemStartPos = new Vector3(476, 622, 0);
            rewardEndPosX = -852;
            rewardEndPosDelX = 188;

            // CJBtn and CJBtn1Time share the single-draw handler.
            UIEventListener.Get(CJBtn).onClick = this.OnButtonZhuan;
            UIEventListener.Get(BreakAnimationBtn).onClick = this.OnBtnBreakAnimation;
            UIEventListener.Get(CJBtn1Time).onClick = this.OnButtonZhuan;
            UIEventListener.Get(CJBtn10Times).onClick = this.On10TimesButtonZhuan;

            LotteryModel m = LotteryModel.GetOne(activityId);
            m.GetCJNums();
        }

        public override void setContent()
        {
            LotteryModel model = LotteryModel.GetOne(activityId);
            // IsLimit 0 hides the usage label; any other value shows used/limit, for example
            // "3/10".
            if (model.IsLimit==0)//不限使用次数
            {
                UILabelLimitTime.gameObject.SetActive(false);
            }
            else
            {
                UILabelLimitTime.gameObject.SetActive(true);
                TextAddFunc.SetText(UILabelLimitTime, Lib.YLanguage.Translate("今日已使用次数: ") + model.UserUsedNums + "/" + model.LimitNum);
            }

            List<LuckyZhuanInfo> zhuanList = model.GetZhuanInfo();
            // Throws if the model returns more prizes than there are UI slots.
            for (int i = 0; i < zhuanList.Count; i++)
            {
                UILabel lableLabel = jiangpinLableList[i].GetComponent<UILabel>();
                // Item names of 4 or more characters get font size 24, shorter names get 30, so
                // longer names fit the slot.
                if (Singleton<CfgModel>.Instance.GetCfgItem(zhuanList[i].itemId).ItemName.Length >= 4)
                {
                    lableLabel.fontSize = 24;
                }
                else
                {
                    lableLabel.fontSize = 30;
                }
                TextAddFunc.SetText(lableLabel, Singleton<CfgModel>.Instance.GetCfgItem(zhuanList[i].itemId).ItemName);
                jiangpinSpriteList[i].GetComponent<UISprite>().spriteName =
                        Singleton<CfgModel>.Instance.GetItemPic(zhuanList[i].itemId, true);
                UILabel numLabel = jiangpinNumList[i].GetComponent<UILabel>();
                LuckyZhuanInfo item = zhuanList[i];
                TextAddFunc.SetText(numLabel, item.itemNum.ToString());
                jiangpinLableList[i].SetActive(true);
                jiangpinSpriteList[i].SetActive(true);
                jiangpinNumList[i].SetActive(true);
            }


            Dictionary<int, LuckyTaskInfo> taskDictionary = model.GetDicTaskInfo();
            string tempDesc = model.GetDescription();
            // A description of more than 8 characters gets a line break after its seventh
            // character; a 10-character text becomes 7 characters, a break, then 3.
            if (tempDesc.Length > 8)
            {
                tempDesc = tempDesc.Insert(7, "\r\n");
            }
            TextAddFunc.SetText(Desc.GetComponent<UILabel>(), tempDesc);
            TextAddFunc.SetText(TitleTime.GetComponent<UILabel>(), model.GetTimeString().ToString());
            TextAddFunc.SetText(CJDesc.GetComponent<UILabel>(), model.GetStrCJ());
            TextAddFunc.SetText(CJNums.GetComponent<UILabel>(), model.jacostItemNum.ToString());

            // i1 is the UI slot index, which advances once per task in enumeration order.
            int i1 = 0;
            foreach (KeyValuePair<int, LuckyTaskInfo> item in taskDictionary)
            {
                if (i1 < taskDictionary.Count)
                {
                    // A task with requirNum 0 blanks its slot and hides Title; other tasks show
                    // their description and progress.
                    if (item.Value.requirNum != 0)
                    {
                        TextAddFunc.SetText(taskList[i1].GetComponent<UILabel>(), item.Value.taskDescription.ToString());
                        // rewardGetStatus 1 replaces the "target/require" progress, for example
                        // "2/5", with a fixed config message.
                        if (item.Value.rewardGetStatus == 1)
                        {
                            TextAddFunc.SetText(taskStatusList[i1].GetComponent<UILabel>(),
                                Singleton<CfgModel>.Instance.GetErrMsg(16000007));
                        }
                        else
                        {
                            TextAddFunc.SetText(taskStatusList[i1].GetComponent<UILabel>(),
                                item.Value.targetNum + "/" + item.Value.requirNum);
                        }
                    }
                    else
                    {
                        Title.SetActive(false);
                        TextAddFunc.SetText(taskStatusList[i1].GetComponent<UILabel>(), " ");
                        TextAddFunc.SetText(taskList[i1].GetComponent<UILabel>(), " ");
                    }
                    taskList[i1].SetActive(true);
                    taskStatusList[i1].SetActive(true);
                    i1++;
                }
            }
        }
        public override void Hide()
        {
            // Makes repeated Hide calls do nothing.
            if (isShow == false) return;
            isShow = false;
            ActivityWindowPanel.sortingOrder = 0;
            ActivityWindowPanel.depth = 0;
            RewardMovePanel.sortingOrder = 0;
            RewardMovePanel.depth = 0;
        }
        public override void DoItemAim()
        {
            // The window sits two below ActivitiesPanelDepth and the reward panel sits at it, so
            // flying rewards draw above the window.
            ActivityWindowPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
            ActivityWindowPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
            RewardMovePanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth;
            RewardMovePanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth;
        }

        #region 执行月度幸运彩开奖动作
        private void OnButtonZhuan(GameObject button)
        {
            LotteryModel model = LotteryModel.GetOne(activityId);
            int status = model.GetActivityStatus();
            // Status 0 shows a toast and sends nothing, and records no click.
            if (status == 0)
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(16000010), MessageToast.speed.normal, "FFFFFF");
                return;
            }

            // The draw request is sent only from the UserOperation_1Time callback, after the
            // player confirms.
            Singleton<SOLMEREN.UserInfo.UserInfoController>.Instance.ShowFcmMessageBox(this.UserOperation_1Time, null);
            SOLMEREN.Common.View.ClickMonitor.recordClick(SOLMEREN.Common.View.ClickMonitorType.Activity_lottery);
        }
        public void DisableBtns()
        {
            // Turning off the colliders blocks further draw clicks; the only place that turns them
            // back on is the end of DoMove.
            CJBtn.GetComponent<BoxCollider>().enabled = false;
            CJBtn1Time.GetComponent<BoxCollider>().enabled = false;
            CJBtn10Times.GetComponent<BoxCollider>().enabled = false;
        }
        public void EnableBtns()
        {
            CJBtn.GetComponent<BoxCollider>().enabled = true;
            CJBtn1Time.GetComponent<BoxCollider>().enabled = true;
            CJBtn10Times.GetComponent<BoxCollider>().enabled = true;
        }
        public void UserOperation_1Time(GameObject o)
        {
            // Operation code 1 is sent for the one-draw button, and UserOperation_10Time sends
            // code 2.
            Singleton<ActivityNet>.Instance.Send_Activity_UserOperation(activityId, 1, string.Empty);
            DisableBtns();
        }


        /// <summary>
        /// Follows the same status check and confirmation path as OnButtonZhuan, but with the
        /// ten-draw callback.
        /// </summary>
        private void On10TimesButtonZhuan(GameObject button)
        {
            LotteryModel model = LotteryModel.GetOne(activityId);
            int status = model.GetActivityStatus();
            if (status == 0)
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(16000010), MessageToast.speed.normal, "FFFFFF");
                return;
            }
            
            Singleton<SOLMEREN.UserInfo.UserInfoController>.Instance.ShowFcmMessageBox(this.UserOperation_10Time, null);
            SOLMEREN.Common.View.ClickMonitor.recordClick(SOLMEREN.Common.View.ClickMonitorType.Activity_lottery);
        }
        public void UserOperation_10Time(GameObject o)
        {
            Singleton<ActivityNet>.Instance.Send_Activity_UserOperation(activityId, 2, string.Empty);
            DisableBtns();
        }

        #endregion

        #region 恢复动作
        public void ProcRewardMovePanel(List<CommonItemNum> ItemNumList)
        {
            RewardMovePanel.gameObject.SetActive(true);
            // DoMove runs alongside OneByOne, which OnRotation10Times starts right after this
            // call.
            StartCoroutine(DoMove(ItemNumList));
        }
        IEnumerator DoMove(List<CommonItemNum> ItemNumList)
        {
            // Each pass waits 1.5 s, then spawns and tweens one icon, then waits 0.5 s, so one
            // reward takes 2 s.
            for (int i = 0; i < ItemNumList.Count; i++)
            {
                // When the skip flag is set, no more icons spawn, but the cleanup and the popup
                // below still run with the full reward list.
                if (IsBreakAnimation2)
                {
                    IsBreakAnimation2 = false;
                    break;
                }
                CommonItemNum temp = ItemNumList[i];
                yield return new WaitForSeconds(1.5f);
                GameObject rewardItem = GameObject.Instantiate(RewardPrefab);
                rewardItemList.Add(rewardItem);
                rewardItem.transform.SetParent(RewardPrefab.transform.parent);
                rewardItem.transform.localPosition = rewardItemStartPos;
                rewardItem.transform.localScale = Vector3.one;
                rewardItem.transform.localEulerAngles = Vector3.zero;
                Cfg_Item Item = Singleton<CfgModel>.Instance.GetCfgItem(temp.itemId);
                rewardItem.transform.Find("Kuang").GetComponent<UISprite>().spriteName =
                    ViewUtil.GetImageByFrameType(Item.FrameLevel);
                rewardItem.transform.Find("Item").GetComponent<UISprite>().spriteName = Item.PicID.ToString();
                TextAddFunc.SetText(rewardItem.transform.Find("Num").GetComponent<UILabel>(), temp.itemNum.ToString());

                // The icon scales from 0 to 1 over 0.3 s.
                TweenScale ts = rewardItem.GetComponent<TweenScale>();
                ts.enabled = true;
                ts.from = Vector3.zero;
                ts.to = Vector3.one;
                ts.duration = 0.3f;
                ts.delay = 0;
                ts.ResetToBeginning();
                ts.PlayForward();

                // The icon moves after a 0.3 s delay, over 0.2 s, to its row slot; for example i 0
                // goes to X -852 and i 9 goes to -852 + 9 * 188 = 840.
                TweenPosition tp = rewardItem.GetComponent<TweenPosition>();
                tp.enabled = true;
                tp.from = rewardItemStartPos;
                tp.to = new Vector3(rewardEndPosX + i * rewardEndPosDelX, 0, 0);
                tp.duration = 0.2f;
                tp.delay = 0.3f;
                tp.ResetToBeginning();
                tp.PlayForward();
                rewardItem.SetActive(true);
                yield return new WaitForSeconds(0.5f);
                SoundCommon.PlayItemDropSound(SoundCommon.ItemDropSound.Normal, 0f);
            }
            // Cleanup order: destroy the icons, hide the skip button and the panel, re-enable the
            // draw buttons, then show the gift popup with every reward.
            yield return new WaitForSeconds(0.3f);
            foreach (var reward in rewardItemList)
            {
                GameObject.Destroy(reward);
            }
            BreakAnimationBtn.SetActive(false);
            rewardItemList.Clear();
            RewardMovePanel.gameObject.SetActive(false);
            EnableBtns();

            SOLMEREN.OpenGift.Show(ItemNumList, Vector3.zero, OpenGift.TitleType.normol, string.Empty, 0, null, "领取", false, 0, false, false);
        }
        public void OnRotation10Times(int[] temp, List<CommonItemNum> ItemNumList)
        {
            BreakAnimationBtn.GetComponent<BoxCollider>().enabled = true;
            BreakAnimationBtn.SetActive(true);
            ProcRewardMovePanel(ItemNumList);
            StartCoroutine(OneByOne(temp));
        }

        void OnBtnBreakAnimation(GameObject button)
        {
            IsBreakAnimation1 = true;
            IsBreakAnimation2 = true;
            BreakAnimationBtn.GetComponent<BoxCollider>().enabled = false;
        }
        IEnumerator OneByOne(int[] temp)
        {
            // The 15 s are shared across all results; with 10 ids, each spin lasts 1.5 s plus a
            // 0.5 s stay, which is 2 s each, matching DoMove's 2 s per reward. A single id spins
            // for the full 15 s.
            float totalRotationTime = 15.0f;
            float stayTime = 0.5f;
            for (int i = 0; i < temp.Length; i++)
            {
                if (IsBreakAnimation1)
                {
                    IsBreakAnimation1 = false;
                    break;
                }
                OnRotation(temp[i], totalRotationTime / temp.Length);
                yield return new WaitForSeconds(totalRotationTime / temp.Length + stayTime);
            }

        }
        public void OnRotation(int Id, float Duration = 3.0f)
        {
            LotteryModel model = LotteryModel.GetOne(activityId);
            Dictionary<int, LuckyZhuanInfo> getDicZhuanInfo = model.GetDicZhuanInfo();
            // Ids that are not in the prize dictionary, or not found in the prize list, leave the
            // wheel unchanged.
            if (getDicZhuanInfo.ContainsKey(Id))
            {
                List<LuckyZhuanInfo> zhuanInfo = model.GetZhuanInfo();
                int index = zhuanInfo.IndexOf(getDicZhuanInfo[Id]);
                if (index != -1)
                {
                    int targetRotation = 0;
                    // Each prize takes a 36-degree segment, and the target is the middle of that
                    // segment plus three full turns; for example index 2 gives 2 * 36 + 18 + 1080
                    // = 1170 degrees.
                    targetRotation = 0 + index * 36 + 36 / 2;
                    const int minRotation = 360 * 3;
                    targetRotation += minRotation;
                    TweenRotation tr = zhuanPan.GetComponent<TweenRotation>();
                    tr.enabled = true;
                    // The tween starts from the wheel's current angle, so consecutive spins
                    // continue from where the last one stopped.
                    tr.from = tr.transform.localEulerAngles;
                    tr.to = new Vector3(0, 0, targetRotation);
                    tr.duration = Duration;
                    tr.ResetToBeginning();
                    tr.PlayForward();
                }
            }
        }
        #endregion
        #region NormalPanel接口
        /// <summary>
        /// Refresh rebuilds the whole panel through setContent.
        /// </summary>
        public override void Refresh()
        {
            setContent();
        }
        #endregion
    }
}
