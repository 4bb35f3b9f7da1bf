/*
 * Keeps the client's list of running operations activities and builds one model per activity from
 * server JSON. ProcActivityCfgList resets all state, records each id and type, sets how many
 * per-activity replies to wait for, and requests each activity's config. SetCommonData handles one
 * such config: it filters it, stores it and creates a type-specific subclass model. Shared state
 * lives on the Singleton<ActivityBaseModel> instance. Subclass models read their config, times and
 * texts through its configMap using their own id, and their red-dot flags are OR-ed there.
 * ActivityCollect is posted once the collected count meets the number still expected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.Main;
using SOLMEREN.UserInfo;
using LitJson;
using UnityEngine;
namespace SOLMEREN.Activity
{
    /// <summary>
    /// Every subclass instance also carries these fields and maps, but the code below mostly
    /// reaches them through Singleton&lt;ActivityBaseModel&gt;.Instance, so the singleton's copies
    /// are the ones that fill up.
    /// </summary>
    public class ActivityBaseModel : Singleton<ActivityBaseModel>
    {
        public int needWaitNum = 0; // 所有活动总数
        public int currentCollectionNum = 0; // 所有活动已收集消息(需要其他服务器返回数据)计数
        bool lastCanShowRedDot = false;// 上一次红点状态
        /// <summary>
        /// Subclasses cache their GetDetailConfig string here in SetData before parsing it.
        /// </summary>
        protected string detailConfig = string.Empty; // 运营活动配置
        /// <summary>
        /// Set in SetCommonData on each created model; every getter below uses it as the key into
        /// the singleton's configMap, so those getters throw KeyNotFoundException once the entry is
        /// removed.
        /// </summary>
        protected int id; // 运营活动id
        public bool canShowRedDot; //是否能够显示红点

        public Dictionary<int, Activity_Daily_Config> configMap = new Dictionary<int, Activity_Daily_Config>();//只用存储配置  ACT010 运营活动配置表
        public Dictionary<int, ActivityBaseModel> activityModelMap = new Dictionary<int, ActivityBaseModel>();//运营活动model
        public Dictionary<int, int> CfgListMap = new Dictionary<int, int>(); // 活动id，type

        public ActivityBaseModel()
        {
        }

        /// <summary>
        /// 收到 活动id列表
        /// </summary>
        /// <param name="json"></param>
        public void ProcActivityCfgList(string json)
        {
            // If parsing throws here, ClearAll has not yet run and the previous activities stay in
            // place; once ClearAll runs, old models get OnMyDestroy and both counters restart at
            // zero.
            JsonData jsondata = JsonMapper.ToObject(json);
            this.ClearAll();
            try
            {
                // Each element needs ID and ActivityType; a later element with the same ID
                // overwrites the type stored for an earlier one.
                for (int i = 0; i < jsondata.Count; i++)
                {
                    int id = int.Parse(jsondata[i]["ID"].ToString());
                    int activityType = int.Parse(jsondata[i]["ActivityType"].ToString());
                    this.CfgListMap[id] = activityType;
                }
            }
            catch (Exception)
            {
                YLog.Error("sb server 传错误json：----ActivityAvailableListRepId" + json);
                // The exception is rethrown after logging, leaving CfgListMap with only the
                // elements parsed before the bad one and needWaitNum at zero.
                throw;
            }
            // The wait target is the element count of the list; SetCommonData lowers it for
            // activities it drops and raises currentCollectionNum for ones that need no further
            // data.
            needWaitNum = jsondata.Count;
            YLog.Log("<color=red>needWaitNum:</color>" + needWaitNum);

            // Reset before the loop and set again only if some listed activity has type value 36.
            SeaGoldActivityCtrl.Instance.isOpenSeaGold = false;
            //用于预兼容多个activityID的情况
            foreach (var item in CfgListMap)
            {
                // One config request is sent per distinct id, together with its type.
                Singleton<ActivityNet>.Instance.Send_Activity_Cfg_Single(item.Key, item.Value);
                if (item.Value == 36) SeaGoldActivityCtrl.Instance.isOpenSeaGold = true;
            }
            //进行下次活动检查
            MessageCenter.Instance.PostEvent(eGameLogicEventType.SeaGodActivityRedDotChange, null);
        }

        /// <summary>
        /// 保存活动各个活动的配置信息
        /// </summary>
        /// <param name="json"></param>
        public void SetCommonData(string json)
        {
            // Handles one activity's config: validate it, filter by startUID, register it, build
            // the typed model, then either count it as collected or request its user data.
            Debug.Log("<color=green>activity json:" + json + "</color>");
            bool isOpenActivity = false; //是否需要打开活动
            JsonData jsondata = JsonMapper.ToObject(json);

            //活动基本信息
            Activity_Daily_Config config = new Activity_Daily_Config();

            // Every field read here is required; on any missing or unparsable field the reply is
            // logged and dropped, and the counters are left as they were.
            try
            {
                config.id = int.Parse(jsondata["ID"].ToString());
                config.festivalName = jsondata["FestivalName"].ToString();
                config.title = jsondata["Title"].ToString();
                config.description = jsondata["Description"].ToString();
                // Convert.ToDateTime parses with the current culture's date format.
                config.startTime = Convert.ToDateTime(jsondata["StartTime"].ToString());
                config.endTime = Convert.ToDateTime(jsondata["EndTime"].ToString());
                config.ActivityStatus = int.Parse(jsondata["ActivityStatus"].ToString());
                config.activityType = int.Parse(jsondata["ActivityType"].ToString());
                config.config = jsondata["Config"].ToString();
                config.dayReset = int.Parse(jsondata["DayReset"].ToString());
                config.hotType = int.Parse(jsondata["HotType"].ToString());
                config.sort = int.Parse(jsondata["Sort"].ToString());
                config.TanChuangSort = int.Parse(jsondata["TanChuangSort"].ToString());
            }
            catch (Exception)
            {
                YLog.Error("sb server 传错误json：----ActivityAvailableListSingleRepId" + json);
                return;
            }

            bool belowStartUID = false;
            try
            {
                // Config is the activity's inner JSON; if it is not valid JSON or has no startUID,
                // the exception is swallowed and the activity is kept.
                JsonData detailData = JsonMapper.ToObject(config.config);
                // A skipped event is no longer expected, so needWaitNum is lowered below.
                if (Singleton<UserInfoModel>.Instance.Id < int.Parse(detailData["startUID"].ToString()))
                {
                    belowStartUID = true;
                }
            }
            catch (Exception)
            {
            }
            // Example: with user Id 1000 and startUID 5000 the activity is skipped and never
            // reaches configMap or activityModelMap.
            if (belowStartUID)
            {
                ReduceWaitNum();
                return;
            }

            // Stored before SetData runs, because subclass SetData reads its config through
            // GetDetailConfig from this map.
            this.configMap[config.id] = config;

            ActivityBaseModel activityBaseModel = null;
            // isOpenActivity true means the model needs a per-user data request; false means the
            // config alone is enough and the activity counts as collected at once.
            switch ((ActivitiesType)config.activityType)
            {
                case ActivitiesType.KillFish:
                    isOpenActivity = true;
                    activityBaseModel = new KillFishModel();
                    break;

                case ActivitiesType.TotalRecharge:
                    isOpenActivity = true;
                    activityBaseModel = new TotalRechargeModel();
                    break;

                case ActivitiesType.LoginReward:
                    isOpenActivity = true;
                    activityBaseModel = new LoginRewardModel();
                    break;

                case ActivitiesType.MagicStore:
                    isOpenActivity = true;
                    activityBaseModel = new MagicStoreModel();
                    break;

                case ActivitiesType.UseSKill:
                    isOpenActivity = true;
                    activityBaseModel = new TreasureGiftModel();
                    break;

                case ActivitiesType.Lottery:
                    isOpenActivity = true;
                    activityBaseModel = new LotteryModel();
                    break;
                case ActivitiesType.RushDaJiang:
                    isOpenActivity = true;
                    activityBaseModel = new RushDaJiangModel();
                    break;

                case ActivitiesType.baiJinXunBao:
                    isOpenActivity = false;
                    activityBaseModel = new BaiJinXunBaoModel();
                    break;
                case ActivitiesType.duiHuanMa:
                    isOpenActivity = false;
                    activityBaseModel = new DuiHuanMaModel();
                    break;
                case ActivitiesType.v6ZhiSheng:
                    isOpenActivity = false;
                    activityBaseModel = new V6ZhiShengModel();
                    break;
                case ActivitiesType.huoDongYuGao:
                    isOpenActivity = false;
                    activityBaseModel = new HuoDongYuGaoModel();
                    break;
                case ActivitiesType.TimeLimitedGiftBag:
                    {
                        isOpenActivity = true;
                        activityBaseModel = new TimeLimitedGiftBagModel();
                    }
                    break;
                case ActivitiesType.ZaJinDan://砸金蛋
                    isOpenActivity = true;
                    // The only model here whose constructor receives the id; the id is also
                    // assigned below like for the others.
                    activityBaseModel = new ZaJinDanModel(config.id);
                    break;
                case ActivitiesType.RechargeByDay:
                    {
                        isOpenActivity = true;
                        activityBaseModel = new RechargeByDayModel();
                    }
                    break;
                case ActivitiesType.SuperCoupon:
                    {
                        isOpenActivity = true;
                        activityBaseModel = new SuperCouponModel();
                    }
                    break;

                case ActivitiesType.PaoBeiGiftPanel:
                    {
                        isOpenActivity = true;
                        activityBaseModel = new PaoBeiGiftModel();
                    }
                    break;
                case ActivitiesType.UserLevelGiftPanel:
                    {
                        isOpenActivity = true;
                        activityBaseModel = new UserLevelGiftModel();
                    }
                    break;
                case ActivitiesType.BuyuRankGiftPanel:
                    {
                        isOpenActivity = true;
                        activityBaseModel = new BuyuRankGiftModel();
                    }
                    break;
                case ActivitiesType.JiZi:
                    {
                        isOpenActivity = true;
                        activityBaseModel = new JiZiModel();
                    }
                    break;
                case ActivitiesType.ChouDaJiang:
                    {
                        isOpenActivity = true;
                        activityBaseModel = new ChouDaJiangModel();
                    }
                    break;
                case ActivitiesType.DouEBa:
                    {
                        isOpenActivity = true;
                        activityBaseModel = new DouEBaModel();
                    }
                    break;
                case ActivitiesType.ActivityType_JinZhuJiangFu:
                    {
                        isOpenActivity = true;
                        activityBaseModel = new JinZhuJiangFuModel();
                    }
                    break;
                case ActivitiesType.ActivityType_ShenMiBaoZang:
                    {
                        isOpenActivity = true;
                        activityBaseModel = new ShenMiBaoZangModel();
                    }
                    break;
                case ActivitiesType.ActivityType_KaiXinYingDaJiang:
                    {
                        isOpenActivity = true;
                        activityBaseModel = new KaiXinYingDaJiangModel();
                    }
                    break;
                case ActivitiesType.ActivityType_HuanXinQuBuYu:
                    {
                        isOpenActivity = true;
                        activityBaseModel = new HuanXinQuBuYuModel();
                    }
                    break;
                case ActivitiesType.GiantShark:
                    {
                        isOpenActivity = true;
                        activityBaseModel = new GiantSharkModel();
                        Debug.LogError("config.activityType --> " + config.activityType);
                    }
                    break;
                default:
                    {
                        // An unknown type is undone: its config is removed and it stops counting
                        // towards needWaitNum.
                        configMap.Remove(config.id);
                        ReduceWaitNum();
                        return;
                    }
            }
            // id must be set before SetData, since GetDetailConfig and the other getters key on
            // it.
            activityBaseModel.id = config.id;
            activityModelMap[config.id] = activityBaseModel;
            activityBaseModel.SetData();

            if (!isOpenActivity)
            {
                // Example: with needWaitNum 3 and two activities already collected, this third one
                // makes the counts equal and ActivityCollect is posted.
                Singleton<ActivityBaseModel>.Instance.currentCollectionNum++;
                if (Singleton<ActivityBaseModel>.Instance.needWaitNum == Singleton<ActivityBaseModel>.Instance.currentCollectionNum)
                {
                    //先打开 SeaGod 活动,保存基础信息
                    MessageCenter.Instance.PostEvent(eGameLogicEventType.ActivityCollect, null);
                }
            }
            else//需要发消息获取数据
            {
                // Nothing is counted here for this activity; only the request for its user data is
                // sent.
                Singleton<ActivityNet>.Instance.Send_Activity_UserInfo(config.id);
            }
        }
        /// <summary>
        /// Called when an expected activity is dropped. Example: needWaitNum 3 and
        /// currentCollectionNum 2 become 2 and 2, so ActivityCollect is posted without waiting for
        /// the dropped one.
        /// </summary>
        private void ReduceWaitNum()
        {
            ActivityBaseModel instance = Singleton<ActivityBaseModel>.Instance;
            instance.needWaitNum--;
            if (instance.needWaitNum == instance.currentCollectionNum)
            {
                MessageCenter.Instance.PostEvent(eGameLogicEventType.ActivityCollect, null);
            }
        }

        /// <summary>
        ///  更新data数据
        /// </summary>

        public virtual void SetData() { }

        /// <summary>
        /// The result depends on all registered models, not only this one, so overrides set their
        /// own canShowRedDot first and then call this.
        /// </summary>
        public virtual void CheckRedDot()
        {
            bool canShowRedDot = CanShowRedDotOutside();
            // lastCanShowRedDot is kept on the singleton, so all models share the last posted value.
            if (canShowRedDot != Singleton<ActivityBaseModel>.Instance.lastCanShowRedDot)
            {
                Singleton<ActivityBaseModel>.Instance.lastCanShowRedDot = canShowRedDot;
                // Payload is 1 when any activity has a red dot and 0 otherwise; it is posted only
                // on a change, so repeated checks with the same outcome post nothing.
                int t = canShowRedDot ? 1 : 0;
                MessageCenter.Instance.PostEvent(eGameLogicEventType.ActivityRedDotStatusChange, t);
            }
        }

        public ActivitiesType GetTypeById(int id)
        {
            // Unknown ids, including dropped or removed activities, map to ActivitiesType.None.
            if(!Singleton<ActivityBaseModel>.Instance.configMap.ContainsKey(id))
            {
                return ActivitiesType.None;
            }
            return (ActivitiesType)Singleton<ActivityBaseModel>.Instance.configMap[id].activityType;
        }

        public virtual int GetIdByType(int type)
        {
            int id = 0;
            // Searches the id list rather than configMap, so it can return an id whose config was
            // dropped; if several ids share the type, the first one found wins, and 0 means none.
            if (Singleton<ActivityBaseModel>.Instance.CfgListMap.ContainsValue(type))
            {
                id = Singleton<ActivityBaseModel>.Instance.CfgListMap.FirstOrDefault(q => q.Value == type).Key;
            }
            return id;
        }

        public void RemoveClosedActivity(int activityId)
        {
            // Removes the config and model only; OnMyDestroy is not called here and the wait
            // counters are unchanged.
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
            // Counters reset first; each model gets OnMyDestroy before the maps are cleared, so it
            // can drop its event listeners.
            needWaitNum = 0;
            currentCollectionNum = 0;

            foreach (var key in activityModelMap)
            {
                key.Value.OnMyDestroy();
            }
            CfgListMap.Clear();
            this.configMap.Clear();
            this.activityModelMap.Clear();
        }

        public class Activity_Daily_ConfigCompear : IComparer<Activity_Daily_Config>
        {
            public int Compare(Activity_Daily_Config p1, Activity_Daily_Config p2)
            {
                // Ascending by sort; List.Sort is unstable, so equal sort values come out in no
                // defined order.
                return p1.sort.CompareTo(p2.sort);
            }
        }
        
        public Dictionary<int, Activity_Daily_Config> GetConfigMap()
        {
            List<Activity_Daily_Config> configList = new List<Activity_Daily_Config>();
            Dictionary<int, Activity_Daily_Config> retconfigMap = new Dictionary<int, Activity_Daily_Config>();
            configList.Clear();
            retconfigMap.Clear();
            foreach (Activity_Daily_Config activity_Daily_Config in Singleton<ActivityBaseModel>.Instance.configMap.Values)
            {
                configList.Add(activity_Daily_Config);
            }

            configList.Sort(new Activity_Daily_ConfigCompear());
            // Entries are added from the highest sort value down, so the copy is built in
            // descending sort order; both maps hold the same config objects.
            for (int i = configList.Count - 1; i >= 0; i--)
            {
                retconfigMap[configList[i].id] = configList[i];
            }
            return retconfigMap;
        }

        /// <summary>
        /// 获取 弹窗 所有运营活动 中排序最靠前的 活动 ID
        /// </summary>
        /// <returns></returns>
        public int GetFirstTanChuangActivityID()
        {
            // Only a TanChuangSort above 0 counts, and ties keep the first one met. Example:
            // values 0, 4, 7, 7 return the id of the first 7; if none is above 0 the result is 0.
            int activityID = 0;
            int TanChuangSort = 0;
            foreach (Activity_Daily_Config activity_Daily_Config in Singleton<ActivityBaseModel>.Instance.configMap.Values)
            {
                if (activity_Daily_Config.TanChuangSort > TanChuangSort)
                {
                    TanChuangSort = activity_Daily_Config.TanChuangSort;
                    activityID = activity_Daily_Config.id;
                }
            }
            return activityID;
        }

        public Activity_Daily_Config GetConfig()
        {
            // The indexer throws KeyNotFoundException if this id is not in the singleton's
            // configMap.
            return Singleton<ActivityBaseModel>.Instance.configMap[this.id];
        }

        /// <summary>
        /// 活动 內部的 配置信息 字符串
        /// </summary>
        /// <returns></returns>
        public string GetDetailConfig()
        {
            return Singleton<ActivityBaseModel>.Instance.configMap[this.id].config;
        }

        public bool CanShowRedDotOutside()
        {
            // False for an empty map; true as soon as one model has its flag set.
            foreach (var item in Singleton<ActivityBaseModel>.Instance.activityModelMap)
            {
                if (item.Value.canShowRedDot)
                {
                    return true;
                }
            }
            return false;
        }

        // 0 准备期 1 开启中 2 关闭 3 隐藏
        public int GetActivityStatus()
        {
            return Singleton<ActivityBaseModel>.Instance.configMap[this.id].ActivityStatus;
        }

        public DateTime GetStartTime()
        {
            return Singleton<ActivityBaseModel>.Instance.configMap[this.id].startTime;
        }

        public DateTime GetEndTime()
        {
            return Singleton<ActivityBaseModel>.Instance.configMap[this.id].endTime;
        }

        public virtual string GetTimeString()
        {
            // Both dates use a zero-padded year/month/day pattern and are joined by a tilde.
            string startTime = GetStartTime().ToString("yyyy/MM/dd");
            string endTime = GetEndTime().ToString("yyyy/MM/dd");
            string time = startTime + "~" + endTime;
            return time;
        }

        public string GetTimeLottery()
        {
            // Same range with month and day only, unpadded and with the 月 and 日 markers, joined by
            // a hyphen.
            string startTime = GetStartTime().ToString("M月d日");
            string endTime = GetEndTime().ToString("M月d日");
            string time = startTime + "-" + endTime;
            return time;
        }

        public string GetTagName()
        {
            return Singleton<ActivityBaseModel>.Instance.configMap[this.id].festivalName;
        }

        public string GetDescription()
        {
            return Singleton<ActivityBaseModel>.Instance.configMap[this.id].description;
        }

        public string GetTitle()
        {
            return Singleton<ActivityBaseModel>.Instance.configMap[this.id].title;
        }

        public virtual bool CanShow()
        {
            // By default every activity may be shown; subclasses may override this.
            return true;
        }
    }
}
