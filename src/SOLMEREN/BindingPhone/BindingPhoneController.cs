/*
 * Opens the phone-binding panel through UIManager and keeps a reference to it, so other code can
 * close it or refresh its timer. Show first logs a tracking point tagged with gopanel. OnClose and
 * Change do nothing once CancelPanel has cleared the reference.
 */
using UnityEngine;
using SOLMEREN;

namespace SOLMEREN.BindingPhone
{
    public class BindingPhoneController : Singleton<BindingPhoneController>
    {
        private BindingPhonePanel BindingPhonepanel;
        public bool isYouXiang = false;
        /// <summary>
        /// gopanel is used only as the tracking value.
        /// </summary>
        public void Show(int gopanel = 2)
        {
            BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Panel_BingPhoneShow, gopanel.ToString());
            BindingPhonepanel = (BindingPhonePanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.BindingPhonePanel, true, true);
            SetUI();
        }
        public void OnClose()
        {
            if (BindingPhonepanel != null)
            {
                BindingPhonepanel.OnClose(null);
            }
        }
        public void CancelPanel()
        {
            BindingPhonepanel = null;
        }
        void SetUI()
        {
            if (BindingPhonepanel != null)
            {
            }
        }
        public void Change()
        {
            if (BindingPhonepanel != null)
            {
                BindingPhonepanel.ChangeTime();
            }
        }
    }
}
