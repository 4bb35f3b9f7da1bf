/*
 * Shows the big-race result screen. Each time the panel is enabled, it fills its labels from
 * DaJiangSaiUserModel's reward info. Close only acts during a game. It ends the round, loads the
 * main scene and queues the race panel to open in the lobby. Match does the same as Close and then
 * sends a select-server request for server 8. A rank of 0 hides the prize and rank and shows the
 * not-ranked marker instead.
 */
using SOLMEREN.Lib;
using SOLMEREN.Lobby;
using Msg;
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
    public class DaJiangSaiRewardPanel : BasePanel
    {
        /// <summary>
        ///     最终积分
        /// </summary>
        public UILabel FinalScore;

        /// <summary>
        ///     基础得分
        /// </summary>
        public UILabel BaseScore;

        /// <summary>
        ///     目前历史最高得分
        /// </summary>
        public UILabel MaxScore;

        /// <summary>
        ///     锻造炮台Buff
        /// </summary>
        public UILabel DuanZaoBuff;

        /// <summary>
        ///     VIP获取Buff
        /// </summary>
        public UILabel VIPBuff;

        /// <summary>
        ///     买Reset Buff
        /// </summary>
        public UILabel ResetBuff;

        /// <summary>
        ///     积分加成难度
        /// </summary>
        public UILabel ScoreBuff;

        /// <summary>
        ///     结束时间
        /// </summary>
        public UILabel EndTime;

        /// <summary>
        ///     排名
        /// </summary>
        public UILabel Rank;

        /// <summary>
        ///     奖励的道具数量
        /// </summary>
        public UILabel RewardItemNum;

        /// <summary>
        ///     奖励的道具图片
        /// </summary>
        public UISprite RewardItemPic;

        /// <summary>
        ///     高手奖励钻石数量
        /// </summary>
        public UILabel NewMatchZuanshi;

        /// <summary>
        ///     关闭按钮
        /// </summary>
        public GameObject Btn_Close;

        /// <summary>
        ///     开始按钮
        /// </summary>
        public GameObject Btn_Match;

        /// <summary>
        /// /未排行
        /// </summary>
        public GameObject mWeiShangBang;

        // Use this for initialization

        private void Start()
        {
            UIEventListener.Get(Btn_Close).onClick = OnclickBtn_Close;
            UIEventListener.Get(Btn_Match).onClick = OnclickBtn_Match;
        }

        public void OnclickBtn_Close(GameObject go)
        {
            // Outside a game, closing does nothing.
            if (ManagerRoot.Instance.whereAmI == WhereAmI.Gaming)
            {
                Director.ExitRoundGame();
                SceneManager.Instance.LoadMainScene();
                // The first delegate opens the race panel. The second is a condition that holds
                // only once whereAmI becomes Lobby, so opening the panel is tied to the lobby load
                // finishing.
                DelayedTask.Instance.AddDelayedTask(
                    () =>
                    {
                        DaJiangSaiPanel.Show();
                    },
                    () =>
                    {
                        return ManagerRoot.Instance.whereAmI == WhereAmI.Lobby;
                    }
                );
            }
        }

        private void OnEnable()
        {
            // OnEnable runs on every activation, so the labels show fresh reward info each time.
            // On the first activation it runs before Start.
            SetDaJiangSaiReward(DaJiangSaiUserModel.Instance.DaJiaSaiRewardInfo);
        }

        private void OnclickBtn_Match(GameObject go)
        {
            // Passes null because Close ignores its argument. The server request is sent even when
            // Close does nothing outside a game.
            OnclickBtn_Close(null);
            GamePuTongNet.Instance.SendSelectServer(8);
        }

        private void Update()
        {
        }


        private void SetDaJiangSaiReward(BigRaceGameEndInfo br)
        {
            GalveDor.TextAddFunc.SetText(FinalScore, br.FinalScore.ToString());
            GalveDor.TextAddFunc.SetText(BaseScore, br.BaseScore.ToString());
            GalveDor.TextAddFunc.SetText(MaxScore, br.HighScore.ToString());
            // The rates are shown as raw numbers with a percent sign, so 15 becomes "15%".
            GalveDor.TextAddFunc.SetText(DuanZaoBuff, br.CannonRate + "%");
            GalveDor.TextAddFunc.SetText(VIPBuff, br.VipRate + "%");
            GalveDor.TextAddFunc.SetText(ResetBuff, br.ResetRate + "%");
            GalveDor.TextAddFunc.SetText(ScoreBuff,
                YLanguage.Format("积分加成{0}%", br.NewMatchResetRate.ToString()));
            GalveDor.TextAddFunc.SetText(EndTime, YLanguage.Format("最终奖励以{0}之后的排名发放！", br.EndTime));
            GalveDor.TextAddFunc.SetText(Rank, br.Rank.ToString());
            GalveDor.TextAddFunc.SetText(RewardItemNum, "+" + br.RewardItemNum);
            GalveDor.TextAddFunc.SetText(NewMatchZuanshi, br.NewMatchZuanshi.ToString());
            // The icon is loaded by the item id as a string even when the rank is 0. In that case
            // it is hidden right after.
            GalveDor.ImageAddFunc.Load(RewardItemPic, "Things_Icon", br.RewardItemId + "");
            //Rank为0 代表未进入排行榜
            if(br.Rank == 0)
            {
                RewardItemPic.gameObject.SetActive(false);
                RewardItemNum.gameObject.SetActive(false);
                Rank.gameObject.SetActive(false);

                // Shows the not-ranked marker in place of the hidden rank and prize.
                mWeiShangBang.SetActive(true);
            }
            else
            {
                RewardItemPic.gameObject.SetActive(true);
                RewardItemNum.gameObject.SetActive(true);
                Rank.gameObject.SetActive(true);

                // The marker is hidden on each ranked refresh, so it can't stay visible from an
                // earlier unranked result.
                mWeiShangBang.SetActive(false);
            }
        }
    }
}
