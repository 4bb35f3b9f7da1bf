/*
 * A skill button panel that registers itself with SkillController on Start and then lays out its
 * buttons once. The layout depends on whether SkillModel allows the second KuangBao skill, and it
 * is skipped entirely in six special game modes. SetSkillBtuClick turns button input on or off
 * through colliders. resetZhaoHuanCD passes a new cooldown to the SkillWidget on each summon
 * button that is visible.
 */
using UnityEngine;

namespace SOLMEREN.GameBuyu {
	//技能回调界面  
	public class SkillPanel : MonoBehaviour {
		public Transform SkillKuangBao1;
		public Transform SkillKuangBao2;
		public Transform SkillZhaoHuan;
		public Transform SkillFreeze;
		public Transform SkillSuoDing;
        public Transform SkillJiXie;
        public Transform SkillZhaoHuanRight;

        /// <summary>
        /// Only the five listed buttons have their BoxCollider toggled, and SkillJiXie and
        /// SkillZhaoHuanRight keep theirs. There are no null checks, so each of the five fields
        /// must be assigned and must carry a BoxCollider.
        /// </summary>
        public void SetSkillBtuClick(bool isTrue) {
			SkillKuangBao1.GetComponent<BoxCollider>().enabled = isTrue;
			SkillKuangBao2.GetComponent<BoxCollider>().enabled = isTrue;
			SkillZhaoHuan.GetComponent<BoxCollider>().enabled = isTrue;
			SkillFreeze.GetComponent<BoxCollider>().enabled = isTrue;
			SkillSuoDing.GetComponent<BoxCollider>().enabled = isTrue;
		}

		public void Start() {
			// The panel is handed to SkillController first, and then the buttons are laid out a
			// single time.
			Singleton<SkillController>.Instance.setSkillPanel (this);
            checkKuangBao2();
		}

		//初始化单个技能
		private void initSkillOne(Transform skill){
			Transform cdSprite = skill.Find ("CD");
		}

		//检查2技能
		private void checkKuangBao2(){
            // In any of these six modes the method returns before touching a button, so the
            // scene's own placement stays as it is.
            if (Game.GetOne().isPlayingJuLong() || Game.GetOne().isPlayingShenMi() || 
                Game.GetOne().isPlayingDaJiangType() || Game.GetOne().isPlayingShenHaiXunBaoSai() ||
                Game.GetOne().IsPlayNewPaTa() || Game.GetOne().isPlayBaiGuiYeXing())
            {
                return;
            }
			// When the second KuangBao is usable, summon drops to 0.8 scale at x 908 plus
			// SetAlign.offsetH, and SkillJiXie sits at 767 plus the offset. Otherwise summon keeps
			// scale 1 at (-74, 21), and SkillJiXie sits 118 units further right at 885 plus the
			// offset.
			if (Singleton<SkillModel>.Instance.isCanUseKuangBao2()) {
				if (SkillZhaoHuan != null) {
					SkillZhaoHuan.gameObject.SetActive (true);
					SkillZhaoHuan.transform.localScale = Vector3.one * 0.8f;
					SkillZhaoHuan.transform.localPosition = new Vector3 (908+SOLMEREN.Lib.SetAlign.offsetH, 344, 0);
                    if (SkillJiXie)
                    {
                        SkillJiXie.transform.localPosition = new Vector3(767 + SOLMEREN.Lib.SetAlign.offsetH, -140f, 0);//位置调整
                    }
                }
				if (SkillKuangBao2 != null) {
					SkillKuangBao2.gameObject.SetActive (true);
				}
			} else {
				if (SkillZhaoHuan != null) {
					SkillZhaoHuan.gameObject.SetActive (true);
					SkillZhaoHuan.transform.localScale = Vector3.one;
					SkillZhaoHuan.transform.localPosition = new Vector3 (-74, 21, 0);
                    if (SkillJiXie)
                    {
                        SkillJiXie.transform.localPosition = new Vector3(885 + SOLMEREN.Lib.SetAlign.offsetH, -140f, 0);//位置调整
                    }
                }
				if (SkillKuangBao2 != null) {
					SkillKuangBao2.gameObject.SetActive (false);
                }
			}
		}

		//重新技能召唤CD时间
		public void resetZhaoHuanCD(float cdTime){
			// Only buttons that are active in the hierarchy receive the cooldown, so a hidden
			// button keeps its old remaining time. Each of these buttons must have a SkillWidget.
			if (SkillZhaoHuan != null && SkillZhaoHuan.gameObject.activeInHierarchy) {
				SkillZhaoHuan.GetComponent<SkillWidget> ().setCDTime (cdTime);
			}
            if (SkillZhaoHuanRight != null && SkillZhaoHuanRight.gameObject.activeInHierarchy)
            {
                SkillZhaoHuanRight.GetComponent<SkillWidget>().setCDTime(cdTime);
            }
        }

		//检查是否是大将场景
		private void checkScene(){
			// In DaJiang mode, KuangBao1, KuangBao2 and SuoDing are placed in a row at x 0, 195
			// and -195, keeping their y and z, while summon and freeze are hidden.
			if (Game.GetOne().isPlayingDaJiangType()) {
				if (SkillKuangBao1 != null) {
					SkillKuangBao1.gameObject.SetActive (true);
					SkillKuangBao1.localPosition = new Vector3 (0, SkillKuangBao1.localPosition.y, SkillKuangBao1.localPosition.z);
				}
				if (SkillKuangBao2 != null) {
					SkillKuangBao2.gameObject.SetActive (true);
					SkillKuangBao2.localPosition = new Vector3 (195, SkillKuangBao2.localPosition.y, SkillKuangBao2.localPosition.z);
				}
				if (SkillZhaoHuan != null) {
					SkillZhaoHuan.gameObject.SetActive (false);
				}
				if (SkillFreeze != null) {
					SkillFreeze.gameObject.SetActive (false);
				}
				if (SkillSuoDing != null) {
					SkillSuoDing.gameObject.SetActive (true);
					SkillSuoDing.localPosition = new Vector3 (-195, SkillSuoDing.localPosition.y, SkillSuoDing.localPosition.z);
				}
			}
		}
	}
}
