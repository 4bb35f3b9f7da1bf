/*
 * Controls the chip row and the bet and auto-bet buttons. setBtnGoldNum sets four chip values from
 * the player's gold, and setBtnBetStatus enables the chips the player can afford and keeps one
 * selected. The selection is published through the static selectedBetNum and canBet, which
 * BetItemInfo reads on click. CloseBetCollider and OpenBetCollider lock and unlock betting as a
 * whole, AutoBetBtn replays last round's bets after gold and cap checks, and isBet mirrors whether
 * BetBigPanel is raised.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Demo.ForestBall.Model;
using Demo.ForestBall.Network;
using Demo.Common.View;
using Demo.Lib;


namespace Demo.ForestBall.View
{
    public class ChipsPanel : MonoBehaviour
    {
        public GameObject betBtn;
        public GameObject autoBet;
        public GameObject[] buttonBets;

        /// <summary>
        /// Set after an auto bet is sent; while it is true, AutoBetBtn does nothing.
        /// </summary>
        public bool isAlreadyAuto = false;

        private GameObject selectedBetBtn;
        /// <summary>
        /// Static so BetItemInfo can read the chosen chip value and the betting state without a
        /// reference to this panel. A value of 0 means no chip is selected.
        /// </summary>
        public static long selectedBetNum = 0;
        /// <summary>
        /// Starts true. OpenBetPanel and BetBigPanel.onClose flip it before moving the board.
        /// </summary>
        public bool isBet = true;
        public static bool canBet = false;

        void Start()
        {
            UIEventListener.Get(betBtn).onClick = OpenBetPanel;
            UIEventListener.Get(autoBet).onClick = AutoBetBtn;
            for (int i = 0; i < buttonBets.Length; i++)
            {
                UIEventListener.Get(buttonBets[i]).onClick = setBtnBetSelect;
            }

            // Chips stay disabled until betting is opened with setBtnBetStatus(true).
            setBtnBetStatus(false);
        }

        public void onClose(GameObject go)
        {
            this.gameObject.SetActive(false);
        }
        /// <summary>
        /// Disables both buttons and the rotate panel's colliders, lowers the bet board, greys the
        /// buttons and tweens this panel forward. OpenBetCollider reverses each of these steps
        /// except lowering the board.
        /// </summary>
        public void CloseBetCollider()
        {
            autoBet.GetComponent<BoxCollider>().enabled = false;
            betBtn.GetComponent<BoxCollider>().enabled = false;
            ForestBallController.GetOne().rotatePanel.CloseCollider();

            ForestBallController.GetOne().betPanel.MoveUpBetPanel(false);

            betBtn.GetComponent<UISprite>().spriteName = "anniu-honghui";
            betBtn.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "zi-xiazhuhui";
            autoBet.GetComponent<UISprite>().spriteName = "anniu-lvhui";
            autoBet.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "zi-zidonghui";

            this.gameObject.GetComponent<TweenPosition>().PlayForward();
            this.gameObject.GetComponent<TweenPosition>().enabled = true;
        }
        public void OpenBetCollider()
        {
            autoBet.GetComponent<BoxCollider>().enabled = true;
            betBtn.GetComponent<BoxCollider>().enabled = true;
            ForestBallController.GetOne().rotatePanel.OpenCollider();
 
            betBtn.GetComponent<UISprite>().spriteName = "anniu-hong";
            betBtn.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "zi-xiazhu";
            autoBet.GetComponent<UISprite>().spriteName = "anniu-lv";
            autoBet.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "zi-zidong";

            this.gameObject.GetComponent<TweenPosition>().PlayReverse();
            this.gameObject.GetComponent<TweenPosition>().enabled = true;
        }
        public void OpenBetPanel(GameObject go)
        {
            isBet = !isBet;
            ForestBallController.GetOne().betPanel.MoveUpBetPanel(isBet);
        }

        public void AutoBetBtn(GameObject go)
        {

            // The guards run in order: already auto-bet, nothing to replay, not enough gold, then
            // the per-round cap. Every failure except the first shows a toast.
            if (isAlreadyAuto)
            {
                return;
            }
            List<SLWHUserBet> lstLastBet = ForestBallController.GetOne().betPanel.lstLastBet;
            long lastBet = 0;

            if (lstLastBet.Count == 0)
            {
                MessageToast.Show("您还未曾下注", MessageToast.speed.fast, "[73BDEE]");
                return;
            }

            for (int i = 0; i < lstLastBet.Count; i++)
            {
                // Sums the replay. For example, a last round of 1000 + 5000 + 1000 gives 7000,
                // which fails the gold check below when the player has 6000 gold.
                lastBet += lstLastBet[i].betGold;


            }

            //补充自动下注时 多选区域检定
            if (User.Role.Gold < lastBet)
            {
                MessageToast.Show("您的金币不足！", MessageToast.speed.normal, "[73BDEE]");
                return;
            }

            //最大下注额控制
            if (lastBet + ForestBallController.GetOne().betPanel.thisBetAll > GetVipBetMax())
            {
                // The cap counts the bets already placed this round (thisBetAll) plus the whole
                // replay.
                string str = "您单局只能押" + four2wan(GetVipBetMax()) + "金币";
                MessageToast.Show(str, MessageToast.speed.normal, "[73BDEE]");
                return;
            }


            if (!isBet)
            {
                // Raising the board also sets isBet, which SetAllBetGold checks before it animates
                // table-wide totals.
                OpenBetPanel(null);
            }

            for (int i = 0; i < lstLastBet.Count; i++)
            {
                // Each entry goes out as its own bet request with its original color, animal and
                // amount.
                ForestBallController.GetOne().betPanel.AutoBetContent(lstLastBet[i]);
            }

            // isAlreadyAuto is false at this point, so this sets it to true.
            isAlreadyAuto = !isAlreadyAuto;
        }

        /// <summary>
        /// true enables every chip whose value does not exceed the player's gold and then restores
        /// a valid selection; false disables all chips.
        /// </summary>
        public void setBtnBetStatus(bool status)
        {
            if (status == true)
            {
                canBet = true;
                long allBetGold = 0;
                for (int i = 0; i < ForestBallController.instance.betPanel.normalBet.Length; i++)
                {
                    allBetGold += ForestBallController.instance.betPanel.normalBet[i].GetComponent<BetItemInfo>().myBet;
                }
                for (int i = 0; i < ForestBallController.instance.betPanel.zxhBet.Length; i++)
                {
                    allBetGold += ForestBallController.instance.betPanel.zxhBet[i].GetComponent<ZXHObjInfo>().myBet;
                }
                long myGold = User.Role.Gold;
                for (int i = 0; i < buttonBets.Length; i++)
                {
                    // allBetGold appears on both sides, so this compares the chip value with
                    // current gold alone. For example, 3000 gold with chips of 100, 1000, 5000 and
                    // 10000 disables the last two.
                    if ((allBetGold + buttonBets[i].GetComponent<ChipsItemBtn>().value) > myGold + allBetGold)
                    {
                        setBtnBetDisable(buttonBets[i]);
                    }
                    else
                    {
                        setBtnBetEnable(buttonBets[i]);
                    }
                }
                // The loop above repainted every chip, including the selected one, so the
                // selection is reapplied or moved here.
                setBtnBetSelectDefault();
            }
            else
            {
                canBet = false;
                for (int i = 0; i < buttonBets.Length; i++)
                {
                    setBtnBetDisable(buttonBets[i]);
                }
            }
        }

        private void setBtnBetEnable(GameObject go)
        {
            go.GetComponent<BoxCollider>().enabled = true;
            go.GetComponent<ChipsItemBtn>().canBet = true;
            go.transform.Find("multiple").GetComponent<UILabel>().effectStyle = UILabel.Effect.None;
            go.transform.Find("multiple").GetComponent<UILabel>().color = ColorUtil.GetColorByString("943F06FF");

            go.GetComponent<UISprite>().spriteName = "anniu-huang";
        }

        private void setBtnBetDisable(GameObject go)
        {
            go.GetComponent<BoxCollider>().enabled = false;
            go.GetComponent<ChipsItemBtn>().canBet = false;
            go.transform.Find("multiple").GetComponent<UILabel>().effectStyle = UILabel.Effect.None;
            go.transform.Find("multiple").GetComponent<UILabel>().color = ColorUtil.GetColorByString("943F06FF");

            go.GetComponent<UISprite>().spriteName = "anniu-hui";
        }
        /// <summary>
        /// Restores the previous chip's enabled or disabled look before highlighting the new chip
        /// and publishing its value.
        /// </summary>
        private void setBtnBetSelect(GameObject go)
        {
            if (selectedBetBtn != null)
            {
                if (canBet && selectedBetBtn.GetComponent<ChipsItemBtn>().canBet)
                {
                    setBtnBetEnable(selectedBetBtn);
                }
                else
                {
                    setBtnBetDisable(selectedBetBtn);
                }
            }
            selectedBetBtn = go;
            selectedBetNum = go.GetComponent<ChipsItemBtn>().value;
            go.GetComponent<UISprite>().spriteName = "anniu-zi";
            go.transform.Find("multiple").GetComponent<UILabel>().effectStyle = UILabel.Effect.Outline8;
            go.transform.Find("multiple").GetComponent<UILabel>().effectColor = ColorUtil.GetColorByString("810DAFFF");
            go.transform.Find("multiple").GetComponent<UILabel>().color = ColorUtil.GetColorByString("FFFFFFFF");
        }

        private void setBtnBetSelectDefault()
        {
            // With no selection, or one the player can't afford, this picks the highest-index
            // affordable chip. That chip is the largest because setBtnGoldNum fills values in
            // ascending order, and the chips passed over are disabled. In the 3000-gold case it
            // lands on 1000.
            if (selectedBetBtn == null || !selectedBetBtn.GetComponent<ChipsItemBtn>().canBet)
            {
                bool isSetedDefault = false;
                for (int i = buttonBets.Length - 1; i >= 0; i--)
                {
                    if (buttonBets[i].GetComponent<ChipsItemBtn>().canBet)
                    {
                        setBtnBetSelect(buttonBets[i]);
                        isSetedDefault = true;
                        break;
                    }
                    else
                    {
                        setBtnBetDisable(buttonBets[i]);
                    }

                }

                // If no chip is affordable, selectedBetNum is set to 0, so onBit sends nothing.
                if (!isSetedDefault)
                {
                    selectedBetBtn = null;
                    selectedBetNum = 0;
                }
                return;
            }
            // Reselecting the same chip re-applies the highlight that setBtnBetStatus overwrote.
            setBtnBetSelect(selectedBetBtn);
        }

        //区分金币数量控制
        public void setBtnGoldNum()
        {
            // Chip values scale with gold in six tiers. For example, 1,500,000 gold falls in the
            // second tier and gets 1000, 5000, 10000 and 50000. buttonBets needs at least four
            // entries.
            long num1 = 0;
            long num2 = 0;
            long num3 = 0;
            long num4 = 0;
            long gold = User.Role.Gold;
            if (gold < 500000)
            {
                num1 = 100;
                num2 = 1000;
                num3 = 5000;
                num4 = 10000;
            }
            else if (gold < 2000000)
            {
                num1 = 1000;
                num2 = 5000;
                num3 = 10000;
                num4 = 50000;
            }
            else if (gold < 5000000)
            {
                num1 = 5000;
                num2 = 10000;
                num3 = 50000;
                num4 = 100000;
            }
            else if (gold < 20000000)
            {
                num1 = 10000;
                num2 = 50000;
                num3 = 100000;
                num4 = 500000;
            }
            else if (gold < 50000000)
            {
                num1 = 50000;
                num2 = 100000;
                num3 = 500000;
                num4 = 1000000;
            }
            else 
            {
                num1 = 100000;
                num2 = 500000;
                num3 = 1000000;
                num4 = 5000000;
            }
            buttonBets[0].GetComponent<ChipsItemBtn>().value = num1;
            buttonBets[1].GetComponent<ChipsItemBtn>().value = num2;
            buttonBets[2].GetComponent<ChipsItemBtn>().value = num3;
            buttonBets[3].GetComponent<ChipsItemBtn>().value = num4;

            buttonBets[0].transform.Find("multiple").GetComponent<UILabel>().text = ChipsPanel.four2wan(num1);
            buttonBets[1].transform.Find("multiple").GetComponent<UILabel>().text = ChipsPanel.four2wan(num2);
            buttonBets[2].transform.Find("multiple").GetComponent<UILabel>().text = ChipsPanel.four2wan(num3);
            buttonBets[3].transform.Find("multiple").GetComponent<UILabel>().text = ChipsPanel.four2wan(num4);
        }

        /// <summary>
        /// A fixed per-round cap of 20,000,000, shared by onBit and AutoBetBtn.
        /// </summary>
        public static long GetVipBetMax()
        {
            long sum = 20000000;
            return sum;
        }

        public static string four2wan(long num)
        {
            // Values of 10000 and up are shown in units of 万 using integer division, so 25000
            // becomes "2万" and 9999 stays "9999".
            if (num >= 10000)
            {
                return (num / 10000) + "万";
            }
            else
            {
                return num.ToString();
            }

        }
    }
}
