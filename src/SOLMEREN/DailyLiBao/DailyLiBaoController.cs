/*
 * Opens the daily gift-pack panel and tracks its red-dot hint in local storage. Show pushes the
 * panel only when the model's ShowIcon is 1, then records the view and fills the panel. The red
 * dot stays on until two storage keys exist, both built from the user id and the current pack's
 * GoodsId. Each opening sets the first key that is missing, so the dot clears after the panel has
 * been opened twice for that pack.
 */
using UnityEngine;
using Msg;
using SOLMEREN.Lib;

namespace SOLMEREN.DailyLiBao
{
    public class DailyLiBaoController : Singleton<DailyLiBaoController>
    {
        DailyLiBaoPanel dailyLiBaoPanel;

        public void Show()
        {
            if (Singleton<DailyLiBaoModel>.Instance.ShowIcon == 1)
            {
                dailyLiBaoPanel = (DailyLiBaoPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.DailyLiBaoPanel, true);
                // JudgeShowTime runs before the panel's Show, so the posted red-dot state already
                // counts this opening.
                JudgeShowTime();
                dailyLiBaoPanel.Show();
            }
        }

        public void CancleDailyLiBaoPanel()
        {
            // Expects a panel opened by Show; dailyLiBaoPanel is null otherwise.
            GameObject.Destroy(dailyLiBaoPanel.gameObject);
            dailyLiBaoPanel = null;
        }

        public void RefreshPanel()
        {
            if (dailyLiBaoPanel != null)
            {
                dailyLiBaoPanel.Show();  
            }
        }

        private void JudgeShowTime()
        {
            if (!YStorage.HasKey("dailyLiBaoRedDot1" + Singleton<UserInfo.UserInfoModel>.Instance.Id + Singleton<DailyLiBaoModel>.Instance.currentShowDailyLB.GoodsId))
            {
                YStorage.SetInt("dailyLiBaoRedDot1" + Singleton<UserInfo.UserInfoModel>.Instance.Id + Singleton<DailyLiBaoModel>.Instance.currentShowDailyLB.GoodsId, 1);
            }else if(!YStorage.HasKey("dailyLiBaoRedDot2" + Singleton<UserInfo.UserInfoModel>.Instance.Id + Singleton<DailyLiBaoModel>.Instance.currentShowDailyLB.GoodsId))
            {
                YStorage.SetInt("dailyLiBaoRedDot2" + Singleton<UserInfo.UserInfoModel>.Instance.Id + Singleton<DailyLiBaoModel>.Instance.currentShowDailyLB.GoodsId, 1);
            }

            // Posts 1 while a key is still missing and 0 once both exist; on the second opening of
            // a pack this becomes 0.
            MessageCenter.Instance.PostEvent(eGameLogicEventType.DailyLibaoRedDotStatusChange, IsShowRedDot()?1:0);
        }

        public bool IsShowRedDot()
        {
            bool isShowRedDot = false;
            if (Singleton<DailyLiBaoModel>.Instance.ShowIcon == 1)
            {
                if (!YStorage.HasKey("dailyLiBaoRedDot1" + Singleton<UserInfo.UserInfoModel>.Instance.Id + Singleton<DailyLiBaoModel>.Instance.currentShowDailyLB.GoodsId) || !YStorage.HasKey("dailyLiBaoRedDot2" + Singleton<UserInfo.UserInfoModel>.Instance.Id + Singleton<DailyLiBaoModel>.Instance.currentShowDailyLB.GoodsId))
                {
                    isShowRedDot = true;
                }
            }
            return isShowRedDot;
        }
    }
}
