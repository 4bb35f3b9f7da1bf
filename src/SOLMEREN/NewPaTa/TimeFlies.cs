/*
 * Counts down on a UILabel to endtime, which is in DateTime ticks, and asks for the treasure
 * status once the time has run out.
 */
using SOLMEREN.Lib;
using System;
using UnityEngine;

namespace SOLMEREN.NewPaTa
{
    public class TimeFlies : MonoBehaviour
    {
        [HideInInspector]
        public long endtime;

        void Start()
        {
        }

        void Update()
        {
            if ((endtime - DateTime.Now.Ticks) >= 0)
            {
                gameObject.GetComponent<UILabel>().text = TimeUtil.seconds2FormatStr2((endtime - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond);

            }
            else
            {
                // Tick division truncates toward zero, so from 0 to just under 2 seconds past
                // endtime the quotient is 0 or -1, and in every frame of that window the status
                // request is sent and the treasure UI is refreshed again.
                if (((endtime - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond) > -2)
                {
                    gameObject.GetComponent<UILabel>().text = "00:00:00";
                    Singleton<NewPaTaNet>.Instance.Send_GetTreasureStatusReqId();
                    Singleton<NewPaTaController>.Instance.RefreshTreasureUI();
                }
                else
                {
                    gameObject.GetComponent<UILabel>().text = "00:00:00";
                }
            }

        }
    }
}
