/*
 * Shows a countdown in seconds. Each time the shown second changes, it asks the server for all bet
 * totals, and from 3 down it also plays a tick sound. CountDownStart activates the panel and
 * stores the end time in DateTime ticks. Update derives the seconds left each frame and
 * deactivates the panel once they reach -1.
 */
using System;
using UnityEngine;
using Demo.NiuZai.Network;
using Demo.NiuZai.Model;

namespace Demo.NiuZai.View
{
    public class ClockPanel : MonoBehaviour
    {
        public UILabel labelLastSecond;

        private int lastSecond;//上次秒数

        private long endTime;//倒计时结束时间


        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            long now = DateTime.Now.Ticks;
            // A tick is 100 ns, so a second is 10,000,000 ticks. Division truncates toward zero,
            // so up to one second past the end still shows 0, and -1 appears only after that.
            int secound = (int)((endTime - now) / 10000000);
            secound = Mathf.Max(-1, secound);//小于0显示-1

            if (secound == -1)
            {
                this.gameObject.SetActive(false);//隐藏倒计时面板
            }
            if (secound != lastSecond)
            {
                lastSecond = secound;

                this.labelLastSecond.text = lastSecond.ToString();

                RequestSender.Instance.Send_GET_ALL_BET_GOLD_ARRAY_REQUEST();

                if(lastSecond<4){
                    SoundNiuZai.PlayDaoJiShi();
                }
            }
        }

        public void Clear()
        {
            this.gameObject.SetActive(false);
        }
        /// <summary>
        /// 倒计时时间
        /// </summary>
        /// <param name="time">秒数</param>
        public void CountDownStart(int time)
        {
            this.gameObject.SetActive(true);
            endTime = DateTime.Now.Ticks + time * 10000000L;
        }
    }
}
