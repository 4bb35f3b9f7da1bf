/*
 * Shows a tips window whose close button cannot be clicked for the first three seconds. The button
 * label shows the seconds left until the button unlocks.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;
using System;

namespace Demo.Common.View
{
    public class NewbieGuideDaoDanTipsPanel : MonoBehaviour
    {

        public static GameObject instance = null;
        public GameObject CloseBtn;
        public UILabel labelButtonText;
        private long countdownEndTicks;
        /// <summary>
        /// Countdown length in seconds; 0 or less skips both the lock and the label updates.
        /// </summary>
        private int countdownSec = 3;

        // Use this for initialization
        void Start()
        {
            if (countdownSec > 0)
            {
                // DateTime ticks are 100 ns each, so 10,000,000 ticks make one second.
                countdownEndTicks = DateTime.Now.Ticks + countdownSec * 10000000L;
                // Moving the collider center far away takes it out from under the button, so
                // clicks miss it. Update puts it back at zero when time is up.
                CloseBtn.GetComponent<BoxCollider>().center =  Vector3.one * 10000;
            }

            UIEventListener.Get(CloseBtn).onClick = Close;
        }

        private void Close(GameObject go)
        {
            GameObject.Destroy(this.gameObject);
        }

        void Update()
        {
            if (countdownSec > 0)
            {
                if (DateTime.Now.Ticks > countdownEndTicks)
                {
                    labelButtonText.text = "我知道了";
                    CloseBtn.GetComponent<BoxCollider>().center = Vector3.zero;
                }
                else
                {
                    // Integer division rounds down, so with 2.5 s left the label shows 2, and
                    // during the last second it shows 0.
                    long leftSec = (countdownEndTicks - DateTime.Now.Ticks) / 10000000;
                    labelButtonText.text = "我知道了(" + leftSec + ")";
                }
            }
        }

        public static void Show()
        {
            // A second Show while instance is set does nothing.
            if (instance == null)
            {
                GameObject Prefab = ResManager.getOne().Load(ResKey.Common_Window_NewbieDaoDanTipsPanel, string.Empty) as GameObject;
                instance = GameObject.Instantiate(Prefab) as GameObject;
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
                instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
                instance.GetComponent<UIPanel>().sortingOrder = 400;
            }

        }
    }
}
