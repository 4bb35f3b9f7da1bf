/*
 * Holds the shake feature's state: the latest server replies, the countdown end time that
 * ShakePanel polls, and the red-dot flag. Replies from ShakeYourPhoneNet land here. Shake and
 * purchase replies also drive the open panel through the controller's panel reference. CheckRedDot
 * posts a change event only when the badge state flips.
 */
using System;
using UnityEngine;
using SOLMEREN.UserInfo;
using SOLMEREN.Common.View;
using SOLMEREN.Common.Model;
using SOLMEREN.Common;
using Msg;

namespace SOLMEREN.ShakeYourPhone
{
    public class ShakeYourPhoneModel : Singleton<ShakeYourPhoneModel>
    {
        private bool nowCanShowRedDot = false;
        /// <summary>
        /// Last value posted. ResetModelData sets it to false, so after a reset only a true result
        /// posts an event.
        /// </summary>
        private bool lastCanShowRedDot = false;

        /// <summary>
        /// ShakePanel.Update reads this each frame. StartCountDown sets it together with the end
        /// time; StopCountDown and expiry clear it.
        /// </summary>
        private bool needProcCountDown = false;
        private System.DateTime endTime;

        private ShakeRecharge userShakeRechargeRep = null; // 玩家购买反馈信息
        private GetNewShakeInfoRep shakeInfoRep = null; // 玩家摇一摇次数相关信息
        private NewShakeRep userDoShakeRep = null; // 玩家摇一摇返回结果

        public bool IconCanShowRedDot
        {
            get
            {
                return nowCanShowRedDot;
            }
            set
            {
                nowCanShowRedDot = value;
            }
        }

        public void ResetModelData()
        {
            lastCanShowRedDot = false;
            needProcCountDown = false;
        }

        public bool NeedProcCountDown
        {
            get { return needProcCountDown; }
            set { needProcCountDown = value; }
        }

        public System.DateTime EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }

        public GetNewShakeInfoRep ShakeInfoRep
        {
            get { return shakeInfoRep; }
            set { shakeInfoRep = value; }
        }

        public NewShakeRep UserDoShakeRep
        {
            get { return userDoShakeRep; }
            set { userDoShakeRep = value; }
        }

        public void StopCountDown()
        {
            needProcCountDown = false;
        }

        public void StartCountDown(System.DateTime tempTime)
        {
            needProcCountDown = true;
            endTime = tempTime;
        }

        // 保存玩家信息
        public void SetUserInfo(GetNewShakeInfoRep temp)
        {
            shakeInfoRep = temp;
            CheckRedDot();
        }

        public void ProcUserShakeRep(NewShakeRep temp)
        {
            userDoShakeRep = temp;

            ShakePanel panelInstance = ShakeYourPhoneController.Instance.ShakePanelInstance;
            // Tag 1 is a win: the info is requested again so the counts are current, and the
            // animation plays. Any other tag re-enables shaking and shows the message for MsgId.
            if (temp.Tag == 1) // 恭喜获得礼物
            {
                // 再次请求信息，刷新玩家信息
                ShakeYourPhoneNet.Instance.Send_GetShakeUserInfo();

                // 请求到结果之后,再播放动画
                if (null != panelInstance)
                {
                    panelInstance.PlayShakeAnimation();
                }
            }
            else
            {
                // 摇一摇操作可以再次使用
                if (null != panelInstance)
                {
                    panelInstance.ActiveShake();
                }
                MessageToast.Show(CfgModel.Instance.GetErrMsg(temp.MsgId), MessageToast.speed.normal, "FFFFFF");
            }
        }

        /**玩家购买反馈(所在面板,打开面板部分逻辑)**/
        public void ProcUserShakeRechargeRep(ShakeRecharge temp)
        {
            // 奖励通用界面
            string reward = userDoShakeRep.Reward;
            OpenGift.Show(reward, default(Vector3), OpenGift.TitleType.normol, string.Empty, 0, null, "领 取", false, 0, true, false);

            userShakeRechargeRep = temp;
            ShakeYourPhoneNet.Instance.Send_GetShakeUserInfo();

            ShakePanel panelInstance = ShakeYourPhoneController.Instance.ShakePanelInstance;
            if (null != panelInstance)
            {
                // Decides using the Status of the purchase reply and the cached shake count. With
                // buys and shakes left the panel returns to shaking; otherwise it closes.
                if (GetMaxBuyNum() - userShakeRechargeRep.Status > 0 && shakeInfoRep.Num > 0)
                {
                    panelInstance.GoBackToPlayShakePanel();
                }
                else
                {
                    panelInstance.OnClose(null);
                }
            }
        }

        public int GetMaxBuyNum()
        {
            int temp = 0; // 最大可购买次数
            // The switch chooses between two configured limits: ShakeMaxBuyNum when on,
            // ShakeLimitBuyNum when off.
            if (SwitchStatusModel.Instance.GetSwitchStatu(UserInfo.SwitchType.ShakeBuyState))
            {
                temp = CfgModel.Instance.GetCfg_ShakeMaxBuyNum();
            }
            else
            {
                temp = CfgModel.Instance.GetCfg_ShakeLimitBuyNum();
            }

            return temp;
        }

        private bool CanShowRedDot_Icon()
        {
            bool temp = false;

            // 每一次充值成功之后，立马会请求一次玩家摇一摇的信息刷新界面

            int maxBuyNum = GetMaxBuyNum(); // 最大可购买次数
            // Needs shakeInfoRep to be set. For example, a limit of 3 with Status 1 and Num 2
            // gives true, while Status 3 or Num 0 gives false.
            if (maxBuyNum - shakeInfoRep.Status > 0 && shakeInfoRep.Num > 0)
            {
                temp = true;
            }

            return temp;
        }

        public void CheckRedDot()
        {
            nowCanShowRedDot = CanShowRedDot_Icon();

            if (nowCanShowRedDot != lastCanShowRedDot)
            {
                lastCanShowRedDot = nowCanShowRedDot;
                // The event payload is 1 when the badge should show and 0 when it should hide.
                int redType = nowCanShowRedDot == true ? 1 : 0;
                MessageCenter.Instance.PostEvent(eGameLogicEventType.ShakeRedDotStatusChange, redType);
            }
        }
    }
}
