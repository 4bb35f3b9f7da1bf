/*
 * Pages a help scroll view sideways using three buttons. currentIndex counts page steps of
 * offsetUnit (1136), and closing resets the index and hides the panel.
 */
using UnityEngine;

namespace Demo.ShuiHuZhuan.View
{
    /// <summary>
    /// 帮助界面
    /// </summary>
    public class HelpPanel : MonoBehaviour
    {

        public GameObject buttonClose;
        public GameObject buttonLeft;
        public GameObject buttonRight;

        public GameObject scrollView;
        /// <summary>
        /// 当前第几页
        /// </summary>
        int currentIndex = 0;

        /// <summary>
        /// 每次翻页的偏移量
        /// </summary>
        int offsetUnit = 1136;

        // Use this for initialization
        void Start()
        {
            UIEventListener.Get(buttonClose).onClick = onClose;
            UIEventListener.Get(buttonLeft).onClick = onLeft;
            UIEventListener.Get(buttonRight).onClick = onRight;
        }

        public void onLeft(GameObject go)
        {
            currentIndex++;
            // SpringPanel eases scrollView toward x = currentIndex × 1136 with strength 8. Two
            // left clicks from 0 target 2272, and right clicks lower the index, so a target can
            // also be negative.
            SpringPanel.Begin(this.scrollView, new Vector3(currentIndex * offsetUnit, 0, 0), 8);
        }

        public void onRight(GameObject go)
        {
            currentIndex--;
            SpringPanel.Begin(this.scrollView, new Vector3(currentIndex * offsetUnit, 0, 0), 8);
        }

        public void onClose(GameObject go)
        {
            currentIndex = 0;
            this.gameObject.SetActive(false);
        }

        public void Show()
        {
            this.gameObject.SetActive(true);
        }
    }
}
