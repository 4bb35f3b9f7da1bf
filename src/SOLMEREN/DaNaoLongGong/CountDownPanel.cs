/*
 * Runs a five-second on-screen countdown in two labels that always show the same value. Each
 * enable resets the labels to 5 and sets the end time five seconds ahead. Update checks the time
 * only every tenth frame, and hides the panel's GameObject once the end time has passed.
 */
using UnityEngine;
using SOLMEREN.Lib;

namespace SOLMEREN.DaNaoLongGong
{
    public class CountDownPanel : MonoBehaviour
    {
        public UILabel LabTimer1;
        public UILabel LabTimer2;

        private System.DateTime EndTime;
        /// <summary>
        /// Frame counter that limits the time check to once every ten frames.
        /// </summary>
        private int frameCount = 0;

        void OnEnable()
        {
            GalveDor.TextAddFunc.SetText(LabTimer1, "5");
            GalveDor.TextAddFunc.SetText(LabTimer2, "5");

            this.EndTime = System.DateTime.Now.AddSeconds(5);
        }

        // Update is called once per frame
        void Update()
        {
            ++frameCount;
            if (frameCount == 10)
            {
                frameCount = 0;


                System.TimeSpan delt = this.EndTime - System.DateTime.Now;

                // Integer division cuts the remaining time down to whole seconds. For example, 2.7
                // s becomes 2.
                System.DateTime date = TimeUtil.Timestamp2Datetime(delt.Ticks / System.TimeSpan.TicksPerSecond);

                if (delt.Ticks <= 0)
                {
                    this.gameObject.SetActive(false);
                }
                else
                {
                    // One is added so the count never shows 0 while time still remains. The value
                    // is then capped at 5.
                    float second = date.Second + 1;
                    if (second >= 5)
                    {
                        second = 5;
                    }

                    GalveDor.TextAddFunc.SetText(LabTimer1, second.ToString());
                    GalveDor.TextAddFunc.SetText(LabTimer2, second.ToString());
                }
            }

        }
    }
}
