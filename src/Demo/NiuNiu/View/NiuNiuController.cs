/*
 * Coordinates the round's UI panels through a static instance that other panels use to reach them.
 * showBeginBet resets the table and opens betting. showBeginSendPoker deals cards and locks
 * betting. showResult starts the settlement countdown, whose ticks drive GoldPanel's coin steps
 * and the result panel. Start closes the loading window, requests the player's info and hides the
 * overlay panels.
 */
using System.Collections.Generic;
using UnityEngine;
using Demo.NiuNiu.Model;
using Demo.Lib;
using Demo.NiuNiu.Network;
using Demo.Common.Network;
using Demo.Common.View;

namespace Demo.NiuNiu.View
{
    public class NiuNiuController : MonoBehaviour
    {

        private void hide()
        {
            // HelpPanel, PaiXingPanel and resultPanel ignore the onClose argument, so null is
            // accepted for those three.
            this.HelpPanelGO.onClose(null);
            this.PaiXingPanelGO.onClose(null);
            this.ResultPanelGO.onClose(null);
            this.ZouShiPanelGO.onClose(null);
            this.ActionPanelGO.onClose(null);
        }

        private void clearGame()
        {
            hide();
            this.sitePanelGO.clearSites();
            this.chipsPanelGO.setBtnGoldNum();
            this.goldPanelGO.Clear();
            // Emptying jieSuanWan resets the count that OtherUIPanel compares with 4 before it
            // opens the result panel.
            this.goldPanelGO.jieSuanWan.Clear();
        }

        void Start()
        {
            Window_Loading.OnClose(0.5f, 0);
            RequestSender.Instance.Send_GET_XYX_USER_INFO_REQUEST(); //获取大厅金币
            // instance is assigned only here, so it stays null until this Start has run.
            NiuNiuController.instance = this.gameObject.GetComponent<NiuNiuController>();

            hide();
        }




        public static NiuNiuController instance;
        public OtherUIPanel otherUIPanelGO;
        public GoldPanel goldPanelGO;
        public sitePanel sitePanelGO;
        public ChipsPanel chipsPanelGO;
        public ActionPanel ActionPanelGO;
        public GameObject pleaseWaitNexPanelGO;
        public GameObject functionMenuPanelGO;
        public HelpPanel HelpPanelGO;
        public PaiXingPanel PaiXingPanelGO;
        public resultPanel ResultPanelGO;
        public ZoushiPanel ZouShiPanelGO;

        public void showHelpPanel()
        {
            HelpPanelGO.gameObject.SetActive(true);
        }

        public void showPaiXingPanel()
        {
            PaiXingPanelGO.gameObject.SetActive(true);
        }

        public void showZouShiPanel()
        {
            ZouShiPanelGO.show();
        }

        public void showActionPanel()
        {
            ActionPanelGO.gameObject.SetActive(true);
        }

        public void showResultPanel()
        {

            // The result panel counts down from the settlement clock's last recorded second.
            this.ResultPanelGO.show(this.otherUIPanelGO.getTime3());
        }

        public void showBeginBet()
        {//开始押注

            // Clearing comes first, removing the previous round's coins, sites and overlays before
            // the 15 second betting clock starts.
            this.clearGame();
            this.pleaseWaitNexPanelGO.SetActive(false);
            this.ActionPanelGO.show(true);
            this.otherUIPanelGO.setclock1();
            RequestSender.Instance.Send_GET_GAME_PEOPLE_COUNT_REQUEST();
            this.chipsPanelGO.setBtnBetStatus(true);
            this.goldPanelGO.setDepth(true);
            this.otherUIPanelGO.setTips("请押注");

        }

        public void showBeginSendPoker(List<SysUserPokers> data)
        {
            //开始发牌
            this.ActionPanelGO.show(false);
            this.otherUIPanelGO.setclock2();
            this.sitePanelGO.setPokers(data);
            this.chipsPanelGO.setBtnBetStatus(false);
            this.goldPanelGO.setDepth(false);
            this.otherUIPanelGO.setTips("等待比牌");
        }

        public void showResult()
        {
            //开始结算
            this.otherUIPanelGO.setclock3();
            RequestSender.Instance.Send_GET_GAME_RECORD_REQUEST();
            this.goldPanelGO.setDepth(true);
            this.otherUIPanelGO.setTips("正在结算");
        }

    }
}
