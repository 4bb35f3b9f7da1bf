/*
 * Shows a tips window with three alternative bodies, chosen by the cate argument to Show. Its
 * close and submit buttons can be locked for the delayClose seconds. Show creates the single
 * instance if needed and sets its countdown and body. Start then fixes the end time and locks the
 * buttons, and Update counts down on all three labels and unlocks them. Buttons 1 and 2 only close
 * the window; button 3 calls JingJiChangButton.goTo first.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;
using System;

namespace Demo.Common.View
{
    public class TaskDanTouTipsPanel : MonoBehaviour
    {

        public static GameObject instance = null;
        public GameObject SubmitBtn1;
        public GameObject SubmitBtn2;
        public GameObject SubmitBtn3;
        public GameObject CloseBtn;
        public GameObject body1;
        public GameObject body2;
        public GameObject body3;
        public UILabel labelButtonText1;
        public UILabel labelButtonText2;
        public UILabel labelButtonText3;
        /// <summary>
        /// Defaults to 0, so there is no lock unless Show passes a positive delayClose.
        /// </summary>
        private int countdownSec = 0;
        private long countdownEndTicks;

        // Use this for initialization
        void Start()
        {
            UIEventListener.Get(CloseBtn).onClick = Close;
            UIEventListener.Get(SubmitBtn1).onClick = onBtn1;
            UIEventListener.Get(SubmitBtn2).onClick = onBtn2;
            UIEventListener.Get(SubmitBtn3).onClick = onBtn3;
            // Unity runs Start after Show has returned, so it sees the countdown Show set. All
            // four buttons lose their hit area until Update restores it.
            if (countdownSec > 0)
            {
                countdownEndTicks = DateTime.Now.Ticks + countdownSec * 10000000L;
                CloseBtn.GetComponent<BoxCollider>().center = Vector3.one * 10000;
                SubmitBtn1.GetComponent<BoxCollider>().center = Vector3.one * 10000;
                SubmitBtn2.GetComponent<BoxCollider>().center = Vector3.one * 10000;
                SubmitBtn3.GetComponent<BoxCollider>().center = Vector3.one * 10000;
            }

        }

        /// <summary>
        /// cate 2 and 3 pick body2 and body3, and any other value, including the default 1, shows
        /// body1. Math.Max keeps the longer countdown when Show is called again with a shorter
        /// delay: 5 and then 2 leaves 5.
        /// </summary>
        public static void Show(int cate = 1, int delayClose = 0)
        {
            if (instance == null)
            {
                GameObject Prefab = ResManager.getOne().Load(ResKey.Common_Window_TaskDanTouTipsPanel, string.Empty) as GameObject;
                instance = GameObject.Instantiate(Prefab) as GameObject;
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
                instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
                instance.GetComponent<UIPanel>().sortingOrder = 400;
            }
            instance.GetComponent<TaskDanTouTipsPanel>().countdownSec = Math.Max(instance.GetComponent<TaskDanTouTipsPanel>().countdownSec, delayClose);
            instance.GetComponent<TaskDanTouTipsPanel>().body1.SetActive(false);
            instance.GetComponent<TaskDanTouTipsPanel>().body2.SetActive(false);
            instance.GetComponent<TaskDanTouTipsPanel>().body3.SetActive(false);
            switch (cate)
            {
                case 2: instance.GetComponent<TaskDanTouTipsPanel>().body2.SetActive(true); break;
                case 3: instance.GetComponent<TaskDanTouTipsPanel>().body3.SetActive(true); break;
                default: instance.GetComponent<TaskDanTouTipsPanel>().body1.SetActive(true); break;
            }
        }

        private void onBtn1(GameObject go)
        {
            Close(go);
        }

        /// <summary>
        /// Acts only in the JingDian_1 game type. It shows the loading window, sends the
        /// leave-table request and sets Proc.autoJumpTo30.
        /// </summary>
        public static void goToRoom30(GameObject go)
        {
            if (Game.GetOne().GetGameType() == Model.GameType.JingDian_1)
            {
                Window_Loading.show(0f, string.Empty);
                GameCommonRequestSender.Request_LEAVE_GAME_TABLE_REQUEST();
                Buyu.Controller.Proc.autoJumpTo30 = true;
            }
        }

        private void onBtn2(GameObject go)
        {
            Close(go);
        }

        private void onBtn3(GameObject go)
        {
            // goTo runs before Close, while this object still exists.
            JingJiChangButton.goTo();
            Close(go);
        }

        private void Close(GameObject go)
        {
            // Clearing instance lets the next Show build a new window.
            instance = null;
            Destroy(this.gameObject);
        }

        void Update()
        {
            if (countdownSec > 0)
            {
                // Once the end time has passed, every frame rewrites the plain labels and restores
                // all four colliders.
                if (DateTime.Now.Ticks > countdownEndTicks)
                {
                    labelButtonText1.text = "我知道了";
                    labelButtonText2.text = "我知道了";
                    labelButtonText3.text = "前去挑战";
                    CloseBtn.GetComponent<BoxCollider>().center = Vector3.zero;
                    SubmitBtn1.GetComponent<BoxCollider>().center = Vector3.zero;
                    SubmitBtn2.GetComponent<BoxCollider>().center = Vector3.zero;
                    SubmitBtn3.GetComponent<BoxCollider>().center = Vector3.zero;
                }
                else
                {
                    // Converts ticks to whole seconds, rounding down, as in
                    // NewbieGuideDaoDanTipsPanel.
                    long leftSec = (countdownEndTicks - DateTime.Now.Ticks) / 10000000;
                    labelButtonText1.text = "我知道了(" + leftSec + ")";
                    labelButtonText2.text = "我知道了(" + leftSec + ")";
                    labelButtonText3.text = "前去挑战(" + leftSec + ")";
                }
            }
        }
    }
}
