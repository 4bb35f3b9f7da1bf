/*
 * Drives the month card flow. At login it auto-claims the daily reward when the model reports the
 * card as active and unclaimed. It also keeps the opened panel so network replies can refresh it.
 */
using SOLMEREN.Common.View;
using UnityEngine;
namespace SOLMEREN.MonthCard
{
    public class MonthCardController : Singleton<MonthCardController>
    {
        /// <summary>
        /// Set by ShowMonthCard and cleared by CancleMonthCardPanel. RefreshPanel does nothing
        /// while it is null.
        /// </summary>
        private MonthCardPanel monthCardPanel;

        /// <summary>
        /// 每天登录一次领取
        /// </summary>
        public void LoginReceiveReward() {
            //月卡是否过期，没过期而且还没领取，登陆才自动领取
            if (Singleton<MonthCardModel>.Instance.IsOverDue() == false&& Singleton<MonthCardModel>.Instance.IsRecieve ==0)
            {
                Singleton<MonthCardNet>.Instance.SendMonthCardReceiveReq();
            }
        }
        /// <summary>
        /// 显示月卡面板
        /// </summary>
        public void ShowMonthCard() {
            monthCardPanel = (MonthCardPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.MonthCardPanel, true, false);
            monthCardPanel.Show();
        }

        /// <summary>
        /// 取消面板
        /// </summary>
        public void CancleMonthCardPanel() {
            GameObject.Destroy(monthCardPanel.gameObject);
            monthCardPanel = null;
        }
        /// <summary>
        /// 刷新面板
        /// </summary>
        public void RefreshPanel()
        {
            if (monthCardPanel != null)
            {
                monthCardPanel.Show();
            }
        }
    }
}
