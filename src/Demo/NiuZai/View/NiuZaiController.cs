/*
 * Drives one round of a two-side card game UI. Start requests user info, closes the loading
 * window, resets every panel and shows the waiting panel. Server reports then arrive in turn:
 * first card, bet start, each bet, and the count result. Each report becomes panel calls, and the
 * timed ones run as coroutines. The count result sets winSite1 and winSite2, which other panels
 * read through the static instance, and clearGame resets both to -1 at the start of each round.
 */
using Demo.Common.View;
using Demo.Lib;
using Demo.NiuZai.Model;
using Demo.NiuZai.Network;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Demo.NiuZai.View
{
    public class NiuZaiController : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Start, so GetOne returns null until this component's Start has run.
        /// </summary>
        public static NiuZaiController instance;

        public UserInfoPanel panelUserInfo;
        public BeginAnimatePanel panelBeginAnimate;
        public ChuZhanAnimatePanel panelChuZhan;
        public TrendPanel panelTrend;
        public PokerPanel panelPoker;
        public PokerTypePanel panelPokerType;
        public BetPanel panelBet;
        public PaiXingPanel panelPaiXing; 
        public ChipsPanel panelChips;
        public FunctionMenuPanel panelFunctionMenu;        
        public GameObject panelWaitNext;        
        public ClockPanel panelClock;
        public GoldPanel panelGold;
        
        /// <summary>
        /// Winner index minus one: winner 1 gives 0 and winner 3 gives 2. -1 means no result this
        /// round, and TrendPanel checks that before moving its win effect.
        /// </summary>
        public int winSite1= -1;
        /// <summary>
        /// Bet area chosen from the winner's hand type; stays 0 when the type is outside 1–10.
        /// </summary>
        public int winSite2= -1;


        void  Start ()
        {           
            RequestSender.Instance.Send_GET_XYX_USER_INFO_REQUEST();
            Window_Loading.OnClose(0.5f, 0);
            instance = this.gameObject.GetComponent<NiuZaiController>();
            // clearGame hides panelWaitNext, so the waiting panel is switched back on only after
            // the reset.
            clearGame ();
            panelWaitNext.SetActive(true);
        }

        public static NiuZaiController GetOne()
        {
            return instance;
        }
      
                
        public void showPaiXingPanel() 
        {        
            panelPaiXing.gameObject.SetActive (true);   
        }

        public void clearGame ()
        {
            panelBet.Clear();  
            panelClock.Clear();          
            panelPoker.Clear ();
            panelPokerType.Clear();          
            panelWaitNext.SetActive(false);    
            panelGold.Clear();
            panelUserInfo.Clear();
            winSite1= -1;
            winSite2= -1;
        }

       
        // 发第一张牌
        public void ReportFirstPoker (int pokerId)
        {
            StartCoroutine(showFirstPoker(pokerId));
        }

        /// <summary>
        /// Timeline: reset, start animation, deal after 1 s, then ChuZhan after another 2 s. The
        /// reset also clears winSite1, so old results do not carry into the new round.
        /// </summary>
        IEnumerator showFirstPoker(int pokerId)
        {
            clearGame();
            panelBeginAnimate.BeginAnimate ();
            yield return new WaitForSeconds (1f);
            panelPoker.FapaiAnimate (pokerId);
            yield return new WaitForSeconds (2f);           
            panelChuZhan.ChuZhan ();
        }

        // 押注
        public void ReportStartBet ()
        {
            panelUserInfo.setTips("请押注...");
            panelChips.setBtnGoldNum();
            panelChips.setBtnBetStatus(true);    
            // Bet countdown of 15 seconds.
            panelClock.CountDownStart(15);
        }

        public void OnUserBeted (long goldNum, int siteNum)
        {
            panelBet.SetMyBetGold (goldNum, siteNum);            
            // siteNum is 1-based here; the chip panel gets siteNum-1, so site 1 maps to index 0.
            panelGold.createSomeCM(1, siteNum-1, goldNum);
            // Gold is deducted locally at once; the count result later overwrites it with the
            // server's userGold.
            User.Role.Gold -= goldNum;
            panelUserInfo.refreshUserInfo();

            // Re-enables the bet buttons only if ChipsPanel's static canBet flag allows it.
            panelChips.setBtnBetStatus(ChipsPanel.canBet);    
           
        }

        public void SetAllBetGold (List<UserBet> data)
        {
            panelBet.SetAllBetGold(data);
        }


        public void ReportCountResult (NiuzaiCountResult data)
        {
            StartCoroutine(lateReportCountResult(data));
        }        

        IEnumerator lateReportCountResult (NiuzaiCountResult data)
        {
            // Betting is closed before any result animation starts.
            panelChips.setBtnBetStatus(false);

            int[] pokerValueList= data.pokerList;
            int[] winPokerValueList= data.winPokerList;
            int redType = data.redType;
            int blueType = data.blueType;
            int winner = data.winner;
            long winGold= data.winGold;

            User.Role.Gold= data.userGold;
            panelUserInfo.setTips("正在开牌...");            
            // Example: winner 3 gives winSite1 = 2.
            winSite1= winner- 1;
            winSite2= 0;
            // Only winner 1 takes the red type; any other winner, tie included, takes the blue
            // type. Example: winner 1 with redType 3 gives winSite2 4; type 7 gives 6.
            int winnerType= winner== 1? redType: blueType;
            if(winnerType== 1 || winnerType== 2) {
                winSite2= 3;
            }
            else if(winnerType== 3) {
                winSite2= 4;
            }
            else if(winnerType== 4 || winnerType== 5 || winnerType== 6) {
                winSite2= 5;
            }
            else if(winnerType== 7) {
                winSite2= 6;
            }
            else if(winnerType== 8 || winnerType== 9 || winnerType== 10) {
                winSite2= 7;
            }
            
            // Total staged delay is 2 + 2 + 0.7 + 0.8 + 0.5 = 6 s before the record and
            // player-count requests go out.
            panelChuZhan.KaiZhan ();
            yield return new WaitForSeconds (2f);
            panelPoker.ShowResult(pokerValueList);
            yield return new WaitForSeconds (2f);
            panelPokerType.showUserPokerTypeAnimate (redType, blueType, winner);
            panelPoker.showPokerGrey(winPokerValueList );             
            panelUserInfo.setTips("游戏即将开始，请稍等...");
            yield return new WaitForSeconds (0.7f);
            panelBet.showWinAnimate (winSite1, winSite2);
	 		yield return new WaitForSeconds ( 0.8f);
            panelGold.GoldDonghua5();
            yield return new WaitForSeconds ( 0.5f);
            // The gain animation is shown only for a positive win.
            if( winGold> 0) {
                panelUserInfo.UserWinNumDonghua(winGold);
            }
            RequestSender.Instance.Send_GET_GAME_RECORD_REQUEST ();
            RequestSender.Instance.Send_GET_GAME_PEOPLE_COUNT_REQUEST();
        }
    }

}
