/*
 * Opens the YY lobby panel once the server has sent fresh user data, and shows reward popups. Show
 * only sends a request; YYNet calls refresh when the reply arrives, and refresh pushes the panel
 * the first time.
 */
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;


using SOLMEREN;
namespace SOLMEREN.YY
{
    public class YYController : Singleton<YYController>
    {
        private YYPanel pnl;
        private YYWxPanel pnl2;

        public YYController()
        {


        }

        public void Show()
        {
            // Passing true marks this request as one that should open or refresh the panel when
            // the reply arrives.
            YYNet.Instance.GetYyuserInfoReq(true);
        }

        public void CancelPanel()
        {
            // Dropping the reference makes the next refresh push the lobby panel again.
            pnl = null;
        }

        public void ShowWx()
        {
            pnl2 = (YYWxPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.YYWeChatPanel, true);
        }

        /// <summary>
        /// Reuses the stored panel when there is one and redraws it with the tab kept in
        /// YYPanel.lastType.
        /// </summary>
        public void refresh()
        {
            if (pnl == null)
            {
                pnl = (YYPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.YYLobbyPanel, true);
            }
            if (pnl != null)
            {
                pnl.Show(YYPanel.lastType);
            }
        }

        #region 领取奖励

        public void showPrize(string prize)
        {
            // Shows the reward list with a configured message text and a no-op callback.
            OpenGift.Show(prize, OpenGift.EndPosBag, OpenGift.TitleType.normol, CfgModel.Instance.GetErrMsg(15000014), 0, () => { }, "领 取");

        }

        #endregion
    }
}
