/*
 * Runs the grand prix bounty overlay. OnShow hides the existing bounty node from
 * GameDaJiangController and places the new panel under the same parent, and onClose shows that
 * node again. Start resets the model's needed and caught fish maps from the task's fish list,
 * plays the intro and a 3-2-1 count, then shows the score and starts the countdown. Server updates
 * arrive through setTaskInfo and SomeoneDone. If the countdown ends while XSDJTasking is still
 * set, the failure animation plays instead. Both results close after three seconds, and OnDestroy
 * cancels the task in the controller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SOLMEREN.Common;
using SOLMEREN.GameBuyu;
using SOLMEREN.Lib;
using Msg;
using GalveDor;

namespace SOLMEREN.Wanted
{
    public class Wanted_DaJiangPanel : MonoBehaviour
    {
        public GameObject action;
        public GameObject tips;
        public GameObject ready;
        public GameObject ready_3;
        public GameObject ready_2;
        public GameObject ready_1;
        public GameObject ready_0;
        public GameObject catching;
        public UILabel catchingJifen;
        public GameObject TipsSuccess;
        public GameObject TipsFailed;
        public UILabel time;
        public UISprite[] catchingFishImg;
        public UILabel[] catchingFishNum;

        /// <summary>
        /// Returns null when the controller has no bounty node to replace.
        /// </summary>
        public static Wanted_DaJiangPanel OnShow()
        {
            Wanted_DaJiangPanel wp = null;
            GameObject node1 = GameDaJiangController.Instance.GetXuanShang_DaJiang();
            if (node1 != null)
            {
                node1.SetActive(false);
                GameObject node = Instantiate(Resources.Load(UIManager.GetInstance.GetPanelPath(UIPanelTypeEnum.Wanted_DaJiang))) as GameObject;
                node.transform.SetParent(node1.transform.parent, false);
                wp = node.GetComponent<Wanted_DaJiangPanel>();
            }
            return wp;
        }
        public void Start()
        {
            StartCoroutine(lateLoad());
        }
        private IEnumerator lateLoad()
        {
            // Both maps are keyed by fish type. The needed count comes from the list and the
            // caught count starts at 0, so a repeated fish id keeps only its last count.
            WantedModel.Instance.XSDJNeedFish.Clear();
            WantedModel.Instance.XSDJHasFish.Clear();
            List<CommonItemNum> needFishList = ArrayUtil.GetItemList(WantedModel.Instance.XSDJData.FishList);
            for (int i = 0; i < needFishList.Count; i++)
            {
                WantedModel.Instance.XSDJNeedFish[needFishList[i].itemId] = (int)needFishList[i].itemNum;
                WantedModel.Instance.XSDJHasFish[needFishList[i].itemId] = 0;
            }
            // Fills the fish icons and counts before the intro plays, so they are already set when
            // the catching view appears.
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
            TextAddFunc.SetText(catchingJifen, WantedModel.Instance.XSDJData.RewardJifen.ToString());
            catching.SetActive(true);
            // The countdown starts only after about nine seconds of intro and ready count.
            StartCoroutine(Timer(WantedModel.Instance.XSDJData.LimitSec));
        }

        #region 服务器返回验证
        public void setTaskInfo(BigRaceXuanShangUpdate data)
        {
            DebugLog.Info("更新了悬赏任务:" + data.FishType + ":" + data.FishNum);
            // Overwrites the caught count with the server's value instead of adding to it.
            WantedModel.Instance.XSDJHasFish[data.FishType] = data.FishNum;
            setTaskFishInfo();
        }

        public void SomeoneDone(BigRaceXuanShangEnd data)
        {
            DebugLog.Info("完成了悬赏任务: " + data.AddScore + ":" + data.CurScore);
            // Clearing XSDJTasking stops the countdown's end from starting the failure path as
            // well.
            StartCoroutine(goOnLoad());
            WantedController.Instance.XSDJTasking = false;
        }
        #endregion
        #region 悬赏大奖赛任务设置
        private void setTaskFishInfo()
        {
            int taskFishIndex = 0;
            // Walks the needed map in its enumeration order and fills one icon slot per fish type.
            // Types beyond the number of icon slots are skipped. catchingFishNum needs at least as
            // many entries as catchingFishImg.
            foreach (KeyValuePair<int, int> needFishItem in WantedModel.Instance.XSDJNeedFish)
            {
                if (catchingFishImg.Length > taskFishIndex)
                {
                    catchingFishImg[taskFishIndex].spriteName = CfgModel.Instance.GetCfgFish(needFishItem.Key).FishImage;
                    TextAddFunc.SetText(catchingFishNum[taskFishIndex], WantedModel.Instance.XSDJHasFish[needFishItem.Key] + "/" + needFishItem.Value);
                }
                taskFishIndex++;
            }
        }
        #endregion

        private IEnumerator goOnLoad()
        {
            catching.SetActive(false);
            TipsSuccess.SetActive(true);
            yield return new WaitForSeconds(3f);
            onClose();
        }

        private IEnumerator goOnLoadFailed()
        {
            catching.SetActive(false);
            TipsFailed.SetActive(true);
            yield return new WaitForSeconds(3f);
            onClose();
        }

        public void onClose()
        {
            // Restores the bounty node that OnShow hid, if it still exists.
            GameObject node1 = GameDaJiangController.Instance.GetXuanShang_DaJiang();
            if (node1 != null)
            {
                node1.SetActive(true);
            }
            Destroy(this.gameObject);
        }

        private void OnDestroy()
        {
            WantedController.Instance.CancelXSDJ();
        }

        /// <summary>
        /// Same one-second countdown as the other bounty panels. At 0 it calls endColck once, then
        /// the loop ends.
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
        /// <summary>
        /// Only acts while the task is still running, and clears the flag so this path cannot run
        /// twice.
        /// </summary>
        private void endColck()
        {
            if (WantedController.Instance.XSDJTasking)
            {
                StartCoroutine(goOnLoadFailed());
                WantedController.Instance.XSDJTasking = false;
            }
        }
        /// <summary>
        /// Formats minutes and seconds within the hour as mm:ss. Example: 125 gives 02:05.
        /// </summary>
        private string second2String(int second)
        {
            string b = second % 3600 / 60 < 10 ? "0" + second % 3600 / 60 : "" + second % 3600 / 60;
            string c = (second % 3600 % 60) < 10 ? "0" + second % 3600 % 60 : "" + second % 3600 % 60;
            return b + ":" + c;
        }
    }
}
