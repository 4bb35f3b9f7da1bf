/*
 * Opens FishKindPanel through UIManager and has it fill its UI right away. SetUI runs only when a
 * panel came back, and CanclePanel just drops the reference.
 */
using UnityEngine;

namespace SOLMEREN.FishKind
{
    /// <summary>
    /// 丰收鱼出场顺序
    /// </summary>
    public class FishKindController : Singleton<FishKindController>
    {
        private FishKindPanel fishKindPanel;

        /// <summary>
        /// 打开FishKindPanel界面
        /// </summary>
        public void Show()
        {
            fishKindPanel = (FishKindPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.FishKindPanel, true, true);
            SetUI();
        }

        private void SetUI()
        {
            if (fishKindPanel != null)
            {
                fishKindPanel.SetUI();
            }
        }

        public void CanclePanel()
        {
            fishKindPanel = null;
        }
    }
}
