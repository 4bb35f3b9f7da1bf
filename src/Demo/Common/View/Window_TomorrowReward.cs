/*
 * Shows a per-day gift for days 1 to 7 of daysFromReg, as a small widget that opens an info panel
 * with the gift and a countdown. The server config arrives through setConfig, which stores it in
 * the static configs and calls show. show builds the window on first use, then setInfo picks the
 * gift and claim state from daysFromReg and the list of claimed days. Update counts NextSecond
 * down each frame and redraws the labels. The claim button sends a request whose answer reaches
 * rewardResult, which asks for the config again and so restarts the cycle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Lib;
using Demo.Buyu.View;

namespace Demo.Common.View
{
    public class Window_TomorrowReward : MonoBehaviour
    {
        public bool Pressed = false;
        public static GameObject instance = null;
        /// <summary>
        /// This is static, so the config and its countdown outlive any one window instance;
        /// setInfo, setTimer and Update all read and write NextSecond here.
        /// </summary>
        public static HappySevenDays configs = default(HappySevenDays);
        /// <summary>
        /// When false, show still fills the window but leaves the widget hidden.
        /// </summary>
        private static bool unlock = true;
        public GameObject RedDot;
        public GameObject info;
        public GameObject infoBody;
        public GameObject widget;
        public GameObject ButtonSubmit;
        public UILabel timer1;
        public UILabel timer2;
        public GameObject[] gifts;
        public GameObject fxKeLingQu;
        void Awake()
        {
            instance = gameObject;
            // In the main scene the window starts inactive, with its info panel and widget
            // switched off first.
            if (SceneManager.GetCurrentScene().Equals("main"))
            {
                GetOne().doHideInfo();
                GetOne().hideWidget();
                gameObject.SetActive(false);
            }
        }

        void Start()
        {
            if (SceneManager.GetCurrentScene().Equals("main"))
            {
                // In the main scene the info panel is moved under the UI root and centred, and the
                // whole object takes the clicks. In other scenes only the widget does.
                info.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
                info.transform.localPosition = Vector3.zero;
                UIEventListener.Get(gameObject).onClick = showInfoSlow;
                UIEventListener.Get(gameObject).onHover = onHoverShowXiaoGuo;
                UIEventListener.Get(gameObject).onPress = onPressShowXiaoGuo;
            }
            else
            {
                UIEventListener.Get(widget).onClick = showInfoSlow;
                UIEventListener.Get(widget).onHover = onHoverShowXiaoGuo;
                UIEventListener.Get(widget).onPress = onPressShowXiaoGuo;
            }

            UIEventListener.Get(ButtonSubmit).onClick = onButtonSubmit;

            // Outside a game and outside the main scene, the widget is sized 130 x 130 at (-880,
            // -160), and the info body's position tween is pointed at the same spot.
            if (!Main.IsBuyuGaming() && !SceneManager.GetCurrentScene().Equals("main"))
            {
                widget.GetComponent<UISprite>().width = 130;
                widget.GetComponent<UISprite>().height = 130;
                widget.transform.localPosition = new Vector3(-880, -160, 0);
                infoBody.GetComponent<TweenPosition>().to = new Vector3(-880, -160, 0);
            }
            else
            {
                widget.transform.Find("Xiaoguo2").gameObject.SetActive(true);
            }
            fxKeLingQu.SetActive(false);
        }

        /// <summary>
        /// Seconds left, as a float, seeded from NextSecond by setInfo. A value of 0 or less stops
        /// the countdown.
        /// </summary>
        private float framet = 0;
        void Update()
        {
            if (framet > 0)
            {
                framet -= Time.deltaTime;
                // NextSecond follows the whole seconds of framet, so the labels change once per
                // second. Example: with NextSecond 5 and framet 4.7, NextSecond becomes 4 and the
                // timer is redrawn.
                if (configs.NextSecond - (int)(framet) >= 1)
                {
                    // When the last second runs out, both values are zeroed and setInfo runs
                    // again, which can make the gift claimable.
                    if ((int)(framet) == 0 && configs.NextSecond > 0)
                    {
                        framet = 0;
                        configs.NextSecond = 0;
                        setTimer();
                        setInfo();
                    }
                    else
                    {
                        configs.NextSecond = (int)(framet);
                        setTimer();
                    }
                }
            }
        }

        void Ondestroy()
        {
            instance = null;
        }

        public static Window_TomorrowReward GetOne()
        {
            if (instance == null) return null;
            return instance.GetComponent<Window_TomorrowReward>(); ;
        }

        public static int getDaysFromReg()
        {
            return configs.daysFromReg;
        }

        public static void setConfig(HappySevenDays data)
        {
            configs = data;
            show();
        }

        public static void rewardResult(ResultResponse data)
        {
            // The server's reasonCode is taken as the number of seconds until the next gift.
            configs.NextSecond = data.reasonCode;
            // On success each gift icon flies to the bag icon in the hall, or to (470, -400) in a
            // game. A reasonCode of 0 closes the window; any other value only hides the info
            // panel. The config is requested again after every answer, success or not, and comes
            // back through setConfig.
            if (data.isSuccessed)
            {
                if (GetOne() != null)
                {
                    for (int i = 0; i < GetOne().gifts.Length; i++)
                    {
                        RewardMove.Show(GetOne().gifts[i], Main.IsBuyuGaming() ? new Vector3(470f, -400f) : FunctionMenu.BagIconPosition, 1, 0);
                    }
                }
                if (data.reasonCode == 0)
                {
                    if (GetOne() != null)
                    {
                        GetOne().OnClose(null);
                    }
                }
                else
                {
                    GetOne().doHideInfo();
                }
                PackSender.GetUserInfo(true);
                PackSender.Send_CMD_GET_BAGITEM_REQ();
            }
            PackSender.Send_CMD_ACTIVITY_HAPPYSEVENDAYS_CONFIG_REQ();
        }

        public static void setUnlock(bool data)
        {
            unlock = data;
        }

        public static void show()
        {
            // Nothing is shown while daysFromReg is 0 or less.
            if (configs.daysFromReg > 0)
            {
                if (instance == null)
                {
                    GameObject prefab = Demo.Lib.ResManager.getOne().Load(ResKey.Common_Window_tomorrowReward, string.Empty) as GameObject;
                    instance = GameObject.Instantiate(prefab) as GameObject;
                    // In a game the window goes under the UI root, and in the hall under the
                    // hall's main panel. If that parent is not ready yet, the new object is
                    // destroyed and show is retried 0.2 s later.
                    if (Main.IsBuyuGaming())
                    {
                        Transform UIRoot = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
                        if (UIRoot == null)
                        {
                            GameObject.Destroy(instance);
                            instance = null;
                            GlobalTaskQueue.AddTask(() => { show(); }, 0.2f);
                            return;
                        }
                        instance.transform.parent = UIRoot;
                    }
                    else
                    {
                        if (HallController.GetOne() == null)
                        {
                            GameObject.Destroy(instance);
                            instance = null;
                            GlobalTaskQueue.AddTask(() => { show(); }, 0.2f);
                            return;
                        }
                        instance.transform.parent = HallController.GetOne().MainPanel.transform;
                    }
                    instance.transform.localPosition = Vector3.zero;
                    instance.transform.localScale = Vector3.one;
                    instance.transform.localEulerAngles = Vector3.zero;
                    // A new window starts with the info panel and widget hidden. setInfo then
                    // fills it, and the widget is shown only if unlock is set.
                    GetOne().doHideInfo();
                    GetOne().hideWidget();
                }

                GetOne().setInfo();
                if (GetOne() != null && unlock)
                {
                    GetOne().showWidget();
                }
            }
        }

        private void setInfo()
        {
            // alreadyGet is a '|'-separated list of claimed day numbers, such as "2|3".
            string[] alreadyGetList = configs.alreadyGet.Split('|');
            string giftString = string.Empty;
            // Day 1 previews day 2's gift and keeps the countdown running. On days 2 to 7, an
            // unclaimed day shows that day's gift and sets NextSecond to 0 so it can be claimed; a
            // claimed day previews the next day's gift. Day 7 already claimed, or any other day
            // count, closes the window. Example: daysFromReg 3 with alreadyGet "2|3" previews day
            // 4.
            switch (configs.daysFromReg)
            {
                case 1:
                    giftString = configs.dayReward_2;
                    break;
                case 2:
                    if (Array.IndexOf(alreadyGetList, "2") == -1)
                    {
                        giftString = configs.dayReward_2;
                        configs.NextSecond = 0;
                    }
                    else
                    {
                        giftString = configs.dayReward_3;
                    }
                    break;
                case 3:
                    if (Array.IndexOf(alreadyGetList, "3") == -1)
                    {
                        giftString = configs.dayReward_3;
                        configs.NextSecond = 0;
                    }
                    else
                    {
                        giftString = configs.dayReward_4;
                    }
                    break;
                case 4:
                    if (Array.IndexOf(alreadyGetList, "4") == -1)
                    {
                        giftString = configs.dayReward_4;
                        configs.NextSecond = 0;
                    }
                    else
                    {
                        giftString = configs.dayReward_5;
                    }
                    break;
                case 5:
                    if (Array.IndexOf(alreadyGetList, "5") == -1)
                    {
                        giftString = configs.dayReward_5;
                        configs.NextSecond = 0;
                    }
                    else
                    {
                        giftString = configs.dayReward_6;
                    }
                    break;
                case 6:
                    if (Array.IndexOf(alreadyGetList, "6") == -1)
                    {
                        giftString = configs.dayReward_6;
                        configs.NextSecond = 0;
                    }
                    else
                    {
                        giftString = configs.dayReward_7;
                    }
                    break;
                case 7:
                    if (Array.IndexOf(alreadyGetList, "7") == -1)
                    {
                        giftString = configs.dayReward_7;
                        configs.NextSecond = 0;
                    }
                    else
                    {
                        OnClose(null);
                    }
                    break;
                default:
                    OnClose(null);
                    break;
            }

            setTimer();
            // framet restarts from NextSecond, so Update continues the countdown from this value.
            framet = configs.NextSecond;
            // Switches the button label between the claim text, when the gift is available, and
            // the tomorrow text.
            if (configs.NextSecond == 0)
            {
                ButtonSubmit.transform.Find("Label").GetComponent<UILabel>().text = "领取奖励";
            }
            else
            {
                ButtonSubmit.transform.Find("Label").GetComponent<UILabel>().text = "明日领取";
            }

            List<CommonItemNum> list = ArrayUtil.GetItemList(giftString);
            if (list.Count > 0)
            {
                ItemInfo check = Items.getItemById(list[0].itemId);
                // An item id that the item table returns as ID 0 counts as not loaded yet. setInfo
                // then retries every 2 s, at most four times over the life of this instance, and
                // after that leaves the gift slots as they are.
                if (check.ID == 0)
                {
                    if (reTryTime > 3)
                    {
                        return;
                    }
                    GlobalTaskQueue.AddTask(() =>
                    {
                        setInfo();
                    }, 2);
                    reTryTime++;
                    return;
                }
            }
            // Each parsed item fills one gift slot with its icon and amount text; items beyond the
            // slot count are dropped.
            for (int i = 0; i < list.Count; i++)
            {
                if (gifts.Length > i)
                {
                    ItemInfo item = Items.getItemById(list[i].itemId);
                    gifts[i].transform.Find("Icon").GetComponent<UISprite>().spriteName = item.ImgID.ToString();
                    gifts[i].transform.Find("num").GetComponent<UILabel>().text = FormatOutput.GetItemShow(list[i].itemId, list[i].itemNum) + item.Name;
                }
            }
        }
        int reTryTime = 0;

        void setTimer()
        {
            // Below one second, the second label shows the claim text and the red dot appears. The
            // first label always shows the formatted time.
            string timer = TimeUtil.seconds2FormatStr2(configs.NextSecond);
            timer1.text = timer;
            if (configs.NextSecond < 1)
            {
                timer2.text = "可领取";
                fxKeLingQu.SetActive(false);
                RedDot.SetActive(true);
            }
            else
            {
                timer2.text = timer;
                fxKeLingQu.SetActive(false);
                RedDot.SetActive(false);
            }
        }

        public void onButtonSubmit()
        {
            // A claim is sent only when the countdown is zero; otherwise the button closes the
            // info panel back to the widget.
            if (configs.NextSecond == 0)
            {
                PackSender.Send_CMD_ACTIVITY_HAPPYSEVENDAYS_REQ();
            }
            else
            {
                hideInfoSlow();
                showWidget();
            }
        }

        void onButtonSubmit(GameObject button)
        {
            if (configs.NextSecond == 0)
            {
                PackSender.Send_CMD_ACTIVITY_HAPPYSEVENDAYS_REQ();
            }
            else
            {
                hideInfoSlow();
                showWidget();
            }
        }

        public void showWidget()
        {
            widget.SetActive(true);
        }

        public void hideWidget()
        {
            widget.SetActive(false);
        }

        public static IEnumerator showInfo()
        {
            yield return new WaitForSeconds(0.5f);
            if (GetOne() != null) GetOne().doShowInfo();
        }

        public void showInfoSlow(GameObject button)
        {
            UserCommitBtn.CommitCheckBtn(CommitButtonType.TomorrowGiftBtn, 1);
            // Records the button use, then gives the info panel the depth from
            // PanelDepth.getDepth() and sorting order 400 before it opens.
            info.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            info.GetComponent<UIPanel>().sortingOrder = 400;
            doShowInfo();
            // doHideInfo is detached from the position tween's finish, so playing forward does not
            // hide the panel. hideInfoSlow attaches it again, so playing in reverse ends by
            // deactivating the panel.
            EventDelegate.Remove(infoBody.GetComponent<TweenPosition>().onFinished, doHideInfo);
            infoBody.GetComponent<TweenScale>().PlayForward();
            infoBody.GetComponent<TweenPosition>().PlayForward();
        }

        public void onPressShowXiaoGuo(GameObject Button, bool isPressed)
        {
            // Pressing shrinks the button to 93%. Hovering grows it to 110%, but only outside a
            // game. Release or hover end restores full size.
            if (isPressed)
            {
                SoundCommon.playButton();
                Button.transform.localScale = new Vector3(0.93f, 0.93f);
            }
            else
            {
                Button.transform.localScale = new Vector3(1f, 1f);
            }
        }
        public void onHoverShowXiaoGuo(GameObject Button, bool isHover)
        {
            if (Main.IsBuyuGaming()) return;
            if (isHover)
            {
                SoundCommon.playButton();
                Button.transform.localScale = new Vector3(1.1f, 1.1f);
            }
            else
            {
                Button.transform.localScale = new Vector3(1f, 1f);
            }
        }

        public void hideInfoSlow()
        {
            EventDelegate.Add(infoBody.GetComponent<TweenPosition>().onFinished, doHideInfo);
            infoBody.GetComponent<TweenScale>().PlayReverse();
            infoBody.GetComponent<TweenPosition>().PlayReverse();
        }

        public void doShowInfo()
        {
            info.SetActive(true);
        }

        public void doHideInfo()
        {
            info.SetActive(false);
        }

        void OnClose(GameObject button)
        {
            instance = null;
            // Start may have moved info under the UI root, so it is destroyed on its own before
            // this object.
            if (info != null) GameObject.Destroy(info);
            GameObject.Destroy(gameObject);
        }
    }
}
