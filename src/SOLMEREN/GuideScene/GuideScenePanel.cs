/*
 * Plays a list of scene guide effects one after another and then closes itself. OpenPanel pushes
 * the panel, keeps it in the static instance and hands it the list. Start then runs playMoreFx,
 * which shows each guide's child node for 2.4 seconds, hides the previous one and records in
 * PlayerPrefs that the guide was played.
 */
namespace SOLMEREN.GuideScene
{
    using SOLMEREN.Common;
    using SOLMEREN.UserInfo;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class GuideScenePanel : BasePanel
    {
        /// <summary>
        /// Set by OpenPanel; ClosePanel closes whatever panel it holds.
        /// </summary>
        private static GuideScenePanel instance;
        /// <summary>
        /// Child nodes are found by this prefix plus the GuideSceneId.
        /// </summary>
        private string path = "Body/GameListPanel/GuideScene_";
        private List<Cfg_SceneGuide> playSceneGuideID;

        public static void ClosePanel()
        {
            UIManager.GetInstance.CloseWin(instance, false);
        }

        public static void OpenPanel(List<Cfg_SceneGuide> MySceneGuides_Sorted)
        {
            instance = (GuideScenePanel) UIManager.GetInstance.PushPanel(UIPanelTypeEnum.GuideScenePanel, true, true);
            instance.SetSceneId(MySceneGuides_Sorted);
        }

        /// <summary>
        /// A guide whose node is missing is skipped with no wait and no PlayerPrefs flag, so it can
        /// still qualify in GuideSceneNet later. The panel closes after the last guide.
        /// </summary>
        private IEnumerator playMoreFx()
        {
            int lastID = -1;
            for (int i = 0; i < this.playSceneGuideID.Count; i++)
            {
                if (lastID != -1)
                {
                    Transform last = base.transform.Find(this.path + lastID);
                    if (null != last)
                    {
                        base.transform.Find(this.path + lastID).gameObject.SetActive(false);
                    }
                }
                lastID = this.playSceneGuideID[i].GuideSceneId;
                Transform current = base.transform.Find(this.path + lastID);
                if (null != current)
                {
                    string str2 = "GuideSceneVip:" + this.playSceneGuideID[i].GuideVip + "GuideSceneCannon:" + this.playSceneGuideID[i].GuideCannon + "UserID:" + Singleton<UserInfoModel>.Instance.Id;
                    // Uses the same key as GuideSceneNet, so this guide is left out the next time
                    // guides are chosen.
                    PlayerPrefs.SetInt(str2, 1);
                    base.transform.Find(this.path + lastID).gameObject.SetActive(true);
                    yield return new WaitForSeconds(2.4f);
                }
            }
            ClosePanel();
        }

        public void SetSceneId(List<Cfg_SceneGuide> SceneGuideID)
        {
            this.playSceneGuideID = SceneGuideID;
        }

        private void Start()
        {
            // This reads playSceneGuideID, so SetSceneId must run before Start; OpenPanel calls it
            // right after pushing the panel.
            base.StartCoroutine(this.playMoreFx());
        }
    }
}
