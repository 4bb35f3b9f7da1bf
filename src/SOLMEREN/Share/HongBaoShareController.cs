/*
 * Shows one of two share panels, one for new players and one for existing players, and reports
 * successful shares to the server. Opening either panel closes the other one if it is still
 * referenced.
 */
using UnityEngine;

namespace SOLMEREN.Share
{
    /// <summary>
    /// 分享统一处理窗体
    /// </summary>
    public class HongBaoShareController : Singleton<HongBaoShareController>
    {
        //新手分享
        public HongBaoSharePanel sharePanel;
        //老玩家分享
        public HongBaoSharePanelOldUser shareOldPanel;

        public void ShowPanel()
        {
            sharePanel = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.HongBaoShare, true, true) as HongBaoSharePanel;
            // The old-player panel is closed only when the push returns a new-player panel.
            if (sharePanel!=null)
            {
                if (shareOldPanel!=null)
                {
                    shareOldPanel.OnClose(null);
                }
                sharePanel.SetUI();
            }
        }
        public void ShowOldPanel()
        {
            shareOldPanel = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.HongBaoShareOldUser, true, true) as HongBaoSharePanelOldUser;
            if (shareOldPanel != null)
            {
                if (sharePanel != null)
                {
                    sharePanel.OnClose(null);
                }
                shareOldPanel.SetUI();
            }
        }

        //关闭
        public void CancelPanel()
        {
            // Clears only the new-player reference; shareOldPanel stays set.
            sharePanel = null;
        }

        public void CloseUI()
        {
        }

        //分享成功之后通知服务器
        public void OnShareBack(bool isSuccess, SdkConnect.ShareToWhere shareToWhere)
        {
            // A failed share sends nothing. Sharing to a WeChat friend sends reward type 1, and
            // any other target sends type 2.
            if (isSuccess)
            {
                if (shareToWhere == SdkConnect.ShareToWhere.ShareToWxFriend)
                {
                    Singleton<SOLMEREN.Share.HonBaoShareNet>.Instance.SendShareReward(1);
                }
                else
                {
                    Singleton<SOLMEREN.Share.HonBaoShareNet>.Instance.SendShareReward(2);
                }
            }
        }
    }
}
