/*
 * Runs the on-screen side of the KuangBao skill: a tip, a cancel button and a timer that ends the
 * skill. Show creates a single instance or, if one exists, restarts its timer. Start reads the
 * timer length from the config item for skillId and starts the timer only if SkillModel already
 * marks the skill active. Each frame, Update reads SkillModel's ready flag, active flag and
 * selectFishId to show the tip and switch lock auto-fire. When the timer runs out, lateDestroy
 * clears the skill flag, announces the end through MessageCenter and resets Role's lock fields and
 * the aims.
 */
using SOLMEREN.Common;
using SOLMEREN.Common.Model;
using SOLMEREN.GameBuyu.Model;
using static SOLMEREN.GameBuyu.Model.User;
using System.Collections;
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
    public class KuangBao : MonoBehaviour
    {
        private static KuangBao _instance;
        public Transform tip;
        public Transform btnCancel;
        private int lastFishId = -1;
        private float lastTime = 3f;
        private int skillId = 0;

        // Use this for initialization
        private void Start()
        {
            if (Game.GetOne().IsPlay_JuQingOrBoss())
            {
                tip.transform.localPosition = new Vector3(14, -178, 0);
            }

            // Any SuoDing overlay is removed first, because both skills drive the same
            // selectFishId and aim state.
            SuoDing.mustDestory();
            btnCancel.gameObject.SetActive(false);
            UIEventListener.Get(this.btnCancel.gameObject).onClick = btnCancelClick;

            Cfg_Item cfg = Singleton<CfgModel>.Instance.GetCfgItem(skillId);
            lastTime = cfg.CDTime;

            if (Singleton<SkillModel>.Instance.isKuangBao)
            {
                StartCoroutine("lateDestroy");
            }
        }

        private IEnumerator lateDestroy()
        {

            yield return new WaitForSeconds(lastTime);



            if (Singleton<SkillModel>.Instance.isKuangBao)
            {
                Singleton<SkillModel>.Instance.isKuangBao = false;
                // The event payload is "0_" followed by the local user id, for example "0_1024".
                SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.KuangBaoPrepare, "0" + '_' + Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.Id);
            }


            Role.IsLocked = false;
            Role.isBigLocked = false;
            Role.isBigLocked2 = false;
            Role.lockFishId = 0;
            MousePos.SetLockAutoFire(false);
            AimManager.HideNormalAim();
            AimManager.HideUserAim(Role.Id);

            _instance = null;
            Destroy(this.gameObject);
        }

        // Update is called once per frame
        private void Update()
        {
            if (Singleton<SkillModel>.Instance.isKuangBaoReady)
            {
                tip.gameObject.SetActive(true);
            }
            else if (Singleton<SkillModel>.Instance.isKuangBao)
            {
                // Work is done only when selectFishId changes. lastFishId starts at -1, so the
                // first active frame always runs.
                if (lastFishId == Singleton<SkillModel>.Instance.selectFishId)
                {
                    return;
                }
                lastFishId = Singleton<SkillModel>.Instance.selectFishId;

                if (Singleton<SkillModel>.Instance.selectFishId == 0)
                {
                    if (MousePos.autoFire)
                    {
                        // With auto-fire on and no target, the fish returned by GetSceneMaxFish is
                        // chosen. If that id is nonzero, the next frame sees a changed id and
                        // takes the else branch, which hides the tip and turns lock auto-fire on.
                        Singleton<SkillModel>.Instance.selectFishId = Singleton<FishManager>.Instance.GetSceneMaxFish();

                        AimManager.ShowUserAim(Role.Id, Singleton<SkillModel>.Instance.selectFishId);
                        UserData.setLockFish(Role.Id, Singleton<SkillModel>.Instance.selectFishId);
                        AimManager.HideNormalAim();
                    }
                    else
                    {
                        tip.gameObject.SetActive(true);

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

        public static void Cancel()
        {
            if (_instance)
                _instance.btnCancelClick(null);
        }

        public static void Show(int skillId)
        {
            if (_instance != null)
            {
                // StopCoroutine with a name stops only coroutines started by name, so both calls
                // use the string form. A second Show therefore restarts the full countdown.
                _instance.StopCoroutine("lateDestroy");
                _instance.StartCoroutine("lateDestroy");
                return;
            }

            GameObject gb = ResManager.Load(ResPrefabEnum.Fx_KuangBao);
            GameObject obj = Instantiate(gb);
            obj.transform.SetParent(GameObject.Find("UI Root/Resolution/2DUI").transform);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localEulerAngles = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            _instance = obj.transform.GetComponent<KuangBao>();
            _instance.skillId = skillId;
        }

        private void btnCancelClick(GameObject go)
        {
            AimManager.HideNormalAim();
            Singleton<SkillModel>.Instance.isKuangBaoReady = false;
            // While the skill is active, cancel only clears the ready state, and the timer still
            // handles teardown.
            if (!Singleton<SkillModel>.Instance.isKuangBao)
            {
                Destroy(this.gameObject);
            }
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
    }
}
