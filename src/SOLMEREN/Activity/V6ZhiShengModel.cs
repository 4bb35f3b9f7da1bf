/*
 * Holds an activity that shows one picture. SetData passes the detail config to SetV6ZhiShengData,
 * which stores picUrl and the GoWhere_Enum read from Type, subscribes RefreshImage to image-load
 * events and starts the image download. When a loaded URL matches picUrl, any open panel for this
 * id is refreshed. OnMyDestroy removes the subscription.
 */
using SOLMEREN.Common;
using SOLMEREN.Lib;
using UnityEngine;
using System;
using LitJson;
namespace SOLMEREN.Activity
{
	public class V6ZhiShengModel : ActivityBaseModel
    {
        public string picUrl;
        public GoWhere_Enum picType;

        private const ActivitiesType type = ActivitiesType.v6ZhiSheng;
        public V6ZhiShengModel()
        {
        }
        /// <summary>
        /// 根据activity id ，直接取得对象
        /// </summary>
        /// <param name="id"></param>
        public static V6ZhiShengModel GetOne(int id)
        {
            return (V6ZhiShengModel)Singleton<ActivityBaseModel>.Instance.activityModelMap[id];
        }


        /// <summary>
        /// 开启的时候，confi静态数据会过来
        /// </summary>
        public override void SetData()
        {
            detailConfig = GetDetailConfig();
            SetV6ZhiShengData(detailConfig);
        }
        /// <summary>
        /// 我需要释放
        /// </summary>
        public override void OnMyDestroy()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.ActivityLoadImageCanShow, RefreshImage);
        }


        /// <summary>
        /// 处理静态变化数据
        /// </summary>
        /// <param name="json"></param>
        public void SetV6ZhiShengData(string json)
        {
            JsonData data = JsonMapper.ToObject(json);



            picUrl = data["picUrl"].ToString();
            picType = (GoWhere_Enum)int.Parse(data["Type"].ToString());
            // The listener is added before the load coroutine starts, so the completion event for
            // this URL can reach RefreshImage.
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.ActivityLoadImageCanShow, RefreshImage);
            DelayedTask.Instance.StartCoroutine(FileUtil.LoadImage(picUrl));

        }
        public void RefreshImage(object o)
        {
            string url = o.ToString();
            // The event can carry any image URL, so only one equal to picUrl triggers a refresh,
            // and only while this activity's panel is open.
            if (url.Equals(picUrl) && null != Singleton<ActivityController>.Instance.GetChildActivityPanel(id))
            {
                Singleton<ActivityController>.Instance.GetChildActivityPanel(id).Refresh();
            }
        }
    } 
}
