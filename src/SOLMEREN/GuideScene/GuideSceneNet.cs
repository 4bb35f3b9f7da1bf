/*
 * Decides which scene guides to play when the player's VIP level or maximum cannon multiple
 * changes, and opens GuideScenePanel with them. The constructor registers two MessageCenter
 * listeners; both read the current VIP and multiple and call ProcPlayGuideSceneOrNot. A guide that
 * has its PlayerPrefs flag, which GuideScenePanel writes under the same key, is left out.
 */
namespace SOLMEREN.GuideScene
{
    using SOLMEREN;
    using SOLMEREN.Common;
    using SOLMEREN.UserInfo;
    using System.Collections.Generic;
    using UnityEngine;

    public class GuideSceneNet : Singleton<GuideSceneNet>
    {
        public GuideSceneNet()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserMaxCannonMultipleChange, delegate (object o)
            {
                int vip = Singleton<UserInfoModel>.Instance.UserInfo.Vip;
                int curMultiple = Singleton<UserInfoMoreModel>.Instance.UserMoreInfo.CurMultiple;
                this.ProcPlayGuideSceneOrNot(vip, curMultiple);
            });
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserVipLevelUp, delegate (object o)
            {
                int vip = Singleton<UserInfoModel>.Instance.UserInfo.Vip;
                int curMultiple = Singleton<UserInfoMoreModel>.Instance.UserMoreInfo.CurMultiple;
                this.ProcPlayGuideSceneOrNot(vip, curMultiple);
            });
        }

        /// <summary>
        /// Keeps the entries whose GuideVip and GuideCannon are both reached and whose flag is not
        /// 1, in the sorted list's order. For example, VIP 3 and multiple 100 pick a guide with
        /// GuideVip 2 and GuideCannon 50, but not one with GuideVip 4.
        /// </summary>
        public void ProcPlayGuideSceneOrNot(int curVip, int curMultiple)
        {
            List<Cfg_SceneGuide> sceneGuides_Sorted = Singleton<CfgModel>.Instance.GetCfg_SceneGuides_Sorted();
            List<Cfg_SceneGuide> list2 = new List<Cfg_SceneGuide>();
            for (int i = 0; i < sceneGuides_Sorted.Count; i++)
            {
                int guideVip = sceneGuides_Sorted[i].GuideVip;
                int guideCannon = sceneGuides_Sorted[i].GuideCannon;
                // This key format must match the one written in GuideScenePanel.playMoreFx
                // exactly.
                string key = "GuideSceneVip:" + guideVip + "GuideSceneCannon:" + guideCannon + "UserID:" + Singleton<UserInfoModel>.Instance.Id;
                bool flag = PlayerPrefs.GetInt(key, 0) == 1;
                if (((curVip >= guideVip) && (curMultiple >= guideCannon)) && !flag)
                {
                    list2.Add(sceneGuides_Sorted[i]);
                }
            }
            // The panel opens only if at least one guide qualifies.
            if (list2.Count > 0)
            {
                GuideScenePanel.OpenPanel(list2);
            }
        }
    }
}
