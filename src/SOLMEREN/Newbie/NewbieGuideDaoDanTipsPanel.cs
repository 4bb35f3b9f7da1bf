/*
 * Shows a tips popup whose close button cannot be clicked for countdownSec seconds. Start pushes
 * the button's collider center 10000 units away per axis, and Update shows the remaining seconds
 * until the deadline passes, then moves the collider back. Show pushes the panel through
 * UIManager.
 */
using System;
using UnityEngine;
using SOLMEREN.Lib;

namespace SOLMEREN.Newbie
{
    public class NewbieGuideDaoDanTipsPanel : BasePanel
    {
        public static GameObject instance = null;

        public GameObject CloseBtn = null;

        public UILabel labelButtonText;

        private long countdownEndTicks;
        private int countdownSec = 3;


        void Start()
        {

            if (countdownSec > 0)
            {
                // DateTime ticks are 100 ns, so 10,000,000 ticks equal one second; 3 s gives
                // 30,000,000 ticks.
                countdownEndTicks = System.DateTime.Now.Ticks + countdownSec * 10000000L;
                CloseBtn.GetComponent<BoxCollider>().center = Vector3.one * 10000;
            }

            UIEventListener.Get(CloseBtn).onClick = Close;
        }

        void Close(GameObject go)
        {
            GameObject.Destroy(this.gameObject);
        }

        void Update()
        {
            // countdownSec never changes, so after expiry this branch keeps resetting the label
            // and collider every frame.
            if (countdownSec > 0)
            {
                if (System.DateTime.Now.Ticks > countdownEndTicks)
                {
                    labelButtonText.text = "我知道了";
                    CloseBtn.GetComponent<BoxCollider>().center = Vector3.zero;
                }
                else
                {
                    // Integer division truncates: with 1.4 s left the label shows 1.
                    long countval = (countdownEndTicks - System.DateTime.Now.Ticks) / 10000000;
                    labelButtonText.text = YLanguage.Format("我知道了") + "(" + countval + ")";
                }
            }
        }

        public static void Show()
        {
            UIManager.GetInstance.PushPanel(UIPanelTypeEnum.NewbieDaoDanTipsPanel, true, true);
            return;
        }

    }
}
