/*
 * Parses the detail config, a JSON array of objects, into two parallel lists of activity names and
 * dates, rebuilt on each SetData call.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;
using SOLMEREN.Lib;

namespace SOLMEREN.Activity
{
    public class HuoDongYuGaoModel : ActivityBaseModel
    {
        private const ActivitiesType type = ActivitiesType.huoDongYuGao;

        public List<string> activitysName = new List<string>();
        public List<string> activitysTime = new List<string>();
        

        public HuoDongYuGaoModel() { }

        public static HuoDongYuGaoModel GetOne(int id)
        {
            return (HuoDongYuGaoModel)ActivityBaseModel.Instance.activityModelMap[id] as HuoDongYuGaoModel;
        }
        //解析配置
        public override void SetData()
        {
            detailConfig = GetDetailConfig();
            GetActivityForeshow(detailConfig);
        }

        /// <summary>
        /// 解析活动预告活动名与时间
        /// </summary>
        /// <param name="json"></param>
        public void GetActivityForeshow(string json)
        {
            // Both lists are cleared first, so each parse replaces the previous contents.
            activitysName.Clear();
            activitysTime.Clear();

            JsonData jd = JsonMapper.ToObject(json);

            for (int i = 0; i < jd.Count; i++)
            {
                // Each element is re-parsed from its own JSON text before its fields are read.
                JsonData _jd = JsonMapper.ToObject(jd[i].ToJson());
                // A failing element is logged and parsing moves on; if "date" fails after "name"
                // was added, the two lists end up with different lengths.
                try
                {
                    activitysName.Add(_jd["name"].ToString());
                    activitysTime.Add(_jd["date"].ToString());
                }
                catch (System.Exception e)
                {
                    YLog.Log("活动预告收到json出错信息:" + e.ToString());
                }
            }
        }
    }
}
