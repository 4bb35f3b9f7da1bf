/*
 * Singleton that holds all new-activity configs and per-activity models, and is also the base
 * class of those models. The list reply goes to ProcActivityCfgList, which clears everything and
 * requests one config per activity. Each config reply goes to SetCommonData, which stores the
 * config, builds the model for its type and requests user info. Subclass instances get their own
 * empty copies of the dictionaries, so the getters read through Singleton Instance, keyed by the
 * model's id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SOLMEREN;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using LitJson;
using UnityEngine;

namespace SOLMEREN.NewPaTa
{
    public class NewPaTaActivityBaseModel : Singleton<NewPaTaActivityBaseModel>
    {
        //等待返回个数
        public int needWaitNum = 0;
        /// <summary>
        /// Incremented by each model in SetUserData and reset to 0 by ClearAll.
        /// </summary>
        public int currentCollectionNum = 0;
        //最后一次的红点状态
		private bool lastCanShowRedDot = false;

        /// <summary>
        /// Activity id of a model instance; SetCommonData sets it before SetData, which depends on
        /// it.
        /// </summary>
        protected int id;

        public bool canShowRedDot;

        protected string detailConfig = string.Empty;

        protected Dictionary<int, Activity_Daily_Config> configMap = new Dictionary<int, Activity_Daily_Config>();

        /// <summary>
        /// Filled only on the singleton instance; maps an activity id to its model.
        /// </summary>
        public Dictionary<int, SOLMEREN.NewPaTa.NewPaTaActivityBaseModel> activityModelMap = new Dictionary<int, NewPaTaActivityBaseModel>();

        /// <summary>
        /// Activity id to activity type, taken from the list reply.
        /// </summary>
        public Dictionary<int, int> CfgListMap = new Dictionary<int, int>();

        /// <summary>
        /// 获取配置表
        /// </summary>
        /// <param name="json"></param>

        public void ProcActivityCfgList(string json)
        {
            JsonData dataJson = JsonMapper.ToObject(json);
            // Clears before parsing, so a malformed reply leaves the maps empty or only partly
            // filled when the exception is rethrown.
            ClearAll();
            try
            {
                for (int i = 0; i < dataJson.Count; i++)
                {
                    int id = int.Parse(dataJson[i]["ID"].ToString());
                    int type = int.Parse(dataJson[i]["ActivityType"].ToString());
                    CfgListMap[id] = type;
                }
            }
            catch (Exception)
            {

                YLog.Error("sb server 传错误json：----ActivityAvailableListRepId" + json);
                 throw;
            }
            // Counts the array entries of the reply, so 3 entries expect 3 collection increments
            // from the models.
            needWaitNum = dataJson.Count;
            YLog.Log("needWaitNum:"+needWaitNum);

            foreach (var item in CfgListMap)
            {
                // One single-config request per stored id; each reply arrives in SetCommonData.
                Singleton<NewPaTaActivityNet>.Instance.Send_Activity_Cfg_Single(item.Key, item.Value);
            }
            
        }

        /// <summary>
        /// 主信息 包含通用数据 各活动详情数据
        /// </summary>
        /// <param name="json"></param>
        public void SetCommonData(string json)
        {
            bool needUserInfo = false;
            JsonData dataJson = JsonMapper.ToObject(json);

            Activity_Daily_Config config = new Activity_Daily_Config();
            try
            {
                config.id = int.Parse(dataJson["ID"].ToString());
                config.festivalName = dataJson["FestivalName"].ToString();
                config.title = dataJson["Title"].ToString();
                config.description = dataJson["Description"].ToString();
                config.startTime = Convert.ToDateTime(dataJson["StartTime"].ToString());
                config.endTime = Convert.ToDateTime(dataJson["EndTime"].ToString());
                config.ActivityStatus = int.Parse(dataJson["ActivityStatus"].ToString());
                config.activityType = int.Parse(dataJson["ActivityType"].ToString());
                config.config = dataJson["Config"].ToString();
                config.dayReset = int.Parse(dataJson["DayReset"].ToString());
                config.hotType = int.Parse(dataJson["HotType"].ToString());
                config.sort = int.Parse(dataJson["Sort"].ToString());
                config.TanChuangSort = int.Parse(dataJson["TanChuangSort"].ToString());
            }
            catch (Exception)
            {
                // A parse failure logs and returns, so nothing from this reply is stored and no
                // model is made.
                YLog.Error("sb server 传错误json：----ActivityAvailableListSingleRepId" + json);
                return;
            }
           

            // Stored before the model is built, because SetData and Send_Activity_UserInfo read
            // the config back through GetDetailConfig and GetTypeById.
            configMap[config.id] = config;

            NewPaTaActivityBaseModel model = null;

            NewPaTaActivitiesType type = (NewPaTaActivitiesType)(config.activityType);
            switch (type)
            {
                case NewPaTaActivitiesType.KillBoss:
                    needUserInfo = true;
                    model = new KillBossModel();
                    break;
                default:
                    // Types without a model are dropped from configMap, so they never appear in
                    // GetConfigMap.
                    configMap.Remove(config.id);
                    return;
            }

            // id has to be set before SetData, which looks up the detail config by it.
            model.id = config.id;
            activityModelMap[config.id] = model;

            model.SetData();

            if (!needUserInfo)
            {
                return;
            }
            Singleton<NewPaTaActivityNet>.Instance.Send_Activity_UserInfo(config.id);
            
        }

        public virtual void SetData()
        {

        }




        public virtual void CheckRedDot()
		{
			// True when any registered model has its canShowRedDot flag set.
			var nowCanShowRedDot = CanShowRedDotOutside();
            //只有状态发生改变才推送
			if(nowCanShowRedDot != lastCanShowRedDot)
			{
				// lastCanShowRedDot is updated only when the aggregate value changes.
				lastCanShowRedDot = nowCanShowRedDot;

                int reshrop = (nowCanShowRedDot ? 1 : 0);
			}
		}

        public NewPaTaActivitiesType GetTypeById(int id)
        {
            // Returns None for an id with no stored config, such as one removed by SetCommonData
            // or RemoveClosedActivity.
            if (!Singleton<NewPaTaActivityBaseModel>.Instance.configMap.ContainsKey(id))
            {
                return NewPaTaActivitiesType.None;
            }
            else
            {
                return (NewPaTaActivitiesType)Singleton<NewPaTaActivityBaseModel>.Instance.configMap[id].activityType;
            }
        }

        /// <summary>
        /// 清除节日活动
        /// </summary>
        public void RemoveClosedActivity(int activityId)
        {
            if (configMap.ContainsKey(activityId))
            {
                configMap.Remove(activityId);
            }
            if (activityModelMap.ContainsKey(activityId))
            {
                activityModelMap.Remove(activityId);
            }
        }

        public virtual void OnMyDestroy()
        {
            
        }

        public void ClearAll()
        {
            needWaitNum = 0;
            currentCollectionNum = 0;
            // Models get OnMyDestroy before the maps are cleared.
            foreach (var item in activityModelMap)
            {
                item.Value.OnMyDestroy();
            }
            CfgListMap.Clear();
            configMap.Clear();
            activityModelMap.Clear();
        }

        /// <summary>
        /// 转换成key+ID 格式数据用于刷新页面使用
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, Activity_Daily_Config> GetConfigMap()
        {

            List<Activity_Daily_Config> newListConfig = new List<Activity_Daily_Config>();
            //特殊页签排序
            Dictionary<int, Activity_Daily_Config> newDicConfig = new Dictionary<int, Activity_Daily_Config>();
            newListConfig.Clear();
            newDicConfig.Clear();
            foreach (var item in Singleton<NewPaTaActivityBaseModel>.Instance.configMap.Values)
            {
                newListConfig.Add(item);
            }
            // Sorts ascending by sort, then the loop inserts from the last element back, so the
            // highest sort is inserted first: sort values 3, 1, 2 give insertion order 3, 2, 1.
            newListConfig.Sort(new Activity_Daily_ConfigCompear());
            for (int k = newListConfig.Count - 1; k >= 0; k--)
            {
                newDicConfig[newListConfig[k].id] = (newListConfig[k]);
            }
            return newDicConfig;
        }

        public int GetFirstTanChuangActivityID()
        {
            int id = 0;
            int score = 0;
            foreach (var item in Singleton<NewPaTaActivityBaseModel>.Instance.configMap.Values)
            {
                // Only a strictly greater TanChuangSort wins. Ties keep the first one enumerated,
                // and a map with no value above 0 returns 0. Values 2, 5, 5 give the id with the
                // first 5.
                if(item.TanChuangSort > score)
                {
                    score = item.TanChuangSort;
                    id = item.id;
                }
            }
            return id;
        }

        public Activity_Daily_Config GetConfig()
        {
            // These getters use the indexer, so they throw if the model's id has no stored config.
            return Singleton<NewPaTaActivityBaseModel>.Instance.configMap[(int)id];
        }

        public string GetDetailConfig()
        {
            return Singleton<NewPaTaActivityBaseModel>.Instance.configMap[(int)id].config;
        }


        //红点提示
        public bool CanShowRedDotOutside()
        {
            foreach (var model in Singleton<NewPaTaActivityBaseModel>.Instance.activityModelMap)
            {
                if (model.Value.canShowRedDot)
                {
                    return true;
                }
            }
            return false;
        }

        //状态
        public int GetActivityStatus()
        {
            return Singleton<NewPaTaActivityBaseModel>.Instance.configMap[(int)id].ActivityStatus;
        }

        public DateTime GetStartTime()
        {
            return Singleton<NewPaTaActivityBaseModel>.Instance.configMap[(int)id].startTime;
        }

        public DateTime GetEndTime()
        {
            return Singleton<NewPaTaActivityBaseModel>.Instance.configMap[(int)id].endTime;
        }

        public virtual string GetTimeString()
        {
            // In a .NET custom format '/' is the culture's date separator, so the output can use
            // another separator.
            string startTime = GetStartTime().ToString("yyyy/MM/dd");
            string endTime = GetEndTime().ToString("yyyy/MM/dd");
            return startTime + "~" + endTime;
        }
        //抽奖奖励显示格式
        public string GetTimeLottery()
        {
            string startTime = GetStartTime().ToString("M月d日");
            string endTime = GetEndTime().ToString("M月d日");
            return startTime + "-" + endTime;
        }



        public string GetTagName()
        {
            return Singleton<NewPaTaActivityBaseModel>.Instance.configMap[(int)id].festivalName;
        }
        public string GetDescription()
        {
            return Singleton<NewPaTaActivityBaseModel>.Instance.configMap[(int)id].description;
        }

        public string GetTitle()
        {
            return Singleton<NewPaTaActivityBaseModel>.Instance.configMap[(int)id].title;
        }

        public bool CanShow()
        {
            return true;
        }

        public class Activity_Daily_ConfigCompear : System.Collections.Generic.IComparer<Activity_Daily_Config>
        {
            public int Compare(Activity_Daily_Config p1, Activity_Daily_Config p2)
            {
                // Compares only the sort field; List.Sort is not stable, so the order among equal
                // sort values is unspecified.
                return p1.sort.CompareTo(p2.sort);
            }
        }



    }
}
