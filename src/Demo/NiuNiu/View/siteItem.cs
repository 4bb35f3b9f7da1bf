/*
 * Represents one betting seat: it holds the seat's card objects and bet labels, turns clicks on
 * the seat into bet requests and keeps three running totals for the round. Before sending a
 * request, click handling checks the combined own bets of every seat in the sitePanel against the
 * VIP limit. Server replies come back through setMyBetGold and setAllBetGold, which update the
 * totals and spawn chip graphics. clearBetInfo resets everything between rounds.
 */
using UnityEngine;
using LitJson;
using Demo.NiuNiu.Network;
using Demo.NiuNiu.Model;
using Demo.Common.View;
namespace Demo.NiuNiu.View
{
    public class siteItem : MonoBehaviour
    {
        public int userId;//1-闲 23  4-庄
        public GameObject[] pais;//可能有0-5张牌，
        public Vector3 zeroPos;//集中摆放到（0，0，0）位置。
        public GameObject StatusBG;
        public GameObject StatusImg;
        public GameObject myBetBG;
        public GameObject myBet;
        public GameObject allBet;
        public GameObject myReward;

        public GameObject guangquan;
        /// <summary>
        /// Card rest positions captured in Start; with five slots, pais may hold at most five cards
        /// or Start indexes past the end.
        /// </summary>
        Vector3[] paisPos = new Vector3[5];
        //当前自己下的筹码总额：
        public long myBetvalue = 0;
        public long allBetGold = 0;
        /// <summary>
        /// The part of the seat total bet by other players, as last seen by setAllBetGold; it is
        /// used to find how much is new at each update.
        /// </summary>
        long othersBetGold = 0;
        void Start()
        {
            for (int i = 0; i < pais.Length; i++)
            {
                paisPos[i] = pais[i].transform.localPosition;
            }
            UIEventListener.Get(gameObject).onClick = onBit;
            UIEventListener.Get(gameObject).onHover = onHoverBit;
        }

        void onHoverBit(GameObject go, bool bl)
        {
            if (bl)
            {
                guangquan.SetActive(true);
            }
            else
            {
                guangquan.SetActive(false);
            }
        }
        void onBit(GameObject go)
        {
            if (ChipsPanel.canBet)
            {
                //判断当前下注是否超过筹码限制：
                long totalBet = 0;
                // Sums this client's own bets across every seat, because the limit applies to the
                // whole round rather than one seat. For example, own bets of 1000 and 500 with a
                // selected chip of 100 against a limit of 1500 give 1600, so a toast is shown and
                // nothing is sent.
                for (int i = 0; i < NiuNiuController.instance.sitePanelGO.sites.Length; i++)
                {
                    totalBet = totalBet + NiuNiuController.instance.sitePanelGO.sites[i].GetComponent<siteItem>().myBetvalue;
                }
                if (totalBet + ChipsPanel.selectedBetNum > ChipsPanel.getVipBetMax())
                {
                    string strBet = "您单局只能押" + ChipsPanel.four2wan(ChipsPanel.getVipBetMax()) + "金币";
                    MessageToast.Show(strBet, MessageToast.speed.normal, "[73BDEE]");
                }
                else if (ChipsPanel.selectedBetNum > 0)
                {
                    // A zero selection sends nothing; the bet only counts toward myBetvalue once
                    // setMyBetGold processes the reply.
                    RequestSender.Instance.Send_BET_REQUEST(ChipsPanel.selectedBetNum, userId);

                }
            }
        }
        public Vector3 getPaiPos(int index)
        {
            // Indexes past the stored positions fall back to the origin.
            if (index < paisPos.Length)
            {
                return paisPos[index];
            }
            return Vector3.zero;
        }



        public void setBetInfo(SysUserPokers data)
        {
            SoundNiuNiu.PlayPokerTypeSound(data.pokerType);
            NiuNiuData.setPaiXingImg(StatusImg.GetComponent<UISprite>(), data.pokerType);
            NiuNiuData.setPaiXingBG(StatusBG.GetComponent<UISprite>(), data.pokerType);
            StatusBG.SetActive(true);
            StatusImg.SetActive(true);
        }
        public void setmyBet()
        {

        }
        public void setMyReward(SelfBetResult data)
        {
            // The label is set here but stays hidden until showMyReward; zero gets the not-bet
            // text, and negative amounts print with their own minus sign.
            if (data.winGold == 0)
            {
                myReward.GetComponent<UILabel>().text = "没押注";
            }
            else if (data.winGold > 0)
            {
                myReward.GetComponent<UILabel>().text = "+" + data.winGold;
            }
            else if (data.winGold < 0)
            {
                myReward.GetComponent<UILabel>().text = "" + data.winGold;
            }
        }
        public void showMyReward()
        {
            myReward.SetActive(true);
        }

        public void clearBetInfo()
        {
            allBet.GetComponent<UILabel>().text = "0";
            myBet.GetComponent<UILabel>().text = "";
            myReward.SetActive(false);
            myBetBG.SetActive(false);
            StatusBG.SetActive(false);
            StatusImg.SetActive(false);

            myBetvalue = 0;
            allBetGold = 0;
            othersBetGold = 0;
        }
        public void setAllBetGold(SysUserBet data)
        {
            // The new amount from other players since the last update is the reported seat total
            // minus own bets minus the others' amount already seen. For example, a total of 3000
            // with own bets of 1000 and 1500 seen before gives 500 new, and othersBetGold becomes
            // 2000.
            long aleardyBet = data.betGold - myBetvalue - othersBetGold;
            allBet.GetComponent<UILabel>().text = data.betGold.ToString();



            // Chips are spawned only for a positive increase, so a repeated or smaller total adds
            // no graphics.
            if (aleardyBet > 0)
            {
                NiuNiuController.instance.goldPanelGO.createSomeCM(0, userId - 2, aleardyBet);
            }
            othersBetGold = data.betGold - myBetvalue;
            allBetGold = data.betGold;

        }
        public void setMyBetGold(NNUserBet data)
        {
            Model.User.Role.Gold -= data.betGold;
            // Raising myBetvalue here keeps the own bet out of the others' share that
            // setAllBetGold computes.
            myBetvalue = myBetvalue + data.betGold;
            NiuNiuController.instance.chipsPanelGO.setBtnBetStatus(ChipsPanel.canBet);
            myBet.GetComponent<UILabel>().text = myBetvalue.ToString();
            myBetBG.SetActive(true);

            NiuNiuController.instance.goldPanelGO.createSomeCM(1, userId - 2, data.betGold);
            NiuNiuController.instance.otherUIPanelGO.setUserInfo();
        }
    }
}
