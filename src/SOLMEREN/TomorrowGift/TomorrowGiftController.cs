/*
 * Keeps the single open gift panel reference and drives it. ShowPanel pushes the panel and fills
 * it, and the model's countdown and refresh callbacks reach it through UpdataTimes and RefreshUI.
 * Every method except CancelPanel checks the reference for null first, so those callbacks do
 * nothing to the panel when none is open.
 */
using UnityEngine;

namespace SOLMEREN.TomorrowGift
{
    public class TomorrowGiftController : Singleton<TomorrowGiftController>
    {
        public TomorrowGiftPanel tomorrowGiftPanel;
        public void ShowPanel()
        {
            // The pushed panel is cast with as, so a panel of another type leaves the reference
            // null and SetUI then does nothing.
            tomorrowGiftPanel = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.TomorrowGiftPanel, true, false) as TomorrowGiftPanel;
            SetUI();
        }
        public void CancelPanel()
        {

            // Unlike the other methods this one does not check for null, so ShowPanel must have
            // run first.
            GameObject.Destroy(tomorrowGiftPanel.gameObject);
            tomorrowGiftPanel = null;
        }
        void SetUI()
        {
            if (tomorrowGiftPanel != null)
            {
                tomorrowGiftPanel.SetInfo();
            }
        }
        public void RefreshUI()
        {
            if (tomorrowGiftPanel != null)
            {
                // On day 7 the panel is closed instead of restarting its countdown.
                if (TomorrowGiftModel.Instance.Tomorrowdata.Days == 7)
                {
                    CloseWindow();
                }
                else
                {
                    tomorrowGiftPanel.StartCoroutine(tomorrowGiftPanel.startCountDown());
                }

            }
        }
        public void CloseWindow()
        {
            if(tomorrowGiftPanel != null)
            {
                tomorrowGiftPanel.OnClose(null);
            }
        }
        public void UpdataTimes(int times)
        {
            if (tomorrowGiftPanel != null)
            {
                tomorrowGiftPanel.SetTimes();
            }
            // The lobby menu and the button are updated even when the gift panel is closed, and
            // the button only while its object is active.
            if (Lobby.LobbyController.Instance.GetFunctionMenu() != null)
            {
                Lobby.LobbyController.Instance.GetFunctionMenu().SetTomorrowTimes();
            }
            if (BtnTomorrow.Instance != null && BtnTomorrow.Instance.gameObject.activeSelf)
            {
                BtnTomorrow.Instance.SetTomorrowTimes();
            }
        }
    }
}
