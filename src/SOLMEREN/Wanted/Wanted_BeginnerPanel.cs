/*
 * Runs the beginner bounty overlay in the fishing scene. OnShow instantiates the panel under the
 * scene root, and Start plays a timed intro, then shows the task, its progress, its reward and an
 * optional countdown. If the countdown reaches zero while the task is still running, it sends a
 * reward request with 0, and the server reply comes back through TaskReward, which plays the
 * success or failure animation and then closes. Closing requests fresh user info and bag data and
 * destroys the object. OnDestroy then cancels the task in the controller and removes the
 * leave-scene listener added in Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GalveDor;
using Msg;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using SOLMEREN.Common.Model;
using SOLMEREN.Bag;
using SOLMEREN.UserInfo;

namespace SOLMEREN.Wanted
{
    public class Wanted_BeginnerPanel : MonoBehaviour
    {
        public GameObject action;
        public GameObject tips;
        public UILabel tipsText;
        public GameObject catching;
        public UILabel time;
        public UILabel content;
        public UILabel contentAnim;
        public UISprite rewardIcon;
        public UILabel rewardNum;
        public UILabel progress;
        public UILabel progressAnim;
        public GameObject tipsSuccess;
        public GameObject tipsFailed;

        /// <summary>
        /// Returns null and creates nothing when there is no fishing scene, so callers must check
        /// the result.
        /// </summary>
        public static Wanted_BeginnerPanel OnShow()
        {

            Wanted_BeginnerPanel wp = null;
            if (SOLMEREN.GameBuyu.Scene.GetOne() != null)
            {
                GameObject node = Instantiate(Resources.Load(UIManager.GetInstance.GetPanelPath(UIPanelTypeEnum.Wanted_Beginner))) as GameObject;
                node.transform.SetParent(SOLMEREN.GameBuyu.Scene.GetOne().transform, false);
                wp = node.GetComponent<Wanted_BeginnerPanel>();
            }
            return wp;

        }
        public void Start()
        {
            StartCoroutine(lateLoad());
            // Leaving the fishing scene closes the panel. OnDestroy removes this listener.
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.GameOutBuyuScene, onClose);
        }
        private IEnumerator lateLoad()
        {
            // The task entry is read once, before the intro, and then drives the tip text, the
            // progress layout and the reward display.
            Cfg_NewPlayerXuanShang data = WantedModel.Instance.GetXSBData();
            action.SetActive(true);
            yield return new WaitForSeconds(2f);
            // Task types 1 and 2 share one tip, 3 and 5 each have their own, and every other type
            // falls back to the last message.
            if (data.TaskType == 1 || data.TaskType == 2)
            {
                TextAddFunc.SetText(tipsText, CfgModel.Instance.GetErrMsg(10000030));
            }
            else if (data.TaskType == 3)
            {
                TextAddFunc.SetText(tipsText, CfgModel.Instance.GetErrMsg(10000031));
            }
            else if (data.TaskType == 5)
            {
                TextAddFunc.SetText(tipsText, CfgModel.Instance.GetErrMsg(10000032));
            }
            else
            {
                TextAddFunc.SetText(tipsText, CfgModel.Instance.GetErrMsg(10000033));
            }
            action.SetActive(false);
            tips.SetActive(true);
            yield return new WaitForSeconds(2f);
            tips.SetActive(false);
            catching.SetActive(true);
            // The task is marked as running only after the four-second intro. From here endColck
            // will send the request when the clock runs out.
            WantedController.Instance.XSBTasking = true;

            // Progress starts at 0 for every task type except 3, where it is seeded below from the
            // player's current multiple.
            WantedModel.Instance.beginnerAlreadyNum = 0;
            // A limit of 0 or less means there is no countdown, and the time label is hidden
            // instead.
            if (data.LimitTime > 0)
            {
                StartCoroutine(Timer(data.LimitTime));
            }
            else
            {
                time.gameObject.SetActive(false);
            }
            TextAddFunc.SetText(content, data.TaskName);
            TextAddFunc.SetText(contentAnim, data.TaskName);
            // Type 3 places both progress labels at x 54 and all other types at x 74. The current
            // y and z are kept, and the animated label copies the main label's y and z.
            if (data.TaskType != 3)
            {
                progress.transform.localPosition = new Vector3(74f, progress.transform.localPosition.y, progress.transform.localPosition.z);
                progressAnim.transform.localPosition = new Vector3(74f, progress.transform.localPosition.y, progress.transform.localPosition.z);
            }
            else
            {
                progress.transform.localPosition = new Vector3(54f, progress.transform.localPosition.y, progress.transform.localPosition.z);
                progressAnim.transform.localPosition = new Vector3(54f, progress.transform.localPosition.y, progress.transform.localPosition.z);
            }
            if (data.TaskType == 3)
            {
                WantedModel.Instance.beginnerAlreadyNum = UserInfoMoreModel.Instance.UserMoreInfo.CurMultiple;
            }
            setJinDu();
            // Only the first reward entry is shown. With no reward, both the icon and the count
            // are hidden.
            List<CommonItemNum> rewardList = ArrayUtil.GetItemList(data.Reward);
            if (rewardList.Count > 0)
            {
                Cfg_Item i = CfgModel.Instance.GetCfgItem(rewardList[0].itemId);
                rewardIcon.spriteName = i.PicID.ToString();
                TextAddFunc.SetText(rewardNum, "" + rewardList[0].itemNum);
            }
            else
            {
                rewardIcon.gameObject.SetActive(false);
                rewardNum.gameObject.SetActive(false);
            }
            // Reports the current multiple to the controller as an unlockPao update once the panel
            // is set up.
            WantedController.Instance.XSBUpdate(WantedModel.XSBTaskType.unlockPao, UserInfoMoreModel.Instance.UserMoreInfo.CurMultiple);

        }
        /// <summary>
        /// Counts down to 0, updating the label every second. At 0 it calls endColck once, and the
        /// loop exits when i drops to -1. Example: time 3 shows 00:03, 00:02, 00:01 and 00:00 over
        /// three seconds.
        /// </summary>
        private IEnumerator Timer(int time)
        {
            int i = time;
            while (i >= 0)
            {
                setColck(i);
                if (i > 0)
                {
                    yield return new WaitForSeconds(1f);
                }
                else
                {
                    endColck();
                }
                i--;
            }
        }
        private void setColck(int val)
        {
            setColck(second2String(val));
        }
        private void setColck(string val)
        {
            GalveDor.TextAddFunc.SetText(time, val);
        }
        private void endColck()
        {
            // Sends only while the task is still flagged as running.
            if (WantedController.Instance.XSBTasking)
            {
                WantedNet.Instance.SendNewPlayerXuanShangGetRewardReqId(0);
            }
        }
        public void setJinDu()
        {
            // Shows done/required, for example 2/5. Both the plain and the animated label get the
            // same text.
            GalveDor.TextAddFunc.SetText(progress, WantedModel.Instance.beginnerAlreadyNum + "/" + WantedModel.Instance.GetXSBData().RequirNum);
            GalveDor.TextAddFunc.SetText(progressAnim, WantedModel.Instance.beginnerAlreadyNum + "/" + WantedModel.Instance.GetXSBData().RequirNum);
        }
        /// <summary>
        /// Formats the minutes and seconds within the hour, each padded to two digits, and drops
        /// whole hours. Example: 75 gives 01:15, and 3675 also gives 01:15.
        /// </summary>
        private string second2String(int second)
        {
            string b = second % 3600 / 60 < 10 ? "0" + second % 3600 / 60 : "" + second % 3600 / 60;
            string c = (second % 3600 % 60) < 10 ? "0" + second % 3600 % 60 : "" + second % 3600 % 60;
            return b + ":" + c;
        }

        #region 服务器返回的数据处理
        public void TaskReward(NewPlayerXuanShangGetRewardRep data)
        {
            // Tag 1 plays the success path, and any other tag plays the failure path.
            if (data.Tag == 1)
            {
                StartCoroutine(goOnLoad(data));
            }
            else
            {
                StartCoroutine(goOnLoadFailed());
            }
        }

        private IEnumerator goOnLoad(NewPlayerXuanShangGetRewardRep data)
        {
            tipsSuccess.SetActive(true);
            yield return new WaitForSeconds(1f);
            // Flies the reward icon toward the bag position before the panel slides away.
            RewardMove.Show(rewardIcon.gameObject, OpenGift.EndPosBag, 1f, 1f, null, Common.Model.SoundCommon.ItemDropSound.None, 2f, 0.5f, false);
            // Reverses the catching tween and restarts the success tween from its beginning. The
            // panel then waits one more second before closing.
            catching.GetComponent<TweenPosition>().PlayReverse();
            tipsSuccess.GetComponent<TweenPosition>().enabled = true;
            tipsSuccess.GetComponent<TweenPosition>().ResetToBeginning();
            tipsSuccess.GetComponent<TweenPosition>().PlayForward();
            yield return new WaitForSeconds(1f);
            catching.SetActive(false);
            onClose();
        }

        private IEnumerator goOnLoadFailed()
        {
            catching.SetActive(false);
            tipsFailed.SetActive(true);
            yield return new WaitForSeconds(2f);
            onClose();
        }
        #endregion
        #region 数据变化监听
        private void onClose(object o)
        {
            onClose();
        }
        #endregion

        private void onClose()
        {
            // Stops the countdown and the animations first, so none of them runs again after the
            // refresh requests are sent.
            StopAllCoroutines();
            UserInfoNet.Instance.Send();
            BagNet.Instance.Send_GetUserBagReq();
            Destroy(this.gameObject);
        }
        private void OnDestroy()
        {
            // Runs on every way the panel can close, including leaving the scene, so the
            // controller always hears that the task was cancelled.
            WantedController.Instance.CancelXSB();
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.GameOutBuyuScene, onClose);
        }
    }
}
