/*
 * Handles one ZXH betting option. A click checks the player's total bet this round against the VIP
 * limit, then sends a bet request for this option's color and type. SetMyBetGold adds each
 * confirmed bet and SetAllBetGold raises the table total. Both update labels and play gold
 * animations. ClearData resets them for a new round.
 */
using Demo.ForestBall.Network;
using Demo.Common.View;
using Demo.Common;
using Demo.Lib;
using UnityEngine;
/*
 *描述：庄闲合信息选项
*/
namespace Demo.ForestBall.View
{
    public class ZXHObjInfo : MonoBehaviour
    {
        public int type;//庄 闲 合 
        public int color;//颜色 红 黄 绿
        public int rate;//倍率
        /// <summary>
        /// Running total of the player's own bets here; onBit adds it to the other options' totals.
        /// </summary>
        public long myBet;
        /// <summary>
        /// Table total from the latest update; SetAllBetGold only ever raises it.
        /// </summary>
        public long allBet;

        void Start()
        {
            // Clicks on this object go to onBit.
            UIEventListener.Get(gameObject).onClick = onBit;
        }

        public void ClearData()
        {
            myBet = 0;
            allBet = 0;
            gameObject.transform.Find("MyBet").GetComponent<UILabel>().text = "0";
            gameObject.transform.Find("AllBet").GetComponent<UILabel>().text = "0";
        }

        /// <summary>
        /// 载入庄闲合的固定信息
        /// </summary>
        public void SetFixedInfo()
        {
            gameObject.GetComponent<UISprite>().spriteName = "zhuangxianhe";
            gameObject.transform.Find("Sprite").gameObject.GetComponent<UISprite>().spriteName = SetZXHName(type);
            gameObject.transform.Find("RateImg/Rate").gameObject.GetComponent<UILabel>().text = rate + "";
        }

        /// <summary>
        /// 设置下注的钱
        /// </summary>
        public void SetMyBetGold(SLWHUserBet data)
        {
            // Adds instead of replacing, so each confirmed bet is counted once.
            myBet += data.betGold;
            //按钮可用或灰化
            ForestBallController.instance.chipsPanel.setBtnBetStatus(ChipsPanel.canBet);
            gameObject.transform.Find("MyBet").gameObject.GetComponent<UILabel>().text = myBet + "";
            ForestBallController.GetOne().goldPanel.createSomeGold(1, gameObject.transform.Find("MyBet").position * 540, data.betGold);
        }


        public void SetAllBetGold(SLWHUserBet data)
        {
            // Only a larger total is applied, and equal or smaller ones are ignored. From 500 to
            // 800 the label shows 800, and while chipsPanel.isBet is set, 300 gold is animated.
            if (data.betGold > allBet)
            {
                if (ForestBallController.GetOne().chipsPanel.isBet)
                    ForestBallController.GetOne().goldPanel.createSomeGold(0, gameObject.transform.Find("AllBet").position * 540, data.betGold - allBet);
                allBet = data.betGold;
                gameObject.transform.Find("AllBet").gameObject.GetComponent<UILabel>().text = allBet + "";
            }
        }

        public void onBit(GameObject go)
        {
            if (ChipsPanel.canBet == false)
            {
                return;
            }
            long tmpBet = 0;
            // Sums the player's bets over every normal and ZXH option.
            for (int i = 0; i < ForestBallController.instance.betPanel.normalBet.Length; i++)
            {
                tmpBet += ForestBallController.instance.betPanel.normalBet[i].GetComponent<BetItemInfo>().myBet;
            }
            for (int i = 0; i < ForestBallController.instance.betPanel.zxhBet.Length; i++)
            {
                tmpBet += ForestBallController.instance.betPanel.zxhBet[i].GetComponent<ZXHObjInfo>().myBet;
            }
            // The limit counts the pending chip. With 9000 already bet, a 2000 chip and a limit of
            // 10000, the total is 11000, so a toast shows and nothing is sent.
            if (tmpBet + ChipsPanel.selectedBetNum > ChipsPanel.GetVipBetMax())
            {
                string toast = "您单局只能押" + ChipsPanel.four2wan(ChipsPanel.GetVipBetMax()) + "金币";
                MessageToast.Show(toast, MessageToast.speed.normal, "[73BDEE]");
                return;
            }
            // Zero or negative chip values are not sent; this is checked after the limit.
            if (ChipsPanel.selectedBetNum <= 0)
            {
                return;
            }
            RequestSender.Instance.Send_BET_REQUEST(color, type, ChipsPanel.selectedBetNum);
        }

        /// <summary>
        /// 转换庄闲合的Name.
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static string SetZXHName(int c)
        {
            // Maps 0, 1 and 2 to zhuang, xian and he; other values give an empty name.
            string resSprie = string.Empty;
            switch (c)
            {
                case 0:
                    resSprie = "zhuang";
                    break;
                case 1:
                    resSprie = "xian";
                    break;
                case 2:
                    resSprie = "he";
                    break;
            }
            return resSprie;
        }
    }
}
