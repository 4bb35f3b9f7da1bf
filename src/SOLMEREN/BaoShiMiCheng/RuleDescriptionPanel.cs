/*
 * Tabbed help panel with rule, description and reward pages. Each tab handler calls HideAll, then
 * lights its button's "Current" child, shows its page and plays the button sound. The reward tab
 * shows the BingJing page instead when the game reports that mode. The lowercase show rebuilds the
 * combo-multiplier rows from config and opens the rule tab, while the static Show only activates
 * and places the panel.
 */
using System.Collections.Generic;
using SOLMEREN.Common;
using Msg;
using UnityEngine;

namespace SOLMEREN.BaoShiMiCheng
{
    public class RuleDescriptionPanel : BasePanel
    {
        public GameObject BtnRule;
        public GameObject BtnDescription;
        public GameObject BtnReward;
        public GameObject BtnClose;
        public GameObject ContentRule;
        public GameObject ContentDescription;
        public GameObject ContentReward;
        public GameObject ContentBingJing;
        public GameObject ComboItem;

        /// <summary>
        /// Clones made by the last show call, kept so the next call can destroy them.
        /// </summary>
        private List<GameObject> ComboItems = new List<GameObject>();

        private void Start()
        {
            UIEventListener.Get(BtnRule).onClick = OnRule;
            UIEventListener.Get(BtnDescription).onClick = OnDescription;
            UIEventListener.Get(BtnReward).onClick = OnReward;
            UIEventListener.Get(BtnClose).onClick = OnClose;
        }

        private void OnClose(GameObject go)
        {
            gameObject.SetActive(false);
        }

        private void OnReward(GameObject go)
        {
            HideAll();
            BtnReward.transform.Find("Current").gameObject.SetActive(true);
            if (Game.GetOne().isPlayingBaoShiMiCheng_BingJing())
            {
                ContentBingJing.SetActive(true);
            }
            else
            {
                ContentReward.SetActive(true);
            }

            BaoShiMiCheng_SoundList.PlayBtu();
        }

        private void OnDescription(GameObject go)
        {
            HideAll();
            BtnDescription.transform.Find("Current").gameObject.SetActive(true);
            ContentDescription.SetActive(true);
            BaoShiMiCheng_SoundList.PlayBtu();
        }

        private void OnRule(GameObject go)
        {
            HideAll();
            BtnRule.transform.Find("Current").gameObject.SetActive(true);
            ContentRule.SetActive(true);
            BaoShiMiCheng_SoundList.PlayBtu();
        }

        public static RuleDescriptionPanel Show()
        {
            // When the controller has no rulePanel, the panel object held by the main panel is
            // activated, reset to its parent's origin at unit scale, and given sort order 900.
            if (!Singleton<BaoShiMiChengController>.Instance.rulePanel)
            {
                GameObject obj = Singleton<BaoShiMiChengController>.Instance.baoshiPanel.mRuleDescriptionPanel;
                obj.SetActive(true);
                RuleDescriptionPanel instance = obj.GetComponent<RuleDescriptionPanel>();
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
                UIManager.RChangeSortOrder(instance.transform, 900);
                return instance;
            }

            return Singleton<BaoShiMiChengController>.Instance.rulePanel;
        }

        public void show()
        {
            gameObject.SetActive(true);

            Dictionary<int, Cfg_BSMC_Mul> mt = Singleton<CfgModel>.Instance.GetCfg_Muls();
            for (int i = 0; i < ComboItems.Count; i++)
            {
                // Removing the old rows first keeps repeated show calls from stacking duplicates.
                Destroy(ComboItems[i]);
            }

            ComboItems.Clear();
            // Each config entry gets one cloned row, placed under the template's parent.
            foreach (var v in mt)
            {
                GameObject itemObj = Instantiate(ComboItem);
                itemObj.transform.parent = ComboItem.transform.parent;
                itemObj.transform.localEulerAngles = Vector3.zero;
                itemObj.transform.localScale = Vector3.one;
                itemObj.transform.localPosition = new Vector3(0, 0, 0);
                itemObj.transform.GetComponent<ComboItem>().SetItemInfo(v.Value);
                itemObj.SetActive(true);
                ComboItems.Add(itemObj);
            }

            // The template stays hidden so only the clones appear in the grid.
            ComboItem.SetActive(false);
            // Asks the parent UIGrid to lay out the new rows.
            ComboItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
            // Opens on the rule tab; the click handler ignores its argument, so null is passed.
            OnRule(null);
        }

        /// <summary>
        /// Resets every tab marker and page; the tab handlers rely on this running first so that
        /// only one page shows.
        /// </summary>
        private void HideAll()
        {
            BtnDescription.transform.Find("Current").gameObject.SetActive(false);
            BtnReward.transform.Find("Current").gameObject.SetActive(false);
            BtnRule.transform.Find("Current").gameObject.SetActive(false);
            ContentRule.SetActive(false);
            ContentDescription.SetActive(false);
            ContentReward.SetActive(false);
            ContentBingJing.SetActive(false);
        }
    }
}
