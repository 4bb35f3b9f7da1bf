/*
 * Runs the public bounty overlay shared by the players at a fishing table. OnShow attaches the
 * panel to the fishing scene, and Start hides every seat marker, resets the model's needed and
 * caught fish maps from the task, plays the intro and a 3-2-1 count, then starts the countdown.
 * setTaskInfo updates the local player's counts and marks each ranked seat with its place.
 * SomeoneDone shows who finished and their reward, or shows the failure message when the
 * finisher's seat is 0 and is not the local player. The panel closes after a result animation,
 * after the countdown or on leaving the scene, and OnDestroy cancels the task and removes the
 * listener.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GalveDor;
using Msg;
using SOLMEREN.Lib;
using SOLMEREN.Common;
using SOLMEREN.GameBuyu;
using SOLMEREN.GameBuyu.Model;
using SOLMEREN.UserInfo;
using SOLMEREN.Common.Model;

namespace SOLMEREN.Wanted
{
    public class Wanted_TaskPanel : MonoBehaviour
    {
        public GameObject action;
        public GameObject tips;
        public GameObject ready;
        public GameObject ready_3;
        public GameObject ready_2;
        public GameObject ready_1;
        public GameObject ready_0;
        public GameObject catching;
        public GameObject TipsSuccess; public GameObject TipsSuccessTipsGo;
        public GameObject TipsSuccessRewardGo; public UILabel TipsSuccessText; public UISprite TipsSuccesIcon; public UILabel TipsSuccessNum;
        public GameObject TipsFailed;
        public UILabel time;
        public UISprite[] catchingFishImg;
        public UILabel[] catchingFishNum;
        /// <summary>
        /// Indexed by the seat number (Pit) from UserData.UserMap, so each array needs an entry for
        /// every seat that can appear.
        /// </summary>
        public GameObject[] catchingSite;//玩家在第几位置了 
        public GameObject[] tipsSuccessSite;//显示哪个位置完成了任务

        /// <summary>
        /// Returns null and creates nothing when there is no fishing scene.
        /// </summary>
        public static Wanted_TaskPanel OnShow()
        {
            Wanted_TaskPanel wp = null;
            if (SOLMEREN.GameBuyu.Scene.GetOne() != null)
            {
                GameObject node = Instantiate(Resources.Load(UIManager.GetInstance.GetPanelPath(UIPanelTypeEnum.Wanted_Task))) as GameObject;
                node.transform.SetParent(SOLMEREN.GameBuyu.Scene.GetOne().transform, false);
                wp = node.GetComponent<Wanted_TaskPanel>();
            }
            return wp;
        }
        public void Start()
        {
            StartCoroutine(lateLoad());
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.GameOutBuyuScene, onClose);
        }
        private IEnumerator lateLoad()
        {
            // Clears all rank and finish markers, so only this task's updates turn them on.
            for (int i = 0; i < catchingSite.Length; i++)
            {
                catchingSite[i].SetActive(false);
            }
            for (int i = 0; i < tipsSuccessSite.Length; i++)
            {
                tipsSuccessSite[i].SetActive(false);
            }

            WantedModel.Instance.XSTNeedFish.Clear();
            WantedModel.Instance.XSTHasFish.Clear();
            // Both maps are keyed by fish type, and each caught count starts at 0.
            List<CommonItemNum> needFishList = ArrayUtil.GetItemList(WantedModel.Instance.XSTData.RequirFish);
            for (int i = 0; i < needFishList.Count; i++)
            {
                WantedModel.Instance.XSTNeedFish[needFishList[i].itemId] = (int)needFishList[i].itemNum;
                WantedModel.Instance.XSTHasFish[needFishList[i].itemId] = 0;
            }
            setTaskFishInfo();

            action.SetActive(true);
            yield return new WaitForSeconds(3f);
            action.SetActive(false);
            tips.SetActive(true);
            yield return new WaitForSeconds(3f);
            tips.SetActive(false);
            ready.SetActive(true);
            ready_3.SetActive(true);
            yield return new WaitForSeconds(1f);
            ready_3.SetActive(false);
            ready_2.SetActive(true);
            yield return new WaitForSeconds(1f);
            ready_2.SetActive(false);
            ready_1.SetActive(true);
            yield return new WaitForSeconds(1f);
            ready_1.SetActive(false);
            ready.SetActive(false);
            catching.SetActive(true);
            StartCoroutine(Timer(WantedModel.Instance.XSTData.LimitSec));
        }

        #region 服务器返回验证
        public void setTaskInfo(PublicXuanShangUpdateReport data)
        {
            DebugLog.Info("更新了悬赏任务: userId->" + data.UserID + ",detail->" + data.Detail);
            // Only the local player's own counts go into the caught map. Reports about other
            // players only affect the rank markers.
            if (data.UserID == UserInfoModel.Instance.Id)
            {
                for (int i = 0; i < data.Detail.Count; i++)
                {
                    YLog.Error(data.Detail[i].FishType + ":" + data.Detail[i].CompleteNum);
                    // Overwrites each caught count with the server's value instead of adding to
                    // it.
                    WantedModel.Instance.XSTHasFish[data.Detail[i].FishType] = data.Detail[i].CompleteNum;
                }
                setTaskFishInfo();
            }

            #region 计算名次
            // The rank list order gives the place, so entry i shows i + 1. Example: the third
            // entry with kills shows 3 on that player's seat marker.
            for (int i = 0; i < data.UserRank.Count; i++)
            {
                // Players missing from UserData.UserMap are logged and skipped.
                if (!UserData.UserMap.ContainsKey((uint)data.UserRank[i].UserID))
                {
                    Debug.LogError("--UserData.UserMap not find userid : " + (uint)data.UserRank[i].UserID);
                    continue;
                }
                int site = UserData.UserMap[(uint)data.UserRank[i].UserID].Pit;
                DebugLog.Info("第1名: userId->" + data.UserRank[i].UserID + ",fishNum->" + data.UserRank[i].KillFishNum + ",座位->" + site);
                // Seat 0 is marked only for the local player, while any positive seat is marked
                // for whoever sits there. Players with no kills get no marker.
                if (site > 0 || (site == 0 && data.UserRank[i].UserID == UserInfoModel.Instance.Id))
                {
                    if (data.UserRank[i].KillFishNum > 0)
                    {
                        catchingSite[site].SetActive(true);
                        TextAddFunc.SetText(catchingSite[site].transform.Find("Label").GetComponent<UILabel>(), ((int)i + 1).ToString());
                    }
                }
            }
            #endregion
        }

        public void SomeoneDone(PublicXuanShangEndReport data)
        {
            // A user missing from UserData.UserMap counts as seat 0.
            int site = UserData.UserMap.ContainsKey((uint)data.UserID) ? UserData.UserMap[(uint)data.UserID].Pit : 0;
            DebugLog.Info("有人完成了悬赏任务: userId->" + data.UserID + ",itemId->" + data.ItemID + ",itemNum->" + data.ItemNum + ",pit->" + site);
            // Clears XSTTasking before either path, so the countdown's end no longer starts the
            // failure path.
            WantedController.Instance.XSTTasking = false;
            // A seat-0 result from anyone other than the local player, including an unknown user,
            // is shown as a failure.
            if (site == 0 && data.UserID != UserInfoModel.Instance.Id)
            {
                StartCoroutine(goOnLoadFailed());
                return;
            }
            StartCoroutine(goOnLoad(site, data.ItemID, (int)data.ItemNum, UserData.UserMap[(uint)data.UserID].NickName));
        }
        #endregion
        #region 悬赏任务设置
        private void setTaskFishInfo()
        {
            int taskFishIndex = 0;
            foreach (KeyValuePair<int, int> needFishItem in WantedModel.Instance.XSTNeedFish)
            {
                if (catchingFishImg.Length > taskFishIndex)
                {
                    catchingFishImg[taskFishIndex].spriteName = CfgModel.Instance.GetCfgFish(needFishItem.Key).FishImage;
                    TextAddFunc.SetText(catchingFishNum[taskFishIndex], WantedModel.Instance.XSTHasFish[needFishItem.Key] + "/" + needFishItem.Value);
                }
                taskFishIndex++;
            }
        }
        #endregion


        #region 悬赏任务结果处理
        private IEnumerator goOnLoad(int site, int itemId, int itemNum, string Nick)
        {
            // Shows the finisher's nickname in quotes, with the reward item's icon, name and count
            // below it.
            TextAddFunc.SetText(TipsSuccessText, string.Format("“{0}”", Nick));
            Cfg_Item ItemInfoTmp = CfgModel.Instance.GetCfgItem(itemId);
            TipsSuccesIcon.spriteName = ItemInfoTmp.PicID.ToString();
            TextAddFunc.SetText(TipsSuccessNum, ItemInfoTmp.ItemName + " x " + itemNum);

            catching.SetActive(false);
            TipsSuccess.SetActive(true);
            TipsSuccessTipsGo.SetActive(true);
            TipsSuccessRewardGo.SetActive(false);
            // Turns on the finish marker at the finisher's seat.
            tipsSuccessSite[site].SetActive(true);
            YLog.Error(Nick);
            yield return new WaitForSeconds(3f);
            TipsSuccessTipsGo.SetActive(false);
            TipsSuccessRewardGo.SetActive(true);
            // Only when seat 0 finished does it wait two more seconds, then UpdateUserInfo
            // requests user and bag data and closes the panel.
            if (site == 0)
            {
                yield return new WaitForSeconds(2f);
                UpdateUserInfo();
            }

            // Picks the fly target from the seat. Seats 0 and 1 go to x 470 and the others to
            // -470, while seats 1 and 2 go to y 400 and the others to -400. Example: seat 2 flies
            // to (-470, 400).
            int x = ((site == 0 || site == 1) ? 470 : -470);
            int y = ((site == 1 || site == 2) ? 400 : -400);
            // Passes onClose as the completion callback, then hides the reward and calls onClose
            // at once as well.
            RewardMove.Show(TipsSuccessRewardGo, new Vector3(x, y), 1f, 2f, onClose, SoundCommon.ItemDropSound.None, 1f, 0.5f, false);
            TipsSuccessRewardGo.SetActive(false);
            onClose();
        }

        private IEnumerator goOnLoadFailed()
        {
            catching.SetActive(false);
            TipsFailed.SetActive(true);
            yield return new WaitForSeconds(3f);
            onClose();
        }

        private void UpdateUserInfo()
        {
            UserInfoNet.Instance.Send();
            SOLMEREN.Bag.BagNet.Instance.Send_GetUserBagReq();
            onClose();
        }
        #endregion

        #region 数据变化监听
        //退出捕鱼
        private void onClose(object o)
        {
            onClose();
        }
        #endregion

        private void onClose()
        {
            YLog.Error("悬赏关闭");
            // Uses Unity's destroyed-object check, so a second call, such as the reward callback
            // after an earlier close, skips stopping and destroying.
            if (this)
            {
                StopAllCoroutines();
                Destroy(this.gameObject);
            }
        }

        private void OnDestroy()
        {
            WantedController.Instance.CancelXST();
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.GameOutBuyuScene, onClose);
        }

        /// <summary>
        /// Counts down to 0, updating the label every second, and calls endColck once at 0. Uses
        /// long values to match LimitSec.
        /// </summary>
        private IEnumerator Timer(long time)
        {

            long i = time;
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
        private void setColck(long val)
        {
            setColck(second2String(val));
        }
        private void setColck(string val)
        {
            GalveDor.TextAddFunc.SetText(time, val);
        }
        /// <summary>
        /// Only acts while the task is still running, and clears the flag before starting the
        /// failure animation.
        /// </summary>
        private void endColck()
        {
            if (WantedController.Instance.XSTTasking)
            {
                WantedController.Instance.XSTTasking = false;
                StartCoroutine(goOnLoadFailed());
            }
        }
        /// <summary>
        /// Formats minutes and seconds within the hour as mm:ss. Example: 59 gives 00:59, and 3600
        /// gives 00:00.
        /// </summary>
        private string second2String(long second)
        {
            string b = second % 3600 / 60 < 10 ? "0" + second % 3600 / 60 : "" + second % 3600 / 60;
            string c = (second % 3600 % 60) < 10 ? "0" + second % 3600 % 60 : "" + second % 3600 % 60;
            return b + ":" + c;
        }
    }
}
