/*
 * Holds the last seven-days reply and answers per-day lookups from it. SetData stores the message
 * and turns its completion and state arrays into item lists through ArrayUtil. It then posts a
 * red-dot event carrying 1 only when the current day's state is 1. GetDate turns the registration
 * time into a calendar label for a given day.
 */
using System;
using System.Collections.Generic;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using UnityEngine;
namespace SOLMEREN.SevenDays
{
    public class SevenDaysModel : Singleton<SevenDaysModel>
    {
        public Msg.HappySevenDaysRep SevenData;
        List<CommonItemNum> TaskCompletions;
        List<CommonItemNum> TaskStates;

        /// <summary>
        /// Set by SevenDaysNet from the reply's Tag, to 0 or 1.
        /// </summary>
        public int states;

        public void SetData(Msg.HappySevenDaysRep data)
        {
            SevenData = data;
            TaskCompletions = ArrayUtil.GetItemList(data.TaskCompletion);
            TaskStates = ArrayUtil.GetItemList(data.TaskState);
            int a = 0;
            // data.Days is taken as the current day. A missing day gives -1, so the event carries
            // 0.
            if (GetTaskStatus(data.Days) == 1)
            {
                a = 1;
            }
            MessageCenter.Instance.PostEvent(eGameLogicEventType.SevenRedDotStatusChange, a);

        }
        /// <summary>
        /// Returns the completion value whose itemId equals day, or -1 when none matches. The loop
        /// does not stop early, so with duplicates the last match wins. SetData must have run
        /// first.
        /// </summary>
        public int GetTaskStatusNum(int day)
        {
            int num = -1;

            foreach (CommonItemNum item in TaskCompletions)
            {
                if (item.itemId == day)
                {
                    // itemNum goes through its string form to become an int.
                    num = int.Parse(item.itemNum.ToString());
                }
            }

            return num;
        }
        public int GetTaskStatus(int day)
        {
            int num = -1;

            foreach (CommonItemNum item in TaskStates)
            {
                if (item.itemId == day)
                {
                    num = int.Parse(item.itemNum.ToString());
                }
            }
            return num;
        }

        public string GetDate(int days)
        {
            DateTime time = new DateTime(1970, 1, 1);
            // RegistrationTime is Unix seconds, with no time-zone conversion. Day 1 gives the
            // registration date itself, and day 3 gives two days later.
            DateTime now = time.AddSeconds(SevenData.RegistrationTime).AddDays(days - 1);
            // The custom format is "M" and "d", each followed by a translated marker.
            return now.ToString("M" + YLanguage.Translate("月") + "d" + YLanguage.Translate("日") + "");
        }
    }
}
