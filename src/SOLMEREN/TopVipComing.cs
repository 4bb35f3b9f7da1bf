using System.Collections.Generic;
using UnityEngine;
using System;
using SOLMEREN.Lib;

namespace SOLMEREN
{
    public class TopVipComing : MonoBehaviour
    {
        public GameObject[] vipAnimations;
        private float[] animateTime = { 3f, 2.5f, 3f, 3.4f, 3.53f };
        int vipLv;
        string userNick;

        private void init()
        {
            foreach (GameObject go in vipAnimations)
            {
                go.SetActive(false);
            }
#if UNITY_XBOXONE
			int sCon =  vipLv - 1;
			
			vipAnimations[sCon].SetActive(true);
			vipAnimations[sCon].GetComponent<UILabel>().text = userNick;
#else
            int safeVipLv = Mathf.Max(0, vipLv - 6);
            vipAnimations[safeVipLv].SetActive(true);
            vipAnimations[safeVipLv].transform.Find("Info/LabelUserNick").GetComponent<UILabel>().text = userNick;

            DelayedTask.Instance.AddDelayedTask(new DelayedTask.DelayedTaskDelegate(delegate {
                vipAnimations[vipLv - 6].transform.Find("Info").gameObject.SetActive(false);
            }), animateTime[safeVipLv]);

            DelayedTask.Instance.AddDelayedTask(new DelayedTask.DelayedTaskDelegate(delegate {
                Clear();
            }), 5.0f);

#endif
        }

        static GameObject instance = null;
        public static Dictionary<uint, long> userShowedMap = new Dictionary<uint, long>();

#if !UNITY_XBOXONE        
        public  static void Clear()
        {
            Destroy(instance);
            instance = null;
        }

        public static bool canShow(uint userId)
        {
            if (userId == 0)
            {
                return true;
            }
            long nowT = DateTime.Now.Ticks;
            if (userShowedMap.ContainsKey(userId))
            {
                if (nowT - userShowedMap[userId] > 3000000000)
                {
                    userShowedMap[userId] = nowT;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                userShowedMap[userId] = nowT;
                return true;
            }
        }

        public static void Show(int vipLv, string userNick, uint userId = 0)
        {
            if (Game.GetOne().isPlayingDaJiangType())
                return;
            if (vipLv < 6)
            {
                return;
            }
            if (!canShow(userId))
            {
                return;
            }
            if (instance == null)
            {
                var prefab = ResManager.Load(ResPrefabEnum.Buyu_FX_TopVipComing);
                instance = UnityEngine.Object.Instantiate(prefab) as GameObject;

                instance.transform.parent = GameObject.Find("UI Root/UI").transform;
                instance.transform.localPosition = new Vector3(960,540, 0);
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;

                instance.GetComponent<TopVipComing>().vipLv = vipLv;
                instance.GetComponent<TopVipComing>().userNick = userNick;

            }
            else
            {
                userShowedMap.Remove(userId);
                DelayedTask.Instance.AddDelayedTask(new DelayedTask.DelayedTaskDelegate(delegate {
                    Show(vipLv, userNick, userId);
                }), 5.0f);
                return;
            }
            instance.GetComponent<TopVipComing>().init();

        }
        public static bool isShowing()
        {
            return instance != null && instance.activeSelf;
        }
#endif

    }
}
