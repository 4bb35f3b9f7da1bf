/*
 * Runs the in-match screen of a scoring round and the prize wheel that follows it. Start records
 * the room type, deducts the entry gold from the local user info, registers this panel with the
 * controller and wires the button handlers. During play, outside calls update the score and bullet
 * labels, and a reset flow shows its cost, may ask for confirmation and then sends a reset
 * request. At round end ShowGameEndRewardPanel builds a prize map and fills the result panel.
 * After that, OnRotation spins the wheel, its tween ends in SetEndScore, and that score tween ends
 * in SetNewRank, with PrizeIndex and the prize map shared along the chain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.Lib;
using GalveDor;
using SOLMEREN.Common;
using System.Linq;
using Msg;
using SOLMEREN.UserInfo;
using SOLMEREN.Lobby;
using SOLMEREN.GameBuyu;
using SOLMEREN.Common.Model;
using SOLMEREN.Common.View;

namespace SOLMEREN.ShenHaiXunBao
{
    /// <summary>
    /// Registers itself on ShenHaiXunBaoController in Start and clears that reference in OnDestroy,
    /// so the controller's reference to it lasts only as long as this panel exists.
    /// </summary>
    public class ShenHaiXunBaoSaiScene : BasePanel
    {
        /// <summary>
        /// Taken from the game type in Start. BtnReChallengeDown sends it again to request the same
        /// room type.
        /// </summary>
        [HideInInspector] public int currentSceneId;
        [HideInInspector] public bool IsGameEnd;

        public GameObject ChallengeStart; // 游戏进场动画

        public UILabel UILabelCurrentScore; // 当前得分

        public UILabel UILabelCurrentBulletNum; // 当前子弹数量

        /// <summary>
        /// Looked up by an absolute hierarchy path in Start rather than set in the inspector. That
        /// path must exist when Start runs, or the click binding below has no object to attach to.
        /// </summary>
        GameObject BtnChongZhiGame;

        public GameObject ResultPanel; // 游戏结算面板
        public UILabel UILabelEndChallengeScore; // 本轮积分
        public UILabel UILabelEndScore; // 最终积分
        public UILabel UILabelResetAdd; // 加成比率
        public UILabel UILabelVipAdd;  // Vip增加比率

        public GameObject CurrentRank;  // 当前排名显示内容
        public UILabel UILabelRank; // 当前排名
        public UISprite RewardSprite;   // 奖品图片
        public GameObject NoRank; // 未达排名显示
        public GameObject BtnLeaveGame; // 结算界面离开按钮
        public GameObject BtnReChallenge; // 重新挑战按钮
        public GameObject BtnChouJiang; // 抽奖按钮
        public GameObject BtnUnChouJiang; // 完全抽奖结束后显示的内容
        public GameObject JiFenGrid; // 积分格子


        /// <summary>
        /// Maps a prize id to its score and its position in ZhuanPanLst. It is null until
        /// ShowGameEndRewardPanel builds it, so OnRotation must not run before that.
        /// </summary>
        Dictionary<int, ZhuanPanReward> ShenHaiXunBaoZhuanPanInfoList; // 奖池内物品

        public UISprite ZhuanPanCostItemSprite; // 抽奖消费道具图片
        public UILabel ZhuanPanCostItemNum;     // 抽奖消费道具数量

        public GameObject resetJianTouSprite;
        public GameObject vipJianTouSprite;

        public UILabel UILabelRewardNum;    // 奖品数量


        //Ⅴ增重置模块
        public GameObject ResetPanel;
        public GameObject ResetMessagePanel;
        public GameObject BtnMessageToggle; // 本次进入游戏前，不再提醒
        public GameObject BtnMessageConfirm; // 确认
        public GameObject BtnMessageCancel; // 取消
        public GameObject BtnMessageClose; // 关闭

        public GameObject BtnCloseChongZhiPanel;
        public GameObject BtnChongZhiOperation;
        public UILabel curJiFenJiaCheng; //当前积分加成
        public UILabel costItemNum; // 消耗道具数量
        public UISprite costItemSprite; // 消耗道具Sprite

        void Start()
        {
            // Destroys the cached object held by the model and nulls the reference, so a later
            // Start does not try to destroy it again.
            if (null != ShenHaiXunBaoModel.Instance.abSourceSave)
            {
                Destroy(ShenHaiXunBaoModel.Instance.abSourceSave);
                ShenHaiXunBaoModel.Instance.abSourceSave = null;
            }

            IsGameEnd = false;
            // The same value goes into a per-user PlayerPrefs key, e.g. user id 123 gives
            // "SHXBHaveEnterSceneIDWithID123".
            currentSceneId = (int)Game.GetOne().GetGameType(); // 根据当前服务器设置标记
            PlayerPrefs.SetInt("SHXBHaveEnterSceneIDWithID" + UserInfoModel.Instance.Id, currentSceneId); // 更新已进入过深海寻宝房间类型记录

            HallController.needShowPanel = ShowPanel.ShenHaiXunBao;
            ShenHaiXunBaoController.Instance.ShenHaiXunBaoSaiSceneInstance = this;

            // Hidden here so ShowScoreInfoAnim can reveal these labels one at a time.
            UILabelEndChallengeScore.gameObject.SetActive(false); // 挑战赛积分
            UILabelEndScore.gameObject.SetActive(false); // 综合积分

            //初始化
            UserInfoModel.Instance.UserInfo.Money1 -= ShenHaiXunBaoModel.Instance.MatchCostGoldNum;
            BtnChongZhiGame = GameObject.Find("UI Root/Resolution/2DUI/MainUI/ActivePanel/ButtonChongZhi");
            // Puts the count one depth above the reward icon, so "X" plus the amount draws on top
            // of it.
            UILabelRewardNum.GetComponent<UILabel>().depth = RewardSprite.depth + 1;

            //重置事件绑定
            UIEventListener.Get(BtnChongZhiGame).onClick = this.BtnChongZhiDown;
            UIEventListener.Get(BtnCloseChongZhiPanel).onClick = this.BtnClose;
            UIEventListener.Get(BtnChongZhiOperation).onClick = this.BtnChongZhiOperationDown;
            UIEventListener.Get(BtnMessageToggle).onClick = this.BtnMessageToggleDown;

            UIEventListener.Get(BtnLeaveGame).onClick = this.BtnLeaveConfirm;
            UIEventListener.Get(BtnReChallenge).onClick = this.BtnReChallengeDown;
            UIEventListener.Get(BtnChouJiang).onClick = this.BtnChouJiangDown;
            UIEventListener.Get(BtnMessageConfirm).onClick = this.BtnMessageConfirmDown;
            // Cancel and Close on the confirmation panel share BtnClose, which hides both the
            // confirmation panel and the reset panel.
            UIEventListener.Get(BtnMessageCancel).onClick = this.BtnClose;
            UIEventListener.Get(BtnMessageClose).onClick = this.BtnClose;
        }

        void OnDestroy()
        {
            ShenHaiXunBaoController.Instance.ShenHaiXunBaoSaiSceneInstance = null;
        }

        #region 重置方法实现区
        /// <summary>
        /// 当前进行页面上的重置按钮
        /// </summary>
        /// <param name="go"></param>
        void BtnChongZhiDown(GameObject go)
        {
            SoundCommon.PlayButton();
            //1. 发送重置请求
            ShenHaiXunBaoNet.Instance.Send_ShenHaiXunBaoResetInfoReq_ID();
        }
        void BtnMessageConfirmDown(GameObject go)
        {
            SoundCommon.PlayButton();
            // The collider is disabled before sending, so repeated clicks cannot send a second
            // reset request. BtnChongZhiOperationDown turns it back on the next time the
            // confirmation panel opens.
            BtnMessageConfirm.GetComponent<BoxCollider>().enabled = false;
            ShenHaiXunBaoNet.Instance.Send_ShenHaiXunBaoUserResetReq_ID(0);
        }
        //重置成功后关闭提醒和当前重置界面
        public void CloseResetInfoPanel()
        {
            // Does the same hiding as BtnClose but plays no sound.
            ResetMessagePanel.SetActive(false);
            ResetPanel.SetActive(false);
        }
        //重置界面以及确定界面关闭按钮处理
        void BtnClose(GameObject go)
        {
            SoundCommon.PlayClose();
            ResetMessagePanel.SetActive(false);
            ResetPanel.SetActive(false);
        }
        //重置界面上重置按钮
        void BtnChongZhiOperationDown(GameObject go)
        {
            SoundCommon.PlayButton();
            // When the reminder flag is on, only the confirmation panel opens and nothing is sent
            // yet. Otherwise the request goes out at once and this button's collider stays off
            // until ShowResetPanel enables it again.
            if (ShenHaiXunBaoModel.Instance.IsShowTanChuang == true)
            {
                BtnMessageConfirm.GetComponent<BoxCollider>().enabled = true;
                ResetMessagePanel.SetActive(true);
            }
            else
            {
                BtnChongZhiOperation.GetComponent<BoxCollider>().enabled = false;
                ShenHaiXunBaoNet.Instance.Send_ShenHaiXunBaoUserResetReq_ID(0);
            }
        }
        void BtnMessageToggleDown(GameObject go)
        {
            SoundCommon.PlayButton();
            // The flag lives in the model, so it outlasts this panel. The "Right" child shows
            // while the flag is false, i.e. while the reminder is turned off.
            ShenHaiXunBaoModel.Instance.IsShowTanChuang = !ShenHaiXunBaoModel.Instance.IsShowTanChuang;
            go.transform.Find("Right").gameObject.SetActive(!ShenHaiXunBaoModel.Instance.IsShowTanChuang);
        }
        public void ShowResetPanel()
        {
            // Shows AlreadyResetCount directly as a percentage, e.g. a count of 3 displays 3%.
            TextAddFunc.SetText(curJiFenJiaCheng, YLanguage.Format("[1E70A4]当前积分加成：[FF7800]{0}%[-]", ShenHaiXunBaoModel.Instance.ResetInfoRep.AlreadyResetCount));
            // Sprite names throughout this class are the item config's PicID turned into a string.
            costItemSprite.spriteName = CfgModel.Instance.GetCfgItem(ShenHaiXunBaoModel.Instance.ResetInfoRep.ResetCostItemID).PicID.ToString();
            TextAddFunc.SetText(costItemNum, ShenHaiXunBaoModel.Instance.ResetInfoRep.ResetCostItemNum.ToString());
            // Re-enables the collider that BtnChongZhiOperationDown disables when it sends a
            // request directly.
            BtnChongZhiOperation.GetComponent<BoxCollider>().enabled = true;
            ResetPanel.SetActive(true);
        }
        #endregion

        #region 用户信息展示
        /// <summary>
        /// 显示用户数据
        /// </summary>
        public void InitUserInfo(ShenHaiXunBaoGameStartInfo GameStartInfoData)
        {
            TextAddFunc.SetText(UILabelCurrentScore, GameStartInfoData.CurScore.ToString()); // 设置用户第一发点炮得到的积分

            TextAddFunc.SetText(UILabelCurrentBulletNum, GameStartInfoData.RemainBullet.ToString()); // 设置用户的子弹数量
        }

        public void SetCurrentBulletNum(int BulletNum)
        {
            TextAddFunc.SetText(UILabelCurrentBulletNum, BulletNum.ToString());
        }

        /// <summary>
        /// After updating the text, pops the label: it scales to 1.2 over 0.2 s, then iTween calls
        /// ScaleToMin back to 1 over another 0.2 s.
        /// </summary>
        public void SetCurrentScore(int CurScore)
        {
            TextAddFunc.SetText(UILabelCurrentScore, CurScore.ToString());

            GameObject go = UILabelCurrentScore.gameObject;
            Hashtable args = new Hashtable();
            args.Add("scale", Vector3.one * 1.2f);
            args.Add("time", 0.2f);
            args.Add("easeType", iTween.EaseType.easeInElastic);
            // iTween finds this callback by its name string, so renaming ScaleToMin breaks the pop
            // without a compile error.
            args.Add("oncomplete", "ScaleToMin");
            // The callback is looked up on this panel's GameObject, and the label is passed as the
            // parameter.
            args.Add("oncompletetarget", base.gameObject);
            args.Add("oncompleteparams", go);
            iTween.ScaleTo(go, args);
        }

        public void ScaleToMin(GameObject go)
        {
            Hashtable args = new Hashtable();
            args.Add("scale", Vector3.one);
            args.Add("time", 0.2f);
            args.Add("easeType", iTween.EaseType.easeInElastic);
            iTween.ScaleTo(go, args);
        }
        #endregion

        #region 退出预约赛动画处理
        /// <summary>
        /// 显示游戏开始时的动作
        /// </summary>
        public void ShowGameBeginAnim()
        {
            SoundCommon.PlayXuanShangGo();
            // Turning the object off and on again restarts its entry animation even if it was
            // already active.
            ChallengeStart.SetActive(false);//   这里要关注 开始动画播放完毕会缩小
            ChallengeStart.SetActive(true);
            // The 1.7 s wait lets the entry animation play before the "zhezhao" overlay fades out.
            StartCoroutine(HideZheZhao(1.7f));
        }

        IEnumerator HideZheZhao(float delayTime)
        {
            yield return new WaitForSeconds(delayTime);

            // 渐隐渐现
            Transform tf = ChallengeStart.transform.Find("zhezhao");
            TweenAlpha ta = tf.GetComponent<TweenAlpha>();
            if (ta == null)
            {
                ta = this.gameObject.AddComponent<TweenAlpha>();
            }

            // Fades linearly from the overlay's current alpha to 0 over 0.3 s. ResetToBeginning
            // makes the tween start from "from" even if it has run before.
            ta.from = tf.GetComponent<UISprite>().alpha;
            ta.to = 0;
            ta.animationCurve = AnimationCurve.Linear(0, 0, 1, 1);
            ta.duration = 0.3f;
            ta.ResetToBeginning();
            ta.PlayForward();
            ta.enabled = true;
            yield return new WaitForSeconds(0.3f);

            // Shown once the fade has finished, 2.0 s after ShowGameBeginAnim.
            MessageToast.Show("深海寻宝赛不可以调整炮倍哦！", MessageToast.speed.normal, "FFFFFF");
        }
        #endregion

        #region 退出预约赛结果区

        /// <summary>
        /// 重新挑战按钮事件处理
        /// </summary>
        /// <param name="go"></param>
        void BtnReChallengeDown(GameObject go)
        {
            // Leaves the round, loads the main scene, then queues two actions, each paired with a
            // predicate: one checks that the lobby is reached and one checks that the room-choice
            // panel instance exists. The second action asks for a server with currentSceneId, so
            // the player re-enters the same room type.
            SoundCommon.PlayButton();

            // 1.离开当前游戏画面
            Director.ExitRoundGame();
            Singleton<SceneManager>.Instance.LoadMainScene(ShowPanel.None, false);

            // 2. 获取游戏匹配界面
            DelayedTask.Instance.AddDelayedTask(() =>
            {
                // Skips opening the small-game list when the current scene is already "SmallGame".
                if (SceneManager.GetCurrentScene() != "SmallGame")
                {
                    LobbyController.Instance.OnSmallGame(null);
                    if (LobbyController.Instance.SeletSmallGame)
                    {
                        LobbyController.Instance.SeletSmallGame.OnClick_mShenHaiXunBaoSai(null);
                    }
                }
            },
            () =>
            {
                return ManagerRoot.Instance.whereAmI == WhereAmI.Lobby;
            }
            );

            DelayedTask.Instance.AddDelayedTask(() =>
            {
                // 3. 发送游戏匹配请求
                GamePuTongNet.Instance.SendSelectServer(currentSceneId);
            },
            () =>
            {
                return ShenHaiXunBaoController.Instance.SHXBChooseRoomPanelInstance != null;
            }
            );

        }

        void BtnLeaveConfirm(GameObject go)
        {
            SoundCommon.PlayButton();
            ExitGameScene(go);
        }

        /// <summary>
        /// Follows the same first steps as BtnReChallengeDown but has no scene check and sends no
        /// server request, so it stops at this mode's entry screen.
        /// </summary>
        public void ExitGameScene(GameObject go)
        {
            // 1.离开当前游戏画面
            Director.ExitRoundGame();
            Singleton<SceneManager>.Instance.LoadMainScene(ShowPanel.None, false);

            // 2. 获取游戏匹配界面
            DelayedTask.Instance.AddDelayedTask(() =>
            {
                LobbyController.Instance.OnSmallGame(null);
                if (LobbyController.Instance.SeletSmallGame)
                {
                    LobbyController.Instance.SeletSmallGame.OnClick_mShenHaiXunBaoSai(null);
                }
            },
            () =>
            {
                return ManagerRoot.Instance.whereAmI == WhereAmI.Lobby;
            }
            );
        }
        /// <summary>
        /// Set by OnRotation to the winning wheel slot and read by SetEndScore to light
        /// "LalItem{PrizeIndex}/glow", e.g. slot 2 lights "LalItem2/glow".
        /// </summary>
        private int PrizeIndex;
        void BtnChouJiangDown(GameObject go)
        {
            SoundCommon.PlayButton();
            // Stays disabled until EnableChouJiangBtn is called.
            BtnChouJiang.GetComponent<BoxCollider>().enabled = false;
            ShenHaiXunBaoNet.Instance.Send_ShenHaiXunBaoZhuanPanReq_ID();
        }
        /// <summary>
        /// 重置冒泡连续点击BUG
        /// </summary>
        public void EnableChouJiangBtn()
        {
            BtnChouJiang.GetComponent<BoxCollider>().enabled = true;
        }
        public void ShowGameEndRewardPanel()
        {
            ShenHaiXunBaoGameEndInfo temp = ShenHaiXunBaoModel.Instance.GameEndInfoData;
            ShenHaiXunBaoZhuanPanInfoList = new Dictionary<int, ZhuanPanReward>();

            // 初始化下一局的按钮
            UILabel price = BtnReChallenge.transform.Find("LabPrice").GetComponent<UILabel>();
            UISprite itemIcon = BtnReChallenge.transform.Find("Icon").GetComponent<UISprite>();
            // For a free rechallenge, the label moves to (1,4,0) and the price and icon are
            // hidden.
            if (temp.NewMatchCostNum == 0)
            {
                BtnReChallenge.transform.Find("Label").localPosition = new Vector3(1, 4, 0);
                price.gameObject.SetActive(false);
                itemIcon.gameObject.SetActive(false);
            }
            else
            {
                TextAddFunc.SetText(price, temp.NewMatchCostNum.ToString());

                price.gameObject.SetActive(true);
                itemIcon.gameObject.SetActive(true);
                itemIcon.spriteName = CfgModel.Instance.GetCfgItem(temp.NewMatchCostItem).PicID.ToString();
            }

            int i = 0;

            // The index is the entry's position in ZhuanPanLst. If a PrizeID repeats, the later
            // entry overwrites the earlier one, along with its index.
            foreach (ShenHaiXunBaoZhuanPanInfo item in temp.ZhuanPanLst)
            {
                ZhuanPanReward zpr = new ZhuanPanReward();
                zpr.score = item.Score;
                zpr.index = i;
                ShenHaiXunBaoZhuanPanInfoList[item.PrizeID] = zpr;
                i++;
            }

            #region 结算界面
            i = 0;
            // Child i of the grid gets the score of ZhuanPanLst[i]. If the grid has more children
            // than the list has entries, the indexing throws.
            foreach (Transform item in JiFenGrid.transform)
            {
                var score = temp.ZhuanPanLst[i].Score;
                // Scores of 10000 or more are shown as score / 10000 with the 万积分 unit, e.g. 30000
                // gives 3万积分. Smaller scores show as is with 积分.
                var labelStr = score >= 10000 ? (score / 10000) + YLanguage.Translate("万积分") : score + YLanguage.Translate("积分");
                TextAddFunc.SetText(item.GetComponent<UILabel>(), labelStr);
                i++;
            }
            //本轮积分：不应改变,	最终积分: 变化成本轮加重置的结果
            TextAddFunc.SetText(UILabelEndChallengeScore, temp.BaseScore.ToString());
            // Starts at BaseScore because ShowScoreInfoAnim counts this label up to FinalScore.
            TextAddFunc.SetText(UILabelEndScore, temp.BaseScore.ToString());
            TextAddFunc.SetText(UILabelResetAdd, temp.ResetRate.ToString() + "%");
            TextAddFunc.SetText(UILabelVipAdd, temp.VipRate.ToString() + "%");
            ZhuanPanCostItemSprite.spriteName = CfgModel.Instance.GetCfgItem(temp.ZhuanPanCostItemID).PicID.ToString();
            TextAddFunc.SetText(ZhuanPanCostItemNum, temp.ZhuanPanCostItemNum.ToString());

            // A rank above 0 means the player is on the board. Zero or less shows the "not ranked"
            // content instead.
            if (temp.Rank > 0) // 上榜
            {
                NoRank.SetActive(false);
                CurrentRank.SetActive(true);

                TextAddFunc.SetText(UILabelRank, YLanguage.Format("第 {0} 名", temp.Rank));

                RewardSprite.spriteName = CfgModel.Instance.GetCfgItem(temp.RewardItemId).PicID.ToString();

                TextAddFunc.SetText(UILabelRewardNum, "X" + temp.RewardItemNum);
            }
            else // 未上榜
            {
                NoRank.SetActive(true);
                CurrentRank.SetActive(false);
            }
            #endregion

            SoundCommon.PlayOpenGift();
            ResultPanel.SetActive(true);
            // Spinning stays blocked until ShowScoreInfoAnim finishes, 2.6 s later.
            BtnChouJiang.GetComponent<BoxCollider>().enabled = false;
            StartCoroutine(ShowScoreInfoAnim());
        }

        /// <summary>
        /// Reveals the labels at 0.4, 0.7 and 1.0 s. At 1.3 s it counts the final score from
        /// BaseScore to BaseScore + ResetScore, and at 2.1 s it counts on to FinalScore. Spinning
        /// is enabled at 2.6 s. Example: base 1000, reset 200, final 1320 counts 1000→1200, then
        /// 1200→1320.
        /// </summary>
        IEnumerator ShowScoreInfoAnim()
        {
            var tt = UILabelEndScore.GetComponent<TweenText>();
            var temp = ShenHaiXunBaoModel.Instance.GameEndInfoData;

            yield return new WaitForSeconds(0.4f);
            UILabelEndChallengeScore.gameObject.SetActive(true); // 缩放动画，显示挑战赛综合积分

            yield return new WaitForSeconds(0.3f);
            UILabelEndScore.gameObject.SetActive(true); // 缩放动画，显示最终积分

            yield return new WaitForSeconds(0.3f);
            UILabelResetAdd.gameObject.SetActive(true); // 缩放动画，显示重置加成比率

            yield return new WaitForSeconds(0.3f);
            resetJianTouSprite.SetActive(true); // 建头动画
            tt.ResetToBeginning();
            tt.from = temp.BaseScore;
            tt.to = temp.BaseScore + temp.ResetScore;
            tt.duration = 0.5f;
            tt.PlayForward();

            yield return new WaitForSeconds(0.5f);
            UILabelVipAdd.gameObject.SetActive(true); // 缩放动画，显示VIP加成比率
            
            yield return new WaitForSeconds(0.3f);
            vipJianTouSprite.SetActive(true); // 建头动画
            tt.ResetToBeginning();
            tt.from = temp.BaseScore + temp.ResetScore;
            tt.to = temp.FinalScore;
            tt.duration = 0.5f;
            tt.PlayForward();

            yield return new WaitForSeconds(0.5f);
            BtnChouJiang.GetComponent<BoxCollider>().enabled = true;
        }

        /// <summary>
        /// Runs when the wheel tween ends. It lights the won slot, swaps the spin button for
        /// BtnUnChouJiang with the spin cost, then counts the score up and finishes with
        /// SetNewRank.
        /// </summary>
        public void SetEndScore()
        {
            ShenHaiXunBaoGameEndInfo temp = ShenHaiXunBaoModel.Instance.GameEndInfoData;

            SoundCommon.PlaySHXBZpEnd();
            JiFenGrid.transform.Find("LalItem" + PrizeIndex + "/glow").gameObject.SetActive(true);

            // 1.隐藏抽将按钮，
            // 2.显示继续抽按钮
            BtnUnChouJiang.SetActive(true);

            TextAddFunc.SetText(BtnUnChouJiang.transform.Find("LabelPrice").GetComponent<UILabel>(), temp.ZhuanPanCostItemNum.ToString());
            UISprite uis = BtnUnChouJiang.transform.Find("Sprite").GetComponent<UISprite>();
            uis.spriteName = CfgModel.Instance.GetCfgItem(temp.ZhuanPanCostItemID).PicID.ToString();
            BtnChouJiang.SetActive(false);

            // The count starts from the round's FinalScore in GameEndInfoData and goes to NewScore
            // from the spin response.
            int oldScore = ShenHaiXunBaoModel.Instance.GameEndInfoData.FinalScore;
            int newScore = ShenHaiXunBaoModel.Instance.ZhuanPanRepData.NewScore;

            var tt = UILabelEndScore.GetComponent<TweenText>();
            // Waits 0.3 s, then animates over 1 s.
            tt.delay = 0.3f;
            tt.from = oldScore;
            tt.to = newScore;
            tt.duration = 1f;
            tt.ResetToBeginning();
            tt.PlayForward();
            tt.AddOnFinished(new EventDelegate.Callback(SetNewRank));
        }

        /// <summary>
        /// Applies the same on-board and off-board layout as the result panel, but takes the rank
        /// and reward from the spin response.
        /// </summary>
        public void SetNewRank()
        {
            ShenHaiXunBaoZhuanPanRep temp = ShenHaiXunBaoModel.Instance.ZhuanPanRepData;
            if (temp.Rank > 0) // 上榜
            {
                NoRank.SetActive(false);
                CurrentRank.SetActive(true);

                TextAddFunc.SetText(UILabelRank, YLanguage.Format("第 {0} 名", temp.Rank));

                RewardSprite.spriteName = CfgModel.Instance.GetCfgItem(temp.RewardItemId).PicID.ToString();

                TextAddFunc.SetText(UILabelRewardNum, "X" + temp.RewardItemNum);
            }
            else // 未上榜
            {
                NoRank.SetActive(true);
                CurrentRank.SetActive(false);
            }
        }

        /// <summary>
        /// An Id missing from the prize map is ignored. Otherwise the slot index becomes a target
        /// angle and the grid's parent rotates to it over Duration seconds, 3 by default.
        /// </summary>
        public void OnRotation(int Id, float Duration = 3)
        {
            if (ShenHaiXunBaoZhuanPanInfoList.ContainsKey(Id)) // 判断是否有该id
            {
                int idIndex = ShenHaiXunBaoZhuanPanInfoList[Id].index;
                if (idIndex != -1)
                {
                    PrizeIndex = idIndex;
                    #region 动画
                    float angle = 0;
                    // Each slot is 45°, and 22.5° aims at the slot's middle, e.g. index 2 gives
                    // 112.5°.
                    angle = idIndex * 45 + 22.5f;

                    #region 加上基础圈数
                    // Adds three full turns, so index 2 ends at 1192.5°.
                    angle += 360 * 3;
                    #endregion
                    var transformScore = JiFenGrid.transform.parent;
                    var currentTransform = transformScore.GetComponent<TweenRotation>();
                    currentTransform.enabled = true;
                    // Starts from the current local angle, so a second spin continues from where
                    // the wheel stopped.
                    currentTransform.from = currentTransform.transform.localEulerAngles;
                    currentTransform.to = new Vector3(0, 0, angle);
                    currentTransform.duration = Duration;
                    currentTransform.ResetToBeginning();
                    currentTransform.PlayForward();
                    // Chains SetEndScore to the end of the spin.
                    currentTransform.AddOnFinished(new EventDelegate.Callback(this.SetEndScore));
                    #endregion
                }
            }
        }
        #endregion
    }
}
