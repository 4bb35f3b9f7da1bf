/*
 * Shows a reward popup. The static Show methods push the panel, build one icon for each item,
 * place the icons on centred lines, and store the countdown, callback, auto-close flag and fly
 * target in the instance. Start and Update use those stored values, so Start must run after Show
 * has set them. When the button is clicked, or when auto-close fires, donghua flies the icons
 * toward EndPos through RewardMove, runs or passes on the callback, and closes the panel after
 * asking for fresh user info and bag contents.
 */
using SOLMEREN.Bag;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using System;
using System.Collections.Generic;
using UnityEngine;
using GalveDor;

namespace SOLMEREN
{
    public class PaTaOpenGift : BasePanel
    {
        public GameObject thingsPrefab;
        public GameObject ButtonSubmit;
        public UILabel labelButtonText;
        public UILabel LabelDescription;
        /// <summary>
        /// Countdown length in seconds. A value of 0 means there is no countdown, and Update then
        /// does nothing.
        /// </summary>
        private int countdownSec = 0;
        private long countdownEndTicks = 0;
        public static bool isPlaySound = true;
        private DelayedTask.DelayedTaskDelegate callBack = null;
        private bool AutoClose = false;
        /// <summary>
        /// Base spacing between icon centres, before it is scaled by getRewardScale.
        /// </summary>
        private int spacing = 260;
        /// <summary>
        /// Shrink factor applied once for each extra line; with 1.0 the icon size and the line
        /// capacity stay the same.
        /// </summary>
        private float scale = 1.0f;
        /// <summary>
        /// Number of icons on the first line; getRewardLine divides it by scale for each further
        /// line.
        /// </summary>
        private int sigleLineNum = 6;

        private List<GameObject> cloneGameObject = new List<GameObject>();

        /// <summary>
        /// Target point for the flying icons; Show replaces it with the value passed in, or with
        /// EndPosBag.
        /// </summary>
        private Vector3 EndPos = EndPosBag;
        public static Vector3 EndPosBag
        {
            get
            {
                // Returns one target when whereAmI is Gaming and another in every other case,
                // including when ManagerRoot.Instance is null.
                if (ManagerRoot.Instance != null && ManagerRoot.Instance.whereAmI == WhereAmI.Gaming)
                    return new Vector3(480, -450, 0);
                return new Vector3(-586, -450, 0);
            }
        }


        void Start()
        {
            UIEventListener.Get(ButtonSubmit).onClick = donghua;

            if (countdownSec > 0)
            {
                // The end time is fixed when Start runs, so the countdown starts when the panel
                // starts, not when Show is called.
                countdownEndTicks = DateTime.Now.Ticks + countdownSec * TimeSpan.TicksPerSecond;
            }

            // With auto-close the button is hidden. Without a countdown the rewards are collected
            // at once; otherwise Update collects them when the countdown ends.
            if (AutoClose)
            {
                ButtonSubmit.SetActive(false);
                if (countdownSec == 0)
                {
                    donghua(null);
                }
            }

        }
        /// <summary>
        /// 显示
        /// </summary>
        /// <param name="waitCloseSeconds">等待倒计时</param>
        /// <param name="callBack">等待倒计时后的回调</param>
        /// <param name="autoClose">是否自动关闭</param>
        public static void Show(string userItemList, Vector3 endPos = default(Vector3), string Description = "", int waitCloseSeconds = 0, DelayedTask.DelayedTaskDelegate callBack = null, string ButtonText = "领 取", bool autoClose = false, int Level = 0, bool isHeBing = true)
        {
            // Turns the item string into a list with ArrayUtil.GetItemList and passes every other
            // argument on unchanged.
            Show(ArrayUtil.GetItemList(userItemList), endPos, Description, waitCloseSeconds, callBack, ButtonText, autoClose, Level, isHeBing);
        }
        /// <summary>
        /// 显示
        /// </summary>
        /// <param name="waitCloseSeconds">等待倒计时</param>
        /// <param name="callBack">等待倒计时后的回调</param>
        /// <param name="autoClose">是否自动关闭</param>
        public static void Show(List<CommonItemNum> userItemList, Vector3 endPos = default(Vector3), string Description = "", int waitCloseSeconds = 0, DelayedTask.DelayedTaskDelegate callBack = null, string ButtonText = "领 取", bool autoClose = false, int Level = 0, bool isHeBing = true)
        {
            // When isHeBing is true, entries for the same item are merged before the icons are
            // built.
            if (isHeBing)
                userItemList = ArrayUtil.MergeSameItem(userItemList);

            // default(Vector3) is the zero vector, so an explicit (0, 0, 0) also falls back to
            // EndPosBag.
            if (endPos == default(Vector3))
            {
                endPos = EndPosBag;
            }


            PaTaOpenGift panel = (PaTaOpenGift)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.PaTaOpenGift, false, true);
            

            isPlaySound = true;

            if (Description == null)
            {
                Description = string.Empty;
            }
            // An empty or null description leaves the label text as it is.
            if (Description.Length > 0)
            {
                GalveDor.TextAddFunc.SetText(panel.LabelDescription.GetComponent<UILabel>(), Description);
            }

            // When the icons take more than one line, the button row is placed further down.
            if (getRewardLine(userItemList.Count, panel.sigleLineNum, panel.scale) > 1)
            {
                panel.ButtonSubmit.transform.parent.localPosition = new Vector3(0, -440f, 0);
            }
            else
            {
                panel.ButtonSubmit.transform.parent.localPosition = new Vector3(0, -323, 0);
            }

            GalveDor.TextAddFunc.SetText(panel.labelButtonText, ButtonText);

            panel.setThings(panel.thingsPrefab, userItemList);

            // These fields are stored after the icons are built; Start and Update read them later.
            panel.countdownSec = waitCloseSeconds;
            panel.callBack = callBack;
            panel.AutoClose = autoClose;
            panel.EndPos = endPos;
        }

        /// <summary>
        /// 动态添加
        /// </summary>
        /// <param name="thingsPrefab"></param>
        /// <param name="itemList"></param>
        private void setThings(GameObject thingsPrefab, List<CommonItemNum> itemList)
        {
            for (int i = 0; i < cloneGameObject.Count; i++)
            {
                Destroy(cloneGameObject[i]);
            }
            cloneGameObject.Clear();
            // The local scale shadows the field: it is the per-icon size from getRewardScale,
            // while the field is the factor passed on to the layout math.
            float scale = getRewardScale(itemList.Count, sigleLineNum, this.scale);


            for (int i = 0; i < itemList.Count; i++)
            {
                GameObject newItem = GameObject.Instantiate(thingsPrefab);
                newItem.transform.parent = thingsPrefab.transform.parent;
                newItem.transform.localPosition = getRewardPos(thingsPrefab.transform.localPosition, itemList.Count, i, spacing, sigleLineNum, this.scale);
                // Z scale is 0; an NGUI widget is flat, so only x and y matter.
                newItem.transform.localScale = new Vector3(scale, scale, 0);


                newItem.transform.localEulerAngles = Vector3.zero;
                // Stores the item's config ItemType on the icon through GameObjectData.
                GameObjectData.Get(newItem).SetValue(CfgModel.Instance.GetCfgItem(itemList[i].itemId).ItemType);
                cloneGameObject.Add(newItem);


                Cfg_Item item = CfgModel.Instance.GetCfgItem(itemList[i].itemId);
                // The label is the count text from StrUtil.ItemNumStr followed by the item name
                // from config.
                GalveDor.TextAddFunc.SetText(newItem.transform.Find("name").GetComponent<UILabel>(),  (StrUtil.ItemNumStr(itemList[i], false) + item.ItemName));

                newItem.GetComponent<UISprite>().spriteName = item.PicID.ToString();

                newItem.SetActive(true);
            }
            // The template is hidden after cloning, so the clones never include it; an empty list
            // just hides it.
            thingsPrefab.SetActive(false);
        }


        private void OnClose(GameObject button)
        {
            Singleton<UserInfo.UserInfoNet>.Instance.SendMoreInfo();
            //刷新背包
            Singleton<SOLMEREN.Bag.BagNet>.Instance.Send_GetUserBagReq();

            UIManager.GetInstance.CloseWin(this, false);
        }

        private void donghua(GameObject button)
        {
            // The collider is turned off first, so a second click cannot start the fly animation
            // again.
            ButtonSubmit.GetComponent<BoxCollider>().enabled = false;
            if (cloneGameObject.Count > 0)
            {
                // The animation length grows with the number of icons: 4 icons give 1 + 0.3 × 4 =
                // 2.2. The callback goes to RewardMove and is not called here.
                RewardMove.ShowList(cloneGameObject, EndPos, 1 + 0.3f * cloneGameObject.Count, 0.3f, callBack);
            }
            else if (callBack != null)
            {
                // With no icons to animate, the callback is called directly.
                callBack();
            }

            // The panel closes as soon as the animation has been started, without waiting for it
            // to finish.
            OnClose(null);

            ClickMonitor.recordClick(ClickMonitorType.pub_reward_get);
        }

        void Update()
        {
            if (countdownSec > 0)
            {
                // Once the end time has passed, the button shows its plain text, and with
                // auto-close donghua runs.
                if (DateTime.Now.Ticks > countdownEndTicks)
                {
                    GalveDor.TextAddFunc.SetText(labelButtonText, "领取");
                    if (AutoClose)
                    {
                        donghua(null);
                    }
                }
                else
                {
                    // Whole seconds left, rounded down: 2.7 seconds left shows 2.
                    long seconds = (countdownEndTicks - System.DateTime.Now.Ticks) / TimeSpan.TicksPerSecond;
                    GalveDor.TextAddFunc.SetText(labelButtonText, "领取" + "(" + seconds + ")");
                }
            }
        }


        /// <summary>
        /// 动态计算出奖品的位置
        /// </summary>
        /// <param name="referencePos">参考位置</param>
        /// <param name="count">奖品总个数</param>
        /// <param name="index">当前位置</param>
        /// <param name="spacing">间距</param>
        /// <returns></returns>
        public static Vector3 getRewardPos(Vector3 referencePos, int count, int index, int spacing, int sigleLineNum, float scale)
        {
            float tion_scale = getRewardScale(count, sigleLineNum, scale);

            int indexLine = getRewardLine(count, sigleLineNum, scale);

            Vector3 vector = new Vector3();
            float reward_x = 0;
            float reward_y = 0;

            // Spacing shrinks with the icon scale and is truncated to an int, and spacing / 2
            // below is integer division.
            spacing = (int)((float)spacing * tion_scale);
            int singleLine = sigleLineNum;
            int i = 0;
            int all_count = 0;
            for (i = 0; i < indexLine; i++)
            {

                singleLine = (count - all_count) / (indexLine - i);
                if (index < all_count + singleLine)
                    break;
                all_count += singleLine;

            }

            reward_x = referencePos.x - ((singleLine - 1)) * (spacing / 2) + (index - all_count) * spacing;
            reward_y = referencePos.y + ((indexLine - 1)) * (spacing / 2) - i * spacing;
            vector = new Vector3(reward_x, reward_y, 0);
            return vector;
        }

        public static float getRewardScale(int count, int sigleLineNum, float scale)
        {
            // Returns scale raised to the number of extra lines, so with the default scale of 1.0
            // the result is always 1.
            return (float)Math.Pow(scale, getRewardLine(count, sigleLineNum, scale) - 1);
        }

        /// <summary>
        /// Adds lines until their total capacity covers count, dividing the per-line capacity by
        /// scale each time. With 6 per line and scale 1.0: 6 items give 1 line, 7 give 2 and 13
        /// give 3. The result is never below 1, even for 0 items.
        /// </summary>
        public static int getRewardLine(int count, int sigleLineNum, float scale)
        {
            int indexLine = 1;

            for (; count > sigleLineNum * indexLine; indexLine++)
            {
                sigleLineNum = (int)((float)sigleLineNum / scale);
            }

            return indexLine;
        }

    }
}
