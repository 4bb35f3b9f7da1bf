/*
 * Holds one activity whose only detail setting is a picture address. SetData reads picUrl from the
 * config, subscribes to the image-ready event and starts loading the picture on a coroutine. When
 * the event arrives for the same address, this activity's open panel is refreshed; OnMyDestroy
 * unsubscribes.
 */
using System;
using SOLMEREN.Activity;
using SOLMEREN.Bag;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.Main;
using SOLMEREN.UserInfo;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

namespace SOLMEREN.Activity
{
    public class BaiJinXunBaoModel : ActivityBaseModel
    {
        public string picUrl;
        private const ActivitiesType type = ActivitiesType.baiJinXunBao;

        public static BaiJinXunBaoModel GetOne(int id)
        {
            return Singleton<ActivityBaseModel>.Instance.activityModelMap[id] as BaiJinXunBaoModel;
        }

        public override void SetData()
        {
            detailConfig = GetDetailConfig();
            SetBaiJinXunBaoData(detailConfig);
        }

        public override void OnMyDestroy()
        {
            MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.ActivityLoadImageCanShow, RefreshImage);
        }

        public void SetBaiJinXunBaoData(string json)
        {
            JsonData jsondata = JsonMapper.ToObject(json);
            picUrl = jsondata["picUrl"].ToString();
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.ActivityLoadImageCanShow, RefreshImage);
            DelayedTask.Instance.StartCoroutine(SOLMEREN.Lib.FileUtil.LoadImage(picUrl, null, false));
        }

        public void RefreshImage(object o)
        {
            // The payload is compared with picUrl, so events for other images are ignored; if no
            // panel is open, nothing is refreshed.
            string msg = o.ToString();
            if (msg.Equals(picUrl))
            {
                if (null != Singleton<ActivityController>.Instance.GetChildActivityPanel(id))
                {
                    Singleton<ActivityController>.Instance.GetChildActivityPanel(id).Refresh();
                }
            }
        }
    }
}
