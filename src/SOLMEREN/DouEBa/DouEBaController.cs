/*
 * Routes DouEBa activity results to its panel and drops each update while no panel is held.
 * activityId and model are looked up on every access, so they follow the id ActivityBaseModel
 * currently gives for the DouEBa type. ShowDouEBaPanel pushes the panel only when no reference is
 * held, hides the lobby, and shows the panel. CancleDouEBaPanel only forgets the reference, so the
 * next show pushes a new panel. CanGetQuanTao reads the model to decide whether a task reward is
 * waiting.
 */
using System.Collections.Generic;
using SOLMEREN.Activity;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using SOLMEREN.Lobby;

namespace SOLMEREN.DouEBa
{
    /// <summary>
    /// The DouEBa points game of the DouEBa activity: opens its panel and shows each operation reply
    /// (hits, task rewards, exchanges, records, address) on it.
    /// </summary>
    public class DouEBaController : Singleton<DouEBaController>
    {
        private DouEBaPanel panel;

        public int activityId
        {
            // Resolved on each call, so there is no cached id to go stale.
            get { return ActivityBaseModel.Instance.GetIdByType((int)ActivitiesType.DouEBa); }
        }

        public DouEBaModel model
        {
            get { return DouEBaModel.GetOne(activityId); }
        }

        public DouEBaModel GetModel()
        {
            return model;
        }

        public void ShowDouEBaPanel()
        {
            if (panel == null)
            {
                // Pushed only when no reference is held. Otherwise the existing panel is reused
                // and just shown again.
                panel = (DouEBaPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.DouEBaPanel, true, false);
            }
            // The lobby is hidden on every show, including when the panel is reused.
            LobbyController.Instance.SetActive(false);
            panel.Show();
        }

        public void CancleDouEBaPanel()
        {
            // Does not close anything. It only clears the reference so a later show pushes a new
            // panel.
            panel = null;
        }

        public void Refresh()
        {
            if (panel != null)
            {
                panel.Refresh();
                panel.RefreshRedDot();
            }
        }

        public void RefreshImage()
        {
            if (panel != null)
            {
                // The coroutine runs on the panel, so Unity stops it if the panel's object is
                // disabled or destroyed.
                panel.StartCoroutine(FileUtil.LoadImage(model.smallPicUrl, panel.BtnJiFen));
            }
        }

        public void AttackEBa(List<CommonItemNum> items, int type)
        {
            if (panel != null)
            {
                panel.AttackEBa(items, type);
            }
        }

        /// <summary>The free task's reward is waiting, or the charge task's.</summary>
        public bool CanGetQuanTao()
        {
            // The model is read once here, so both conditions use the same instance.
            DouEBaModel m = model;
            // The free reward is ready when it is not yet taken and the fish gold has reached the
            // requirement, for example 5000 against 5000. The charge reward is ready when it is
            // not taken and at least one charge exists.
            return (m.taskFreeAlreadyGet == 0 && m.taskFreeFishGold >= m.taskFreeReqGold)
                || (m.taskChargeAlreadyGet == 0 && m.taskChargeNum >= 1);
        }

        public void RecieveQuanTao()
        {
            if (panel != null)
            {
                panel.quanTaoTaskPanel.SetBtnStatus();
                panel.RefreshRedDot();
            }
        }

        public void RecieveChongZhi()
        {
            if (panel != null)
            {
                panel.quanTaoTaskPanel.SetBtnChongZhi();
                panel.RefreshRedDot();
            }
        }

        public void ShowJiFenPanel()
        {
            if (panel != null)
            {
                // Each sub-panel is activated before its Show runs, so Show works on an active
                // object.
                panel.jifenPanel.gameObject.SetActive(true);
                panel.jifenPanel.Show();
            }
        }

        public void ShowRecordListPanel()
        {
            if (panel != null)
            {
                panel.getRecordPanel.gameObject.SetActive(true);
                panel.getRecordPanel.Show();
            }
        }

        public void ShowGetSitePanel()
        {
            if (panel != null)
            {
                panel.awaySitePanel.gameObject.SetActive(true);
                panel.awaySitePanel.Show();
            }
        }
    }
}
