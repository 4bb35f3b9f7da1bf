/*
 * Opens and closes the VIP panel. Show pushes it and keeps the result as VIPPanel1. CancelPanel
 * destroys that panel's GameObject and clears the reference, so it needs a prior Show, or it
 * throws on the null reference.
 */
using Msg;
using System;

namespace SOLMEREN.VIP
{
    public class VIPController : Singleton<VIPController>
    {
        VIPPanel1 VipPanel;
        VIPItemPanel VipItemPanel;
        public DateTime beforDT;
        public VIPController()
        {   
        }
        #region 外部方法
        public void Show()
        {
            VipPanel = (VIPPanel1)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.VIPPanel, true, false);
        }

        public void CancelPanel()
        {
            UnityEngine.Object.Destroy(VipPanel.gameObject);
            VipPanel = null;
        }



        #endregion
    }
}
