/*
 * Tracks the open cannon-change panel so server replies can refresh it, and holds a one-shot
 * callback that fires when a cannon or wing change is confirmed.
 */
using UnityEngine;

namespace SOLMEREN.ChangeCannon
{
    public class ChangeCannonController:Singleton<ChangeCannonController>
    {
        private ChangeCannonPanel changeCannonPanel;
        public delegate void FinishOperationDelegate(int cannonId);
        public FinishOperationDelegate finish;

        public void ShowChangeCannonPanel()
        {
            // The reference is kept until CancleChangeCannonPanel clears it; until then
            // RefreshShowChangeCannonPanel redraws this panel.
            changeCannonPanel = (ChangeCannonPanel)(UIManager.GetInstance.PushPanel(UIPanelTypeEnum.ChangeCannonPanel, true, true));
            changeCannonPanel.Show();
        }

        public void RefreshShowChangeCannonPanel()
        {
            if (changeCannonPanel != null)
            {
                changeCannonPanel.RefreshUI();
            }
        }

        public void CancleChangeCannonPanel()
        {
            changeCannonPanel = null;
        }

        public void RegisterOperationCannon(int cannonId, FinishOperationDelegate finishOperation = null)
        {
            // A null callback leaves any stored callback in place rather than clearing it.
            if (finishOperation != null)
            {
                finish = finishOperation;
            }
        }

        public void CallBackFinishOperation(int cannonId)
        {
            if (finish == null)
            {
                return;
            }
            // The callback is cleared after it runs, so it fires at most once per registration.
            finish(cannonId);
            finish = null;
        }
    }
}
