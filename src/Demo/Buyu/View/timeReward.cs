/*
 * Counts down to the next timed reward and switches the entry button to a claimable state when it
 * is due. The static rewardGameTime holds the current and target seconds. setColck stores new data
 * and, once the button exists, either hides everything (nextSec -1) or restarts the countdown. The
 * countdown is an iTween value tween from the remaining seconds to 0, and its updates write
 * gameTimeSec back, so TimeRewardPanel reads live progress from the same object.
 */
using Demo.Common.Model;
using Demo.Lib;
using UnityEngine;
using Demo.Common.Network;
using Demo.Common.View;
using System;

namespace Demo.Buyu.View
{
    public class TimeReward : MonoBehaviour
    {

        static public RewardGameTime rewardGameTime = new RewardGameTime();

        public GameObject timer;
        public GameObject timeReward_Panel;

        public GameObject ButtonShowInfo;
        public GameObject giftPic;
        /// <summary>
        /// Set in Start; until then setColck only stores the data, and Start applies it.
        /// </summary>
        static public GameObject thisGameObject = null;
        // Use this for initialization
        void Start()
        {
            UIEventListener.Get(this.ButtonShowInfo).onClick = this.ShowInfo;

            thisGameObject = this.gameObject;
            setColck(rewardGameTime);
        }

        static public void setColck(RewardGameTime RewardGameTimeTmp)
        {

            rewardGameTime = RewardGameTimeTmp;
            if (thisGameObject != null)
            {
                // A nextSec of 0 matches neither branch and leaves the display unchanged.
                if (rewardGameTime.nextSec == -1)
                {
                    thisGameObject.GetComponent<TimeReward>().finished();
                }
                else if (rewardGameTime.nextSec > 0)
                {
                    thisGameObject.GetComponent<TimeReward>().beginColck();
                }
            }
        }

        static public RewardGameTime getColck()
        {
            return rewardGameTime;
        }

        /// <summary>
        /// Formats remaining = nextSec - gameTimeSec as zero-padded HH:MM:SS; 3725 gives 01:02:05.
        /// Hours are not capped, so 100 hours prints 100.
        /// </summary>
        static public String toString()
        {
            String hour = (rewardGameTime.nextSec - rewardGameTime.gameTimeSec) / 3600 < 10 ? ("0" + (rewardGameTime.nextSec - rewardGameTime.gameTimeSec) / 3600) : ("" + (rewardGameTime.nextSec - rewardGameTime.gameTimeSec) / 3600);
            String min = (rewardGameTime.nextSec - rewardGameTime.gameTimeSec) % 3600 / 60 < 10 ? ("0" + (rewardGameTime.nextSec - rewardGameTime.gameTimeSec) % 3600 / 60) : ("" + (rewardGameTime.nextSec - rewardGameTime.gameTimeSec) % 3600 / 60);
            String sec = (rewardGameTime.nextSec - rewardGameTime.gameTimeSec) % 3600 % 60 < 10 ? ("0" + (rewardGameTime.nextSec - rewardGameTime.gameTimeSec) % 3600 % 60) : ("" + (rewardGameTime.nextSec - rewardGameTime.gameTimeSec) % 3600 % 60);
            return hour + ":" + min + ":" + sec;
        }

        public void beginColck()
        {

            // Any running value tween is stopped first so two countdowns never both write
            // gameTimeSec.
            iTween.Stop(this.gameObject, "value");
            // Because from and time are both the remaining seconds, the value falls by one per
            // second.
            iTween.ValueTo(this.gameObject, iTween.Hash(
                "from", rewardGameTime.nextSec - rewardGameTime.gameTimeSec
                , "to", 0
                , "time", rewardGameTime.nextSec - rewardGameTime.gameTimeSec
                , "onupdate", "OnUpdateTween"
                , "onupdatetarget", this.gameObject
                , "oncomplete", "ValComplete"
                , "oncompletetarget", this.gameObject
                ));
            if (TimeRewardPanel.isOpen)
            {
                timeReward_Panel.GetComponent<TimeRewardPanel>().show();
            }
            // The gift stops spinning while time remains; ValComplete turns it back on.
            if (rewardGameTime.nextSec > rewardGameTime.gameTimeSec)
            {
                giftPic.GetComponent<TweenRotation>().enabled = false;
            }
        }

        private void OnUpdateTween(float val)
        {
            // Truncating keeps gameTimeSec whole. At val 0 it equals nextSec, the condition
            // TimeRewardPanel uses to enable claiming.
            rewardGameTime.gameTimeSec = rewardGameTime.nextSec - (int)val;
            timer.GetComponent<UILabel>().text = toString();
        }

        private void ValComplete()
        {
            if (TimeRewardPanel.isOpen)
            {
                timeReward_Panel.GetComponent<TimeRewardPanel>().show();
            }
            giftPic.GetComponent<TweenRotation>().enabled = true;
            timer.GetComponent<UILabel>().text = "可领取";
        }


        public void ShowInfo(GameObject button)
        {
            timeReward_Panel.GetComponent<TimeRewardPanel>().show();
        }

        public void finished()
        {
            timeReward_Panel.GetComponent<TimeRewardPanel>().OnClose(null);
            if (thisGameObject != null)
            {
                thisGameObject.SetActive(false);
            }
        }
    }
}
