/*
 * A mode-selection panel with three buttons. Start gives each button a click handler and a shared
 * press handler. One click handler opens the arena panel through HallController, one shows a toast
 * instead of opening anything, and the classic button's handler has an empty body. Pressing any of
 * the three buttons turns on that button's child named clickXiaoGuo.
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
    public class Window_ModelListPanel : MonoBehaviour
    {
        public GameObject JingdianButton;
        public GameObject DuikangButton;
        public GameObject TiaozhanButton;
        // Use this for initialization
        void Start()
        {
            UIEventListener.Get(JingdianButton).onClick = EnterJingDianPanel;
            UIEventListener.Get(JingdianButton).onPress = onPressShowXiaoGuo;
            UIEventListener.Get(TiaozhanButton).onClick = EnterTiaozhanPanel;
            UIEventListener.Get(TiaozhanButton).onPress = onPressShowXiaoGuo;
            UIEventListener.Get(DuikangButton).onClick = EnterDuikangPanel;
            UIEventListener.Get(DuikangButton).onPress = onPressShowXiaoGuo;

        }

        public void EnterJingDianPanel(GameObject Button)
        {
        }
        public void EnterDuikangPanel(GameObject Button)
        {
            // This button opens the arena panel through the hall controller's singleton.
            HallController.GetOne().ShowJingJiChangPanel();
        }
        public void EnterTiaozhanPanel(GameObject Button)
        {
            // No panel opens here. Only a fast toast is shown, with the given colour code.
            MessageToast.Show("未到开启时间", MessageToast.speed.fast, "[73BDEE]");
        }

        /// <summary>
        /// This handler is shared by all three buttons, so the clicked object decides whose child
        /// is switched on.
        /// </summary>
        public void onPressShowXiaoGuo(GameObject Button, bool isPressed)
        {
            // The effect is only switched on when the button goes down. This handler never
            // switches it off again on release.
            if (isPressed)
            {
                Button.transform.Find("clickXiaoGuo").gameObject.SetActive(true);
            }
        }
    }
}
