/*
 * Runs a help panel with three tabs (rule, description, reward) and a close button. Start wires
 * the buttons. Each tab handler plays a sound, calls HideAll, then marks its own button's
 * "Current" child and shows its content, so one tab is visible at a time. The static Show returns
 * the controller's cached rulePanel when it exists, and otherwise prepares the panel object held
 * by the main panel. The instance show rebuilds one combo row per multiplier config entry, then
 * opens the rule tab.
 */
using System.Collections.Generic;
using SOLMEREN.Common;
using UnityEngine;
using GalveDor;
using DG.Tweening;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;

namespace SOLMEREN.DaNaoLongGong
{
	public class RuleDescriptionPanel : MonoBehaviour {
		public GameObject BtnRule;
		public GameObject BtnDescription;
		public GameObject BtnReward;
		public GameObject BtnClose;
		public GameObject ContentRule;
		public GameObject ContentDescription;
		public GameObject ContentReward;
		public GameObject ComboItem;
		public UILabel label;

		/// <summary>
		/// Clones made by show are kept here so the next show can destroy them before building new
		/// ones; otherwise rows would pile up on each call.
		/// </summary>
		List<GameObject> ComboItems = new List<GameObject> ();

		// Use this for initialization
		void Start () {
			// Handlers are assigned, not added, so any earlier onClick on these buttons is
			// replaced.
			UIEventListener.Get (BtnRule).onClick = OnRule;
			UIEventListener.Get (BtnDescription).onClick = OnDescription;
			UIEventListener.Get (BtnReward).onClick = OnReward;
			UIEventListener.Get (BtnClose).onClick = OnClose;
		}

		void OnClose(GameObject go) {
			DaNaoLongGong_SoundList.PlayBtnClose ();
			gameObject.SetActive (false);
		}

		void OnReward(GameObject go) {
			DaNaoLongGong_SoundList.PlayBtnCommit ();
			HideAll ();
			BtnReward.transform.Find ("Current").gameObject.SetActive (true);
			ContentReward.SetActive (true);
		}

		void OnDescription(GameObject go) {
			DaNaoLongGong_SoundList.PlayBtnCommit ();
			HideAll ();
			BtnDescription.transform.Find ("Current").gameObject.SetActive (true);
			ContentDescription.SetActive (true);
		}

		void OnRule(GameObject go) {
			DaNaoLongGong_SoundList.PlayBtnCommit ();
			HideAll ();
			BtnRule.transform.Find ("Current").gameObject.SetActive (true);
			ContentRule.SetActive (true);
			// The rule text is the translated key followed by one of two translated currency
			// words, chosen by isPlayingDaNaoLongGong. It is rebuilt every time the rule tab
			// opens.
			label.SetText (YLanguage.Translate("本次击杀首领每回合投入") + (Game.GetOne().isPlayingDaNaoLongGong() ? YLanguage.Translate("金币") : YLanguage.Translate("冰晶")));
		}

		public static RuleDescriptionPanel Show() {
			// Uses Unity's object-to-bool test, which is false for null or destroyed objects. In
			// that case the main panel's object is activated and reset to zero position and
			// rotation and unit scale.
			if (!Singleton<DaNaoLongGongController> .Instance.rulePanel) {
				GameObject Obj = Singleton<DaNaoLongGongController> .Instance.DaNaoLongGongMainPanelInstance.mRuleDescriptionPanel;
				Obj.SetActive (true);
				RuleDescriptionPanel panel = Obj.GetComponent<RuleDescriptionPanel> ();
				panel.transform.localPosition = Vector3.zero;
				panel.transform.localScale = Vector3.one;
				panel.transform.localEulerAngles = Vector3.zero;

				// Passes sort order 900 to UIManager for this panel's transform.
				UIManager.RChangeSortOrder (panel.transform, 900);

				return panel;
			} else {
				return Singleton<DaNaoLongGongController> .Instance.rulePanel;
			}

		}

		public void show () {
			this.gameObject.SetActive (true);
			Dictionary<int, Cfg_DNLG_Mul> mul = Singleton<CfgModel>.Instance.GetCfg_DNLG_Mul ();
			// Earlier clones are destroyed first so repeated calls don't stack rows. Unity's
			// Destroy takes effect at the end of the frame.
			for (int i = 0; i < ComboItems.Count; i++) {
				GameObject.Destroy (ComboItems [i]);
			}
			ComboItems.Clear ();
			foreach (var item in mul) {
				GameObject item_1 = GameObject.Instantiate (ComboItem);
				// Each clone goes under the template's parent, so the UIGrid there lays it out
				// together with its siblings.
				item_1.transform.parent = this.ComboItem.transform.parent;
				item_1.transform.localEulerAngles = Vector3.zero;
				item_1.transform.localScale = Vector3.one;
				item_1.transform.localPosition = new Vector3 (0f, 0f, 0f);
				item_1.transform.GetComponent<ComboItem>().SetItemInfo (item.Value);
				item_1.SetActive (true);
				ComboItems.Add (item_1);
			}
			// The template is hidden after cloning so only the clones show. Each clone is
			// activated explicitly, so the template's own active state does not carry over.
			this.ComboItem.SetActive (false);
			this.ComboItem.transform.parent.GetComponent<UIGrid> ().repositionNow = true;
			// OnRule ignores its argument, so null is passed here; the panel always opens on the
			// rule tab.
			OnRule (null);
		}

		void HideAll() {
			BtnDescription.transform.Find ("Current").gameObject.SetActive (false);
			BtnReward.transform.Find ("Current").gameObject.SetActive (false);
			BtnRule.transform.Find ("Current").gameObject.SetActive (false);
			ContentRule.SetActive (false);
			ContentDescription.SetActive (false);
			ContentReward.SetActive (false);
		}
	}
}
