/*
 * Displays two leaderboards, one by gold and one for fishing, cloned from a single template row
 * into a UIGrid. Start wires the buttons and asks RankNet for the user's fishing gold. SetData
 * copies both lists from RankModel, and SetRankingData rebuilds the rows for the chosen board.
 * Each rebuild destroys the previous clones, fills the player's own row through SetMyInfo,
 * animates the new rows in one after another and springs the scroll view back to its start. The
 * public Type chooses what SetItemInfo and SetMyInfo show, while the private type tracks which
 * board the tab buttons last built.
 */
using UnityEngine;
using System.Collections.Generic;
using SOLMEREN.Common.Model;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using DG.Tweening;
using Msg;
using GalveDor;
using SOLMEREN.UserInfo;
using SOLMEREN.Main;
using SOLMEREN.Lib;

namespace SOLMEREN.Main
{
    public class RankingPanel : BasePanel
    {
        public GameObject Btn_Close;//关闭
        public GameObject Btn_Explain;//规则按键
        public GameObject Btn_CoinRank;//金币排行
        public GameObject Btn_BuyuRank;//捕鱼排行
        public GameObject rankingItem;//排行榜item
        public GameObject myInfo;//我的信息

        public GameObject mRuleExplain;
        public GameObject mRuleExplainClose;

        /// <summary>
        /// Board being shown: 1 is the fishing board and any other value is the gold board.
        /// SetRankingData sets it before filling any row, because SetItemInfo and SetMyInfo both
        /// read it.
        /// </summary>
        public int Type;

        /// <summary>
        /// Last board the tab buttons built. It starts at 0, so clicking the gold tab first does
        /// not rebuild; a button rebuilds only when switching boards.
        /// </summary>
        private int type;
        /// <summary>
        /// Clones made by the last SetRankingData call, destroyed at the start of the next one.
        /// </summary>
        private List<GameObject> cloneGameObject = new List<GameObject>();
        public List<RankingModel> levelRank = new List<RankingModel>();
        public List<RankingModel> buyuRank = new List<RankingModel>();
        void Start()
        {
            // Closes through UIManager, also closes the add-friend view, and records the click.
            UIEventListener.Get(Btn_Close).onClick += (GameObject go) =>
            {
                UIManager.GetInstance.CloseWin(this);
                Singleton<SOLMEREN.Friend.FriendAndChatController>.Instance.closeAddFriend();
                ClickMonitor.recordClick(ClickMonitorType.Ranking_Close);
            };
            UIEventListener.Get(Btn_Explain).onClick += OnClickBtn_Explain;
            UIEventListener.Get(Btn_CoinRank).onClick += OnClickBtn_CoinRank;
            UIEventListener.Get(Btn_BuyuRank).onClick += OnClickBtn_BuyuRank;

            UIEventListener.Get(mRuleExplainClose).onClick = OnRuleExplainClose;

            // Requests the user's fishing gold when the panel starts.
            RankNet.Instance.Send_UserFishGoldReq();

        }
        public void SetData()
        {
            // Only copies the lists. Nothing is redrawn until SetRankingData runs.
            levelRank = RankModel.Instance.GetLevelRankList();
            buyuRank = RankModel.Instance.GetBuyuRankList();
        }
        public void SetRankingData(int temp = 0)
        {
            this.Type = temp;
            // Clearing the old clones first keeps rows from piling up when switching boards.
            for (int index = 0; index < cloneGameObject.Count; index++)
            {
                Destroy(cloneGameObject[index]);
            }
            cloneGameObject.Clear();
            List<RankingModel> list = new List<RankingModel>();
            if (temp == 1)
            {
                list = buyuRank;
                SetMyInfo(RankModel.Instance.UserBuyuRank);
            }
            else
            {
                list = levelRank;
                SetMyInfo(RankModel.Instance.UserLevelRank);
            }
            float tempTime = 0;
            for (int index = 0; index < list.Count; index++)
            {
                // The template is deactivated after the first build, so clones come out inactive
                // and are switched on explicitly.
                GameObject go = Object.Instantiate(rankingItem);
                go.transform.SetParent(rankingItem.transform.parent);
                go.transform.localPosition = Vector3.zero;
                go.SetActive(true);
                cloneGameObject.Add(go);
                TweenScale tween = cloneGameObject[index].GetComponent<TweenScale>();
                // Delays grow by 0.1 s per row, so the third row starts at 0.3 s, and each row
                // scales in over 0.5 s.
                tempTime = (index + 1) * 0.1f;
                tween.delay = tempTime;
                tween.duration = 0.5f;
                SetItemInfo(list[index], go);
            }
            rankingItem.SetActive(false);
            // repositionNow makes the UIGrid lay out the new children, with the hidden template
            // left out.
            rankingItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            FuWei();
        }

        void SetItemInfo(RankingModel data, GameObject item)
        {
            TextAddFunc.SetText(Global.FindChild<UILabel>(item.transform, "Nick"), data.Nick);
            UISprite rankspirit = Global.FindChild<UISprite>(item.transform, "RankSprite");
            UILabel ranknumber = Global.FindChild<UILabel>(item.transform, "RankLabel");
            //显示奖励隐藏用户信息
            GameObject award = Global.FindChild(item.transform, "Award");
            GameObject addFriend = Global.FindChild(item.transform, "BtnAddFriend").gameObject;

            //领取的规则
            Dictionary<int, Cfg_RankDes> dictionaryAward = CfgModel.Instance.GetCfgRankDes();
            if (Type == 1)
            {
                int rewardId = 0;
                // Takes the first entry, in dictionary order, whose RankBegin to RankEnd range
                // contains the rank. For rank 5 and a range of 4 to 10, that entry's key is used.
                foreach (var item2 in dictionaryAward)
                {
                    if (item2.Value.RankBegin <= data.Rank)
                    {
                        if (item2.Value.RankEnd >= data.Rank)
                        {
                            rewardId = item2.Key;
                            break;
                        }
                    }
                }
                // A key of 0 means no range matched, so no reward is shown.
                if (rewardId == 0)
                {
                    award.SetActive(false);
                }
                else
                {
                    // Prize is split on ':', with the first part used as the sprite name and the
                    // second as the count, so "101:3" shows sprite 101 and "x3".
                    award.GetComponentInChildren<UISprite>().spriteName = dictionaryAward[rewardId].Prize.Split(':')[0] + string.Empty;
                    award.GetComponentInChildren<UILabel>().text = "x" + dictionaryAward[rewardId].Prize.Split(':')[1];
                    award.SetActive(true);
                }
                addFriend.SetActive(false);
            }
            else {
                award.SetActive(false);
                // The add-friend button appears only on other players' rows of the gold board. The
                // fishing board always hides it.
                if(data.UserId!=Singleton<UserInfoModel>.Instance.Id)
                {
                    addFriend.SetActive(true);
                    UIEventListener.Get(addFriend).onClick = (go) => {
                        SOLMEREN.Friend.FriendAndChatController.Instance.addFriendFromOther(data.Nick, data.UserId);
                    };
                }
                else
                {
                    addFriend.SetActive(false);
                }
            }

            // Ranks below 4 use a sprite named image_rank_ plus the rank. Other ranks show the
            // number as text.
            if (data.Rank < 4)
            {
                rankspirit.gameObject.SetActive(true);
                ranknumber.gameObject.SetActive(false);
                rankspirit.spriteName = "image_rank_" + data.Rank.ToString();
            }
            else
            {
                rankspirit.gameObject.SetActive(false);
                ranknumber.gameObject.SetActive(true);
                TextAddFunc.SetText(ranknumber, data.Rank.ToString());
            }
            Global.FindChild<UISprite>(item.transform, "PlayerItemVip").spriteName = "vip" + data.VipLevel.ToString();
            TextAddFunc.SetText(Global.FindChild<UILabel>(item.transform, "CoinNum"), data.Gold.ToString());

        }

        public void SetMyInfo(RankingModel list)
        {
            TextAddFunc.SetText(myInfo.transform.Find("Nick").GetComponent<UILabel>(), UserInfoModel.Instance.UserInfo.Nick);

            myInfo.transform.Find("Vip").GetComponent<UISprite>().spriteName = "vip" + UserInfoModel.Instance.UserInfo.Vip;
            string score=null;
            // The fishing board shows FishGold when it is non-zero. Otherwise, and always on the
            // gold board, the row's Gold is shown.
            if (RankModel.Instance.FishGold != 0&&Type==1)
            {
                score = RankModel.Instance.FishGold + string.Empty;
            }
            else
            {
                score = list.Gold.ToString();
            }
            SetMyGoldNum(score);
            // Rank 0 shows a message text from CfgModel instead of a number.
            if (list.Rank != 0)
            {
                TextAddFunc.SetText(myInfo.transform.Find("Rank").GetComponent<UILabel>(), list.Rank.ToString());
             }
            else
            {
                TextAddFunc.SetText(myInfo.transform.Find("Rank").GetComponent<UILabel>(), CfgModel.Instance.GetErrMsg(11000009));
            }
        }

        public void SetMyGoldNum(string num)
        {
            TextAddFunc.SetText(Global.FindChild<UILabel>(myInfo.transform, "Score"), num);
        }

        void OnClickBtn_Explain(GameObject go)
        {
            // A null go skips the click sound.
            if (go)
            {
                SoundCommon.PlayButton();
            }
            //设为打开状态
            mRuleExplain.SetActive(true);
            Singleton<SOLMEREN.Friend.FriendAndChatController>.Instance.closeAddFriend();
        }
        
        void OnClickBtn_CoinRank(GameObject go)
        {
            if (go)
            {
                SoundCommon.PlayButton();
            }
            Btn_BuyuRank.transform.Find("BuyuSprite").gameObject.SetActive(false);
            Btn_CoinRank.transform.Find("LevelSprite").gameObject.SetActive(true);
            if (type != 0)
            {
                SetRankingData(0);
                type = 0;
            }
            Singleton<SOLMEREN.Friend.FriendAndChatController>.Instance.closeAddFriend();
            ClickMonitor.recordClick(ClickMonitorType.Ranking_JinBi);
        }

        void OnClickBtn_BuyuRank(GameObject go)
        {
            if (go)
            {
                SoundCommon.PlayButton();
            }
            Btn_BuyuRank.transform.Find("BuyuSprite").gameObject.SetActive(true);
            Btn_CoinRank.transform.Find("LevelSprite").gameObject.SetActive(false);
            if (type != 1)
            {
                SetRankingData(1);
                type = 1;
            }
            Singleton<SOLMEREN.Friend.FriendAndChatController>.Instance.closeAddFriend();
            ClickMonitor.recordClick(ClickMonitorType.Ranking_BuYu);
        }

        void OnRuleExplainClose(GameObject btu)
        {
            //设为关闭状态
            mRuleExplain.SetActive(false);
        }

        void FuWei()//放回初始位置
        {
            // Finds the SpringPanel on the template's grandparent, adding one if missing, and aims
            // it at the origin so the list scrolls back to its start after each rebuild.
            SpringPanel springPanel = rankingItem.transform.parent.parent.GetComponent<SpringPanel>();
            if (springPanel == null)
            {
                springPanel = rankingItem.transform.parent.parent.gameObject.AddComponent<SpringPanel>();
            }
            springPanel.target = Vector3.zero;
            springPanel.enabled = true;
        }

        public override void OnExit()
        {
            // Reports leaving the panel to RankController.
            RankController.Instance.CancelRankPanel();
        }
    }
}
