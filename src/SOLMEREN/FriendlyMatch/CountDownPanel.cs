/*
 * Shows a 3-2-1-0 start countdown and then a match clock. Start shows the countdown container with
 * the full play time in the label, then waits for the loading panel to close. That event starts
 * the CountDown coroutine, which shows each sprite for one second, hides the container and calls
 * SetEndTime with the play length in seconds. After that, Update rewrites the remaining time every
 * frame and hides this object once it reaches zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN;
using GalveDor;
using SOLMEREN.FriendlyMatch;
using SOLMEREN.Lib;
using System.Collections;

namespace SOLMEREN.FriendlyMatch
{
    public class CountDownPanel : MonoBehaviour
    {
        public UILabel labelRemainTime;
        /// <summary>
        /// Absolute deadline in DateTime ticks; 0 means no clock is running, and Update then does
        /// nothing.
        /// </summary>
        public long endTimeTick;

        //倒计时
        public GameObject Sprite3;
        public GameObject Sprite2;
        public GameObject Sprite1;
        public GameObject Sprite0;


        // Use this for initialization
        void Start()
        {
            Sprite0.transform.parent.gameObject.SetActive(true);
            TextAddFunc.SetText(this.labelRemainTime, TimeUtil.seconds2FormatStr(FriendlyMatchModel.Instance.PlayMinute * 60));
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.LoadingPanelClose, SetStartUserRank);

           
        }
        void OnDestroy()
        {
            // Must mirror the AddEventListener in Start so the message center stops calling
            // SetStartUserRank on a destroyed panel.
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.LoadingPanelClose, SetStartUserRank);
        }

        IEnumerator CountDown()
        {


            Sprite3.SetActive(true);

            yield return new WaitForSeconds(1);


            Sprite3.SetActive(false);
            Sprite2.SetActive(true);

            yield return new WaitForSeconds(1);


            Sprite2.SetActive(false);
            Sprite1.SetActive(true);

            yield return new WaitForSeconds(1);


            Sprite1.SetActive(false);
            Sprite0.SetActive(true);

            yield return new WaitForSeconds(1);

            Sprite0.SetActive(false);
            Sprite0.transform.parent.gameObject.SetActive(false);

            this.SetEndTime(FriendlyMatchModel.Instance.PlayMinute * 60);

        }

        void SetStartUserRank(object o)
        {
            StartCoroutine(CountDown());
        }


        public void SetEndTime(int lastTimeSec)
        {
            if (lastTimeSec == 0)
            {
                this.endTimeTick = 0;
            }
            else
            {
                // An int times a long gives a long, so the int does not overflow: 300 s adds 300 ×
                // 10,000,000 = 3,000,000,000 ticks.
                this.endTimeTick = DateTime.Now.Ticks + (lastTimeSec * TimeSpan.TicksPerSecond);
            }
        }

        void Update()
        {
            if (this.endTimeTick != 0)
            {
                // Integer division truncates, so 2.9 s left shows as 2, and the object hides as
                // soon as less than one full second remains.
                int remainTimeSec = (int)((this.endTimeTick - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond);
                TextAddFunc.SetText(this.labelRemainTime, TimeUtil.seconds2FormatStr(remainTimeSec));


                if (remainTimeSec <= 0)
                {
                    gameObject.SetActive(false);
                }
            }
        }
    }
}
