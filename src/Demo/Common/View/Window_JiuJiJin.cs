/*
 * Manages a button that asks the server for a gold reward when the role's gold reaches zero, and
 * shows the server's reply. Start registers the instance and calls LowMoney; LowMoney or a click
 * sends the request 1 s later through laterSend, with type 0 when sent by code and 1 when clicked.
 * show(LifeGoldRep) handles the reply: success hides the button and plays coins or shows a message
 * box; failure with rewardGold 0 picks an end message; failure with a reward shows a remainSec
 * countdown driven by LeanTween. The static flags and RemainSec are shared by the static entry
 * points and the instance.
 */
using Demo.Common.Model;
using Demo.Buyu.Network;
using Demo.GameBuyu;
using Demo.Lib;
using Demo.Common.Network;
using UnityEngine;
namespace Demo.Common.View
{



    /// <summary>
    /// 救济金界面
    /// </summary>
    public class Window_JiuJiJin : MonoBehaviour
    {
        /// <summary>
        /// Set by Start, not by a loader in this class; every static entry that goes through GetOne
        /// does nothing, or returns null, before then.
        /// </summary>
        public static GameObject instance = null;
        public GameObject JiuJiJin;
        public GameObject img;
        public GameObject timer;
        public GameObject tips;
        public GameObject tipsEnd;
        /// <summary>
        /// Seconds left on the countdown; OnUpdateTween updates it and the static toString reads
        /// it.
        /// </summary>
        public static int RemainSec;

        //最近是否有待领取的救济金
        public static bool hasJiuJiJinWaiting = false;
        //是否领取过金币
        public static bool hasChargedLifeGold = false;
        //是否今天充值过
        public static bool chargedToday = false;

        // Use this for initialization
        void Start()
        {
            UIEventListener.Get(JiuJiJin).onClick = SendLifegoldReq;
            // instance must be set before GetOne is called, or GetOne would return null here.
            instance = gameObject;
            GetOne().JiuJiJin.SetActive(false);
            LowMoney(false);
        }

        public static Window_JiuJiJin GetOne()
        {
            if (instance != null)
            {
                return instance.GetComponent<Window_JiuJiJin>();
            }
            return null;
        }

        /// <summary>
        /// 金币不足时发送请求
        /// </summary>
        public static void LowMoney(bool need = false)
        {


            // Nothing happens while Role is null. At zero or less gold the request is sent only
            // while the button is hidden, so a shown button blocks repeat requests; with positive
            // gold the button is hidden.
            if (Demo.Common.Model.UserInfo.Role != null)
            {
                if (Demo.Common.Model.UserInfo.Role.Gold <= 0)
                {
                    if (GetOne() != null && !GetOne().JiuJiJin.activeSelf)
                    {
                        GetOne().SendLifegoldReq(null);
                    }
                }
                else
                {
                    if (GetOne() != null)
                    {
                        GetOne().JiuJiJin.SetActive(false);
                    }


                }
            }
        }

        /// <summary>
        /// Needs a live instance, since GetOne is used without a check.
        /// </summary>
        public static void RefreshJJCState()
        {
            GetOne().SendLifegoldReq(null);
        }
        /// <summary>
        /// 救急金结果
        /// </summary>
        /// <param name="result"></param>
        public static void show(LifeGoldRep result)
        {
            if (result.result)
            {
                hasJiuJiJinWaiting = false;
                if (GetOne() != null)
                {
                    GetOne().JiuJiJin.SetActive(false);
                }
                // In game, the button's idle tween stops, 40 coins drop from the role's cannon,
                // and ten coin sounds play 0.15 s apart (0 to 1.35 s) before the cannon request.
                // Outside a game, a message box offers to start one.
                if (Main.IsBuyuGaming())
                {
                    if (GetOne() != null)
                    {
                        GetOne().img.GetComponent<TweenPosition>().enabled = false;
                        LuoJinbi.Show(40, Demo.Buyu.View.Pao.GetRolePao().GetPaoUpPos());
                        for (int i = 0; i < 10; i++)
                        {
                            SoundCommon.PlayCoin0(i * 0.15f);
                        }
                    }
                    Demo.Buyu.Network.RequestSender.Send_CHANGE_CUR_MIN_CANNONBULLET_REQUEST();

                }
                else
                {
                    MessageBox.Show("提示", "恭喜领取了" + result.rewardGold + "金币哦! 赶快进入游戏吧", 4, "返回", null, null, "确认", FunctionMenu.onStartGame, null);
                }
                // User info is refreshed after every success.
                PackSender.GetUserInfo(true);

            }
            else
            {
                if (result.rewardGold == 0)
                {
                    hasJiuJiJinWaiting = false;
                    if (GetOne() != null)
                    {
                        // With no tries left during a game, the button stays shown without a
                        // timer; the message depends on the two static flags, and endClock is used
                        // when the user has charged today but not yet claimed.
                        if (result.remainTimes == 0 && Main.IsBuyuGaming() && GetOne() != null)
                        {
                            GetOne().JiuJiJin.SetActive(true);
                            GetOne().timer.SetActive(false);
                            // tipsEnd is optional; when it is missing, the tips are left
                            // unchanged.
                            if (GetOne().tipsEnd != null)
                            {
                                GetOne().tips.SetActive(false);
                                if (hasChargedLifeGold)
                                {
                                    GetOne().tipsEnd.GetComponent<UILabel>().text = "今日免费金币已领完,请明天再来!";
                                    GetOne().tipsEnd.SetActive(true);
                                }
                                else if (!chargedToday)
                                {
                                    GetOne().tipsEnd.GetComponent<UILabel>().text = "今日充值任意金额可再次领取";
                                    GetOne().tipsEnd.SetActive(true);
                                }
                                else
                                {
                                    GetOne().endClock();
                                }
                            }
                        }
                        else if (result.remainTimes == -1)
                        {
                            GetOne().JiuJiJin.SetActive(true);
                            GetOne().timer.SetActive(false);
                            if (GetOne().tipsEnd != null)
                            {
                                GetOne().tipsEnd.GetComponent<UILabel>().text = "今日免费金币已领完,请明天再来!";
                                GetOne().tipsEnd.SetActive(true);
                                GetOne().tips.SetActive(false);
                            }
                        }
                        else
                        {
                            GetOne().JiuJiJin.SetActive(false);
                        }

                    }
                }
                else
                {
                    // A failure that still carries a reward means a reward is waiting, and
                    // remainSec drives the countdown.
                    hasJiuJiJinWaiting = true;
                    if (GetOne() != null)
                    {
                        GetOne().JiuJiJin.SetActive(true);
                        GetOne().setColck(result.remainSec);
                    }
                }
            }
        }

        /// <summary>
        /// 0 ends at once and a positive value starts the countdown; a negative value is only
        /// stored.
        /// </summary>
        public void setColck(int remainSec)
        {
            RemainSec = remainSec;
            if (remainSec == 0)
            {
                endClock();
            }
            else if (remainSec > 0)
            {
                beginColck();
            }
        }

        /// <summary>
        /// Stops the idle tween, shows the timer and hides both tips, then tweens RemainSec down to
        /// 0 over that many seconds, calling OnUpdateTween each frame.
        /// </summary>
        public void beginColck()
        {
            img.GetComponent<TweenPosition>().enabled = false;
            timer.SetActive(true);
            if (tipsEnd != null)
            {
                tipsEnd.SetActive(false);
            }
            tips.SetActive(false);
            int time = RemainSec;
            LeanTween.value(this.gameObject, OnUpdateTween, time, 0, time);
        }

        /// <summary>
        /// Restores the idle animation and shows the claim tips.
        /// </summary>
        public void endClock()
        {
            img.GetComponent<TweenPosition>().enabled = true;
            timer.SetActive(false);
            if (tipsEnd != null)
            {
                tipsEnd.SetActive(false);
            }
            tips.SetActive(true);
        }

        /// <summary>
        /// Truncates the tween value to whole seconds and ends the countdown when the tween reaches
        /// 0.
        /// </summary>
        private void OnUpdateTween(float val)
        {
            RemainSec = (int)val;
            timer.GetComponent<UILabel>().text = toString();
            if (val == 0)
            {
                endClock();
            }
        }

        /// <summary>
        /// Formats RemainSec as mm:ss inside the hour, so hours are dropped: 3725 leaves 125, which
        /// gives "02:05". Values below 10 get a leading zero.
        /// </summary>
        public static string toString()
        {
            string minute = (RemainSec % 3600) / 60 < 10 ? "0" + (RemainSec % 3600) / 60 : "" + (RemainSec % 3600) / 60;
            string second = (RemainSec % 3600) % 60 < 10 ? "0" + (RemainSec % 3600) % 60 : "" + (RemainSec % 3600) % 60;
            return minute + ":" + second;
        }

        /// <summary>
        /// 发送服务器请求
        /// </summary>
        private void SendLifegoldReq(GameObject button)
        {
            // A null button means the call came from code (type 0); a real click sends type 1.
            if (button == null)
            {
                StartCoroutine(laterSend(0));
            }
            else
            {
                StartCoroutine(laterSend(1));
            }
        }

        /// <summary>
        /// 延后发送请求
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private System.Collections.IEnumerator laterSend(int type)
        {
            // The request goes out 1 s after the trigger.
            yield return new UnityEngine.WaitForSeconds(1.0f);
            PackSender.Send_CMD_GAME_LIFEGOLD_REQ(type);
        }

        /// <summary>
        /// 跳转充值界面
        /// </summary>
        /// <param name="button"></param>
        static void GotoBuyGold(GameObject button)
        {
            Window_Mall.AutoShow(12, false);
        }
    }
}
