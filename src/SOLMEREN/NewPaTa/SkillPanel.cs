/*
 * Controls the three skill slots HD, JH and ZL through their SkillSingle components, and exposes
 * itself through a static Instance whose SkillDragPanel is the parent of dragged skill icons. Init
 * enables the slots, clears their cooldown overlays, attaches hover tips once and then applies the
 * story guidance locks. Outside story and boss play, all three slots share each cooldown trigger;
 * inside them, only the named slot is affected.
 */
using UnityEngine;
using SOLMEREN.Lib;
using SOLMEREN.Activity;

namespace SOLMEREN.NewPaTa {
    public class SkillPanel : MonoBehaviour {

        public GameObject skill_HD;
        public GameObject skill_JH;
        public GameObject skill_ZL;
        public UIPanel SkillDragPanel;

        /// <summary>
        /// Set in Start, so it stays null until a panel has started, and the most recently started
        /// panel wins.
        /// </summary>
        public static SkillPanel Instance = null;

        public void Start() {
            Instance = this;
            // 305 sits above panels fixed at 300, such as SettleAccountsPanel, so dragged icons
            // draw over them.
            SkillDragPanel.sortingOrder = 305;
        }

        public void SetBoxCollider(bool isTrue) {
            skill_HD.GetComponent<BoxCollider>().enabled = isTrue;
            skill_JH.GetComponent<BoxCollider>().enabled = isTrue;
            skill_ZL.GetComponent<BoxCollider>().enabled = isTrue;
        }

        /// <summary>
        /// 剧情引导
        /// </summary>
        public void SetYinDao() {
            // In story stage 1 the HD and JH slots get their chain shown and their cooldown
            // overlay raised; ZL is not touched here. SetCD only shows or hides the overlay and
            // starts no timer.
            if (Game.GetOne().GetGameType() == GameType.NewPaTa_JuQing && Singleton<StoryModeModel>.Instance.CurrectStageID == 1) {
                Global.FindChild(skill_HD.transform, "Chain").SetActive(true);
                Global.FindChild(skill_JH.transform, "Chain").SetActive(true);
                skill_JH.GetComponent<SkillSingle>().SetCD(true);
                skill_HD.GetComponent<SkillSingle>().SetCD(true);

            }
            else {
                Global.FindChild(skill_HD.transform, "Chain").SetActive(false);
                Global.FindChild(skill_JH.transform, "Chain").SetActive(false);
                skill_JH.GetComponent<SkillSingle>().SetCD(false);
                skill_HD.GetComponent<SkillSingle>().SetCD(false);
            }
        }

        /// <summary>
        /// 获取技能是否在CD中
        /// </summary>
        /// <returns></returns>
        public bool GetIsCD() {
            // True if any one of the three slots is cooling down.
            if (skill_JH.GetComponent<SkillSingle>().isCD || skill_ZL.GetComponent<SkillSingle>().isCD || skill_HD.GetComponent<SkillSingle>().isCD) { return true; }
            return false;
        }

        /// <summary>
        /// 初始化技能
        /// </summary>
        public void Init() {
            SetBoxCollider(true);
            skill_JH.GetComponent<SkillSingle>().SetCD(false);
            skill_ZL.GetComponent<SkillSingle>().SetCD(false);
            skill_HD.GetComponent<SkillSingle>().SetCD(false);
            SetHover(skill_HD, Singleton<NewPaTaModel>.Instance.CfgHD.SkillID);
            SetHover(skill_JH, Singleton<NewPaTaModel>.Instance.CfgJH.SkillID);
            SetHover(skill_ZL, Singleton<NewPaTaModel>.Instance.CfgZL.SkillID);
                // Runs last so its guidance locks override the overlays cleared just above.
                SetYinDao();
        }

        public void SetHover(GameObject go, int id) {
            // An existing ItemHover means the tip was already built, so the description is set
            // only on the first call and a later id is ignored.
            ItemHover hover = Global.FindChild<ItemHover>(go.transform, "SkillIcon");
            if (hover) {
                return;
            }
            hover = Global.FindChild(go.transform, "SkillIcon").AddComponent<ItemHover>();
            hover.DescUILabel = Global.FindChild(go.transform, "TipBg").GetComponentInChildren<UILabel>();
            hover.detailObj = Global.FindChild(go.transform, "TipBg");
            hover.SetDesc(Singleton<Common.CfgModel>.Instance.GetCfg_PataSkill(id).Description);
        }


            /// <summary>
            /// 设置技能CD状体
            /// </summary>
            /// <param name="type"></param>
            /// <param name="isTrue"></param>
        public void SetSkillCD(PaTaSkillPrefab type, bool isTrue) {
            // Outside story and boss play the type is ignored and all slots change together;
            // inside them an unknown type does nothing.
            if (!Game.GetOne().IsPlay_JuQingOrBoss()) {
                skill_JH.GetComponent<SkillSingle>().SetCD(isTrue);
                skill_ZL.GetComponent<SkillSingle>().SetCD(isTrue);
                skill_HD.GetComponent<SkillSingle>().SetCD(isTrue);
            }
            else {
                switch (type) {
                    case PaTaSkillPrefab.PataJH: skill_JH.GetComponent<SkillSingle>().SetCD(isTrue); break;
                    case PaTaSkillPrefab.PataZL: skill_ZL.GetComponent<SkillSingle>().SetCD(isTrue); break;
                    case PaTaSkillPrefab.PataHD: skill_HD.GetComponent<SkillSingle>().SetCD(isTrue); break;
                    default: return;
                }
            }
        }

            /// <summary>
            /// 开始技能CD
            /// </summary>
            /// <param name="type"></param>
        public void StartSkillCD(PaTaSkillPrefab type) {
            if (!Game.GetOne().IsPlay_JuQingOrBoss()) {
                // Each slot uses its own config CD, passed on in milliseconds, so a shared trigger
                // can still end at different times.
                skill_JH.GetComponent<SkillSingle>().StartCD(Singleton<NewPaTaModel>.Instance.CfgJH.CD);
                skill_ZL.GetComponent<SkillSingle>().StartCD(Singleton<NewPaTaModel>.Instance.CfgZL.CD);
                skill_HD.GetComponent<SkillSingle>().StartCD(Singleton<NewPaTaModel>.Instance.CfgHD.CD);
            }
            else {
                switch (type) {
                    case PaTaSkillPrefab.PataJH: skill_JH.GetComponent<SkillSingle>().StartCD(Singleton<NewPaTaModel>.Instance.CfgJH.CD); break;
                    case PaTaSkillPrefab.PataZL: skill_ZL.GetComponent<SkillSingle>().StartCD(Singleton<NewPaTaModel>.Instance.CfgZL.CD); break;
                    case PaTaSkillPrefab.PataHD: skill_HD.GetComponent<SkillSingle>().StartCD(Singleton<NewPaTaModel>.Instance.CfgHD.CD); break;
                    default: return;
                }
            }
        }
    }
}
