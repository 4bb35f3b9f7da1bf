/*
 * Drives the week card panel and its daily reward claim. LoginReceiveReward asks the server for
 * the reward only while the model reports the card unexpired and unclaimed. The controller keeps
 * one panel reference: ShowMonthCard creates it on first use, and RefreshPanel only redraws a
 * panel that is already open.
 */
using UnityEngine;
using SOLMEREN;
using SOLMEREN.Common;
using SOLMEREN.Bag;
using SOLMEREN.Lib;
using SOLMEREN.ShoppingMall;
using Msg;
using GalveDor;
namespace SOLMEREN.MonthCard
{
    public class WeekCardController : Singleton<WeekCardController>
    {
        private WeekCardPanel monthCardPanel;

        public void LoginReceiveReward()
        {
            if (WeekCardModel.Instance.IsOverDue())
            {
                return;
            }
            if (WeekCardModel.Instance.IsRecieve == 0)
            {
                WeekCardNet.Instance.SendMonthCardReceiveReq();
            }
        }

        public void ShowMonthCard()
        {
            if (monthCardPanel == null)
            {
                monthCardPanel = (WeekCardPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.WeekCardPanel, true, false);
            }
            monthCardPanel.Show();
        }

        /// <summary>
        /// 取消月卡面板
        /// </summary>
        public void CancleWeekCardPanel()
        {
            // Call only after ShowMonthCard has created the panel. Clearing the field afterwards
            // lets the next ShowMonthCard push a new panel.
            GameObject.Destroy(monthCardPanel.gameObject);
            monthCardPanel = null;
        }

        public void RefreshPanel()
        {
            if (monthCardPanel != null)
            {
                monthCardPanel.Show();
            }
        }
    }
}
