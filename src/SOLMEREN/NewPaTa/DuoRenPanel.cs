/*
 * Builds the multiplayer stage UI and switches it between two layouts. Show picks one of two
 * battle music tracks at random, moves the existing DuoRenPanel child of the NewPaTa panel under
 * the caller's 2DUI node and calls SetPanel. SetPanel instantiates the shared TongYongPanel,
 * gathers its cannons and ends in SetMainUI. SetMainUI and SetFuBenUI place cannon i at entry i of
 * pitPuTongVector3s or pitFuBenVector3s and set StoryModeController.IsFuBen and IsFire. Start
 * subscribes Guidance to NewPaTa_Guidance, and OnDestroy unsubscribes it.
 */
using System.Collections;
using System.Collections.Generic;
using SOLMEREN.Bag;
using SOLMEREN.GameBuyu;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;
using Msg;
using UnityEngine;

namespace SOLMEREN.NewPaTa
{
    public class DuoRenPanel : MonoBehaviour
    {
        [HideInInspector]
        public GameObject PaoPanel;

        public GameObject skillPanel;
        /// <summary>
        /// Matched to the cannons by index in SetPanel, so it needs at least as many entries as
        /// PaoPanel has cannons. Entries are hidden in the main layout and shown in the FuBen
        /// layout.
        /// </summary>
        public List<GameObject> User_PaTaPrefabList;
        private GameObject TongYongPanel;
        public GameObject StoryGameObject;
        public GameObject StatusReset;
        public DuoRenMode_Challenge mDuoRenMode_Challenge;
        public GameObject Pointer_HD;

        public GameObject CloseSceneAnimation;
        public GameObject OpenSceneAnimation;

        /// <summary>
        /// Filled in SetPanel in the order GetComponentsInChildren returns. Index i also picks
        /// position i in both layout arrays, which hold four entries each.
        /// </summary>
        private List<Cannon> userCannons = new List<Cannon>();

        private Vector3[] pitPuTongVector3s = {
            new Vector3( 1430f, 70f, 0f),
            new Vector3( 1430f, 1010f, 0f),
            new Vector3( 490f, 1010f, 0f),
            new Vector3( 490f, 70f, 0f)
        };

        /// <summary>
        /// Uses the same x values as the main layout, with each y moved toward the middle (70 to
        /// 105, 1010 to 980).
        /// </summary>
        private Vector3[] pitFuBenVector3s = {
            new Vector3( 1430f, 105f, 0f),
            new Vector3( 1430f, 980f, 0f),
            new Vector3( 490f, 980f, 0f),
            new Vector3( 490f, 105f, 0f)
        };

        // Start is called before the first frame update
        void Start()
        {
            UIEventListener.Get(StatusReset).onClick = OnClickStatusReset;
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.NewPaTa_Guidance, Guidance);
        }

        public static DuoRenPanel Show(Transform parentTransform)
        {
            System.Random r = new System.Random();
            // System.Random.Next excludes its upper bound, so bgmId is 1 or 2.
            int bgmId = r.Next(1, 3);
            AudioSource hj_pk_bgm = NewPaTaController.Instance.mNewPaTaPanel.transform.Find("NewPaTa_SoundList/NewPaTa_hj_pk_bgm1").GetComponent<AudioSource>();
            AudioSource hj_pk_bgm2 = NewPaTaController.Instance.mNewPaTaPanel.transform.Find("NewPaTa_SoundList/NewPaTa_hj_pk_bgm2").GetComponent<AudioSource>();
            NewPaTaModel.Instance.bgmAudio = NewPaTaController.Instance.mNewPaTaPanel.transform.Find("NewPaTa_SoundList/NewPaTa_hj_qj_bgm1").GetComponent<AudioSource>();
            // All three sources are disabled first so that only the chosen track can play; the
            // bgmAudio source stays off here.
            hj_pk_bgm.enabled = false;
            hj_pk_bgm2.enabled = false;
            NewPaTaModel.Instance.bgmAudio.enabled = false;

            if (bgmId == 1)
            {
                NewPaTaModel.Instance.BGMAudio = hj_pk_bgm;
            }
            else
            {
                NewPaTaModel.Instance.BGMAudio = hj_pk_bgm2;
            }

            // The chosen track is enabled only while music is switched on in NewPaTaController.
            if (NewPaTaController.Instance.GetIsBgmOpen())
            {
                NewPaTaModel.Instance.BGMAudio.enabled = true;
            }
            else
            {
                NewPaTaModel.Instance.BGMAudio.enabled = false;
            }

            // The panel is an existing child that gets reparented, not a new copy, so
            // parentTransform must contain a child named 2DUI.
            GameObject DuoRenPanel = Global.FindChild(NewPaTaController.Instance.mNewPaTaPanel.transform, "DuoRenPanel");

            DuoRenPanel.transform.parent = parentTransform.Find("2DUI");
            DuoRenPanel.transform.localEulerAngles = Vector3.zero;
            DuoRenPanel.transform.localPosition = Vector3.zero;
            DuoRenPanel.transform.localScale = Vector3.one;
            DuoRenPanel.SetActive(true);
            DuoRenPanel mDuoRenPanel = DuoRenPanel.GetComponent<DuoRenPanel>();
            mDuoRenPanel.SetPanel();
            return mDuoRenPanel;
        }

        private void SetPanel()
        {
            GameObject obj = ResManager.Load(ResPrefabEnum.TongYongPanel) as GameObject;
            TongYongPanel = GameObject.Instantiate(obj) as GameObject;
            TongYongPanel.transform.parent = transform;
            TongYongPanel.transform.localPosition = Vector3.zero;
            TongYongPanel.transform.localEulerAngles = Vector3.zero;
            TongYongPanel.transform.localScale = Vector3.one;
            PaoPanel = Global.FindChild(TongYongPanel.transform, "PaoPanel");
            Cannon[] cannons = PaoPanel.GetComponentsInChildren<Cannon>();
            // Each cannon is registered in Scene.userInfo and receives the prefab entry of the
            // same index. Only cannons that have a HuanJingDengJiparent child get a copy of the
            // HuanJingDengJi template.
            for (int i = 0; i < cannons.Length; i++)
            {
                userCannons.Add(cannons[i]);
                Scene.GetOne().userInfo.Add(cannons[i].gameObject);
                User_PaTaPrefabList[i].transform.parent = cannons[i].transform;
                if (Global.FindChild(cannons[i].transform, "HuanJingDengJiparent") != null)
                {
                    GameObject HuanJingDengJi = GameObject.Instantiate(Global.FindChild(NewPaTaController.Instance.mNewPaTaPanel.transform, "HuanJingDengJi"));
                    HuanJingDengJi.transform.parent = Global.FindChild(cannons[i].transform, "HuanJingDengJiparent").transform;
                    HuanJingDengJi.transform.localEulerAngles = Vector3.zero;
                    HuanJingDengJi.transform.localPosition = Vector3.zero;
                    HuanJingDengJi.transform.localScale = Vector3.one;
                    HuanJingDengJi.SetActive(true);
                }
            }

            // The StatusRese_Zuan child moves out of TongYongPanel under StatusReset, so it shows
            // and hides together with that banner.
            TongYongPanel.transform.Find("StatusRese_Zuan").parent = StatusReset.transform;
            // Both sections are switched on here, and SetMainUI then turns FuBen off again.
            Global.FindChild(TongYongPanel.transform, "FuBen").SetActive(true);
            Global.FindChild(TongYongPanel.transform, "MainUI").SetActive(true);
            SetMainUI();
        }

        public void SetMainUI()
        {
            StoryModeController.Instance.IsFuBen = false;
            StoryModeController.Instance.IsFire = true;

            if (SkillPanel.Instance)
            {
                // Destroy takes effect at the end of the frame, so childCount and the child
                // indexes stay stable while this loop runs.
                for (int i = 0; i < SkillPanel.Instance.SkillDragPanel.transform.childCount; i++)
                {
                    Destroy(SkillPanel.Instance.SkillDragPanel.transform.GetChild(i).gameObject);
                }
            }
            // SkillPanel.Start is called directly to rebuild the skill panel after its dragged
            // children are removed.
            Global.FindChild<SkillPanel>(transform, "SkillPanel").Start();
            for (int i = 0; i < userCannons.Count; i++)
            {
                GameObject UserInfo = Global.FindChild(userCannons[i].transform, "UserInfo");
                // UserInfo is detached before the cannon moves and reattached afterwards. This
                // keeps its world position instead of letting it follow the cannon.
                UserInfo.transform.parent = userCannons[i].transform.parent;
                userCannons[i].transform.localPosition = pitPuTongVector3s[i];

                UserInfo.transform.parent = userCannons[i].transform;
                userCannons[i].PitX = (int)pitPuTongVector3s[i].x;
                userCannons[i].PitY = (int)pitPuTongVector3s[i].y;
                // Cannon 3 puts its score below at -41 and the others put it above at 41; cannon 0
                // is then overridden to (-6, -40).
                userCannons[i].transform.Find("paoTypeScore").localPosition = new Vector3(0f, i == 3 ? -41 : 41, 0f);
            }
            userCannons[0].transform.Find("paotai").localPosition = Vector3.zero;
            userCannons[0].transform.Find("paoTypeScore").localPosition = new Vector3(-6f, -40f, 0f);
            Global.FindChild(TongYongPanel.transform, "MainUI").SetActive(true);
            Global.FindChild(TongYongPanel.transform, "FuBen").SetActive(false);
            skillPanel.SetActive(false);
            for (int i = 0; i < User_PaTaPrefabList.Count; i++)
            {
                User_PaTaPrefabList[i].SetActive(false);
            }
        }

        /// <summary>
        /// 设置副本UI
        /// </summary>
        public IEnumerator SetFuBenUI(RoportDuoRenChangeStange data)
        {
            StoryModeController.Instance.IsFuBen = true;
            // Only stage 1 shows the story panel, and firing is blocked while the cannons slide
            // into place.
            if (data.StangeID == 1)
            {
                StoryGameObject.GetComponent<StoryPanel>().Show();
            }
            StoryModeController.Instance.IsFire = false;
            List<GameObject> userList = new List<GameObject>();
            for (int i = 0; i < userCannons.Count; i++)
            {
                userList.Add(Global.FindChild(userCannons[i].transform, "UserInfo"));
                Global.FindChild(userCannons[i].transform, "UserInfo").transform.parent = userCannons[i].transform.parent;
                SetTweenPos(i);
            }

            // Waits just past the 0.5 s tween set in SetTweenPos before reattaching UserInfo and
            // storing the new pit coordinates.
            yield return new WaitForSeconds(0.55f);
            for (int i = 0; i < userCannons.Count; i++)
            {
                userList[i].transform.parent = userCannons[i].transform;
                userCannons[i].PitX = (int)pitFuBenVector3s[i].x;
                userCannons[i].PitY = (int)pitFuBenVector3s[i].y;
                userCannons[i].transform.Find("paoTypeScore").localPosition = new Vector3(0f, i == 3 ? -11 : 11, 0f);
            }
            userCannons[0].transform.Find("paotai").localPosition = new Vector3(0f, 20f, 0f);
            userCannons[0].transform.Find("paoTypeScore").localPosition = new Vector3(-6f, -8f, 0f);
            PlayerStatus PS = PlayerStatus.GetPlayerStatus((uint)UserInfoModel.Instance.Id);
            // Firing resumes only if the local player's status exists and the player is not dead.
            if (PS && !PS.IsDead)
            {
                StoryModeController.Instance.IsFire = true;
            }
            Global.FindChild(TongYongPanel.transform, "MainUI").SetActive(false);
            Global.FindChild(TongYongPanel.transform, "FuBen").SetActive(true);
            for (int i = 0; i < User_PaTaPrefabList.Count; i++)
            {
                User_PaTaPrefabList[i].SetActive(true);
            }
        }

        private void SetTweenPos(int i)
        {
            // Adds a TweenPosition on first use and reuses it afterwards. The tween slides from
            // the current local position to the FuBen position over 0.5 s.
            TweenPosition TP = userCannons[i].gameObject.GetComponent<TweenPosition>();
            if (TP == null)
            {
                TP = userCannons[i].gameObject.AddComponent<TweenPosition>();
            }
            TP.from = TP.transform.localPosition;
            TP.to = pitFuBenVector3s[i];
            TP.duration = 0.5f;
            TP.ResetToBeginning();
            TP.PlayForward();
            TP.enabled = true;
        }

        /// <summary>
        /// 关闭挑战关卡界面
        /// </summary>
        public void CloseChallengeMission()
        {
            // Posts the guidance event with 2 at most once: when stage 1 of the multiplayer mode
            // closes in the FuBen layout while DuoRen_1 is still set.
            if (Game.GetOne().GetGameType() == GameType.NewPaTa_DuoRen && Singleton<StoryModeModel>.Instance.CurrectStageID == 1)
            {
                if (SingletonMonoBehaviour<StoryModeController>.Instance.DuoRen_1 && SingletonMonoBehaviour<StoryModeController>.Instance.IsFuBen)
                {
                    SingletonMonoBehaviour<StoryModeController>.Instance.DuoRen_1 = false;
                    SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.NewPaTa_Guidance, 2);
                }
            }
            StoryGameObject.SetActive(false);
            // The skill panel is shown only in the FuBen layout, but it is reinitialised and the
            // buff fish dictionary is cleared in either case.
            if (SingletonMonoBehaviour<StoryModeController>.Instance.IsFuBen)
            {
                skillPanel.SetActive(true);
            }

            skillPanel.GetComponent<SkillPanel>().Init();
            FishController.Instance.BuffFishDic.Clear();
        }

        public IEnumerator ShowStatusReset()
        {
            StatusReset.SetActive(true);
            // The banner shows fully opaque for 8 s, fades to alpha 0 over 0.5 s and then hides; a
            // TweenAlpha is added if missing.
            StatusReset.GetComponent<UISprite>().color = ColorUtil.GetColorByString("FFFFFFFF");
            yield return new WaitForSeconds(8f);
            TweenAlpha TA = StatusReset.GetComponent<TweenAlpha>();
            if (TA == null)
            {
                TA = StatusReset.AddComponent<TweenAlpha>();
            }
            TA.from = 1f;
            TA.to = 0f;
            TA.duration = 0.5f;
            TA.ResetToBeginning();
            TA.PlayForward();
            TA.enabled = true;
            yield return new WaitForSeconds(0.5f);
            StatusReset.SetActive(false);
        }

        public void Guidance(object SkillID)
        {
            // The payload is cast to PaTaSkillPrefab. Only PataHD turns on Pointer_HD; any other
            // value is ignored.
            PaTaSkillPrefab SkillUsed = (PaTaSkillPrefab)SkillID;
            switch (SkillUsed)
            {
                case PaTaSkillPrefab.PataHD:
                    Pointer_HD.SetActive(true);
                    break;
                default: break;
            }
        }

        private void OnDestroy()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.ExitSmallGameScene, null);
            // Removing the listener stops MessageCenter from calling Guidance on a destroyed
            // panel.
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.NewPaTa_Guidance, Guidance);
        }

        public void HideStatusReset()
        {
            StatusReset.SetActive(false);
            StopCoroutine("ShowStatusReset");
        }
        private void OnClickStatusReset(GameObject btu)
        {
            // Only sends the reset request; it does not hide the banner.
            Singleton<StoryModeNet>.Instance.Send_ReInitUserStatusReq();
        }
    }
}
