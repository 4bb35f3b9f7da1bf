/*
 * Runs the on-screen side of the SuoDing lock-on skill: a tip, a cancel button and a timer set
 * from the CDTime of config item 301. Show creates a single instance or restarts the timer of the
 * existing one. Each frame, Update follows SkillModel's ready flag, active flag and selectFishId,
 * taking the fish from GetSceneMaxFish under auto-fire. When the timer ends, lateDestroy clears
 * isSuoDing and announces the end through MessageCenter. It also resets lock and aim state unless
 * KuangBao is active.
 */
using SOLMEREN.Common;
using SOLMEREN.Common.Model;
using SOLMEREN.UserInfo;
using System.Collections;
using UnityEngine;
using static SOLMEREN.GameBuyu.Model.User;
using UserData = SOLMEREN.GameBuyu.Model.UserData;

namespace SOLMEREN.GameBuyu
{
    public class SuoDing : MonoBehaviour
    {
        private static SuoDing _instance = null;
        public Transform btnCancel;
        public Transform tip;
        private int lastFishId;
        private bool aimApplied;
        private float lastTime = 3f;

        // Use this for initialization
        private void Start()
        {
            if (Game.GetOne().IsPlay_JuQingOrBoss())
            {
                tip.transform.localPosition = new Vector3(14, -178, 0);
            }

            btnCancel.gameObject.SetActive(false);
            UIEventListener.Get(this.btnCancel.gameObject).onClick = btnCancelClick;

            Cfg_Item cfg = Singleton<CfgModel>.Instance.GetCfgItem(301);
            lastTime = cfg.CDTime;

            // The timer starts only when the skill is already active; otherwise a later Show
            // starts it.
            if (Singleton<SkillModel>.Instance.isSuoDing)
            {
                StartCoroutine("lateDestroy");
            }
        }

        // Update is called once per frame
        private void Update()
        {
            if (Singleton<SkillModel>.Instance.isSuoDingReady)
            {
                tip.gameObject.SetActive(true);
            }
            else if (Singleton<SkillModel>.Instance.isSuoDing)
            {
                // lastFishId starts at 0, so aimApplied forces the first active frame to run even
                // when no fish is selected. After that, work happens only when selectFishId
                // changes.
                if (aimApplied && lastFishId == Singleton<SkillModel>.Instance.selectFishId)
                {
                    return;
                }
                aimApplied = true;
                lastFishId = Singleton<SkillModel>.Instance.selectFishId;

                if (Singleton<SkillModel>.Instance.selectFishId == 0)
                {
                    if (MousePos.autoFire)
                    {
                        // If GetSceneMaxFish returns a nonzero id, the next frame sees the change
                        // and goes to the else branch, which hides the tip and enables lock
                        // auto-fire.
                        Singleton<SkillModel>.Instance.selectFishId = Singleton<FishManager>.Instance.GetSceneMaxFish();

                        AimManager.ShowUserAim(Role.Id, Singleton<SkillModel>.Instance.selectFishId);
                        UserData.setLockFish(Role.Id, Singleton<SkillModel>.Instance.selectFishId);
                        AimManager.HideNormalAim();
                    }
                    else
                    {
                        tip.gameObject.SetActive(true);

                        // Without auto-fire, the tip stays shown and lock auto-fire stays off
                        // until selectFishId becomes nonzero.
                        AimManager.ShowAim(0);
                        MousePos.SetLockAutoFire(false);
                    }


                }
                else
                {
                    tip.gameObject.SetActive(false);
                    MousePos.SetLockAutoFire(true);
                }
            }
            else
            {
                tip.gameObject.SetActive(false);
            }
        }

        private IEnumerator lateDestroy()
        {
            yield return new WaitForSeconds(lastTime);
            // Destroy takes effect at the end of the frame, so the cleanup below still runs.
            Destroy(this.gameObject);
            _instance = null;
            if (Singleton<SkillModel>.Instance.isSuoDing)
            {
                Singleton<SkillModel>.Instance.isSuoDing = false;
                SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.SuoDingPrepare, "0" + '_' + Singleton<UserInfoModel>.Instance.Id);
            }

            // While KuangBao is active, its own Update and lateDestroy drive the lock and aim
            // state, so they are left as they are.
            if (!Singleton<SkillModel>.Instance.isKuangBao)
            {
                AimManager.HideNormalAim();
                AimManager.HideUserAim(Role.Id);
                Role.lockFishId = 0;
                Role.IsLocked = false;
                MousePos.SetLockAutoFire(false);
            }
        }

        public static void Cancel()
        {
            if (_instance)
                _instance.btnCancelClick(null);
        }

        public static void Show()
        {
            if (_instance != null)
            {
                // Calling Show again while active restarts the full countdown, because the
                // name-based StopCoroutine cancels the running one.
                _instance.StopCoroutine("lateDestroy");
                _instance.StartCoroutine("lateDestroy");
                return;
            }

            GameObject gb = ResManager.Load(ResPrefabEnum.Fx_SuoDing);
            GameObject obj = Instantiate(gb);
            obj.transform.SetParent(GameObject.Find("UI Root/Resolution/2DUI").transform);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localEulerAngles = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            _instance = obj.transform.GetComponent<SuoDing>();
        }

        /// <summary>
        /// 强制销毁
        /// </summary>
        public static void mustDestory()
        {
            if (_instance != null)
            {
                Destroy(_instance.gameObject);
                _instance = null;
            }
        }

        private void btnCancelClick(GameObject go)
        {
            AimManager.HideNormalAim();
            Singleton<SkillModel>.Instance.isSuoDingReady = false;
            // Unlike KuangBao's cancel, this destroys the overlay whether or not the skill is
            // active.
            Destroy(this.gameObject);
        }
    }
}
