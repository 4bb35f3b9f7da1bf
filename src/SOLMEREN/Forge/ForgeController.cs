/*
 * Keeps references to the forge, unlock and VIP multiple panels and forwards server results to
 * them. Each Show method pushes its panel through UIManager and fills it at once with SetInfo.
 * Each Cancel method drops the reference, and the Refresh methods do nothing while it is null.
 * ForgeNet calls the Refresh methods after a server reply, and CannonItem reads unlockPanel to
 * hand over its animation object.
 */
using UnityEngine;
using SOLMEREN.Lib;
using SOLMEREN.Common;
using SOLMEREN.UserInfo;
using pb = global::Google.Protobuf;
using SOLMEREN.ShoppingMall;
namespace SOLMEREN.Forge
{
    public class ForgeController : Singleton<ForgeController> 
    {
        private ForgePanel forgePanel;
        /// <summary>
        /// Public so CannonItem can set its Ani object; null when no unlock panel is referenced.
        /// </summary>
        public UnlockPanel unlockPanel;

        //增加 vip检索面板
        private MultipleVipUpPanel multipleVipUpPanel;

        public ForgeController()
        {

        }

        /// <summary>
        /// 进入锻造界面
        /// </summary>
        public void ShowforgePanel()
        {
            // Cast with as, so forgePanel is null if the pushed panel is not a ForgePanel, and
            // SetForgeUI then skips it.
            forgePanel = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.ForgePanel, true, true) as ForgePanel;
            SetForgeUI();
        }
        /// <summary>
        /// 清空锻造界面
        /// </summary>
        public void CancelForgePanel()
        {
            forgePanel = null;
        }
        /// <summary>
        /// 更新锻造界面服务器数据
        /// </summary>
        void SetForgeUI()
        {
            if (forgePanel != null)
            {
                forgePanel.SetInfo();
            }
        }

        /// <summary>
        /// 锻造返回信息处理
        /// </summary>
        public void RefreshForgeUI(bool ForgeRescult,int Jinghua)
        {
            if (forgePanel != null)
            {
                // The spin plays before SetInfo reloads the data; Jinghua is the essence gained,
                // passed as 0 on success.
                forgePanel.PlaySipne(ForgeRescult, Jinghua);
                forgePanel.SetInfo();
            }
        }




        /// <summary>
        /// 显示解锁界面
        /// </summary>
        public void ShowunlockPanel()
        {
            unlockPanel = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.UnlockPanel,true,true) as UnlockPanel;
            SetUnlockUI();
        }
        /// <summary>
        /// 清空解锁界面
        /// </summary>
        public void CancelUnlockPanel()
        {
            unlockPanel = null;
        }
        /// <summary>
        /// 更新解锁界面服务器数据
        /// </summary>
        void SetUnlockUI()
        {
            if (unlockPanel != null) {
                unlockPanel.SetInfo();
            }
        }
        /// <summary>
        /// 解锁返回信息处理
        /// </summary>
        public void RefreshUnlockUI()
        {
            if (unlockPanel != null)
            {
                // The animation starts before SetInfo reloads the data.
                unlockPanel.playAni();
                unlockPanel.SetInfo();
            }
        }
        public void CloseUnlockPanel()
        {
            if (unlockPanel != null) {
				// Closes through the panel's own OnClose, passing no button object.
				unlockPanel.OnClose (null);
			}
        }

        /// <summary>
        /// 当vip等级升级后 检索炮倍
        /// </summary>
        public void ShowMultipleVipUpPanel()
        {
            // Waits for the more-info data: while UserMoreInfo is null this schedules itself again
            // after one second, with no limit on tries.
            if (Singleton<UserInfo.UserInfoMoreModel>.Instance.UserMoreInfo == null)
            {
                DelayedTask.Instance.AddDelayedTask(() => { ShowMultipleVipUpPanel(); }, 1f);
                return;
            }
            multipleVipUpPanel = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.MultipleVipUp, true, true) as MultipleVipUpPanel;
            SetMultipleVipUpUI();
        }
        /// <summary>
        /// 清空vip检索界面
        /// </summary>
        public void CancelMultipleVipUpPanel()
        {
            multipleVipUpPanel = null;
        }
        /// <summary>
        /// 更新检索vip界面服务器数据
        /// </summary>
        void SetMultipleVipUpUI()
        {
            if (multipleVipUpPanel != null)
            {
                multipleVipUpPanel.SetInfo();
            }
        }

    }
}
