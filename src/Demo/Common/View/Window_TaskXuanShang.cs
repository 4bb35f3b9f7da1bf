/*
 * Runs a timed fish-catching task on the game screen. A server start message goes through show,
 * which stores the config and plays lateLoad: two intro banners, the step3_3, step3_2 and step3_1
 * digits, then the progress panel and a clock counting down from LimitSec. While isTasking is set,
 * setTaskInfo updates the local player's catch against the required fish and marks the seats of
 * the top four. someoneDone ends the task with the winner's reward animation, and if the clock
 * reaches zero first the failure animation plays instead. Every ending clears isTasking and
 * reaches onClose, which calls Window_BeginnersXuanShang.showBXS to undo the hideBXS from show.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Lib;
using Demo.Buyu.View;
using Demo.Buyu.Model;
using Demo.Common;

namespace Demo.Common.View
{
    public class Window_TaskXuanShang : MonoBehaviour
    {
        public static GameObject instance = null;

        /// <summary>
        /// Guards the whole task: show ignores new starts while this is true, and update, finish
        /// and timeout handling are ignored while it is false.
        /// </summary>
        private bool isTasking = false;
        /// <summary>
        /// needFish maps each fish type id to the count the config requires. hasFish maps the same
        /// ids to the local player's current catch, which lateLoad seeds to 0.
        /// </summary>
        private Dictionary<int, int> needFish=new Dictionary<int,int>();
        private Dictionary<int, int> hasFish = new Dictionary<int, int>();
        private XuanshangConfigStart XuanshangConfig;

        public GameObject step1;
        public GameObject step2;
        public GameObject step3;
        public GameObject step4;
        public GameObject step5;
        public GameObject step6;
        public GameObject step5failed;
        public GameObject step3_3;
        public GameObject step3_2;
        public GameObject step3_1;

        public GameObject step4_time;
        public GameObject[] step4_fish_img;
        public GameObject[] step4_fish_num;
        public GameObject[] step4_site;
        public GameObject[] step4_site_num;

        public GameObject[] step5_site;
        public GameObject step5_nick;

        public GameObject step6_xiangzi;
        public GameObject step6_Reward;
        public GameObject[] step6_site;

        void Start()
        {
            // The static instance is set only here, so show starts no task until this component
            // has run Start.
            instance = gameObject;
            if (Demo.Common.Model.Game.GetOne().isPlayingJingDianType())
            {
                PackSender.Send_CMD_NEWPLAYERTASK_GETNEXT_REQ();
                Window_TomorrowReward.show();
            }
        }

        public static Window_TaskXuanShang GetOne()
        {
            if (instance != null)
            {
                return instance.GetComponent<Window_TaskXuanShang>();
            }
            return null;
        }

        public static void show(XuanshangConfigStart data)
        {
            Demo.Lib.DebugLog.Info("收到悬赏任务: XuanshangId->" + data.XuanshangId + ",LimitSec->" + data.LimitSec + ",Requir->" + data.Requir);
            // A second start message during a running task is dropped, but
            // Window_BeginnersXuanShang is hidden either way.
            if (instance != null && !(GetOne().isTasking))
            {
                GetOne().isTasking = true;
                GetOne().XuanshangConfig = data;
                GetOne().StartCoroutine(GetOne().lateLoad());
            }
            Window_BeginnersXuanShang.hideBXS();
        }

        public static void setTaskInfo(XuanshangUpdate data)
        {
            if (instance != null && GetOne().isTasking)
            {
                Demo.Lib.DebugLog.Info("更新了悬赏任务: userId->" + data.userId + ",detail->" + data.detail);
                if (data.userId == Demo.Common.Model.UserInfo.Role.Id)
                {
                    // The detail string parses into item id and count pairs. Each pair overwrites
                    // the stored catch for that fish, so the counts are taken as current totals,
                    // not increments.
                    List<CommonItemNum> itemList = ArrayUtil.GetItemList(data.detail);
                    for (int i = 0; i < itemList.Count; i++)
                    {
                        GetOne().hasFish[itemList[i].itemId] = (int)itemList[i].itemNum;
                    }
                    GetOne().setTaskFishInfo();
                }

                // Each of the four ranked slots marks the ranked player's seat with the rank
                // number, but only if that player has caught at least one fish. A seat of 0 counts
                // only when it belongs to the local player. Nothing here hides a marker; they are
                // reset only when the next task starts.
                int Pit;
                if (data.userId_1 > 0)
                {
                    Pit = User.GetInstance(data.userId_1).Pit;
                    Demo.Lib.DebugLog.Info("第1名: userId->" + data.userId_1 + ",fishNum->" + data.fishNum_1 + ",座位->" + Pit);
                    if (Pit > 0 || (Pit == 0 && data.userId_1 == Demo.Common.Model.UserInfo.Role.Id))
                    {
                        if (data.fishNum_1 > 0)
                        {
                            GetOne().step4_site[Pit].SetActive(true);
                            GetOne().step4_site_num[Pit].GetComponent<UILabel>().text = "1";
                        }
                    }
                }

                if (data.userId_2 > 0)
                {
                    Pit = User.GetInstance(data.userId_2).Pit;
                    Demo.Lib.DebugLog.Info("第2名: userId->" + data.userId_2 + ",fishNum->" + data.fishNum_2 + ",座位->" + Pit);
                    if (Pit > 0 || (Pit == 0 && data.userId_2 == Demo.Common.Model.UserInfo.Role.Id))
                    {
                        if (data.fishNum_2 > 0)
                        {
                            GetOne().step4_site[Pit].SetActive(true);
                            GetOne().step4_site_num[Pit].GetComponent<UILabel>().text = "2";
                        }
                    }
                }

                if (data.userId_3 > 0)
                {
                    Pit = User.GetInstance(data.userId_3).Pit;
                    Demo.Lib.DebugLog.Info("第3名: userId->" + data.userId_3 + ",fishNum->" + data.fishNum_3 + ",座位->" + Pit);
                    if (Pit > 0 || (Pit == 0 && data.userId_3 == Demo.Common.Model.UserInfo.Role.Id))
                    {
                        if (data.fishNum_3 > 0)
                        {
                            GetOne().step4_site[Pit].SetActive(true);
                            GetOne().step4_site_num[Pit].GetComponent<UILabel>().text = "3";
                        }
                    }
                }

                if (data.userId_4 > 0)
                {
                    Pit = User.GetInstance(data.userId_4).Pit;
                    Demo.Lib.DebugLog.Info("第4名: userId->" + data.userId_4 + ",fishNum->" + data.fishNum_4 + ",座位->" + Pit);
                    if (Pit > 0 || (Pit == 0 && data.userId_4 == Demo.Common.Model.UserInfo.Role.Id))
                    {
                        if (data.fishNum_4 > 0)
                        {
                            GetOne().step4_site[Pit].SetActive(true);
                            GetOne().step4_site_num[Pit].GetComponent<UILabel>().text = "4";
                        }
                    }
                }
            }
        }

        private void setTaskFishInfo()
        {
            int i = 0;
            // Slots follow the dictionary's enumeration order. Required fish beyond the number of
            // slots are not shown, and a fish type without an image gets an empty sprite name.
            // Example: 2 caught of 5 needed shows "2/5".
            foreach (KeyValuePair<int, int> item in needFish)
            {
                if (step4_fish_num.Length > i)
                {
                    step4_fish_img[i].GetComponent<UISprite>().spriteName = (FishBase.FishImg.ContainsKey((FishType)item.Key) ? FishBase.FishImg[(FishType)item.Key] : string.Empty);
                    step4_fish_num[i].GetComponent<UILabel>().text = hasFish[item.Key] + "/" + item.Value;
                }
                i++;
            }
        }

        public static void someoneDone(XuanshangEnd data)
        {
            if (instance != null && GetOne().isTasking)
            {
                int Pit = User.GetInstance(data.userId).Pit;
                Demo.Lib.DebugLog.Info("有人完成了悬赏任务: userId->" + data.userId + ",itemId->" + data.itemId + ",itemNum->" + data.itemNum + ",pit->" + Pit);
                // When the winner's seat reads 0 but the winner is not the local player, the
                // reward animation is skipped. The clock tween is cancelled and the panels close
                // at once.
                if (Pit == 0 && data.userId != Demo.Common.Model.UserInfo.Role.Id)
                {
                    GetOne().isTasking = false;
                    LeanTween.cancel(instance);
                    GetOne().step1.SetActive(false);
                    GetOne().step4.SetActive(false);
                    GetOne().onClose();
                    return;
                }
                // The nickname is wrapped in colour markup: the quotation marks get one colour and
                // the name another.
                GetOne().StartCoroutine(GetOne().goOnLoad(Pit, data.itemId, (int)data.itemNum, "[FFFFFFFF]“[-][FFFE92FF]" + User.GetInstance(data.userId).NickName + "[-][FFFFFFFF]”[-]"));
                // Clearing isTasking here also makes the clock's zero tick do nothing in endColck,
                // so the failure animation cannot follow a win.
                GetOne().isTasking = false;
            }
        }

        private IEnumerator lateLoad()
        {
            // Seat markers left from an earlier task are hidden before the new one starts.
            for (int i = 0; i < step4_site.Length; i++)
            {
                step4_site[i].SetActive(false);
            }
            for (int i = 0; i < step5_site.Length; i++)
            {
                step5_site[i].SetActive(false);
            }
            for (int i = 0; i < step6_site.Length; i++)
            {
                step6_site[i].SetActive(false);
            }
            needFish.Clear();
            hasFish.Clear();
            // Requir parses into fish id and count pairs, and each listed fish starts at 0 caught.
            List<CommonItemNum> needFishList = ArrayUtil.GetItemList(XuanshangConfig.Requir);
            for (int i = 0; i < needFishList.Count; i++)
            {
                needFish[needFishList[i].itemId] = (int)needFishList[i].itemNum;
                hasFish[needFishList[i].itemId] = 0;
            }
            setTaskFishInfo();
            step1.SetActive(true);
            // Each tween is reset to its start and re-enabled before it plays, so the intro
            // replays from the beginning on every task.
            step1.GetComponent<TweenPosition>().ResetToBeginning();
            step1.GetComponent<TweenScale>().ResetToBeginning();
            step1.transform.Find("Sprite").GetComponent<TweenScale>().ResetToBeginning();
            step1.GetComponent<TweenPosition>().enabled = true;
            step1.GetComponent<TweenScale>().enabled = true;
            step1.transform.Find("Sprite").GetComponent<TweenScale>().enabled = true;
            step1.GetComponent<TweenPosition>().PlayForward();
            step1.GetComponent<TweenScale>().PlayForward();
            step1.transform.Find("Sprite").GetComponent<TweenScale>().PlayForward();
            // Timeline: step1 for 3 s, step2 for 3 s, then three digits at 1 s each, so the clock
            // starts about 9 s after show.
            yield return new WaitForSeconds(3);
            step2.SetActive(true);
            step2.transform.Find("Sprite").GetComponent<TweenScale>().ResetToBeginning();
            step2.transform.Find("Sprite").GetComponent<TweenScale>().enabled = true;
            step2.transform.Find("Sprite").GetComponent<TweenScale>().PlayForward();
            yield return new WaitForSeconds(3);
            step2.SetActive(false);
            step3.SetActive(true);
            step3_3.SetActive(true);
            yield return new WaitForSeconds(1);
            step3_3.SetActive(false);
            step3_2.SetActive(true);
            yield return new WaitForSeconds(1);
            step3_2.SetActive(false);
            step3_1.SetActive(true);
            yield return new WaitForSeconds(1);
            step3_1.SetActive(false);
            step3.SetActive(false);
            step4.SetActive(true);
            step4.GetComponent<TweenPosition>().ResetToBeginning();
            step4.GetComponent<TweenPosition>().enabled = true;
            step4.GetComponent<TweenPosition>().PlayForward();
            // The clock starts only after the intro, so LimitSec counts from the moment the
            // progress panel appears.
            beginColck(XuanshangConfig.LimitSec, setColck);
        }

        void beginColck(int second, System.Action<float> onupdate)
        {
            // Tweens a float from second down to 0 over second seconds and passes each value to
            // onupdate. For example, LimitSec 90 starts at 90 and reaches 0 after 90 s.
            LeanTween.value(gameObject, onupdate, second, 0, second);
        }

        void setColck(float val)
        {
            step4_time.GetComponent<UILabel>().text = second2String((int)val);
            // Reaching 0 hands over to endColck, which does nothing if a winner has already
            // cleared isTasking.
            if (val == 0)
            {
                endColck();
            }
        }

        void endColck()
        {
            if (isTasking)
            {
                StartCoroutine(goOnLoadFailed());
                isTasking = false;
            }
        }

        private IEnumerator goOnLoad(int site, int itemId, int itemNum, string Nick)
        {
            step5_nick.GetComponent<UILabel>().text = Nick;
            ItemInfo ItemInfoTmp = Items.getItemById(itemId);
            // The reward label is filled before the panels switch, using the item's name followed
            // by the count, such as " x 3".
            step6_Reward.GetComponent<UILabel>().text = ItemInfoTmp.Name + " x " + itemNum;
            step4.SetActive(false);
            step1.SetActive(false);
            step5.SetActive(true);
            step5_site[site].SetActive(true);
            step5.transform.Find("Sprite").GetComponent<TweenScale>().ResetToBeginning();
            step5.transform.Find("Sprite").GetComponent<TweenScale>().enabled = true;
            step5.transform.Find("Sprite").GetComponent<TweenScale>().PlayForward();
            yield return new WaitForSeconds(3);
            step5.SetActive(false);
            step6.SetActive(true);
            step6_site[site].SetActive(true);
            // Seat 0 gets the item drop animation after a 2 s pause, showing at most 10 items even
            // for larger rewards (25 shows 10). Its callback refreshes the user info and bag and
            // then closes.
            if (site == 0)
            {
                yield return new WaitForSeconds(2);
                FishBase.ThingsDrops(step6_xiangzi.transform.position, site, itemId, itemNum > 10 ? 10 : itemNum, UpdateUserInfo);
            }
            else
            {
                // Other seats send the reward box toward that seat's corner: seat 1 to (470, 400),
                // seat 2 to (-470, 400), seat 3 to (-470, -400).
                int x = site == 0 || site == 1 ? 470 : -470;
                int y = site == 1 || site == 2 ? 400 : -400;
                RewardMove.Show(step6_xiangzi, new Vector3(x, y), 1, 2, onClose);
            }
            step6_xiangzi.SetActive(false);
        }

        private IEnumerator goOnLoadFailed()
        {
            step1.SetActive(false);
            step4.SetActive(false);
            step5failed.SetActive(true);
            step5failed.transform.Find("Sprite").GetComponent<TweenScale>().ResetToBeginning();
            step5failed.transform.Find("Sprite").GetComponent<TweenScale>().enabled = true;
            step5failed.transform.Find("Sprite").GetComponent<TweenScale>().PlayForward();
            // The failure banner stays up for 3 s before closing.
            yield return new WaitForSeconds(3);
            onClose();
        }

        void onClose()
        {
            step5failed.SetActive(false);
            step6.SetActive(false);
            Window_BeginnersXuanShang.showBXS();
        }

        void UpdateUserInfo()
        {
            SoundCommon.PlayDiamondIn();
            // Asks the server for fresh user info and bag contents after the drop animation, then
            // closes.
            PackSender.GetUserInfo(true);
            PackSender.Send_CMD_GET_BAGITEM_REQ();
            onClose();
        }

        public static string second2String(int second)
        {
            // Keeps only the minutes and seconds within the hour, each padded to two digits. 125
            // gives "02:05", and 3725 also gives "02:05" because whole hours are dropped.
            string MString = second % (60 * 60) / 60 < 10 ? "0" + second % (60 * 60) / 60 : string.Empty + second % (60 * 60) / 60;
            string SString = second % (60 * 60) % 60 < 10 ? "0" + second % (60 * 60) % 60 : string.Empty + second % (60 * 60) % 60;
            return MString + ":" + SString;
        }

        public static bool getIsTasking()
        {
            // Returns false when no instance exists, so callers can ask before the window has
            // started.
            bool a = false;
            if (GetOne() != null)
            {
                a = GetOne().isTasking;
            }
            return a;
        }
    }
}
