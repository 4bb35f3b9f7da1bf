/*
 * Opens the first-charge special panel and decides its red dot. Show does nothing unless the
 * model's ShowIcon equals eHasYNFlag.Yes. When the panel opens, JudgeShowTime counts the display
 * in per-user YStorage keys and posts the red dot state. RefreshWhenViewOpen closes an open panel
 * once ShowIcon becomes No. The panel's OnExit calls CancleFirstBuySpecialPanel, which destroys
 * the panel object.
 */
using UnityEngine;
using SOLMEREN;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;

namespace SOLMEREN.FirstBuySpecial
{
    /// <summary>
    /// 首充特价逻辑控制
    /// </summary>
    public class FirstBuySpecialController : Singleton<FirstBuySpecialController>
    {
        private FirstBuySpecialPanel firstBuySpecialPanel;

        /// <summary>
        /// 首充特价活动入口的界面显示控制
        /// </summary>
        public void Show()
        {
            if (FirstBuySpecialModel.Instance.ShowIcon == (int)eHasYNFlag.Yes)
            {
                this.firstBuySpecialPanel = (FirstBuySpecialPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.FirstBuySpecialPanel, true, false);

                JudgeShowTime();
                firstBuySpecialPanel.Show();
            }
        }

        public void CancleFirstBuySpecialPanel()
        {
            // Destroys the panel's GameObject, which runs the panel's OnDestroy, then drops the
            // reference.
            GameObject.Destroy(firstBuySpecialPanel.gameObject);
            this.firstBuySpecialPanel = null;
        }

        public void RefreshWhenViewOpen()
        {
            if (firstBuySpecialPanel != null)
            {
                // Runs after each status reply. When no panel is held, nothing happens.
                if (FirstBuySpecialModel.Instance.ShowIcon == (int)eHasYNFlag.No)
                {
                    firstBuySpecialPanel.OnClose(null);
                }
            }
        }

        /// <summary>
        /// 判断红点是否显示
        /// </summary>
        private void JudgeShowTime()
        {
            //当前是否弹出过（策划需求） 
            if (!YStorage.HasKey("specialRedDot1" + UserInfoModel.Instance.Id))
            {
                // The first opening stores specialRedDot1 for this user and the second stores
                // specialRedDot2; later openings add nothing.
                YStorage.SetInt("specialRedDot1" + UserInfoModel.Instance.Id, 1);
            }
            else
            {
                if (!YStorage.HasKey("specialRedDot2" + UserInfoModel.Instance.Id))
                {
                    YStorage.SetInt("specialRedDot2" + UserInfoModel.Instance.Id, 1);
                }
            }

            MessageCenter.Instance.PostEvent(eGameLogicEventType.FirstChargeGiftRedDotStatusChange, IsShowRedDot() ? 1 : 0);
        }

        /// <summary>
        /// 获取红点是否显示
        /// </summary>
        /// <returns></returns>
        public bool IsShowRedDot()
        {
            bool isRed = false;
            if (FirstBuySpecialModel.Instance.ShowIcon == (int)eHasYNFlag.Yes)
            {
                // Besides the two display keys, CanGet equal to Yes keeps the dot on even after
                // both displays.
                if (!YStorage.HasKey("specialRedDot1" + UserInfoModel.Instance.Id) || !YStorage.HasKey("specialRedDot2" + UserInfoModel.Instance.Id) || FirstBuySpecialModel.Instance.CanGet == (int)eHasYNFlag.Yes)
                {
                    isRed = true;
                }
            }
            return isRed;
        }
    }
}
