/*
 * Batches click records and sends them to a report endpoint. recordClick appends each click code
 * and a timestamp multiplied by 1000 to a shared static string. reportClick runs every 5 seconds
 * from Start; it posts that string with the user id and cps id to ChannelAddress plus
 * "/report/button", then empties the string. Reporting stops if Define.DataReportOpen is 0 or if a
 * reply contains "close", and a "close" reply also stops recording.
 */
using UnityEngine;
using SOLMEREN.Lib;
using System.Collections.Generic;

namespace SOLMEREN.Common.View
{
    public class ClickMonitor : MonoBehaviour
    {
        /// <summary>
        /// Static, so a "close" reply turns recording off for every caller for the rest of the
        /// process.
        /// </summary>
        static bool isReport = true;
        static string log = string.Empty;

        public static ClickMonitor instance;

        void Start()
        {
            instance = this;
            InvokeRepeating("reportClick", 0, 5);
        }

        void reportClick()
        {
            if (SOLMEREN.Lib.Define.DataReportOpen == 0)
            {
                YLog.Log("服务器点击监控报告状态为：关闭 ");
                // This check comes before the empty-buffer test, so the schedule stops even when
                // nothing was recorded.
                this.CancelInvoke("reportClick");
                return;
            }

            if (log == string.Empty)
                return;

            string url = string.Format(SOLMEREN.Lib.Define.ChannelAddress + "/report/button");
            Dictionary<string, string> param = new Dictionary<string, string>();
            param.Add("user_id", Singleton<UserInfo.UserInfoModel>.Instance.Id + string.Empty);
            param.Add("cps_id", ProductSetting.cpsId + string.Empty);
            param.Add("data", log);
            StartCoroutine(NetUtil.HttpPost(url, param, delegate(string result)
            {
                if (result.IndexOf("close") >= 0)
                {
                    isReport = false;
                    YLog.Log("收到关闭点击监控报告 ");
                    this.CancelInvoke("reportClick");
                }
            }));
            // The buffer is cleared as soon as the post starts, not when the reply arrives. Clicks
            // recorded during the request go to the next batch, and a failed post loses its batch.
            log = string.Empty;
        }

        public static void recordClick(ClickMonitorType cmt)
        {
            if (isReport)
            {
                // Example: code 5 with a timestamp of 12 appends "5:12000|", so the buffer is a
                // run of code:time entries, each ending in "|".
                string _timestamp = TimeUtil.GetTimeStamp() * 1000 + "|";
                log = log + (int)cmt + ":" + _timestamp;
            }
        }
    }
}
