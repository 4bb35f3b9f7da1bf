/*
 * Every two seconds, refreshes a ping label, coloured from green towards red by the delay, and a
 * local-time clock label. The ServerTime object is fetched once, when the component is created.
 */
using System;
using System.Linq;
using UnityEngine;
using Demo.Common.Network;
using Demo.Buyu;
using Demo.Buyu.Logic;

namespace Demo.Common.View
{
    public class WidgetPing : MonoBehaviour
    {
        public UILabel pingValue;
        public UILabel labelTime;

        public float time;
        public int intTime;
        private int once;
        Demo.Buyu.Logic.ServerTime st = Demo.Buyu.Logic.ServerTime.GetOne();

        void Update()
        {
            time += Time.deltaTime;
            intTime = (int)time;
            if (st != null)
            {
                // intTime is the whole seconds accumulated so far: 4.3 gives 4, which passes, and
                // once blocks repeats for the rest of second 4. Because once starts at 0, the
                // first refresh comes at second 2.
                if (intTime % 2 == 0)
                {
                    if (intTime != once)
                    {
                        pingValue.text = st.GetNetDelay() + "ms";
                        int ms = Mathf.Min(1000, (int)st.GetNetDelay());
                        // The delay is capped at 1000 ms, so 250 ms gives red 0.25 and green 0.75.
                        pingValue.color = new Color(ms / 1000f,1- ms / 1000f,0);
                        labelTime.text = DateTime.Now.ToString("HH:mm");
                        once = intTime;
                    }
                }

            }

        }
    }
}
