/*
 * Shows a 22-second betting countdown. The panel activates, and the label counts from 22 down to 1
 * once per second, with a clock sound on 3, 2 and 1. The panel hides itself when the count ends.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Demo.ForestBall.Model;

namespace Demo.ForestBall.View
{
    public class ClockPanel : MonoBehaviour
    {
        public UILabel currentTimer;
        //给时间
        public void ShowTimer()
        {
            this.gameObject.SetActive(true);
            StartCoroutine(SetTimer(22));
        }

        //开始计时
        IEnumerator SetTimer(int second)
        {
        


            for (int i = second; i > 0; i--)
            {
                currentTimer.text = i + "";
                if (i <= 3)
                {
                    SoundForestBall.PlayClock();
                }
                yield return new WaitForSeconds(1);
            }

 
            this.gameObject.SetActive(false);
        }

        
    }
}
