/*
 * Drives the grand-race lobby panel. Start wires the buttons and requests race start data.
 * ShowInfo then fills the header, the weekly winners and the date, and rebuilds the daily ranking
 * rows. Rows are cloned from a hidden template into a grid, flown in by a staggered tween, and
 * paged three cells at a time by driving a SpringPanel on the scroll view. Paging state lives in
 * page and the cached totalPage, which SetItmeInfo resets; the arrows, the scroll-stop handler and
 * the page labels all read it. Opening and closing post paired MessageCenter events unless in
 * small-game mode.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Msg;
using Google.Protobuf.Collections;
using SOLMEREN.UserInfo;
using SOLMEREN.Lib;
using System;
using GalveDor;
using SOLMEREN.Common.View;
using SOLMEREN.Common.Model;
using SOLMEREN.NewPaTa;

namespace SOLMEREN.GameBuyu
{
    [RequireComponent(typeof(BoxCollider))]
    public class DaJiangSaiPanel : BasePanel
    {
        public GameObject Btn_Start;
        public GameObject Btn_Close;
        public GameObject Btn_RuleExplain;

        public UISprite Avatar_Image;
        public UILabel Score;
        public UILabel Rank;
        public UILabel StartTime;

        public UILabel Nick_1;
        public UILabel Nick_2;
        public UILabel Nick_3;

        public UILabel labelLastNo1Score;
        public UILabel labelLastNo2Score;
        public UILabel labelLastNo3Score;

        public UILabel TimeNow;
        /// <summary> 当前页数</summary>
        public UILabel labelCurPage;
        /// <summary> 总页数</summary>
        public UILabel labelTotalPage;
        
        public GameObject buttonLeft;
        public GameObject buttonRight;

        public GameObject scrollView;
        public GameObject Grid;

        /// <summary>
        /// Page count, where 0 means not yet computed. GetTotalPage fills it lazily, but
        /// UpdateLeftRightButtons reads the field directly.
        /// </summary>
        private int totalPage;
        /// <summary>
        /// Set in Start and cleared by the close button, so other code can reach the open panel.
        /// </summary>
        public static DaJiangSaiPanel Instance;

        public GameObject Item;

        /// <summary>
        /// Rows created by SetItmeInfo. They are destroyed and the list is cleared on each rebuild,
        /// so rows from an earlier reply do not stay in the grid.
        /// </summary>
        private List<GameObject> cloneGameObject = new List<GameObject>();

        public GameObject leftBtn;
        public GameObject centerBtn;
        public GameObject rightBtn;
        public GameObject closeBtn;
        public GameObject DaJiangSaiRuleExplainPanel;

        /// <summary>
        /// 滚动面板的索引
        /// </summary>
        private int page = 1;
        // Use this for initialization
        void Start()
        {
            Instance = this;
            // ShowInfo is the method that takes a BigRaceStartInfoRep and fills the panel.
            Singleton<DaJiangSaiNet>.Instance.SendBigRaceStartInfoReq();

            UIEventListener.Get(Btn_Start).onClick = OnclickBtn_Start;
            UIEventListener.Get(Btn_Close).onClick = OnclickBtn_Close;
            UIEventListener.Get(Btn_RuleExplain).onClick = OnclickBtn_RuleExplain;

            UIEventListener.Get(closeBtn).onClick = OnClose;
            UIEventListener.Get(leftBtn).onClick = SetActiveLeft;
            UIEventListener.Get(centerBtn).onClick = SetActiveCenter;
            UIEventListener.Get(rightBtn).onClick = SetActiveRight;
            UIEventListener.Get(buttonLeft).onClick = TrunLeft;
            UIEventListener.Get(buttonRight).onClick = TrunRight;

            // 不是小游戏时隐藏听声等级和雷达
            if(!Singleton<NewPaTaModel>.Instance.isSmallGame)
                SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.EnterDaJiangSaiPanel, null);

            // Keeps the page number in step when the player drags the list instead of using the
            // arrows.
            scrollView.GetComponent<UIScrollView>().onStoppedMoving = ScrollStoppedMoving;
        }
        /// <summary>
        /// Outside small-game mode, posts ExitSmallGameScene before pushing the panel through
        /// UIManager. This is ahead of the EnterDaJiangSaiPanel event that the panel's Start posts.
        /// </summary>
        public static void Show()
        {
            // 进入大奖赛面板时屏蔽听声等级关闭听声等级和雷达
            if (!Singleton<NewPaTaModel>.Instance.isSmallGame)
                SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.ExitSmallGameScene, null);
            UIManager.GetInstance.PushPanel(UIPanelTypeEnum.DaJiangSaiPanel, true, false);
        }
        void OnclickBtn_RuleExplain(GameObject go)
        {
            SoundCommon.PlayButton();
            DaJiangSaiRuleExplainPanel.SetActive(true);
            // Setting both depth and sortingOrder to the current maximum puts the rule panel above
            // the panels already open.
            DaJiangSaiRuleExplainPanel.GetComponent<UIPanel>().depth = UIManager.GetInstance.getCurrMaxDepth();
            DaJiangSaiRuleExplainPanel.GetComponent<UIPanel>().sortingOrder = UIManager.GetInstance.getCurrMaxDepth();
        }
        void OnDestroy()
        {
            //打完新手炮进入捕鱼场景，进入大奖赛面板，退出大奖赛面板后将HallController打开的主界面关闭
            if (!Game.GetOne().IsPlayNewPaTa()&&!Game.GetOne().isPlayingShouLing(GameType.NULL))
            {
                // Outside the new-player and ShouLing flows, needShowPanel is cleared so no main
                // window is shown again by HallController after this panel is destroyed.
                HallController.needShowPanel = ShowPanel.None;
            }
        }

        public void ShowInfo(BigRaceStartInfoRep bp)
        {
            // Sets the start button caption. A new match costing 0 shows Label1. A new match with
            // a cost shows Label3 and writes the cost into "num". Any other NewMatch value shows
            // Label2.
            if (bp.NewMatch == 1)
            {
                if (bp.MatchCost == 0)
                {
                    Global.FindChild(Btn_Start.transform, "Label1").SetActive(true);
                    Global.FindChild(Btn_Start.transform, "Label2").SetActive(false);
                    Global.FindChild(Btn_Start.transform, "Label3").SetActive(false);
                }
                else
                {
                    Global.FindChild(Btn_Start.transform, "Label1").SetActive(false);
                    Global.FindChild(Btn_Start.transform, "Label2").SetActive(false);
                    Global.FindChild(Btn_Start.transform, "Label3").SetActive(true);
                    Global.FindChild<UILabel>(Btn_Start.transform, "num").text = bp.MatchCost.ToString();
                }
            }
            else
            {
                Global.FindChild(Btn_Start.transform, "Label1").SetActive(false);
                Global.FindChild(Btn_Start.transform, "Label2").SetActive(true);
                Global.FindChild(Btn_Start.transform, "Label3").SetActive(false);
            }
            // Times are cut to hours and minutes, so "20:00:00" and "21:30:00" show as
            // "20:00~21:30". If either string lacks a colon, both are shown unchanged.
            string[] time1 = bp.StartTime.Split(':');
            string[] time2 = bp.EndTime.Split(':');
            if (time1.Length >= 2 && time2.Length >= 2)
            {
                TextAddFunc.SetText(StartTime, time1[0] + ":" + time1[1] + "~" + time2[0] + ":" + time2[1]);  // 大奖赛时间段
            }
            else
            {
                TextAddFunc.SetText(StartTime, bp.StartTime + "~" + bp.EndTime);  // 大奖赛时间段
            }
            TextAddFunc.SetText(Score, bp.Score.ToString());  // 我的分数
            TextAddFunc.SetText(Rank, bp.Rank.ToString());   //  我的当前排名
            // Only the first three weekly winners are shown. A shorter list leaves the remaining
            // name and score labels as they were.
            if (bp.WeekWinnerList.Count > 0)
            {
                TextAddFunc.SetText(Nick_1, bp.WeekWinnerList[0].Nick);
                this.labelLastNo1Score.text = bp.WeekWinnerList[0].Score.ToString();
            }
            if (bp.WeekWinnerList.Count > 1)
            {
                TextAddFunc.SetText(Nick_2, bp.WeekWinnerList[1].Nick);
                this.labelLastNo2Score.text = bp.WeekWinnerList[1].Score.ToString();
            }
            if (bp.WeekWinnerList.Count > 2)
            {
                TextAddFunc.SetText(Nick_3, bp.WeekWinnerList[2].Nick);
                this.labelLastNo3Score.text = bp.WeekWinnerList[2].Score.ToString();
            }
            Avatar_Image.spriteName = Singleton<UserInfoModel>.Instance.UserInfo.AvatarId.ToString();
            // TimeUnix is read as seconds since 1970 and added to the epoch converted to local
            // time; only the resulting month and day are shown.
            DateTime dt1970 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            DateTime dtNow = dt1970.AddSeconds(bp.TimeUnix);

            string month = dtNow.Month.ToString();
            string day = dtNow.Day.ToString();
            if (month[0] == '0') month = month[1].ToString();
            if (day[0] == '0') day = day[1].ToString();

            TextAddFunc.SetText(TimeNow, YLanguage.Format("{0}月{1}日", new object[] { month, day })); // 今天 是哪月哪日

            // Rebuilding the list also resets paging to page 1 and replays the fly-in.
            SetItmeInfo(bp.DayRankList);
        }

        /// <summary>
        /// totalPage is zeroed so the next GetTotalPage call recounts from the new rows.
        /// </summary>
        private void SetItmeInfo(RepeatedField<BigRaceDayRankInfo> dayRankList)
        {

            for (int i = 0; i < cloneGameObject.Count; i++)
            {
                Destroy(cloneGameObject[i]);
            }
            cloneGameObject.Clear();
            totalPage = 0;
            for (int i = 0; i < dayRankList.Count; i++)
            {
                // Each row is a copy of the Item template placed under the template's own parent,
                // so the grid lays it out.
                GameObject tempItem = Instantiate<GameObject>(Item, Item.transform.parent);

                tempItem.GetComponent<DaJiangSaiRankItem>().SetItemInfo(dayRankList[i]);
                //设置显示
                tempItem.SetActive(true);

                cloneGameObject.Add(tempItem);
            }

            // The template is hidden after cloning so it is neither shown nor laid out as an extra
            // row.
            Item.SetActive(false);

            Grid.GetComponent<UIGrid>().repositionNow = true;

            // Runs before the animation so the page labels and spring target already match the new
            // row count.
            TrunFirst();

            StartCoroutine(ItemAim());
        }
        /// <summary>
        /// 显示飞的动画
        /// </summary>
        /// <returns></returns>
        private IEnumerator ItemAim()
        {
            // The grid is disabled during the fly-in so its repositioning does not override the
            // tween positions. It is re-enabled after the wait below.
            Grid.GetComponent<UIGrid>().enabled = false;
            float mAimTime = 0;
            for (int i = 0; i < cloneGameObject.Count; i++)
            {
                TweenPosition mTweenPosition = cloneGameObject[i].GetComponent<TweenPosition>();
                if (mTweenPosition == null) { mTweenPosition = cloneGameObject[i].AddComponent<TweenPosition>(); }
                // Row i waits (i + 1) × 0.05 s, so rows leave one after another: row 0 at 0.05 s,
                // row 3 at 0.2 s.
                mAimTime = (i + 1) * 0.05f;
                mTweenPosition.delay = mAimTime; //时间调太久动画飞完的时候,datapool数据会刷新,导致位置不对
                mTweenPosition.duration = 0.5f;
                // Rows start one cell past the clip region's width and slide to their grid slot.
                // With a width of 900 and cellWidth 300, row 2 moves from x 1200 to 600.
                mTweenPosition.from = new Vector3(Grid.transform.parent.GetComponent<UIPanel>().finalClipRegion.z + Grid.GetComponent<UIGrid>().cellWidth, 0);
                mTweenPosition.to = new Vector3(Grid.GetComponent<UIGrid>().cellWidth * i, 0);
                cloneGameObject[i].transform.localPosition = cloneGameObject[i].GetComponent<TweenPosition>().from;
            }
            // The wait equals the last row's tween duration, 0.5 s, or 0 when there are no rows.
            mAimTime = cloneGameObject.Count > 0 ? cloneGameObject[cloneGameObject.Count - 1].GetComponent<TweenPosition>().duration : 0f;

            yield return new WaitForSeconds(mAimTime);

            Grid.GetComponent<UIGrid>().enabled = true;
        }

        void OnclickBtn_Close(GameObject go)
        {
            SoundCommon.PlayClose();
            // 不是小游戏时隐藏听声等级和雷达
            if (!Singleton<NewPaTaModel>.Instance.isSmallGame)
                SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.ExitDaJiangSaiPanel, null);
            // Instance is cleared before CloseWin so other code no longer reaches the closing
            // panel.
            Instance = null;
            UIManager.GetInstance.CloseWin(this, false);
        }
        void OnclickBtn_Start(GameObject go)
        {
            SoundCommon.PlayButton();
            Singleton<QueueWindowNet>.Instance.isDaJiang = false;
            // Inside a fishing table the player leaves it first. The race-scene request is queued
            // with a second delegate that is the condition of no longer being in Gaming.
            if (ManagerRoot.Instance.whereAmI == WhereAmI.Gaming)
            {
                HallController.needShowPanel = ShowPanel.None;
                Singleton<GamePuTongController>.Instance.SendLeaveTabel();//退出渔场
                DelayedTask.Instance.AddDelayedTask(() =>
                {
                    Singleton<GamePuTongController>.Instance.SendSelectGameSvr(8, false);    //大奖赛场景8
                }, () => ManagerRoot.Instance.whereAmI != WhereAmI.Gaming
                );
            }
            else
            {
                Singleton<GamePuTongController>.Instance.SendSelectGameSvr(8, false);    //大奖赛场景8
            }
        } 
        /// <summary> 第一页</summary>
        private void TrunFirst()
        {
            page = 1;
            TrunScrollView();
        }
        /// <summary> 上一页</summary>
        private void TrunLeft(GameObject go)
        {
            SoundCommon.PlayButton();
            // Clamps at page 1, so pressing left on the first page only replays the sound and the
            // spring.
            page = page > 1 ? page - 1 : 1;
            TrunScrollView();
            UpdateLeftRightButtons();
        }
        /// <summary> 下一页</summary>
        private void TrunRight(GameObject go)
        {
            SoundCommon.PlayButton();
            // Clamps at the last page. GetTotalPage also caches the count on first use.
            page = page < GetTotalPage() ? page + 1 : GetTotalPage();
            TrunScrollView();
            UpdateLeftRightButtons();

        }
        private void UpdateLeftRightButtons()
        {
            // At either end, that arrow loses both its collider and its sprite. The right-hand
            // test uses the cached totalPage, which TrunScrollView has already filled through
            // setPage.
            if (page == 1)
            {
                //禁用左按钮
                buttonLeft.GetComponent<BoxCollider>().enabled = false;
                buttonLeft.transform.Find("Sprite").gameObject.SetActive(false);
            }
            else
            {
                //启用左按钮
                buttonLeft.GetComponent<BoxCollider>().enabled = true;
                buttonLeft.transform.Find("Sprite").gameObject.SetActive(true);
            }
            if (page == totalPage)
            {
                //禁用右按钮
                buttonRight.GetComponent<BoxCollider>().enabled = false;
                buttonRight.transform.Find("Sprite").gameObject.SetActive(false);
            }
            else
            {
                //启用右按钮
                buttonRight.GetComponent<BoxCollider>().enabled = true;
                buttonRight.transform.Find("Sprite").gameObject.SetActive(true);
            }
        }
        /// <summary>
        /// Maps the scroll view's x offset to a page after a drag. An offset from 0 down to -900 is
        /// page 1, and one below -900 down to -1800 is page 2.
        /// </summary>
        private  void ScrollStoppedMoving()
        {
            // Called first so totalPage is filled before UpdateLeftRightButtons compares against
            // it.
            GetTotalPage();
            if (scrollView.transform.localPosition.x < 0)
            {
                if (scrollView.transform.localPosition.x >= -900)
                {
                    page = 1;
                    setPage();
                    UpdateLeftRightButtons();
                }
            }
            if (scrollView.transform.localPosition.x < -900)
            {
                if (scrollView.transform.localPosition.x >= -1800)
                {
                    page = 2;
                    setPage();
                    UpdateLeftRightButtons();
                }
            }
        }
        /// <summary>
        /// Three rows per page, so 7 rows give (7-1)/3+1 = 3 pages. The count is cached once it is
        /// nonzero and is reset when the list is rebuilt.
        /// </summary>
        private int GetTotalPage()
        {
            if (totalPage == 0)
            {
                // Integer division gives 1 page for 1–3 rows and 2 pages for 4–6. With no rows,
                // (-1)/3 truncates to 0, so the count is still 1.
                totalPage = (cloneGameObject.Count - 1) / 3 + 1;
            }
            return totalPage;
        }
        private void TrunScrollView()
        {
            // Page n targets x = -(n - 1) × 3 × cellWidth while keeping the current y. With
            // cellWidth 300, page 3 springs to -1800.
            scrollView.GetComponent<SpringPanel>().target = new Vector3(0 - (page - 1) * Grid.GetComponent<UIGrid>().cellWidth * 3f, scrollView.transform.localPosition.y);
            scrollView.GetComponent<SpringPanel>().enabled = true;
            setPage();
        }
        /// <summary>
        /// Writes the current and total page labels, and is run after every page change.
        /// </summary>
        private void setPage()
        {
            labelCurPage.text = page.ToString();
            labelTotalPage.text = GetTotalPage().ToString();
        }

        /// <summary>
        /// The three tab handlers each show the "Content" child of their own tab button and hide
        /// the other two.
        /// </summary>
        public void SetActiveLeft(GameObject go)
        {
            SoundCommon.PlayButton();
            SetTrue(leftBtn);
            SetFalse(rightBtn);
            SetFalse(centerBtn);
        }
        public void SetActiveCenter(GameObject go)
        {
            SoundCommon.PlayButton();
            SetTrue(centerBtn);
            SetFalse(rightBtn);
            SetFalse(leftBtn);
        }
        public void SetActiveRight(GameObject go)
        {
            SoundCommon.PlayButton();
            SetTrue(rightBtn);
            SetFalse(leftBtn);
            SetFalse(centerBtn);
        }
        /// <summary>
        /// SetTrue and SetFalse expect each tab button to have a child named "Content".
        /// </summary>
        public void SetTrue(GameObject temp)
        {
            temp.transform.Find("Content").gameObject.SetActive(true);
        }
        public void SetFalse(GameObject temp)
        {
            temp.transform.Find("Content").gameObject.SetActive(false);
        }
        /// <summary>
        /// Closes only the rule explanation panel. The main panel closes through OnclickBtn_Close.
        /// </summary>
        void OnClose(GameObject go)
        {
            SoundCommon.PlayClose();
            DaJiangSaiRuleExplainPanel.SetActive(false);
        }
    }
}
