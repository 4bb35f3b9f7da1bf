/*
 * Shows a weekly ranking for a small game from a response snapshot held by SmallGameWeekRankModel.
 * Init caches that snapshot and fills in the title, the player's own score, rank, opening hours
 * and date, and the top-three winners, then draws the red day ranking. The day rankings are built
 * by cloning a hidden row template into a grid, paging three rows at a time through a SpringPanel
 * on the scroll view, and sliding rows in with staggered TweenPosition animations. Red and black
 * tabs swap which ranking list is drawn, and the rule panel has three mutually exclusive content
 * tabs. Init must run before any other method, since it creates the clone list and caches the
 * snapshot that every later redraw reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SOLMEREN.Lib;
using SOLMEREN.Common;
using Msg;
using GalveDor;

namespace SOLMEREN.SmallGameWeekRank
{
    /// <summary>
    /// 小游戏排行榜面板
    /// </summary>
    public class SmallGameWeekRankPanel : BasePanel
    {
        /// <summary>
        /// Number of three-row pages, recomputed from the clone count by GetTotalPage before
        /// UpdateLeftRightButtons compares against it.
        /// </summary>
        private int totalPage;
        /// <summary>
        /// Current page, starting at 1; the arrow buttons move it, and their colliders are switched
        /// off at page 1 and at totalPage so it stays within range.
        /// </summary>
        private int page = 1;

        public UnityEngine.GameObject BtnClose;

        public UnityEngine.GameObject BtnRedHandRank;

        public UnityEngine.GameObject BtnBlackHandRank;

        public UnityEngine.GameObject BtnLeftScrow;

        public UnityEngine.GameObject BtnRightScrow;

        public UnityEngine.GameObject RedHandRank;

        public UnityEngine.GameObject BlackHandRank;

        public UnityEngine.GameObject BtnGoToPlay;

        public UnityEngine.GameObject BtnRule;

        public UnityEngine.GameObject BtnCloseRule;

        public UnityEngine.GameObject WeekRankRuleExplainPanel;

        public UnityEngine.GameObject CanSaiContent;

        public UnityEngine.GameObject PaiMingContent;

        public UnityEngine.GameObject JiangLiContent;

        public UnityEngine.GameObject BtnCanSai;

        public UnityEngine.GameObject BtnPaiMing;

        public UnityEngine.GameObject BtnJiangLi;

        public UISprite Avatar_Image;

        public UILabel userJiFenUILabel;

        public UILabel userPaiMingUILabel;

        public UILabel kaiQiTimeUILabel;

        public UILabel DayTimeUILabel;

        public UILabel[] JiFenUILabel;

        public UILabel[] NickUILabel;

        public UISprite[] RewardSprite;
        public UILabel[] RewardLabel;
        public UnityEngine.GameObject PrefabItem;

        public UISprite Title;
        /// <summary>
        /// Rows cloned from PrefabItem for the ranking on show; they are destroyed and replaced
        /// each time a ranking is drawn, and their count drives both paging and the entry
        /// animation.
        /// </summary>
        private List<UnityEngine.GameObject> cloneGameObject;

        public UnityEngine.GameObject scrollView;

        public UnityEngine.GameObject Grid;

        /// <summary>
        /// Snapshot taken once in Init; switching tabs redraws from it rather than from the model,
        /// so data arriving later is not shown until Init runs again.
        /// </summary>
        private SmallGameWeekInfoRep tempSmallGameWeekInfoRep;

        #region function
        public void Init()
        {
            // Created here, so SetItemInfo and paging cannot work if called before Init.
            cloneGameObject = new List<UnityEngine.GameObject>();

            // 绑定按钮
            UIEventListener.Get(BtnClose).onClick = OnClose;
            UIEventListener.Get(BtnGoToPlay).onClick = OnGoToPlay;
            UIEventListener.Get(BtnRule).onClick = OnRule;
            UIEventListener.Get(BtnCloseRule).onClick = OnCloseRule;
            UIEventListener.Get(BtnCanSai).onClick = ShowRuleCanSai;
            UIEventListener.Get(BtnPaiMing).onClick = ShowRulePaiMing;
            UIEventListener.Get(BtnJiangLi).onClick = ShowRuleJiangLi;
            UIEventListener.Get(BtnLeftScrow).onClick = TurnLeft;
            UIEventListener.Get(BtnRightScrow).onClick = TurnRight;
            UIEventListener.Get(BtnRedHandRank).onClick = OnRedHandRank;
            UIEventListener.Get(BtnBlackHandRank).onClick = OnBlackHandRank;

            tempSmallGameWeekInfoRep = Singleton<SmallGameWeekRankModel>.Instance.SmallGameWeekInfoRep;
            string titlespritname = string.Empty;
            // Scene IDs 12 and 13 share one title sprite, and 9 and 25 share another; any other ID
            // leaves the sprite name empty.
            switch (tempSmallGameWeekInfoRep.CurSceneID)
            {
                case 12:
                case 13:
                    titlespritname = "title_danaolonggong";
                    break;
                case 9:
                case 25:
                    titlespritname = "bg_title6";
                    break;
                default:
                    break;
            }

            Title.spriteName = titlespritname;

            // 我的信息
            Avatar_Image.spriteName = UserInfo.UserInfoModel.Instance.UserInfo.AvatarId.ToString();
            TextAddFunc.SetText(userJiFenUILabel, tempSmallGameWeekInfoRep.Score.ToString());
            TextAddFunc.SetText(userPaiMingUILabel, tempSmallGameWeekInfoRep.Rank.ToString());
            // Only the first two colon-separated fields of each time are shown, joined as
            // "a:b~c:d"; each time string needs at least one colon or the index lookup throws.
            string[] startTime = tempSmallGameWeekInfoRep.StartTime.Split(':');
            string[] endTime = tempSmallGameWeekInfoRep.EndTime.Split(':');
            TextAddFunc.SetText(kaiQiTimeUILabel, startTime[0] + ":" + startTime[1] + "~" + endTime[0] + ":" + endTime[1]);
            // Converts the Unix timestamp to a date and formats it as month and day.
            TextAddFunc.SetText(DayTimeUILabel, TimeUtil.Timestamp2Datetime(tempSmallGameWeekInfoRep.TimeUnix).ToString("M月d日"));

            // 头前三名
            for (int i = 0; i < JiFenUILabel.Length; i++)
            {
                // 若前三名没三个人
                if (i + 1 > tempSmallGameWeekInfoRep.SmallGameWeekWinnerList.Count)
                    break;
                // The nick, reward icon and reward count arrays are indexed alongside
                // JiFenUILabel, so each must be at least as long as it; with two winners and three
                // labels, the third slot keeps whatever it showed before.
                TextAddFunc.SetText(JiFenUILabel[i], tempSmallGameWeekInfoRep.SmallGameWeekWinnerList[i].Score.ToString());
                TextAddFunc.SetText(NickUILabel[i], tempSmallGameWeekInfoRep.SmallGameWeekWinnerList[i].Nick);
                UISprite sprite = RewardSprite[i];
                //设置物品图片
                Cfg_Item _item = CfgModel.Instance.GetCfgItem(tempSmallGameWeekInfoRep.SmallGameWeekWinnerList[i].RewardItemId);
                // The reward icon's sprite name is the config item's PicID.
                sprite.spriteName = _item.PicID.ToString();
                //设置数量
                TextAddFunc.SetText(RewardLabel[i], "X" + tempSmallGameWeekInfoRep.SmallGameWeekWinnerList[i].RewardItemNum.ToString());
            }


            // 每日排名
            ShowRedDayRank();
        }
        #endregion

        #region update
        /// <summary>
        /// Both tabs go through the same row builder, because the red and black lists share the
        /// SmallGameRedDayRankInfo element type.
        /// </summary>
        public void ShowRedDayRank()
        {
            SetItemInfo(tempSmallGameWeekInfoRep.SmallGameRedDayRankList);
        }
        public void ShowBlackDayRank()
        {
            SetItemInfo(tempSmallGameWeekInfoRep.SmallGameBlackDayRankList);
        }
        /// <summary>
        /// Rebuilds the ranking rows: old clones are destroyed, one clone of the template is made
        /// per entry under the template's parent, the template is hidden, and the grid is asked to
        /// reposition. ReSetScrollView must come before TrunFirst because it adds the SpringPanel
        /// that TrunScrollView reads, and the entry animation starts last.
        /// </summary>
        private void SetItemInfo(Google.Protobuf.Collections.RepeatedField<SmallGameRedDayRankInfo> RankList)
        {
            for (int i = 0; i < cloneGameObject.Count; i++)
            {
                UnityEngine.Object.Destroy(cloneGameObject[i]);
            }
            cloneGameObject.Clear();

            for (int i = 0; i < RankList.Count; i++)
            {
                UnityEngine.GameObject temp = UnityEngine.Object.Instantiate(PrefabItem, PrefabItem.transform.parent) as UnityEngine.GameObject;
                SetItemInfo(temp, RankList[i]);
                temp.SetActive(true);
                // 加入动画
                cloneGameObject.Add(temp);
            }
            // The template stays under the grid's parent but hidden, so only clones are shown and
            // it remains available for the next rebuild.
            PrefabItem.SetActive(false);

            Grid.GetComponent<UIGrid>().repositionNow = true;

            ReSetScrollView();
            TrunFirst();

            // ItemAim disables the grid while the rows tween in.
            StartCoroutine(ItemAim());
        }

        /// <summary>
        /// Returns to page 1 after a rebuild: totalPage is recomputed for the new row count, the
        /// arrows are set for that page, and the scroll view springs back to the start.
        /// </summary>
        private void TrunFirst()
        {
            // Right is disabled at once when three rows or fewer fit on the first page.
            DisableLeftButton();
            EnableRightButton();
            page = 1;
            GetTotalPage();
            UpdateLeftRightButtons();
            TrunScrollView();
        }

        /// <summary>
        /// Steps back one page; no lower bound is checked here because the left arrow's collider is
        /// off on page 1.
        /// </summary>
        private void TurnLeft(UnityEngine.GameObject go)
        {
            GetTotalPage();
            page--;
            TrunScrollView();
            UpdateLeftRightButtons();
        }

        /// <summary>
        /// Steps forward one page; the right arrow's collider is off on the last page, which keeps
        /// page at or below totalPage.
        /// </summary>
        private void TurnRight(UnityEngine.GameObject go)
        {
            GetTotalPage();
            page++;
            TrunScrollView();
            UpdateLeftRightButtons();
        }

        /// <summary>
        /// Left is off only on page 1 and right only on the last page; with a single page both are
        /// off.
        /// </summary>
        private void UpdateLeftRightButtons()
        {
            if (page == 1)
            {
                DisableLeftButton();
            }
            else
            {
                EnableLeftButton();
            }

            if (page == totalPage)
            {
                DisableRightButton();
            }
            else
            {
                EnableRightButton();
            }
        }

        /// <summary>
        /// Ceiling of the clone count divided by three: 7 rows give (7-1)/3+1 = 3 pages and 3 rows
        /// give 1. With no rows, C# integer division gives (0-1)/3 = 0, so totalPage is still 1.
        /// </summary>
        private int GetTotalPage()
        {
            totalPage = (cloneGameObject.Count - 1) / 3 + 1;
            return totalPage;
        }
        /// <summary>
        /// Each arrow is toggled in two places: the BoxCollider decides whether clicks reach it,
        /// and the child named "Sprite" decides whether it is visible.
        /// </summary>
        private void EnableLeftButton()
        {
            BtnLeftScrow.GetComponent<UnityEngine.BoxCollider>().enabled = true;
            BtnLeftScrow.transform.Find("Sprite").gameObject.SetActive(true);
        }

        private void DisableLeftButton()
        {
            BtnLeftScrow.GetComponent<UnityEngine.BoxCollider>().enabled = false;
            BtnLeftScrow.transform.Find("Sprite").gameObject.SetActive(false);
        }

        private void EnableRightButton()
        {
            BtnRightScrow.GetComponent<UnityEngine.BoxCollider>().enabled = true;
            BtnRightScrow.transform.Find("Sprite").gameObject.SetActive(true);
        }

        private void DisableRightButton()
        {
            BtnRightScrow.GetComponent<UnityEngine.BoxCollider>().enabled = false;
            BtnRightScrow.transform.Find("Sprite").gameObject.SetActive(false);
        }

        /// <summary>
        /// Springs the scroll view so page n starts at x = -(n-1) * cellWidth * 3, keeping its
        /// current y; with cellWidth 200, page 3 targets x = -1200. It reads SpringPanel without a
        /// null check, so ReSetScrollView must have added one first.
        /// </summary>
        private void TrunScrollView()
        {
            scrollView.GetComponent<SpringPanel>().target = new UnityEngine.Vector3(-(page - 1) * Grid.GetComponent<UIGrid>().cellWidth * 3, scrollView.transform.localPosition.y);
            scrollView.GetComponent<SpringPanel>().enabled = true;
        }
        /// <summary>
        /// Ensures a SpringPanel exists and springs the view back to the origin before the first
        /// page is set.
        /// </summary>
        private void ReSetScrollView()
        {
            SpringPanel springPanel = scrollView.GetComponent<SpringPanel>();
            if (springPanel == null)
            {
                springPanel = scrollView.AddComponent<SpringPanel>();
            }
            springPanel.target = UnityEngine.Vector3.zero;
            springPanel.enabled = true;
        }

        /// <summary>
        /// 设置排行榜内容
        /// </summary>
        /// <param name="go"></param>
        /// <param name="info"></param>
        public void SetItemInfo(UnityEngine.GameObject go, SmallGameRedDayRankInfo info)
        {
            // Looks up child objects by name, so the row template must contain LabelNick,
            // LabelLastNo1JiFen, SpriteRank with LabelRank, SpriteRank_1 with LabelRank_1,
            // SpriteAward and LabelAwardNum.
            UnityEngine.Transform tempGo = go.transform;
            TextAddFunc.SetText(tempGo.Find("LabelNick").GetComponent<UILabel>(), info.Nick);
            TextAddFunc.SetText(tempGo.Find("LabelLastNo1JiFen").GetComponent<UILabel>(), info.Score.ToString());
            UnityEngine.Transform SpriteRank_1 = tempGo.Find("SpriteRank");
            UnityEngine.Transform SpriteRank_2 = tempGo.Find("SpriteRank_1");
            // A single rank shows in the first badge and a shared range in the second; for
            // example, RankBegin 4 and RankEnd 10 show "4-10".
            if (info.RankBegin == info.RankEnd)
            {
                SpriteRank_1.gameObject.SetActive(true);
                SpriteRank_2.gameObject.SetActive(false);
                TextAddFunc.SetText(SpriteRank_1.Find("LabelRank").GetComponent<UILabel>(), info.RankBegin.ToString());
            }
            else
            {
                SpriteRank_1.gameObject.SetActive(false);
                SpriteRank_2.gameObject.SetActive(true);
                TextAddFunc.SetText(SpriteRank_2.Find("LabelRank_1").GetComponent<UILabel>(), info.RankBegin + "-" + info.RankEnd);
            }

            UISprite sprite = tempGo.Find("SpriteAward").GetComponent<UISprite>();
            Cfg_Item _item = CfgModel.Instance.GetCfgItem(info.RewardItemId);
            sprite.spriteName = _item.PicID.ToString();
            // Day rows prefix the count with a lowercase "x", while the top-three labels in Init
            // use "X".
            TextAddFunc.SetText(tempGo.Find("LabelAwardNum").GetComponent<UILabel>(), "x" + info.RewardItemNum.ToString());
        }
        #endregion

        #region Animation
        /// <summary>
        /// Staggers the entry of every row: row i starts (i+1)*0.05 s after the coroutine and
        /// slides for 0.5 s from one cell beyond the right edge of the clip region to x = cellWidth
        /// * i. The wait ends 0.5 s after the last row starts, so with 10 rows it lasts 1.0 s and
        /// with none it lasts 0.5 s.
        /// </summary>
        private IEnumerator ItemAim()
        {
            // Keeps UIGrid from laying the rows out while their tweens move them.
            Grid.GetComponent<UIGrid>().enabled = false;
            float mAimTime = 0;

            for (int i = 0; i < cloneGameObject.Count; i++)
            {
                TweenPosition tweenPos = cloneGameObject[i].GetComponent<TweenPosition>();
                if (tweenPos == null)
                {
                    tweenPos = cloneGameObject[i].AddComponent<TweenPosition>();
                }
                mAimTime = (i + 1) * 0.05f;
                tweenPos.delay = mAimTime;
                tweenPos.duration = 0.5f;
                // finalClipRegion.z is the panel's clip width, so every row starts one cell past
                // the visible area.
                tweenPos.from = new UnityEngine.Vector3((Grid.transform.parent.GetComponent<UIPanel>().finalClipRegion.z) + Grid.GetComponent<UIGrid>().cellWidth, 0, 0);
                tweenPos.to = new UnityEngine.Vector3(Grid.GetComponent<UIGrid>().cellWidth * i, 0, 0);
                // Placing each row at its start point now keeps it from showing at its grid slot
                // during its delay.
                cloneGameObject[i].transform.localPosition = cloneGameObject[i].GetComponent<TweenPosition>().from;
            }
            mAimTime += 0.5f;
            yield return new UnityEngine.WaitForSeconds(mAimTime);
            Grid.GetComponent<UIGrid>().enabled = true;
        }

        #endregion

        #region button
        /// <summary>
        /// Resets the controller before closing the window.
        /// </summary>
        public void OnClose(UnityEngine.GameObject button)
        {
            Singleton<SmallGameWeekRankController>.Instance.ReSet();
            UIManager.GetInstance.CloseWin(this, false);
        }

        /// <summary>
        /// Only sends the status request; whatever happens next is driven by its response.
        /// </summary>
        public void OnGoToPlay(UnityEngine.GameObject button)
        {
            Singleton<SmallGameWeekRankNet>.Instance.Send_GetSmallGameWeekStatusReqId();
        }

        public void OnRule(UnityEngine.GameObject button)
        {
            // Opening the rule panel always shows its first tab.
            WeekRankRuleExplainPanel.SetActive(true);
            ShowRuleCanSai(button);
        }

        public void OnCloseRule(UnityEngine.GameObject button)
        {
            WeekRankRuleExplainPanel.SetActive(false);
        }
        private void ShowRuleCanSai(UnityEngine.GameObject btn)
        {
            CanSaiContent.SetActive(true);
            PaiMingContent.SetActive(false);
            JiangLiContent.SetActive(false);
        }
        private void ShowRulePaiMing(UnityEngine.GameObject btn)
        {
            CanSaiContent.SetActive(false);
            PaiMingContent.SetActive(true);
            JiangLiContent.SetActive(false);
        }
        private void ShowRuleJiangLi(UnityEngine.GameObject btn)
        {
            CanSaiContent.SetActive(false);
            PaiMingContent.SetActive(false);
            JiangLiContent.SetActive(true);
        }

        /// <summary>
        /// The tab objects are switched before the list is redrawn; each redraw returns to page 1
        /// and replays the entry animation.
        /// </summary>
        public void OnRedHandRank(UnityEngine.GameObject button)
        {
            RedHandRank.SetActive(true);
            BlackHandRank.SetActive(false);
            ShowRedDayRank();
        }

        public void OnBlackHandRank(UnityEngine.GameObject button)
        {
            RedHandRank.SetActive(false);
            BlackHandRank.SetActive(true);
            ShowBlackDayRank();
        }
        #endregion
    }
}
