/*
 * Runs the shake screen, which has a shake view for requesting shakes and a gift view showing the
 * won box with its price and a countdown. OnBtnYao sends the shake request and locks the button.
 * The reply reaches ShakeYourPhoneModel, which calls PlayShakeAnimation on a win and ActiveShake
 * otherwise. PlayShakeAnimation hides the controls and starts a coroutine that waits for the hand
 * animation to end, then switches to the gift view and starts the model's countdown, which Update
 * renders. Giving up or finishing a purchase either returns to the shake view or closes the panel,
 * depending on the buys and shakes left.
 */
using UnityEngine;
using System.Collections;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.Common.Model;
using SOLMEREN.Common;
using Msg;
using GalveDor;

namespace SOLMEREN.ShakeYourPhone
{
    public class ShakePanel : BasePanel
    {
        private TweenScale BodyTweenScale;
        private Animator ShakeHandAnimator;

        /// <summary>
        /// Local copy of the model's count, taken in Init and lowered by one in each
        /// PlayShakeAnimation; it is not re-read when the model's count is refreshed.
        /// </summary>
        private int PlayerShakeTimes; // 玩家摇一摇次数

        [HideInInspector]
        public bool IsCanShake;

        public UILabel UILabelCountDownTime; // 倒计时
        public UILabel UILabelRewardNum; // 获得的数量
        public UILabel UILabelNowPrice; // 现价
        public UILabel UILabelBeforePrice; // 原价
        public UILabel UILabelPlayerShakeTimes; // 玩家摇一摇次数

        public GameObject Tips; // 提示文字区域
        public GameObject SpriteTishi;//提示文字

        public UISprite BoxTitleSprite;
        public GameObject BtnClose;
        public GameObject BtnYao;
        public GameObject GiveUpBtn;
        public GameObject BtnBuy;
        public GameObject BtnBuyGray;

        public GameObject PlayShakePanel;
        public GameObject RechargeGiftPanel;

        /// <summary>
        /// Must run before the panel is used, because it looks up the tween and animator that the
        /// other methods rely on.
        /// </summary>
        public void Init()
        {
            IsCanShake = true;

            // 摇一摇次数
            PlayerShakeTimes = ShakeYourPhoneModel.Instance.ShakeInfoRep.Num;

            // 身体背景的动画组件
            BodyTweenScale = PlayShakePanel.transform.parent.GetComponent<TweenScale>();
            ShakeHandAnimator = PlayShakePanel.GetComponent<Animator>();

            // 按钮注册
            UIEventListener.Get(BtnClose).onClick = OnClose;
            UIEventListener.Get(BtnYao).onClick = OnBtnYao;
            UIEventListener.Get(GiveUpBtn).onClick = OnBtnGiveUp;
            UIEventListener.Get(BtnBuy).onClick = OnBtnBuy;

            // 面板显示处理
            PlayShakePanel.SetActive(true);
            RechargeGiftPanel.SetActive(false);

            // 开始摇一摇
            GlobalTaskQueue.AddTask(() =>
            {
                SdkConnect.UNITY2SDK.instance.doCheckShake();
            }, 0.3f, string.Empty);

            RefreshUI();
        }

        int frameCount = 0;
        void Update()
        {
            bool needProcCountDown = ShakeYourPhoneModel.Instance.NeedProcCountDown;
            if (needProcCountDown)
            {
                frameCount++;
                if (frameCount == 10)
                {
                    frameCount = 0;

                    System.DateTime endTime = ShakeYourPhoneModel.Instance.EndTime;
                    System.TimeSpan temp = endTime - System.DateTime.Now;
                    // Ticks are 100-nanosecond units, so dividing by 10,000,000 gives whole
                    // seconds; e.g. 95 seconds left is 950,000,000 ticks, giving 95. Only the
                    // minutes and seconds of the converted time are displayed.
                    System.DateTime disPlayTime = TimeUtil.Timestamp2Datetime(temp.Ticks / 10000000);

                    // On expiry the countdown is switched off in the model, so Update stops its
                    // work, and the buy button is swapped for its gray copy.
                    if (temp.Ticks <= 0)
                    {
                        ShakeYourPhoneModel.Instance.NeedProcCountDown = false;
                        UILabelCountDownTime.SetText("00:00");

                        // 时间耗尽之后,玩家可购买按钮要消失
                        BtnBuy.SetActive(false);
                        BtnBuyGray.SetActive(true);
                    }
                    else
                    {
                        UILabelCountDownTime.SetText(disPlayTime.ToString("mm:ss"));
                    }
                }
            }
        }

        // 刷新界面
        public void RefreshUI()
        {
            UILabelPlayerShakeTimes.SetText(PlayerShakeTimes.ToString());
        }

        public void OnClose(GameObject button)
        {
            SdkConnect.UNITY2SDK.instance.doStopCheckShake();
            UIManager.GetInstance.CloseWin(this, false);

            ShakeYourPhoneController.Instance.ReSet();
        }

        public void OnBtnYao(GameObject button)
        {
            // Checks the model's count, not PlayerShakeTimes. Disabling the collider ignores
            // further clicks until ActiveShake runs.
            if (IsCanShake && ShakeYourPhoneModel.Instance.ShakeInfoRep.Num > 0)
            {
                IsCanShake = false;
                BtnYao.GetComponent<BoxCollider>().enabled = false;

                ShakeYourPhoneNet.Instance.Send_UserDoShake();
                ClickMonitor.recordClick(ClickMonitorType.Shake_Yao);
            }
        }

        public void ActiveShake()
        {
            IsCanShake = true;
            BtnYao.GetComponent<BoxCollider>().enabled = true;
        }

        private void OnBtnGiveUp(GameObject button)
        {
            ShakeYourPhoneModel.Instance.StopCountDown();

            GetNewShakeInfoRep shakeInfo = ShakeYourPhoneModel.Instance.ShakeInfoRep;

            // Buys left are GetMaxBuyNum minus Status. For example, a maximum of 3 with Status 2
            // leaves 1, so a player with shakes left goes back to shaking; otherwise the panel
            // closes.
            if (ShakeYourPhoneModel.Instance.GetMaxBuyNum() - shakeInfo.Status > 0 && shakeInfo.Num > 0)
            {
                GoBackToPlayShakePanel();
            }
            else
            {
                OnClose(button);
            }
            ClickMonitor.recordClick(ClickMonitorType.Shake_GiveUp);
        }

        /// <summary>
        /// The model also calls this after a purchase. The tween replays, and the UIPanel is
        /// refreshed 0.4 seconds later, after the view switch.
        /// </summary>
        public void GoBackToPlayShakePanel()
        {
            ShowOtherUI();
            ActiveShake();
            PlayShakePanel.SetActive(true);
            RechargeGiftPanel.SetActive(false);

            BodyTweenScale.enabled = true;
            BodyTweenScale.ResetToBeginning();
            BodyTweenScale.PlayForward();

            DelayedTask.Instance.AddDelayedTask(() =>
            {
                GetComponent<UIPanel>().Refresh();
            }, 0.4f);
        }

        private void OnBtnBuy(GameObject button)
        {
            SOLMEREN.UserInfo.UserInfoController.Instance.ShowFcmMessageBox(UserOperation, null);
            ClickMonitor.recordClick(ClickMonitorType.Shake_buy);
        }

        public void UserOperation(GameObject o)
        {
            ShakeYourPhoneNet.Instance.Send_UserRecharge();
        }

        public void PlayShakeAnimation()
        {
            PlayerShakeTimes--;
            UILabelPlayerShakeTimes.SetText(PlayerShakeTimes.ToString());

            HideOtherUI();

            // Setting Idel to false starts the hand animation; the coroutine sets it back when the
            // animation ends.
            ShakeHandAnimator.SetBool("Idel", false);
            // 音效
            SoundCommon.PlayShake();

            StartCoroutine(WaitShakeHandFinsh());
        }

        private void HideOtherUI()
        {
            BtnClose.SetActive(false);
            SpriteTishi.SetActive(false);
            Tips.SetActive(false);
            BtnYao.SetActive(false);
            UILabelPlayerShakeTimes.gameObject.SetActive(false);
        }

        private void ShowOtherUI()
        {
            BtnClose.SetActive(true);
            SpriteTishi.SetActive(true);
            Tips.SetActive(true);
            BtnYao.SetActive(true);
            UILabelPlayerShakeTimes.gameObject.SetActive(true);
        }

        /// <summary>
        /// Polls once per frame: it yields a frame, and if the named state has not completed a full
        /// pass (normalizedTime above 1), it starts a fresh copy of itself.
        /// </summary>
        private IEnumerator WaitShakeHandFinsh()
        {
            yield return null;

            AnimatorStateInfo stateinfo = ShakeHandAnimator.GetCurrentAnimatorStateInfo(0);

            if (stateinfo.IsName("yaoyiyao02")
                && stateinfo.normalizedTime > 1)
            {
                ShakeHandAnimator.SetBool("Idel", true);

                PlayShakePanel.SetActive(false);

                NewShakeRep tempRep = ShakeYourPhoneModel.Instance.UserDoShakeRep;
                string reward = tempRep.Reward;
                // Splits the reward on colons and shows the second part; e.g. "x:30" shows 30, so
                // at least one colon is expected.
                string[] tempReward = reward.Split(':');
                UILabelRewardNum.SetText(tempReward[1]);

                //这里需要显示现价为原来的实际价格，不可以打折
                UILabelNowPrice.SetText(YLanguage.Translate("现价") + "：" + CfgModel.Instance.GetCfgMall(CfgModel.Instance.GetCfgNewShake(tempRep.BoxID).GoodsId).CostItemNum / 100 + YLanguage.Translate("元"));
                UILabelBeforePrice.SetText(YLanguage.Translate("原价") + "：" + tempRep.OldMoney + YLanguage.Translate("元"));

                BtnBuy.SetActive(true);
                BtnBuyGray.SetActive(false);
                RechargeGiftPanel.SetActive(true);

                BoxTitleSprite.spriteName = "Box_" + tempRep.BoxID;

                BodyTweenScale.enabled = true;
                BodyTweenScale.ResetToBeginning();
                BodyTweenScale.PlayForward();

                // 音效
                SoundCommon.PlayShakeOpenBox();

                // Ends CountTime seconds from now, from the box's config; the model stores this
                // end time for Update.
                double countTimeLeft = CfgModel.Instance.GetCfgNewShake(tempRep.BoxID).CountTime;
                System.DateTime countTime = System.DateTime.Now.AddSeconds(countTimeLeft);
                ShakeYourPhoneModel.Instance.StartCountDown(countTime);
            }
            else
            {
                StartCoroutine(WaitShakeHandFinsh());
            }
        }

        void OnDestroy()
        {
            SceneManager.UIUnusedAssets();
        }
    }
}
