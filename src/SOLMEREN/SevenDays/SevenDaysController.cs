/*
 * Opens the seven-days panel through UIManager, keeps the instance, and passes refresh and close
 * requests to it while it exists. ShowPanel fills it with SetInfo(1), later refreshes use
 * SetInfo(0), and CancelPanel destroys it and clears the reference.
 */
using System;
using Demo.Common.Network;
using UnityEngine;
using Demo.Lib;
using SOLMEREN.Common;
using SOLMEREN.Common.View;

namespace SOLMEREN.SevenDays
{
    public class SevenDaysController : Singleton<SevenDaysController>
    {
        private SevenDaysPanel sevenDaysPanel;

        public void ShowPanel()
        {
            sevenDaysPanel = (SevenDaysPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.SevenDays, true, false);
            SetForgeUI();
        }

        public void RefreshUI()
        {
            // The null check makes refreshes harmless after the panel is closed, such as when a
            // reward reply comes in later.
            if (sevenDaysPanel != null)
            {
                sevenDaysPanel.SetInfo(0);
            }
        }

        public void CancelPanel()
        {
            UnityEngine.Object.Destroy(sevenDaysPanel.gameObject);
            sevenDaysPanel = null;
        }
        void SetForgeUI()
        {

            if (sevenDaysPanel != null)
            {
                sevenDaysPanel.SetInfo(1);
            }
        }

        public void CloseForgeUI()
        {
            if (sevenDaysPanel != null)
            {
                // Passes null because OnClose does not use its argument.
                sevenDaysPanel.OnClose(null);
            }
        }
    }
}
