/*
 * Holds the data for one kill-boss activity: reward strings and descriptions per target, parsed
 * from the activity's detail config, and which targets' rewards are claimed. SetData must run
 * after the base model has stored this activity's config and set its id. SetUserData runs on each
 * user-info reply or progress update. It refreshes the open panel and counts toward the base
 * model's collection total.
 */
using System;
using System.Collections.Generic;
using SOLMEREN;
using SOLMEREN.Common;
using SOLMEREN.NewPaTa;
using SOLMEREN.Lib;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

namespace SOLMEREN.NewPaTa {
	public class KillBossModel : SOLMEREN.NewPaTa.NewPaTaActivityBaseModel
	{
        const NewPaTaActivitiesType type = NewPaTaActivitiesType.KillBoss;


        /// <summary>
        /// All three maps are keyed by the target id from each config entry's "id" field.
        /// </summary>
        Dictionary<int, string> rewardMap = new Dictionary<int, string>();
        Dictionary<int, bool> rewardGetted = new Dictionary<int, bool>();
        Dictionary<int, string> desc = new Dictionary<int, string>();
        int targetNum;

        public static KillBossModel GetOne(int id)
        {
            // Throws if the id was never registered or belongs to another model type, since the
            // lookup uses the indexer and a direct cast.
            return (KillBossModel)Singleton<NewPaTaActivityBaseModel>.Instance.activityModelMap[id];
        }

        public override void SetData()
        {
            detailConfig = GetDetailConfig();
            JsonData jsonData = JsonMapper.ToObject(detailConfig);
            JsonData configJson = jsonData["config"];
            // Parses the "config" array; a repeated id overwrites the earlier entry.
            foreach (JsonData item in configJson)
            {
                int targetId = int.Parse(item["id"].ToString());
                rewardMap[targetId] = item["rewardList"].ToString();
                desc[targetId] = item["taskDescription"].ToString();
            }
        }

        public void SetUserData(string json)
        {
            JsonData dataJson = JsonMapper.ToObject(json);
            // "RewardGetStatus" holds claimed target ids separated by '|', so "1|3" marks targets
            // 1 and 3; an empty string marks none. Entries are only ever set to true here.
            string GetStatus = dataJson["RewardGetStatus"].ToString();
            if (GetStatus != string.Empty)
            {
                string[] ss = GetStatus.Split('|');
                for (int i = 0; i < ss.Length; i++)
                {
                    rewardGetted[int.Parse(ss[i])] = true;
                }
            }
            //每次都需要刷新
            if (null != Singleton<NewPaTaActivityController>.Instance.GetChildActivityPanel(id))
            {
                // Refreshes only when the controller has a cached panel for this activity; after
                // the controller's ReSet none is returned.
                Singleton<NewPaTaActivityController>.Instance.GetChildActivityPanel(id).Refresh();
            }
            // 完成一个检测一次
            Singleton<NewPaTaActivityBaseModel>.Instance.currentCollectionNum++;
            // Posts the collect event only on the call that makes the count equal needWaitNum.
            // Progress updates also pass through here, so later calls push the count past it and
            // do not post again.
            if (Singleton<NewPaTaActivityBaseModel>.Instance.needWaitNum == Singleton<NewPaTaActivityBaseModel>.Instance.currentCollectionNum)
            {
                SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.NewPaTaActivityCollect, null);
            }
        }
        public override void CheckRedDot()
		{
			// Clears this model's own flag before the base compares the aggregate red-dot state.
			canShowRedDot = false;
			base.CheckRedDot();
		}

        public void SetProgressData(string json)
        {
            // Progress updates reuse the user-info path, including the panel refresh and the
            // collection count increment.
            SetUserData(json);
        }

        public Dictionary<int, string> GetItemListData()
        {
            return rewardMap;
        }

        public string GetItemDesc(int targetId)
        {
            string desc = string.Empty;
            
            // Throws KeyNotFoundException for a target id that SetData did not load.
            desc = this.desc[targetId];

            return desc;
        }

        public bool GetRewardGetted(int targetId)
        {
            // A target missing from the map counts as not claimed.
            return rewardGetted.ContainsKey(targetId) && rewardGetted[targetId];
        }

        public RewardState GetTaskState(int targetId)
        {
            if (GetRewardGetted(targetId)) return RewardState.finish;
            return RewardState.tasking;
        }

        public List<CommonItemNum> GetTaskRewardList(int targetId)
        {
            // Same precondition as GetItemDesc: the target must exist in rewardMap.
            return ArrayUtil.GetItemList(rewardMap[targetId]);
        }

    }
}
