/*
 * Runs the big-race HUD. It shows the current score, the target score, the diamond reward and the
 * remaining bullets, and it slides a diamond progress marker as the score rises. Start sets the
 * static Instance and wires the reset button to send a reset request. SetSelfInfo fills every
 * value from the race start message. After that, SetCurrentScore and SetCurrentBulletNum change
 * one value each. SetCurrentScore takes the target score from DaJiangSaiUserModel instead of from
 * its caller.
 */
using SOLMEREN.Bag;
using SOLMEREN.Common.Model;
using SOLMEREN.GameBuyu;
using SOLMEREN.Lib;
using DG.Tweening;
using Msg;
using UnityEngine;

namespace SOLMEREN
{
    public class BuyuDaJiangSaiScene : BasePanel
    {
        public static BuyuDaJiangSaiScene Instance;
        public DaJiangState raceState = DaJiangState.normal;

        public GameObject XuanShang;

        public UILabel CurrentScore;
        public UILabel TargetScore;
        public UILabel RewardZuanShiNum;
        public UILabel CurrentBulletNum;
        public GameObject Diamond_JinDu;
        public GameObject CurrentScoreImg;
        private Quaternion CurScoreImgRotation;

        public GameObject Result;

        public GameObject ChongZhi;

        // Use this for initialization
        private void Start()
        {
            // Only a pending panel of None or JingDian is replaced with DaJiang. Any other pending
            // panel is left as it is.
            if (HallController.needShowPanel == ShowPanel.None ||
                HallController.needShowPanel == ShowPanel.JingDian)
                HallController.needShowPanel = ShowPanel.DaJiang;

            Instance = this;
            // The resting rotation is cached here so that every punch animation in SetCurrentScore
            // can snap back to it.
            CurScoreImgRotation = CurrentScoreImg.transform.rotation;
            UIEventListener.Get(ChongZhi).onClick = (go) =>
            {
                //播放按钮声音
                SoundCommon.PlayButton();
                DaJiangSaiNet.Instance.Send_BigRaceResetInfoReq_ID();
            };
        }


        public static void ShowBigRaceBegin()
        {
            DaJiangBegin.Show();
        }


        public void HideZuanShiJinDu()
        {
            Diamond_JinDu.SetActive(false);
        }

        public void SetSelfInfo(BigRaceGameStartInfo bf)
        {
            GalveDor.TextAddFunc.SetText(CurrentScore, bf.CurScore.ToString());
            GalveDor.TextAddFunc.SetText(TargetScore, bf.RewardZuanshiScore.ToString());
            GalveDor.TextAddFunc.SetText(RewardZuanShiNum, bf.RewardZuanshiNum.ToString());
            GalveDor.TextAddFunc.SetText(CurrentBulletNum, bf.RemainBullet.ToString());

            // When today's diamond is already won, the marker is hidden and no move is started.
            if (bf.TodayZuanshiGet == 1)
            {
                Diamond_JinDu.SetActive(false);
                return;
            }
            // The marker's target y is 175 - score / target * 260, animated over 2 seconds. With
            // target 1000, a score of 0 gives 175, 500 gives 45 and 1000 gives -85. The cast to
            // float keeps the ratio from truncating to 0.
            Diamond_JinDu.transform.DOLocalMoveY(175 - (float)bf.CurScore / bf.RewardZuanshiScore * 130 * 2, 2f, false);
        }

        public void SetCurrentScore(int Score)
        {
            GalveDor.TextAddFunc.SetText(CurrentScore, Score.ToString());
            // Resetting to the cached rotation when the punch completes stops rapid score changes
            // from leaving the icon tilted.
            CurrentScoreImg.transform.DOPunchRotation(new Vector3(0, 0, 30), 0.3f, 30, 1f).onComplete = () =>
                CurrentScoreImg.transform.rotation = CurScoreImgRotation;
            Diamond_JinDu.transform.DOLocalMoveY(175 -
                                                 (float)Score /
                                                 DaJiangSaiUserModel.Instance.DaJiaSaiUserInfo
                                                     .RewardZuanshiScore * 130 * 2, 2f, false);
        }

        public void SetCurrentBulletNum(int BulletNum)
        {
            GalveDor.TextAddFunc.SetText(CurrentBulletNum, BulletNum.ToString());
        }


        private void Update()
        {
        }
    }
}
