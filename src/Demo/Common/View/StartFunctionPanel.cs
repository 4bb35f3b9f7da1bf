/*
 * Shows a popup that introduces one of three features, one at a time. Show creates it and stores
 * the feature type and a callback, and Start reveals that feature's icon and label. The close
 * button fades the labels and flies the icon to a fixed spot for that type. When the flight ends
 * the callback runs and the panel destroys itself; only after that can a new Show open another.
 */
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Lib;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Demo.Common.View
{
    public class StartFunctionPanel : MonoBehaviour
    {
        /// <summary>
        /// Fly-to target for each feature, in the icon's local coordinates.
        /// </summary>
        private static Dictionary<StartFunctionType, Vector3> posMap;
        private GlobalTaskQueue.DelegateTask callback;
        private StartFunctionType type;

        private static StartFunctionPanel instance;

        public GameObject buttonClose;

        public GameObject goJingjichang;
        public GameObject goDaodan;
        public GameObject goKuangbao;

        public GameObject labelNew;
        public GameObject labelJingJiChang;
        public GameObject labelDaoDan;
        public GameObject labelKuangBao;

        private GameObject moveGO;
        private GameObject fadeLabel;

        // Use this for initialization
        void Start()
        {
            goJingjichang.SetActive(false);
            goDaodan.SetActive(false);
            goKuangbao.SetActive(false);

            labelJingJiChang.SetActive(false);
            labelDaoDan.SetActive(false);
            labelKuangBao.SetActive(false);

            UIEventListener.Get(buttonClose).onClick = onClose;

            // Start runs after Show has set type, because Unity calls it later than Instantiate
            // returns, so the chosen pair matches the requested feature.
            if (type == StartFunctionType.jingjichang)
            {
                moveGO = goJingjichang;
                fadeLabel = labelJingJiChang;
            }
            else if (type == StartFunctionType.daodan)
            {
                moveGO = goDaodan;
                fadeLabel = labelDaoDan;
            }
            else if (type == StartFunctionType.kuangbao)
            {
                moveGO = goKuangbao;
                fadeLabel = labelKuangBao;
            }

            fadeLabel.SetActive(true);
            moveGO.SetActive(true);
        }

        private void onClose(GameObject go)
        {
            donghua();
        }

        private void donghua(int itemId=0,long num=0)
        {
            // New TweenAlpha components fade the feature label and the shared new-label over 0.5
            // s. The move's 0.5 s delay lets the fade finish first.
            TweenAlpha fade = fadeLabel.AddComponent<TweenAlpha>();
            fade.from = 1f;
            fade.to = 0f;
            fade.duration = 0.5f;
            fade.PlayForward();

            TweenAlpha fadenew = labelNew.AddComponent<TweenAlpha>();
            fadenew.from = 1f;
            fadenew.to = 0f;
            fadenew.duration = 0.5f;
            fadenew.PlayForward();

            Hashtable hash = new Hashtable();
            hash.Add("isLocal", true);	//座標是否為自訂義座標  選填 預設：false
            hash.Add("delay", 0.5f);
            hash.Add("x", posMap[type].x);
            hash.Add("y", posMap[type].y);
            hash.Add("time", 1);
            hash.Add("easetype", iTween.EaseType.easeInOutCubic);
            // iTween calls DestroySelf on this object after the 1 s move.
            hash.Add("oncomplete", "DestroySelf");	//移动完之后执行函数名称  选填
            hash.Add("oncompletetarget", gameObject);
            iTween.MoveTo(moveGO, hash);
        }

        private void DestroySelf()
        {
            // The callback runs before instance is cleared, so a Show called from inside the
            // callback is ignored.
            instance.callback();
            instance = null;
            Destroy(gameObject);
        }

        public static void Show(StartFunctionType type, GlobalTaskQueue.DelegateTask callback)
        {
            // While a panel exists, further calls are ignored, along with their type and callback.
            if(instance ==null)
            {
                UnityEngine.Object loadAsset = ResManager.getOne().Load(ResKey.Common_Widget_StartFunctionPanel);
                GameObject go = GameObject.Instantiate(loadAsset) as GameObject;

                go.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
                go.transform.localScale = Vector3.one;
                go.transform.localEulerAngles = Vector3.zero;
                instance = go.GetComponent<StartFunctionPanel>();

                instance.type = type;
                instance.callback = callback;
            }
        }

        /// <summary>
        /// Returns null whenever no panel is open.
        /// </summary>
        public static StartFunctionPanel GetOne()
        {
            return instance;
        }

        static StartFunctionPanel()
        {
            posMap = new Dictionary<StartFunctionType, Vector3>();
            posMap.Add(StartFunctionType.jingjichang, new Vector3(-885, 150, 0));
            posMap.Add(StartFunctionType.daodan, new Vector3(896, 10, 0));
            posMap.Add(StartFunctionType.kuangbao, new Vector3(900, -130, 0));

            instance = null;
        }
    }
}
