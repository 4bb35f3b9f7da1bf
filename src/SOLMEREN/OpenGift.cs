/*
 * Shows a reward popup listing item icons, with an optional level-up headline. After the player
 * confirms, the icons fly to the bag. Show opens the panel through UIManager and sets the title
 * mode, description and button text. It then lays the icons out in rows using getRewardPos,
 * getRewardLine and getRewardScale, and stores the countdown, callback, auto-close flag and target
 * position. Start and Update read those stored fields to wire the clicks and run the countdown.
 * donghua starts the fly animation and closes the panel, and closing requests fresh user and bag
 * data.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.Lib;
using SOLMEREN.Common;
using SOLMEREN.Common.Model;
using SOLMEREN.Common.View;
using SOLMEREN.UserInfo;
using SOLMEREN.Bag;
using GalveDor;

namespace SOLMEREN
{
    public class OpenGift : BasePanel
    {
        /// <summary>
        /// Returns the default fly target: a fixed point while in game, and elsewhere a point
        /// shifted by the SetAlign offsets.
        /// </summary>
        public static Vector3 EndPosBag
        {
            get 
            {
                if (ManagerRoot.Instance != null && ManagerRoot.Instance.whereAmI == WhereAmI.Gaming)
                {
                    return new Vector3(480f, -450f, 0f);
                }
                else
                {
                    return new Vector3(-586f - SOLMEREN.Lib.SetAlign.offsetH, -450f - SOLMEREN.Lib.SetAlign.offsetV);
                }
            }
        }

        /// <summary>
        /// Show resets this to true after using it, so setting it to false only silences the next
        /// Show.
        /// </summary>
        public static bool isPlaySound = true;
        private int spacing = 260;//物品显示交错间距
        /// <summary>
        /// With a value of 1, every row keeps the same capacity and the icons are never shrunk; see
        /// getRewardLine and getRewardScale.
        /// </summary>
        private float scale = 1;//物品间距递减率
        private int sigleLineNum = 6;//单行显示物品最大数量    
        List<GameObject> cloneGameObject = new List<GameObject>();
        private Vector3 EndPos = EndPosBag;
        public enum TitleType
        {
            normol,
            LevelUp,
            Other
        }
        #region public

        public GameObject zhezhao;
        public GameObject jiangli;
        public GameObject shengji;
        public GameObject thingsPrefab;
        public GameObject ButtonSubmit;
        public UILabel labelButtonText;
        public GameObject Gift;
        public UILabel LabelDescription;
        public GameObject LevelUpNum;
        public UILabel LevelUpDescription;
        public GameObject ShareTip;
        #endregion

        #region private
        private int countdownSec;
        /// <summary>
        /// The deadline is in DateTime ticks. Start sets it and Update compares the current time
        /// against it.
        /// </summary>
        private long countdownEndTicks;
        private DelayedTask.DelayedTaskDelegate callBack;
        /// <summary>
        /// 是否马上自动处理点击事件
        /// </summary>
        bool AutoClose;
        #endregion

        #region MonoBehaviourEx
        /// <summary>
        /// Both the backdrop and the submit button trigger donghua. Start relies on Show having
        /// already set countdownSec and AutoClose. One second is 10,000,000 ticks, so 5 seconds
        /// pushes the deadline 50,000,000 ticks ahead.
        /// </summary>
        void Start()
        {
            if (zhezhao)
            {
                UIEventListener.Get(zhezhao).onClick = donghua;
            }
            UIEventListener.Get(ButtonSubmit).onClick = donghua;
            if (countdownSec > 0)
            {
                countdownEndTicks = DateTime.Now.Ticks + countdownSec * 10000000L;
            }
            // Auto close hides the button. With no countdown the panel closes at once; otherwise
            // Update closes it when the deadline passes.
            if (AutoClose)
            {
                ButtonSubmit.SetActive(false);
                if (countdownSec == 0)
                    donghua(null);
            }
        }
        #endregion

        #region Show
        /// <summary>
        /// 弹窗
        /// </summary>
        /// <param name="userItemList">物品列表</param>
        /// <param name="endPos">飞向背包坐标</param>
        /// <param name="Title">标题</param>
        /// <param name="Description">描述</param>
        /// <param name="waitCloseSeconds">等待时间</param>
        /// <param name="callBack">回调</param>
        /// <param name="ButtonText">按键文本</param>
        /// <param name="autoClose">自动关闭</param>
        /// <param name="Level">世界贝卡等级 用于等级提升文字动态显示效果</param>
        /// <param name="isHeBing">是否物品合并（奖章共用这套代码，不可以合并，此参数才有用） </param>
        public static void Show(string userItemList, Vector3 endPos = default(Vector3), TitleType Title = TitleType.normol, string Description = "", int waitCloseSeconds = 0, DelayedTask.DelayedTaskDelegate callBack = null, string ButtonText = "领 取", bool autoClose = false, int Level = 0, bool isHeBing = true, bool isShare = false)
        {
            // The string is parsed into item entries by ArrayUtil, then handled like the list
            // overload.
            Show(ArrayUtil.GetItemList(userItemList), endPos, Title, Description, waitCloseSeconds, callBack, ButtonText, autoClose, Level, isHeBing, isShare);
        }
        public static void Show(List<SOLMEREN.Common.CommonItemNum> userItemList, Vector3 endPos = default(Vector3), TitleType Title = TitleType.normol, string Description = "", int waitCloseSeconds = 0, DelayedTask.DelayedTaskDelegate callBack = null, string ButtonText = "领 取", bool autoClose = false, int Level = 0, bool isHeBing = true, bool isShare = false)
        {
            //物品数量合并
            if (isHeBing)
            {
                userItemList = ArrayUtil.MergeSameItem(userItemList, false);
            }
            //默认飞向背包位置
            if (endPos == default(Vector3))
            {
                endPos = EndPosBag;
            }
            OpenGift openGift = (OpenGift)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.OpenGift, false, false);
            openGift.ShareTip.SetActive(isShare);
            // normol and Other behave identically. LevelUp plays the level sound, shows the level
            // headline built from digit sprites, lowers the description, and hides the gift and
            // button for 1.3 s.
            switch (Title)
            {
                case TitleType.normol:
                    if(isPlaySound)
                        SoundCommon.PlayOpenGift();
                    openGift.jiangli.SetActive(true);
                    openGift.shengji.SetActive(false);
                    openGift.LabelDescription.transform.localPosition = new Vector3(0, 254, 0);
                    break;
                case TitleType.Other:
                    if(isPlaySound)
                        SoundCommon.PlayOpenGift();
                    openGift.jiangli.SetActive(true);
                    openGift.shengji.SetActive(false);
                    openGift.LabelDescription.transform.localPosition = new Vector3(0, 254, 0);
                    break;
                case TitleType.LevelUp:
                    if(isPlaySound)
                        SoundCommon.PlayLevelUp();
                    openGift.jiangli.SetActive(false);
                    openGift.shengji.SetActive(true);
                    openGift.SetTitle2Level(openGift.LevelUpNum, Level);
                    openGift.LabelDescription.transform.localPosition = new Vector3(0, 112, 0);
                    openGift.StartCoroutine(openGift.lateShowGift());
                    break;
                default:
                    break;
            }
            isPlaySound = true;
            // A null description becomes empty, and an empty one leaves both labels with their
            // prefab text.
            if (Description == null)
            {
                Description = string.Empty;
            }
            if (Description.Length > 0)
            {
                openGift.LabelDescription.GetComponent<UILabel>().SetText(Description);
                openGift.LevelUpDescription.GetComponent<UILabel>().SetText(Description);
            }
            // With the default 6 per row and scale 1, seven or more items make two rows, and the
            // button group moves down to -440.
            if (getRewardLine(userItemList.Count, openGift.sigleLineNum, openGift.scale) > 1)
            {
                openGift.ButtonSubmit.transform.parent.localPosition = new Vector3(0, -440, 0);
            }
            else
            {
                openGift.ButtonSubmit.transform.parent.localPosition = new Vector3(0, -323, 0);
            }
            openGift.labelButtonText.SetText(ButtonText);
            openGift.setThings(openGift.thingsPrefab, userItemList);
            // These are set after the layout work, but before Start runs and reads them.
            openGift.countdownSec = waitCloseSeconds;
            openGift.callBack = callBack;
            openGift.AutoClose = autoClose;
            openGift.EndPos = endPos;
        }
        private void SetTitle2Level(GameObject go, int level)
        {
            List<string> list = new List<string>();
            // The level is split into a tens digit, shown only when above zero, and a units digit.
            // 23 gives "2" and "3"; 7 gives "7".
            if (level / 10 > 0)
            {
                list.Add((level / 10).ToString());
            }
            list.Add((level % 10).ToString());
            float goWidth = go.GetComponent<UISprite>().width;
            for (int i = 0; i < list.Count; i++)
            {
                GameObject go1 = Instantiate(go) as GameObject;
                go1.transform.SetParent(go.transform.parent);
                // The digits are centred on the template. With two digits of width w, they sit at
                // x - w/2 and x + w/2. Each digit uses the sprite named digit + "_level".
                go1.transform.localPosition = new Vector3(go.transform.localPosition.x - ((list.Count - 1) * goWidth / 2) + i * goWidth, go.transform.localPosition.y, go.transform.localPosition.z);
                go1.transform.localScale = Vector3.one;
                go1.transform.localEulerAngles = Vector3.zero;
                go1.GetComponent<UISprite>().spriteName = list[i] + "_level";
                go1.SetActive(true);
            }
            go.SetActive(false);
        }

        IEnumerator lateShowGift()
        {
            Gift.SetActive(false);
            ButtonSubmit.transform.parent.gameObject.SetActive(false);
            // The gift and button reappear 1.3 seconds after the level-up headline appears.
            yield return new WaitForSeconds(1.3f);
            Gift.SetActive(true);
            ButtonSubmit.transform.parent.gameObject.SetActive(true);
        }

        #endregion

        #region Inner
        private void setThings(GameObject thingsPrefab, List<SOLMEREN.Common.CommonItemNum> itemList)
        {
            // Icons from an earlier layout are destroyed first, so calling this again never stacks
            // old clones.
            for (int i = 0; i < cloneGameObject.Count; i++)
            {
                Destroy(cloneGameObject[i]);
            }
            cloneGameObject.Clear();
            float rewardScale = getRewardScale(itemList.Count, sigleLineNum, scale);
            for (int i = 0; i < itemList.Count; i++)
            {
                GameObject go = Instantiate(thingsPrefab) as GameObject;
                go.transform.parent = thingsPrefab.transform.parent;
                go.transform.localPosition = getRewardPos(thingsPrefab.transform.localPosition, itemList.Count, i, spacing, sigleLineNum, scale);

                // Every icon in the list uses the same scale, chosen by the number of rows. The z
                // scale is 0.
                go.transform.localScale = new Vector3(rewardScale, rewardScale, 0);
                go.transform.localEulerAngles = Vector3.zero;
                // The item's type is stored on the clone's GameObjectData.
                GameObjectData.Get(go).SetValue(Singleton<SOLMEREN.Common.CfgModel>.Instance.GetCfgItem(itemList[i].itemId).ItemType);
                cloneGameObject.Add(go);
                var tempItem = Singleton<SOLMEREN.Common.CfgModel>.Instance.GetCfgItem(itemList[i].itemId);
                // The label is the item count text from StrUtil followed by the configured item
                // name. The sprite is the item's picture id.
                go.transform.Find("name").GetComponent<UILabel>().SetText(YLanguage.Format("{0}{1}", StrUtil.ItemNumStr(itemList[i], false), tempItem.ItemName));
                go.GetComponent<UISprite>().spriteName = tempItem.PicID.ToString();
                go.SetActive(true);
            }
            // The template stays hidden, and only the clones are shown.
            thingsPrefab.SetActive(false);
        }

        private void OnClose(GameObject button)
        {
            // Fresh user info and bag contents are requested from the server before the window is
            // closed and destroyed.
            Singleton<UserInfo.UserInfoNet>.Instance.SendMoreInfo();
            Singleton<BagNet>.Instance.Send_GetUserBagReq();
            UIManager.GetInstance.CloseWin(this, false);
            Destroy(gameObject);
        }

        private void OnDestroy()
        {
            //资源释放
            SceneManager.UIUnusedAssets();
        }

        #region 动画

        private void donghua(GameObject button)
        {
            // Disabling the submit collider stops a second click from repeating the reward flow.
            ButtonSubmit.GetComponent<BoxCollider>().enabled = false;
            // When there are icons, the callback goes to RewardMove instead of being called here.
            // The first value grows with the count; for example, 4 items give 1 + 0.3 × 4 = 2.2.
            // With no icons, the callback, if any, runs at once.
            if (cloneGameObject.Count > 0)
                RewardMove.ShowList(cloneGameObject, EndPos, 1 + 0.3f * cloneGameObject.Count, 0.3f, callBack);
            else if (callBack != null)
                callBack();
            OnClose(null);
            //User Experience Codes - BEGIN
            ClickMonitor.recordClick(ClickMonitorType.pub_reward_get);
            //User Experience Codes - END
        }
        #endregion
        /// <summary>
        /// This only runs while a countdown was given. After the deadline the plain label is shown,
        /// and auto close triggers donghua, whose Destroy stops further Updates. Before the
        /// deadline, the remaining seconds are truncated, so 4.7 s left shows 4.
        /// </summary>
        private void Update()
        {
            if (countdownSec > 0)
            {
                if (DateTime.Now.Ticks > countdownEndTicks)
                {
                    labelButtonText.SetText("领取");
                    if (AutoClose)
                    {
                        donghua(null);
                    }
                }
                else
                {
                    long sec = (countdownEndTicks - DateTime.Now.Ticks) / 10000000;
                    labelButtonText.SetText(YLanguage.Translate("领取") + "(" + sec + ")");
                }
            }
        }

        //设置世界贝卡等级提升标题文字
        private void setLevelUpTitle(GameObject go, int level)
        {
            List<string> list = new List<string>();
            if (level / 10 > 0)
            {
                list.Add((level / 10).ToString());
            }
            list.Add((level % 10).ToString());
            float goWidth = go.GetComponent<UISprite>().localSize.x;
            for (int i = 0; i < list.Count; i++)
            {
                GameObject go1 = Instantiate(go) as GameObject;
                go1.transform.parent = go.transform.parent;
                go1.transform.localPosition = new Vector3(go.transform.localPosition.x - ((list.Count - 1) * goWidth / 2) + i * goWidth, go.transform.localPosition.y);
                go1.transform.localScale = Vector3.one;
                go1.transform.localEulerAngles = Vector3.zero;
                go1.GetComponent<UISprite>().spriteName = list[i];
                go1.SetActive(true);
            }
            go.SetActive(false);
        }

        /// <summary>
        /// 暂定公式 = (当前index所在行物品总数 - 1) * 标准值
        /// </summary>
        /// <param name="referencePos">对齐参考位置</param>
        /// <param name="count">物品总数</param>
        /// <param name="index">物品下标</param>
        /// <param name="spacing">间隔值</param>
        /// <param name="sigleLineNum">单行最多物品数量</param>
        /// <param name="scale">间隔递减率 最大=1.0f</param>
        /// <returns></returns>
        public static Vector3 getRewardPos(Vector3 referencePos, int count, int index, int spacing, int sigleLineNum, float scale)
        {
            // Items are spread over the rows as evenly as possible. Each row takes the remaining
            // items divided by the remaining rows, so earlier rows take the rounded-down share.
            // For example, 7 items in 2 rows give 3 and then 4.
            float rewardScale = getRewardScale(count, sigleLineNum, scale);
            int line = getRewardLine(count, sigleLineNum, scale);
            Vector3 v = new Vector3();
            float posX = 0;
            float posY = 0;
            // The spacing shrinks with the icon scale, and spacing / 2 is integer division.
            spacing = (int)(spacing * rewardScale);
            int currSigleLineNum = sigleLineNum;
            int Lineindex = 0;
            int total = 0;
            // This finds the row that holds index. total is the number of items in all earlier
            // rows, and currSigleLineNum is the size of the row found.
            for (Lineindex = 0; Lineindex < line; Lineindex++)
            {
                currSigleLineNum = (count - total) / (line - Lineindex);
                if (index < total + currSigleLineNum)
                {
                    break;
                }
                total += currSigleLineNum;
            }
            // Each row is centred on the reference x, and the rows are centred on the reference y,
            // with row 0 at the top. For 8 items at spacing 260 the rows hold 4 and 4. Index 5 is
            // column 1 of row 1, so its position is ref + (-390 + 260, 130 - 260) = ref + (-130,
            // -130).
            posX = (referencePos.x) - ((currSigleLineNum - 1) * (spacing / 2)) + ((index - total) * spacing);
            posY = (referencePos.y) + ((line - 1) * (spacing / 2)) - (Lineindex * spacing);
            v = new Vector3(posX, posY, 0);
            return v;
        }

        public static float getRewardScale(int count, int sigleLineNum, float scale)
        {
            // The icon scale is scale raised to (rows - 1). With scale 1 it is always 1; with
            // scale 0.8 and two rows it is 0.8.
            return (float)Math.Pow((double)scale, (double)(getRewardLine(count, sigleLineNum, scale) - 1));
        }

        /// <summary>
        /// Returns the smallest number of rows whose total capacity holds count. The per-row
        /// capacity is divided by scale and truncated for each added row. With 6 per row and scale
        /// 1, 12 items need 2 rows and 13 need 3. A count of 0 still gives 1 row.
        /// </summary>
        public static int getRewardLine(int count, int sigleLineNum, float scale)
        {
            int line = 1;
            for (; count > sigleLineNum * line; line++, sigleLineNum = (int)(sigleLineNum / scale)) ;
            return line;
        }
        #endregion
    }
}
