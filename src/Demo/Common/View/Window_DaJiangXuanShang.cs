/*
 * Runs a timed bounty-task popup whose static entry points act only after Start has registered an
 * instance while a jackpot-type room is playing. A start message enters through show, which marks
 * a task as running and starts a staged intro coroutine that ends in a countdown. Update messages
 * refresh the local player's caught-fish counts against the required counts. A completion message
 * or the end of the countdown plays the step5 or step5failed panel, and onClose then restores the
 * screen. The required and caught counts are kept in two dictionaries keyed by item id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Buyu.View;
using Demo.Buyu.Model;
using Demo.Lib;

namespace Demo.Common.View
{
    public class Window_DaJiangXuanShang : MonoBehaviour
    {
        /// <summary>
        /// Stays null unless Start ran in a jackpot-type room, and every static entry point checks
        /// it before doing anything.
        /// </summary>
        public static GameObject instance = null;
        /// <summary>
        /// Set in show and cleared only in onClose; while it is true a second show is dropped, and
        /// while it is false updates, completions and timeouts are ignored.
        /// </summary>
        private bool isTasking = false;//正在进行悬赏

        public GameObject step1;
        public GameObject step2;
        public GameObject step3;
        public GameObject step4;
        public GameObject step5;
        public GameObject step5failed;
        public GameObject step3_3;
        public GameObject step3_2;
        public GameObject step3_1;

        public GameObject step4_time;
        public GameObject step4_jifen;
        public GameObject[] step4_fish_img;
        public GameObject[] step4_fish_num;

        /// <summary>
        /// These objects are hidden for the whole task and shown again by onClose.
        /// </summary>
        public GameObject[] needHide;

        private XuanshangConfigStart XuanshangConfig;
        /// <summary>
        /// Kept so that onClose can stop the intro part-way if the task ends before the intro
        /// finishes.
        /// </summary>
        private Coroutine lateLoadRoutine;

        /// <summary>
        /// Maps item id to required count, parsed from Requir; hasFish maps the same ids to the
        /// counts last reported for the local player.
        /// </summary>
        private Dictionary<int, int> needFish = new Dictionary<int, int>();
        private Dictionary<int, int> hasFish = new Dictionary<int, int>();
		// Use this for initialization
		void Start () {
            if (Game.GetOne().isPlayingDaJiangType())
            {//如果当前正在大奖房
                instance = gameObject;
            }
		}
        /// <summary>
        /// 获取对象
        /// </summary>
        /// <returns></returns>
        public static Window_DaJiangXuanShang GetOne()
        {
            // Returns null when no instance is registered, so callers in this class test instance
            // first.
            if (instance != null)
            {
                return instance.GetComponent<Window_DaJiangXuanShang>();
            }
            else
            {
                return null;
            }
        }

        public static void show(XuanshangConfigStart data)
        {
            DebugLog.Info("收到悬赏任务: XuanshangId->" + data.XuanshangId + ",LimitSec->" + data.LimitSec + ",Requir->" + data.Requir);
            if (instance != null)
            {
                if (GetOne().isTasking)
                {//自己只能同时一次悬赏任务
                    return;
                }
                // The flag is set before the coroutine starts, so a repeat show that arrives
                // during the intro is dropped.
                GetOne().isTasking = true;
                GetOne().XuanshangConfig = data;
                GetOne().lateLoadRoutine = GetOne().StartCoroutine(GetOne().lateLoad());
            }
        }
        /// <summary>
        /// 悬赏任务更新
        /// </summary>
        /// <param name="data"></param>
        public static void setTaskInfo(XuanshangUpdate data)
        {
            if (instance != null && GetOne().isTasking)
            {
                DebugLog.Info("更新了悬赏任务: userId->" + data.userId + ",detail->" + data.detail);
                // Only the local player's progress changes the display; other players' updates are
                // only logged.
                if (data.userId == UserInfo.Role.Id)
                {//是我自己
                    List<CommonItemNum> list = ArrayUtil.GetItemList(data.detail);
                    for (int i = 0; i < list.Count; i++)
                    {
                        // Stores the reported total rather than adding to it; an id that is not in
                        // needFish is stored but never shown, because the display loops over
                        // needFish.
                        GetOne().hasFish[list[i].itemId] = (int)list[i].itemNum;
                    }
                    GetOne().setTaskFishInfo();
                }
            }
        }
        /// <summary>
        /// 设置鱼数量显示
        /// </summary>
        private void setTaskFishInfo()
        {
            // now is the UI slot index in dictionary enumeration order; hasFish must hold every
            // needFish key, which lateLoad guarantees by seeding zeros. Example: need {7:5} and
            // has {7:2} shows "2/5" in slot 0.
            int now = 0;
            foreach (KeyValuePair<int, int> item in needFish)
            {
                // Requirements beyond the number of label slots are not displayed.
                if (step4_fish_num.Length > now)
                {
                    // A fish type with no entry in FishImg gets an empty sprite name.
                    step4_fish_img[now].GetComponent<UISprite>().spriteName = FishBase.FishImg.ContainsKey((FishType)item.Key) ? FishBase.FishImg[(FishType)item.Key] : string.Empty;
                    step4_fish_num[now].GetComponent<UILabel>().text = hasFish[item.Key] + "/" + item.Value;
                }
                now++;
            }
        }
        /// <summary>
        /// 有人完成了悬赏任务
        /// </summary>
        /// <param name="data"></param>
        public static void someoneDone(XuanshangEnd data)
        {
            if (instance != null && GetOne().isTasking)
            {
                // A pit of 0 is taken to mean the finishing player has left the room.
                int site = User.GetInstance(data.userId, false).Pit;
                DebugLog.Info("有人完成了悬赏任务: userId->" + data.userId + ",itemId->" + data.itemId + ",itemNum->" + data.itemNum + ",pit->" + site);
                // If another player finished and has already left, the window closes at once
                // without the panel; the local player always gets the panel.
                if (site == 0 && data.userId != UserInfo.Role.Id)
                {//已经退出了房间,并且可能已经退出了....
                    GetOne().onClose();
                    return;
                }
                GetOne().StartCoroutine(GetOne().goOnLoad(site,data.itemId, (int)data.itemNum, "“" + User.GetInstance(data.userId, false).NickName+"”"));
            }
        }

        IEnumerator lateLoad()
        {
            // Clearing both dictionaries drops the counts left over from any earlier task.
            needFish.Clear();
            hasFish.Clear();
            List<CommonItemNum> needFishList = ArrayUtil.GetItemList(XuanshangConfig.Requir);
            for (int i = 0; i < needFishList.Count; i++)
            {
                needFish[needFishList[i].itemId] = (int)needFishList[i].itemNum;
                hasFish[needFishList[i].itemId] = 0;
            }
            setTaskFishInfo();
            if (GetOne().needHide.Length > 0)
            {
                for (var i = 0; i < GetOne().needHide.Length; i++)
                {
                    GetOne().needHide[i].SetActive(false);
                }
            }
            // Each tween is reset before it is enabled and played, so the animation restarts from
            // the beginning on every task; step1 stays visible until goOnLoad or onClose hides it.
            step1.SetActive(true);
            step1.GetComponent<TweenPosition>().ResetToBeginning();
            step1.GetComponent<TweenScale>().ResetToBeginning();
            ((TweenScale)step1.transform.Find("Sprite").GetComponent<TweenScale>()).ResetToBeginning();
            step1.GetComponent<TweenPosition>().enabled = true;
            step1.GetComponent<TweenScale>().enabled = true;
            ((TweenScale)step1.transform.Find("Sprite").GetComponent<TweenScale>()).enabled = true;
            step1.GetComponent<TweenPosition>().PlayForward();
            step1.GetComponent<TweenScale>().PlayForward();
            ((TweenScale)step1.transform.Find("Sprite").GetComponent<TweenScale>()).PlayForward();
            yield return new WaitForSeconds(3.0f);

            // step2 is shown for 3 seconds and then hidden.
            step2.SetActive(true);
            ((TweenScale)step2.transform.Find("Sprite").GetComponent<TweenScale>()).ResetToBeginning();
            ((TweenScale)step2.transform.Find("Sprite").GetComponent<TweenScale>()).enabled = true;
            ((TweenScale)step2.transform.Find("Sprite").GetComponent<TweenScale>()).PlayForward();
            yield return new WaitForSeconds(3.0f);
            step2.SetActive(false);

            // Shows the 3, 2, 1 countdown frames for one second each.
            step3.SetActive(true);
            step3_3.SetActive(true);
            yield return new WaitForSeconds(1.0f);
            step3_3.SetActive(false);
            step3_2.SetActive(true);
            yield return new WaitForSeconds(1.0f);
            step3_2.SetActive(false);
            step3_1.SetActive(true);
            yield return new WaitForSeconds(1.0f);
            step3_1.SetActive(false);
            step3.SetActive(false);

            // step4 shows the reward points and the fish progress panel.
            step4_jifen.GetComponent<UILabel>().text = XuanshangConfig.jifen.ToString();
            step4.SetActive(true);
            step4.GetComponent<TweenPosition>().ResetToBeginning();
            step4.GetComponent<TweenPosition>().enabled = true;
            step4.GetComponent<TweenPosition>().PlayForward();
            // The countdown starts only after about 9 seconds of intro.
            beginColck(XuanshangConfig.LimitSec, "setColck", "endColck");
            yield break;
        }
        /// <summary>
        /// 启动时钟倒计时
        /// </summary>
        /// <param name="second"></param>
        /// <param name="onupdate"></param>
        /// <param name="oncomplete"></param>
        private void beginColck(int second,string onupdate,string oncomplete)
        {
            // iTween counts a value down from second to 0 over second seconds and calls setColck
            // on every update and endColck at the end, both by name, so the strings must match
            // those method names.
            iTween.ValueTo(gameObject, iTween.Hash("from", second, "to", 0, "time", second, "onupdate", onupdate, "onupdatetarget", gameObject, "oncomplete", oncomplete, "oncompletetarget", gameObject));
        }
        private void setColck(float val)
        {
            // The cast truncates the value, so 59.7 is shown as "00:59".
            step4_time.GetComponent<UILabel>().text = second2String((int)val);
        }
        /// <summary>
        /// 时间到
        /// </summary>
        private void endColck()
        {
            // If the task has already closed, the timeout plays nothing.
            if (isTasking)
            {
                StartCoroutine(goOnLoadFailed());
            }
        }

        /// <summary>
        /// Hides the intro and progress panels, plays the step5 panel for 3 seconds, then closes.
        /// </summary>
        IEnumerator goOnLoad(int site, int itemId, int itemNum,string Nick)
        {
            step1.SetActive(false);
            step4.SetActive(false);
            step5.SetActive(true);
            ((TweenScale)step5.transform.Find("Sprite").GetComponent<TweenScale>()).ResetToBeginning();
            ((TweenScale)step5.transform.Find("Sprite").GetComponent<TweenScale>()).enabled = true;
            ((TweenScale)step5.transform.Find("Sprite").GetComponent<TweenScale>()).PlayForward();
            yield return new WaitForSeconds(3.0f);
            onClose();
        }

        /// <summary>
        /// Same as goOnLoad but with the failure panel, reached only when the countdown ends.
        /// </summary>
        IEnumerator goOnLoadFailed()
        {
            step1.SetActive(false);
            step4.SetActive(false);
            step5failed.SetActive(true);
            ((TweenScale)step5failed.transform.Find("Sprite").GetComponent<TweenScale>()).ResetToBeginning();
            ((TweenScale)step5failed.transform.Find("Sprite").GetComponent<TweenScale>()).enabled = true;
            ((TweenScale)step5failed.transform.Find("Sprite").GetComponent<TweenScale>()).PlayForward();
            yield return new WaitForSeconds(3.0f);
            onClose();
        }

        private void onClose()
        {
            // Stopping the intro keeps its later steps from reappearing after the window has
            // closed.
            if (lateLoadRoutine != null)
            {
                StopCoroutine(lateLoadRoutine);
                lateLoadRoutine = null;
            }
            step1.SetActive(false);
            step2.SetActive(false);
            step3_3.SetActive(false);
            step3_2.SetActive(false);
            step3_1.SetActive(false);
            step3.SetActive(false);
            step4.SetActive(false);
            step5.SetActive(false);
            step5failed.SetActive(false);
            if (GetOne().needHide.Length > 0)
            {
                for (var i = 0; i < GetOne().needHide.Length; i++)
                {
                    GetOne().needHide[i].SetActive(true);
                }
            }
            // Stopping iTween halts the countdown, so endColck cannot fire after an early close.
            iTween.Stop(gameObject);
            // Clearing the flag last lets the next show start a new task.
            isTasking = false;
        }

        /// <summary>
        /// Plays a sound, requests fresh user info and bag items, then closes the window.
        /// </summary>
        private void UpdateUserInfo()
        {
            SoundCommon.PlayDiamondIn();
            PackSender.GetUserInfo(true);
            PackSender.Send_CMD_GET_BAGITEM_REQ();
            onClose();
        }
        public static string second2String(int second)
        {
            // Keeps only minutes within the hour, zero-padded, and drops hours: 3725 gives 3725 %
            // 3600 = 125, so 2 minutes and 5 seconds, shown as "02:05".
            string minute = (second % 3600) / 60 < 10 ? "0" + (second % 3600) / 60 : string.Empty + (second % 3600) / 60;
            string m_second = (second % 3600 % 60) < 10 ? "0" + (second % 3600 % 60) : string.Empty + (second % 3600 % 60);
            return minute + ":" + m_second;
        }
    }
}
