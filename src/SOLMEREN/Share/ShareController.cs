/*
 * Pushes the share panel and fills it with SetInfo; RefreshUI and SetUI do the same null-guarded
 * fill.
 */
using UnityEngine;

namespace SOLMEREN.Share
{
    /// <summary>
    /// 分享统一处理窗体
    /// </summary>
    public class ShareController : Singleton<ShareController>
    {
        public SharePanel sharePanel;

        public void ShowPanel()
        {
            sharePanel = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.SharePanel, true, true) as SharePanel;
            SetUI();
        }

        public void RefreshUI()
        {
            if (null != sharePanel)
            {
                sharePanel.SetInfo();
            }
        }
        //关闭
        public void CancelPanel()
        {
            // Only drops the reference and closes nothing; CloseUI is the call that closes the
            // panel.
            sharePanel = null;
        }

        private void SetUI()
        {
            if (null != sharePanel)
            {
                sharePanel.SetInfo();
            }
        }

        public void CloseUI()
        {
            if (null != sharePanel)
            {
                // Closes through the panel's own OnClose, passing no button.
                sharePanel.OnClose(null);
            }
        }    
    }
}
