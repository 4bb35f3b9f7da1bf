/*
 * Runs a timed tap-for-prizes event on a panel, driven by a static state code that both the static
 * setters and the panel's own polling change. SetTimeConfig schedules a display window, and
 * polling shows the panel inside it; a tap there sends a start request. SetItemConfig then loads
 * the prize pools and opens a timed tapping phase, in which each tap may draw gold or a whole
 * extra item. When that time ends, the panel hides and sends the tap count and winnings. SetReward
 * then shows the totals and asks for the next schedule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;

namespace Demo.Common.View
{
    public class XiuXiuPanel : MonoBehaviour
    {
        private static XiuXiuPanel instance=null;

        public GameObject showMainGameObject;
        public GameObject buttonXiuXiu;
        public GameObject protoPrefabWin;
        public GameObject protoPrefabLose;
        public UILabel labelCountdown;

        /// <summary>
        /// awardMapRes holds what is left in each prize pool, by item ID; awardMap holds what this
        /// player has won this round.
        /// </summary>
        private static Dictionary<int, long> awardMapRes = new Dictionary<int, long>();
        private static Dictionary<int, long> awardMap = new Dictionary<int, long>();

        /// <summary>
        /// All three times are DateTime.Now ticks, 10,000,000 per second, compared against the
        /// current local time.
        /// </summary>
        private static long showTimeTick = 0;
        private static long endShowTimeTick = 0;
        private static long endClickTimeTick = 0;
        private static XiuxiuNextTime timeConfig;
        private static List<XiuxiuBasePrizeConfig> basePrizeConfigList;

        private static int CheckState = -1;//0设置好下个时间点，1进入咻，2picker，3发奖返回
        /// <summary>
        /// Lets isShow run each state's entry work once, on the first poll that sees the new state.
        /// </summary>
        private int lastCheckState = -1;
        private long clickTimes = 0;
        
        

        void Start()
        {
            UIEventListener.Get(buttonXiuXiu).onClick = onXiuXiu;
            instance = gameObject.GetComponent<XiuXiuPanel>();
            showMainGameObject.SetActive(false);
        }

        private int frame = 0;
        void Update()
        {
            frame++;
            // State is polled on every tenth frame only.
            if (frame % 10 == 0)
            {
                isShow();
            }
        }

        void isShow()
        {
            if (Demo.Buyu.View.NewbieGuide.GetNewbieState())//新手引导时不显示
                return;

            //时间到到显示时，检查状态

            if (CheckState == 0)//服务器时间到并未结束咻一咻
            {
                // Moves to 1 only while now lies between showTimeTick and endShowTimeTick; for
                // example, it opens 60 s after scheduling and closes at 90 s when nextXiuxiuSec is
                // 60 and remainSec is 30.
                if (showTimeTick<=System.DateTime.Now.Ticks)
                {
                    if (endShowTimeTick > System.DateTime.Now.Ticks)
                    {
                        CheckState = 1;//进入咻一咻页面
                    }
                }
            }

            if (CheckState == 1)//进入咻
            {
                // If start was not tapped before the window closed, the state falls back to 0 and
                // the next schedule is requested. The same pass then runs the entry work for 0,
                // which hides the panel.
                if (endShowTimeTick <= System.DateTime.Now.Ticks)
                {
                    CheckState = 0;
                    PackSender.Send_CMD_XIUXIU_NEXTTIME_REQ();
                }
            }

            if (CheckState == 2)//picker
            {
                // When tapping time ends, the state becomes 3, and the entry block below sends the
                // results in this same pass.
                if (endClickTimeTick <= System.DateTime.Now.Ticks)
                {
                    CheckState = 3;// 发奖
                }
            }
            
            //状态改变时做操作
            if (CheckState == 0 && lastCheckState != 0)
            {
                // Entering 0 resets the round: the panel is hidden, the tap count is zeroed and
                // the winnings are cleared.
                GetOne().showMainGameObject.SetActive(false);
                clickTimes = 0;
                awardMap.Clear();
            }

            if (CheckState == 1 && lastCheckState != 1)
            {
                GetOne().showMainGameObject.SetActive(true);
                labelCountdown.transform.parent.Find("Label").GetComponent<UILabel>().text = "点击开始咻一咻";
                labelCountdown.text = string.Empty;
            }

            if (CheckState == 2 && lastCheckState != 2)
            {
                labelCountdown.transform.parent.Find("Label").GetComponent<UILabel>().text = "本轮结束倒计时:";
            }
            if (CheckState == 2)
            {
                // Whole seconds left, rounded down and never below zero, so 12.7 s left shows
                // "12s"; the label changes only when that number does.
                int second = (int)Mathf.Max(0,(endClickTimeTick - System.DateTime.Now.Ticks) / TimeSpan.TicksPerSecond);
                if (lastLableCountDown != second)
                {
                    lastLableCountDown = second;
                    labelCountdown.text = second + "s";

                }
            }

            if (CheckState == 3 && lastCheckState != 3)
            {
                GetOne().showMainGameObject.SetActive(false);
                // The list starts with a pseudo item of ID 0 that carries the tap count, followed
                // by every awardMap entry, zero amounts included.
                List<CommonItemNum> prizeItemList = new List<CommonItemNum>();
                {
                    CommonItemNum itemx = new CommonItemNum();
                    itemx.itemId = 0;
                    itemx.itemNum = clickTimes;
                    prizeItemList.Add(itemx);
                }
                foreach (var k in awardMap)
                {
                    CommonItemNum item = new CommonItemNum();
                    item.itemId = k.Key;
                    item.itemNum = k.Value;
                    prizeItemList.Add(item);
                }
                PackSender.Send_CMD_XIUXIU_GETREWARD_REQ(prizeItemList);
            }
            lastCheckState = CheckState;

        }

        private int lastLableCountDown = 0;
        

        void onXiuXiu(GameObject go)
        {
            // A tap before the round starts only sends the start request; at state -1, taps do
            // nothing until a setter such as SetItemConfig changes the state.
            if (CheckState == 1)
            {
                PackSender.Send_CMD_XIUXIU_USERSTART_REQ();
                CheckState = -1;
                return;
            }
            if (CheckState == 2)
            {
                clickTimes++;
                Demo.Common.Model.SoundCommon.PlayXiuXiu();
                // raten runs from 1 to 100. With goldRate 30 and extraRate 10, 1 to 30 tries gold,
                // 31 to 40 tries an extra item, and 41 to 100 wins nothing.
                int raten = UnityEngine.Random.Range(1,101);

                if (raten <= timeConfig.goldRate)
                {
                    int i = getRandLevel();//找到一个档次
                    XiuxiuBasePrizeConfig config = basePrizeConfigList[i];
                    // Unity's integer Random.Range excludes its maximum, so the +1 makes maxNum
                    // reachable. Gold is item 1, and it is paid only if its pool still covers the
                    // whole draw; otherwise the tap falls through to the losing message.
                    int giveMoney = UnityEngine.Random.Range(config.minNum, config.maxNum + 1);
                    if (awardMapRes.ContainsKey(1) && giveMoney <= awardMapRes[1])
                    {
                        awardMapRes[1] -= giveMoney;
                        if (awardMap.ContainsKey(1))
                        {
                            awardMap[1] += giveMoney;
                        }
                        else
                        {
                            awardMap[1] = giveMoney;
                        }
                        donghua(1, giveMoney);
                        return;
                    }
                }
                else if (raten > timeConfig.goldRate && raten <= timeConfig.goldRate + timeConfig.extraRate)
                {
                    // The first non-gold item with stock left is awarded in full and its pool
                    // emptied; if none has stock, the tap loses.
                    foreach (var k in awardMapRes)
                    {
                        if (k.Key != 1 && k.Value > 0)
                        {
                            awardMapRes[k.Key] = 0;
                            awardMap[k.Key] =  k.Value;
                            donghua(k.Key, k.Value);
                            return;
                        }
                    }
                }
                donghua();
            }
        }

        /// <summary>
        /// Adds to this round's winnings and shows the award, without drawing from awardMapRes.
        /// </summary>
        public void GetAward(int itemId, long itemNum)
        {
            if (awardMap.ContainsKey(itemId))
            {
                awardMap[itemId] += itemNum;
            }
            else
            {
                awardMap[itemId] = itemNum;
            }
            donghua(itemId, itemNum);
        }

        /// <summary>
        /// With num 0 a losing message floats up; otherwise the win prefab shows the item name and
        /// formatted amount. Each copy's DestroySelf is hooked to its TweenPosition's finish, so
        /// the label removes itself when its motion ends.
        /// </summary>
        void donghua(int itemId = 0,long num = 0)
        {
            if (num == 0)
            {
                
                GameObject instance = GameObject.Instantiate(protoPrefabLose) as GameObject;
                instance.SetActive(true);
                instance.transform.parent = this.transform;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
                instance.GetComponent<UILabel>().text = "哎呀好遗憾，什么也没有~";
                XiuXiuAward XXAward = instance.AddComponent<XiuXiuAward>();
                EventDelegate.Add(instance.GetComponent<TweenPosition>().onFinished, new EventDelegate.Callback(XXAward.DestroySelf));
            }
            else
            {

                GameObject instance = GameObject.Instantiate(protoPrefabWin) as GameObject;
                instance.SetActive(true);
                instance.transform.parent = this.transform;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
               
                instance.GetComponent<UILabel>().text = "恭喜您，获得[FFF700]" + Items.getItemById(itemId).Name + FormatOutput.GetItemShow(itemId, num) + "[-]";
                XiuXiuAward XXAward = instance.AddComponent<XiuXiuAward>();
                EventDelegate.Add(instance.GetComponent<TweenPosition>().onFinished, new EventDelegate.Callback(XXAward.DestroySelf));
            }
        }


        /// <summary>
        /// Picks a tier index from cumulative rates over a draw of 1 to 100: rates 50, 30 and 20
        /// give 0 for 1–50, 1 for 51–80 and 2 for 81–100.
        /// </summary>
        int getRandLevel()
        {
            int rate = UnityEngine.Random.Range(1, 101);
            int be = (int)1;//开始第一档
            int en = 0;//结束
            int ic = 0;//多少档
            foreach (var item in basePrizeConfigList)
            {
                en += item.rate;
                if (be <= rate && rate <= en)
                    break;
                ic++;
                be += item.rate;
            }

            return ic;
        }


        #region 

        /// <summary>
        /// Returns the panel whose Start ran last, or null before any has started.
        /// </summary>
        public static XiuXiuPanel GetOne()
        {
            return XiuXiuPanel.instance;
        }

        /// <summary>
        /// Sets state 0 and a display window that opens now when isBeginning is set, or otherwise
        /// after nextXiuxiuSec seconds, and lasts remainSec seconds.
        /// </summary>
        public static void SetTimeConfig(XiuxiuNextTime config)
        {
            timeConfig = config;

            if (timeConfig.isBeginning)
            {
                showTimeTick = System.DateTime.Now.Ticks;
            }
            else
            {
                showTimeTick = System.DateTime.Now.Ticks +  (long) timeConfig.nextXiuxiuSec*TimeSpan.TicksPerSecond;
            }
            endShowTimeTick = showTimeTick + (long)timeConfig.remainSec*TimeSpan.TicksPerSecond;
            CheckState = 0;
        }

        public static void SetPrizeConfig(List<XiuxiuBasePrizeConfig> config)
        {
            basePrizeConfigList = config;
        }

        /// <summary>
        /// An empty list means the pools are spent. The window is ended now and state 1 is set, so
        /// the next poll sees it expired, returns to 0 and requests a new schedule.
        /// </summary>
        public static void SetItemConfig(List<CommonItemNum> config)
        {
            awardMapRes.Clear();
            if (config.Count == 0)
            {
                endShowTimeTick = System.DateTime.Now.Ticks;
                MessageBox.Show("提示", "金币已经被咻完了，下次请早点来吧！", 1, "返 回", null, null, "确 认", null, null, string.Empty, 0, 0);
                CheckState = 1;
                return;
            }
            // Each pool is loaded, every item's winnings start at 0, and tapping lasts lastSec
            // seconds from now.
            for (int i = 0; i < config.Count; i++)
            {
                awardMapRes[config[i].itemId] = config[i].itemNum;
                awardMap[config[i].itemId] = 0;
            }
            endClickTimeTick = System.DateTime.Now.Ticks + (long)timeConfig.lastSec*TimeSpan.TicksPerSecond;
            CheckState = 2;
        }

        /// <summary>
        /// Shows only items with positive winnings, with the tap count in the message, then goes
        /// idle at -1 and requests the next schedule. GetOne must return a panel here.
        /// </summary>
        public static void SetReward()
        {
            bool showFlag = false;
            List<CommonItemNum> prizeItemList1 = new List<CommonItemNum>();
            foreach (var k in awardMap)
            {
                if (k.Value > 0)
                {

                    CommonItemNum item = new CommonItemNum();
                    item.itemId = k.Key;
                    item.itemNum = k.Value;
                    prizeItemList1.Add(item);
                    showFlag = true;
                }
            }
            if (showFlag)
            {
                Window_OpenGift.show(prizeItemList1,
                 "太棒了", 
                "恭喜你在本次咻一咻活动中点击了" + XiuXiuPanel.GetOne().clickTimes + "次累计获得了", 
                3, 
                null,
                Window_OpenGift.titleType.congregation,
                "领 取"
                );
            }
            CheckState = -1;
            PackSender.Send_CMD_XIUXIU_NEXTTIME_REQ();
        }
        #endregion

    }
   
}
