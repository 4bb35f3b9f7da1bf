/*
 * Drives a panel that shows the combined count of items 103 and 104 and has a toggle button that
 * slides two item buttons in and out of view. Start wires the toggle and parks both buttons
 * offscreen at x 800, but skips this while Game reports either of two special modes. In that case
 * this panel does not register itself as the static instance. Hide and GetOne reach the panel only
 * through that static.
 */
using UnityEngine;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Lib;

namespace Demo.Common.View
{
    public class KuangBaoPanel : MonoBehaviour
    {
        public GameObject showGameObject;
        public GameObject buttonToggle;
        public UILabel labelTotalNum;
        public GameObject[] buttonKuangBaos;

        private bool isShow = false;
        private static KuangBaoPanel kuangbaoPanel = null;
        int mFrame = 0;
        void Start()
        {
            if(!Game.GetOne().isPlayingJuLong() && !Game.GetOne().isPlayingBingJing())
            {

                kuangbaoPanel = gameObject.GetComponent<KuangBaoPanel>();

                UIEventListener.Get(buttonToggle).onClick = ToggleShow;
                // x 800 is the hidden position, shared with the hide branch of ToggleShow.
                buttonKuangBaos[0].transform.localPosition = new Vector3(800, 0);
                buttonKuangBaos[1].transform.localPosition = new Vector3(800, 0);
            }

            showGameObject.SetActive(true);
        }
        int lastTotalNum = -1;
        void Update()
        {
            // This runs every 50th frame. lastTotalNum starts at -1, so the first check always
            // writes the label; later checks write it only when the summed count changes.
            if (mFrame++ % 50 == 0)
            {
                int totalNum = UserItems.GetCountById(103) + UserItems.GetCountById(104);
                if (lastTotalNum != totalNum)
                {
                    lastTotalNum = totalNum;
                    labelTotalNum.text = totalNum + "";
                }
            }
        }
        void ToggleShow(GameObject go)
        {
            isShow = !isShow;
            if (isShow)
            {
                buttonKuangBaos[0].transform.localPosition = new Vector3(-98, 1);
                buttonKuangBaos[1].transform.localPosition = new Vector3(-200, 1);
            }
            else
            {
                buttonKuangBaos[0].transform.localPosition = new Vector3(800, 0);
                buttonKuangBaos[1].transform.localPosition = new Vector3(800, 0);
            }
        }

        public static void Hide()
        {
            if (GetOne() != null)
            {
                // Setting isShow to true first makes ToggleShow always flip to hidden, whatever
                // the current state.
                GetOne().isShow = true;
                GetOne().ToggleShow(null);
            }
        }

        public static KuangBaoPanel GetOne()
        {
            if (kuangbaoPanel != null)
            {
                return kuangbaoPanel.GetComponent<KuangBaoPanel>();
            }
            return null;
        }
    }

}
