/*
 * A popup for buying the YuanBao currency. It opens at most one copy at a time and starts an SDK
 * payment when a charge button is clicked. Show creates the panel only while the static instance
 * is null. Start then wires the close button, the first-recharge button and every entry in
 * chargeBtn. Each charge button sends the same payment request and then closes the panel through
 * Close, which clears instance so a later Show builds a fresh panel.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;
using DG.Tweening;
using Demo.Buyu.Model;
using Demo.Buyu.Network;

namespace Demo.Common.View
{
    public class Window_MallYuanBaoPanel : MonoBehaviour
    {
        /// <summary>
        /// Holds the open panel, or null when none exists. Show tests it and Close resets it.
        /// </summary>
        public static GameObject instance = null;

        public GameObject FirstRechargeBtn;
        public GameObject CloseBtn;
        public GameObject[] chargeBtn;
        private void Start()
        {
            UIEventListener.Get(CloseBtn).onClick = Close;
            UIEventListener.Get(FirstRechargeBtn).onClick = FirstRecharge;
            for (int i = 0; i < chargeBtn.Length; i++)
            {
                UIEventListener.Get(chargeBtn[i]).onClick = OnCharge;
            }
        }

        public static void Show()
        {
            if (instance == null)
            {
                GameObject go = ResManager.getOne().Load(ResKey.Common_Window_MallYuanBaoPanel, string.Empty) as GameObject;
                instance = GameObject.Instantiate(go);
                // The panel is parented under the shared UI resolution root, and its local
                // transform is then reset. This places it at the root's origin with unit scale and
                // no rotation.
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
                instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
                instance.GetComponent<UIPanel>().sortingOrder = 400;
            }
        }

        private void Close(GameObject go)
        {
            // Cleared before Destroy so that Show, which checks for null, can open the panel again
            // at once.
            instance = null;
            Destroy(gameObject);
        }

        private void FirstRecharge(GameObject go)
        {
            Close(go);
        }

        private void OnCharge(GameObject go)
        {
            // OnCharge ignores which button was clicked, so every entry in chargeBtn starts the
            // same purchase.
            OnChargeYuanBao();
            Close(go);
        }

        public static void OnChargeYuanBao()
        {
            // The request is built from fixed values plus the current role id. Nothing in it
            // depends on the clicked button.
            SdkConnect.SdkPay.SignPay(new Common.Network.paySign() { channel_type = 1,
                UserID = UserInfo.Role.Id, BuyThingsID = 26, BuyNum = 1 });

        }
    }
}
