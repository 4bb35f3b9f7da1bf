/*
 * Shows the eight betting sites: per-site totals of all bets, the player's own bets, and win
 * markers. Clicking a site button checks the round limit from ChipsPanel and sends a bet request
 * with the selected chip. SetMyBetGold accumulates the player's own bets. SetAllBetGold compares
 * each total with the player's bet and the last known bet by others, so only new bets by others
 * spawn flying chips in GoldPanel. Clear resets everything for a new round.
 */
using Demo.Lib;
using Demo.NiuZai.Model;
using System.Collections.Generic;
using UnityEngine;
using Demo.NiuZai.Network;
using Demo.Common.View;

namespace Demo.NiuZai.View
{
    public class BetPanel : MonoBehaviour
    {
        public UILabel[] allBetGOList;
        public UILabel[] myBetGOList;
        public GameObject[] winGOList;

        public GameObject[] buttonBetList;//按钮,8个
        /// <summary>
        /// Player's own bet per site, index 0 to 7 for sites 1 to 8; GetAllMyBetGold sums it.
        /// </summary>
        private long[] myBetValue = new long[8];

        /// <summary>
        /// Other players' bet per entry as of the last SetAllBetGold, used to tell how much is new.
        /// </summary>
        private List<long> lastOthersBet = new List<long>() { 0, 0, 0, 0, 0, 0, 0, 0 };

        // Use this for initialization
        void Start()
        {
            for (int i = 0; i < 8; i++)
            {
                // Each button stores its 1-based site number, which onBet reads back and sends
                // with the bet.
                GameObjectData.Get(buttonBetList[i]).SetValue(i + 1);
                UIEventListener.Get(buttonBetList[i]).onClick = onBet;
            }
        }

        public void Clear()
        {
            for (int i = 0; i < 8; i++)
            {
                allBetGOList[i].gameObject.SetActive(false);
                myBetGOList[i].gameObject.SetActive(false);
                winGOList[i].SetActive(false);
                myBetValue[i] = 0;
            }
            lastOthersBet = new List<long>() { 0, 0, 0, 0, 0, 0, 0, 0 };
        }

        public void SetAllBetGold(List<UserBet> betList)
        {
            this.gameObject.SetActive(true);
            for (int i = 0; i < betList.Count; i++)
            {
                UILabel label = allBetGOList[betList[i].userId - 1];
                if (betList[i].betGold > 0)
                {
                    label.gameObject.SetActive(true);
                }
                else
                {
                    label.gameObject.SetActive(false);
                }
                //下注发生变化
                long deltaBetGold = betList[i].betGold - myBetValue[i] - lastOthersBet[i];
                label.text = betList[i].betGold.ToString();

                if (deltaBetGold > 0)
                {
                    // Start position 0 selects GoldPanel's right-hand start point at x 840, which
                    // uses a random launch delay; the site is passed 0-based.
                    NiuZaiController.GetOne().panelGold.createSomeCM(0, betList[i].userId - 1, deltaBetGold);
                }
                lastOthersBet[i] = betList[i].betGold - myBetValue[i];
            }

        }

        public void SetMyBetGold(long goldNum, int siteNum)
        {
            UILabel label = myBetGOList[siteNum - 1];
            label.gameObject.SetActive(true);
            myBetValue[siteNum - 1] += goldNum;
            label.text = myBetValue[siteNum - 1].ToString();
        }


        public long GetAllMyBetGold()
        {
            long goldum = 0;
            for (int i = 0; i < myBetValue.Length; i++)
            {
                goldum += myBetValue[i];
            }
            return goldum;
        }

        public void showWinAnimate(int site1, int site2)
        {
            winGOList[site1].SetActive(true);
            winGOList[site2].SetActive(true);
            TweenUtil.TweenRotation(winGOList[site1], 720, 0, .5f, 0, UITweener.Style.Once, UITweener.Method.EaseInOut);
            TweenUtil.TweenRotation(winGOList[site2], 720, 0, .5f, 0, UITweener.Style.Once, UITweener.Method.EaseInOut);
            TweenUtil.TweenScale(winGOList[site1], Vector3.zero, Vector3.one, .5f, 0, UITweener.Style.Once, UITweener.Method.EaseInOut);
            TweenUtil.TweenScale(winGOList[site2], Vector3.zero, Vector3.one, .5f, 0, UITweener.Style.Once, UITweener.Method.EaseInOut);

        }

        public long GetMyBetValue(int site) { 
            return myBetValue[site];
        }

        private void onBet(GameObject go)
        {
            long bet = NiuZaiController.GetOne().panelBet.GetAllMyBetGold();
            // Rejects the click when the player's total this round plus the selected chip would
            // exceed the cap, e.g. 19,950,000 plus 100,000 against 20,000,000, and shows a toast
            // with the cap in 万 units.
            if (bet + ChipsPanel.selectedBetNum > ChipsPanel.getVipBetMax())
            {
                string content = "您单局只能押" + NiuZai.View.ChipsPanel.four2wan(ChipsPanel.getVipBetMax()) + "金币";
                MessageToast.Show(content, MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            int type = (int)GameObjectData.Get(go).GetValue();
            // Nothing is sent when no chip is selected or betting is closed; this method does not
            // change myBetValue.
            if (ChipsPanel.selectedBetNum > 0 && ChipsPanel.canBet)
            {
                RequestSender.Instance.Send_BET_REQUEST(ChipsPanel.selectedBetNum, type);
            }
        }
    }
}
