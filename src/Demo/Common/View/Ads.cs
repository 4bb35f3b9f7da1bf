/*
 * Shows a pop-up advert whose picture is fetched from the web service. The cancel button closes
 * it, and the confirm button closes it and then opens the activities board. The static instance
 * field keeps at most one copy alive, and ShowOnce adds a per-role, per-day gate stored in
 * LocalStorage.
 */
using System;
using Demo.Common.Model;
using Demo.Lib;
using UnityEngine;

/**************************************
 * 文件名    : Ads.cs
 * 编写时间  : 2016-5-9
 **************************************/
namespace Demo.Common.View
{
    public class Ads : MonoBehaviour
    {
        public UITexture adImage;	//公告贴图
        public GameObject back;		//取消按钮
        public GameObject submit;	//确定按钮
        public GameObject body;

        void Start()
        {
            UIEventListener.Get(back).onClick += OnCancel;
            UIEventListener.Get(submit).onClick += OnSubmit;
            // The image load runs as a coroutine on this object, so it stops if the window is
            // destroyed before the download ends.
            StartCoroutine(FileUtil.LoadImage(Define.WebService + Define.PopupAdUrl, adImage, false));
        }

        void OnCancel(GameObject button)
        {
			// Clearing the static reference before destroying lets a later Show build a new
			// window.
			instance = null;
			Destroy(gameObject);
        }

        void OnSubmit(GameObject button)
        {
            OnCancel(null);
            Window_ActivitiesBoardPanel.Show(ActivityType.none);
        }

        public static GameObject instance = null;

        #region 调用接口
        public static void Show()
        {
            if (null == instance)
            {
                GameObject prefab = ResManager.getOne().Load(ResKey.Common_Window_Ads, string.Empty) as GameObject;
                instance = Instantiate<GameObject>(prefab);
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
                instance.GetComponent<Ads>().body.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
				instance.GetComponent<Ads>().body.GetComponent<UIPanel>().sortingOrder = 400;
            }
        }

        public static void ShowOnce()
        {
            // The stamp is the role id, an underscore and the local date as eight digits, so the
            // advert appears at most once per role per calendar day on this device.
            string id = UserInfo.Role.Id + "_" + DateTime.Now.ToString("yyyyMMdd");
            string key = "User_alertAds_Popup";
            if (LocalStorage.GetString(key) != id)
            {
                LocalStorage.SetString(key, id);
                Show();
            }
        }
        #endregion
    }
}
