/*
 * Shows a tip panel whose label text comes from the charge popup config; show does nothing while
 * that config's popupStatus is false. The panel is created once under the UI root and only
 * restacked on later calls. Its close button destroys it and clears instance, so the next show
 * creates it again.
 */
using UnityEngine;
using Demo.Common.Controller;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Lib;

namespace Demo.Common.View
{
    public class Window_WXTips : MonoBehaviour
    {

        public GameObject ButtonClose;
        public GameObject WXLabel;

        void Start()
        {
            UIEventListener.Get(ButtonClose).onClick = OnClose;
            // The text is read once in Start, so a config change while the panel is open is not
            // shown.
            WXLabel.GetComponent<UILabel>().text = Handle_CMD_CHARGEPOPUP_STATUS_REP.chargePopupConfig.popupWeixin;
        }
        public static GameObject instance = null;

        public static Window_WXTips GetOne()
        {
            return instance.GetComponent<Window_WXTips>();
        }

        public static void show( )
        {
            if (!Handle_CMD_CHARGEPOPUP_STATUS_REP.chargePopupConfig.popupStatus)
            {
                return;
            }
            if (instance == null)
            {
                GameObject obj = ResManager.getOne().Load(ResKey.Common_Window_WXTipsPanel, string.Empty) as GameObject;
                instance = GameObject.Instantiate(obj) as GameObject;
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
            }
            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400;
        }
        void OnClose(GameObject button)
        {
            instance = null;

            GameObject.Destroy(gameObject);
        }
    }
}
