using System.Collections.Generic;
using UnityEngine;
using System;
using SOLMEREN.Common.Model;
using SOLMEREN.Lib;

namespace SOLMEREN
{
    public class VipComingPanel : MonoBehaviour
    {
#if !UNITY_XBOXONE
        static GameObject instance = null;
        public GameObject guiZu_1;
        public static List<GuizuDengChang> notices = new List<GuizuDengChang>();

        public static Dictionary<int, long> userShowedMap = new Dictionary<int, long>();

        public static void Show(int Avatar, int vip, string name, int userId)
        {
            if (Game.instance.IsSmallGame || Game.instance.isPlayingDaJiangType() || Game.instance.isPlayingFriendlyMatch(GameType.NULL) || Game.instance.isPlayingShenHaiXunBaoSai() || Game.instance.isPlayingPaTa() || Game.instance.IsPlay_JuQingOrBoss() || Game.instance.isPlayingDaoDanDuoBao())
            {
                return;
            }

            if (vip < 6)
            {
                //vip 小于6不显示
                return;
            }
            if (!canShow(userId))
            {
                return;
            }
            if (instance == null)
            {
                var guizu = new GuizuDengChang();
                guizu.Avatar = Avatar;
                guizu.vip = vip;
                guizu.name = name;
                guizu.userId = userId;
                var prefab = ResManager.Load(ResPrefabEnum.GuizuDengChangPanel);
                instance = (GameObject)GameObject.Instantiate(prefab);
                instance.transform.SetParent(GameObject.Find("UI Root/Resolution/2DUI").transform, false);
                instance.transform.localPosition = Vector3.one;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
                instance.GetComponent<VipComingPanel>().SetInfo(guizu);
                UIManager.RChangeSortOrder(instance.transform, 300);
                instance.transform.Find("guizu/guang01").GetComponent<ParticleSystemRenderer>().sortingOrder = 305;
                instance.transform.Find("guizu/guang02").GetComponent<ParticleSystemRenderer>().sortingOrder = 305;
            }
            else
            {
                GuizuDengChang guizu = new GuizuDengChang();
                guizu.Avatar = Avatar;
                guizu.vip = vip;
                guizu.name = name;
                guizu.userId= userId;
                notices.Add(guizu);
            }

        }

        public static bool canShow(int userId)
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


        public void SetInfo(GuizuDengChang data)
        {
            Global.FindChild<UISprite>(instance.transform, "GZ-touxiang").spriteName = data.Avatar + "";
            Global.FindChild<UISprite>(guiZu_1.transform, "shuzi01").spriteName = (data.vip >= 10 ? 1 : data.vip) + "";
            Global.FindChild<UISprite>(guiZu_1.transform, "shuzi02").spriteName = data.vip >= 10 ? 0 + "" : "";
            Global.FindChild<UILabel>(instance.transform, "Label_name").text = data.name;
            Global.FindChild<UILabel>(instance.transform, "Label_name_fangda").text = data.name;
            DelayedTask.Instance.AddDelayedTask(new DelayedTask.DelayedTaskDelegate(delegate
            {
                if (this)
                {
                    AnimationEnd();
                }
            }), 6f);

        }

        public void AnimationEnd()
        {
            if (notices.Count > 0)
            {
                Close();
                DelayedTask.Instance.AddDelayedTask(new DelayedTask.DelayedTaskDelegate(delegate
                {
                        userShowedMap.Remove(notices[0].userId);
                        Show(notices[0].Avatar, notices[0].vip, notices[0].name, notices[0].userId);
                        notices.Remove(notices[0]);
                }), 0.3f);
            }
            else
            {
                Close();
            }
        }


        public void Close()
        {
            Destroy(gameObject);
            instance = null;
        }

        public static bool isShowing()
        {
            return instance != null && instance.activeSelf;
        }

#endif

    }

}


/// <summary>
/// 贵族等级
/// </summary>
public class GuizuDengChang
{
    public int Avatar;
    public int vip;
    public string name;
    public int userId;
}
