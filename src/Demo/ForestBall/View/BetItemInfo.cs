/*
 * One normal betting cell. It carries the cell's animal type, color and payout rate, plus the
 * player's own and table-wide bet totals, and shows them in child labels. On click it sends a bet
 * with the selected chip after checking the per-round cap. BetBigPanel sets type and color, then
 * calls ClearData, GetValueByKey and SetFixedInfo in that order, and server bet data arrives
 * through SetMyBetGold and SetAllBetGold.
 */
using DG.Tweening;
using UnityEngine;
using Demo.Common.View;
using Demo.Lib;
using Demo.ForestBall.Model;
using Demo.ForestBall.Network;

namespace Demo.ForestBall.View
{
    public class BetItemInfo : MonoBehaviour
    {
        public int type;
        public int color;
        public int rate;
        public long myBet;
        public long allBet;

        void Start()
        {
            UIEventListener.Get(this.gameObject).onClick = onBit;
        }
         public void  ClearData()
         {
             myBet = 0; 
             allBet = 0;
             gameObject.transform.Find("MyBet").GetComponent<UILabel>().text = "0";
             gameObject.transform.Find("AllBet").GetComponent<UILabel>().text = "0";
         }

        public void GetValueByKey()
        {
            rate = ForestBallController.GetAnimalDataByKey(type, color).rate;
        }
        
        public void SetFixedInfo()
        {
            // Removing the model left by an earlier SetFixedInfo stops repeated setup from
            // stacking animal models.
            Transform trans = this.transform.Find("Animal/model");
            if (trans != null)
            {
                Destroy(trans.gameObject);
            }
           
            gameObject.GetComponent<UISprite>().spriteName = SetBetSprite(color);
            gameObject.transform.Find("RateImg/Rate").gameObject.GetComponent<UILabel>().text = rate + "";
            gameObject.transform.Find("Animal").gameObject.GetComponent<UISprite>().enabled = false;

            // The prefab is chosen by type and named "model" so the lookup above finds it next
            // time.
            GameObject camera = (GameObject)GameObject.Instantiate(ForestBallController.GetOne().rotatePanel.animalPrefab[type]);
            camera.transform.name = "model";
            camera.transform.parent = gameObject.transform.Find("Animal").transform;
            camera.transform.localPosition = new Vector3(0, -50, -80);
            camera.transform.localEulerAngles = new Vector3(0, 180, 0);
            camera.transform.localScale = Vector3.one * 1.3f;
        }

        public void SetMyBetGold(SLWHUserBet data)
        {
            // Adds to the total instead of replacing it, then re-runs setBtnBetStatus so the chip
            // buttons are re-evaluated with the current canBet state.
            myBet += data.betGold;
            ForestBallController.instance.chipsPanel.setBtnBetStatus(ChipsPanel.canBet);
            gameObject.transform.Find("MyBet").gameObject.GetComponent<UILabel>().text = myBet + "";
            ForestBallController.GetOne().goldPanel.createSomeGold(1, gameObject.transform.Find("MyBet").position * 540f, data.betGold);
        }
        public void SetAllBetGold(SLWHUserBet data)
        {
            // The table total only grows, so a value at or below allBet is ignored. When the board
            // is open the difference is animated; for example, with allBet at 3000 and 5000
            // reported, 2000 is animated and the label shows 5000.
            if (data.betGold > allBet)
            {
                if (ForestBallController.GetOne().chipsPanel.isBet)
                {
                    ForestBallController.GetOne().goldPanel.createSomeGold(0, gameObject.transform.Find("AllBet").position * 540f, data.betGold - allBet);
                }
                allBet = data.betGold;
                gameObject.transform.Find("AllBet").gameObject.GetComponent<UILabel>().text = allBet + "";
            }
        }

        public void RefreshAllBet(long my, long all)
        {
            gameObject.transform.Find("AllBet").gameObject.GetComponent<UILabel>().text = allBet + "";
        }

        string SetBetSprite(int c)
        {
            // Colors 0, 1, 2 and 9 have sprites; any other color gives an empty name.
            string test = string.Empty;
            switch (c)
            {
                case 0: test = "dongwu-hongya"; break;
                case 1: test = "dongwu-huangya"; break;
                case 2: test = "dongwu-lvya"; break;
                case 9: test = "zhuangxianhe"; break;
                
            }
            return test;
        }

        public void onBit(GameObject go)
        {

            if (ChipsPanel.canBet)
            {
                //最大下注额控制
                long sum = 0;
                // Sums the player's bets across every normal and zxh cell on the board, not just
                // this one.
                for (int i = 0; i < ForestBallController.instance.betPanel.normalBet.Length; i++ )
                {
                    sum += ForestBallController.instance.betPanel.normalBet[i].GetComponent<BetItemInfo>().myBet;
                }
                for (int i = 0; i < ForestBallController.instance.betPanel.zxhBet.Length; i++)
                {
                    sum += ForestBallController.instance.betPanel.zxhBet[i].GetComponent<ZXHObjInfo>().myBet;
                }
                
                // Rejects a chip that would go past GetVipBetMax. For example, 19,990,000 already
                // bet plus a 50,000 chip exceeds 20,000,000, so the toast is shown instead.
                if (sum + ChipsPanel.selectedBetNum > ChipsPanel.GetVipBetMax())
                {
                    string str = "您单局只能押" + ChipsPanel.four2wan(ChipsPanel.GetVipBetMax()) + "金币";
                    MessageToast.Show(str, MessageToast.speed.normal, "[73BDEE]");

                }else
                {
                    // selectedBetNum is 0 when no chip is affordable, so nothing is sent. myBet is
                    // not changed here; it only grows through SetMyBetGold.
                    if (ChipsPanel.selectedBetNum > 0)
                    {
                        RequestSender.Instance.Send_BET_REQUEST(color, type, ChipsPanel.selectedBetNum);
                    }
                }

            }

        }
    }
}
