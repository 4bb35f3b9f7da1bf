/*
 * Opens the shake panel only when the player still has buys and shakes left, and otherwise shows a
 * toast; it also keeps the panel reference that the model uses. The buy limit is checked first, so
 * a player out of both sees the buy-limit message.
 */
using UnityEngine;
using SOLMEREN.Common.View;
using SOLMEREN.UserInfo;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using Msg;

namespace SOLMEREN.ShakeYourPhone
{
    public class ShakeYourPhoneController : Singleton<ShakeYourPhoneController>
    {
        private ShakePanel shakePanelInstance = null;
        public ShakePanel ShakePanelInstance
        {
            get { return shakePanelInstance; }
            set { shakePanelInstance = value; }
        }

        /// <summary>
        /// Destroys the panel's object and clears the reference; a panel is expected to exist.
        /// </summary>
        public void ReSet()
        {
            Object.Destroy(shakePanelInstance.gameObject);
            shakePanelInstance = null;
        }

        /// <summary>
        /// The pushed panel is set up through SetActivityUI; if the cast fails, the reference stays
        /// null and Init is skipped.
        /// </summary>
        private void ShowShakePanel()
        {
            shakePanelInstance = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.ShakePanel, true, false) as ShakePanel;
            SetActivityUI();
        }

        public void SetActivityUI()
        {
            if (shakePanelInstance != null)
            {
                shakePanelInstance.Init();
            }
        }

        // 打开面板时,判断是否满足打开条件.(如果可购买次数为0,给出提示,如果摇一摇次数为0,给出提示)
        public void DoOpenShakePanel()
        {
            GetNewShakeInfoRep shakeInfo = ShakeYourPhoneModel.Instance.ShakeInfoRep;

            if (ShakeYourPhoneModel.Instance.GetMaxBuyNum() - shakeInfo.Status <= 0)
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg(16000012), MessageToast.speed.normal, "FFFFFF");
            }
            else if (shakeInfo.Num <= 0)
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg(16000011), MessageToast.speed.normal, "FFFFFF");
            }

            else
            {
                ShowShakePanel();
            }
        }
    }
}
