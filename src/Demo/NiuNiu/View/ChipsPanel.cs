/*
 * Runs the four chip buttons used to pick a bet size. Start wires the clicks, sets the amounts
 * from the player's gold tier and disables every button. setBtnBetStatus(true) then enables only
 * the chips that pass a five-times cover rule and picks a default selection. The chosen amount and
 * the betting flag are static, so they are shared across instances.
 */
using UnityEngine;
using Demo.NiuNiu.Model;

namespace Demo.NiuNiu.View
{
    public class ChipsPanel : MonoBehaviour
    {
        /// <summary>
        /// Four entries are needed, because setBtnGoldNum indexes 0 to 3 directly.
        /// </summary>
        public GameObject[] buttonBets;

        private GameObject selectedBetBtn;

        /// <summary>
        /// Holds the selected chip's amount, or 0 when no chip is affordable.
        /// </summary>
        public static long selectedBetNum;

        public static bool canBet = false;
        // Use this for initialization
        void Start()
        {
            for (int i = 0; i < buttonBets.Length; i++)
            {
                UIEventListener.Get(buttonBets[i]).onClick = setBtnBetSelect;
            }
            setBtnGoldNum();
            setBtnBetStatus(false);
        }

        public void setBtnBetStatus(bool status)
        {
            // A chip is enabled when (total bet + chip) * 5 <= gold + total bet. For example, with
            // gold 100000 and 5000 already bet, a 10000 chip gives 75000 <= 105000 and stays
            // enabled, while a 50000 chip gives 275000 > 105000 and is disabled.
            int tempRate = 5;
            if (status)
            {
                canBet = true;
                long tempAllMySiteBet = 0;//我的押注额
                // Sums myBetvalue over every seat on the seat panel to get the player's total bet.
                for (int i = 0; i < NiuNiuController.instance.sitePanelGO.sites.Length; i++)
                {
                    tempAllMySiteBet += NiuNiuController.instance.sitePanelGO.sites[i].GetComponent<siteItem>().myBetvalue;
                }
                long tempMyGold = User.Role.Gold;
                for (int i = 0; i < buttonBets.Length; i++)
                {
                    if ((tempAllMySiteBet + buttonBets[i].GetComponent<ChipsButton>().value) * tempRate > tempMyGold + tempAllMySiteBet)
                    {
                        setBtnBetDisable(buttonBets[i]);
                    }
                    else
                    {
                        setBtnBetEnable(buttonBets[i]);
                    }
                }
                // This runs after every button is re-rated, because the default choice depends on
                // the new canBet flags.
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
            go.GetComponent<ChipsButton>().canBet = true;
            go.GetComponent<UISprite>().spriteName = "btn-normal";
        }

        private void setBtnBetDisable(GameObject go)
        {
            go.GetComponent<BoxCollider>().enabled = false;
            go.GetComponent<ChipsButton>().canBet = false;
            go.GetComponent<UISprite>().spriteName = "btn-disabled";
        }

        /// <summary>
        /// Before the selection moves, the old button loses its pressed sprite: it is enabled again
        /// if betting is open and it is still affordable, and disabled otherwise. The new button is
        /// marked pressed whatever its canBet flag.
        /// </summary>
        private void setBtnBetSelect(GameObject go)
        {
            if (selectedBetBtn != null)
            {
                if (canBet && selectedBetBtn.GetComponent<ChipsButton>().canBet)
                {
                    setBtnBetEnable(selectedBetBtn);
                }
                else
                {
                    setBtnBetDisable(selectedBetBtn);
                }
            }
            selectedBetBtn = go;
            selectedBetNum = go.GetComponent<ChipsButton>().value;
            go.GetComponent<UISprite>().spriteName = "btn-pressed";
        }

        private void setBtnBetSelectDefault()
        {
            // Keeps the current choice if it is still affordable. Otherwise it scans from the
            // last, largest chip down and selects the first affordable one, disabling the chips it
            // passes over. If none is affordable, the selection clears to 0.
            if (selectedBetBtn == null || !selectedBetBtn.GetComponent<ChipsButton>().canBet)
            {
                bool isFind = false;
                for (int i = buttonBets.Length - 1; i >= 0; i--)
                {
                    if (buttonBets[i].GetComponent<ChipsButton>().canBet)
                    {
                        setBtnBetSelect(buttonBets[i]);
                        isFind = true;
                        break;
                    }
                    else
                    {
                        setBtnBetDisable(buttonBets[i]);
                    }
                }
                if (!isFind)
                {
                    selectedBetBtn = null;
                    selectedBetNum = 0;
                }
            }
            else
            {
                // Re-selecting the same button puts back the pressed sprite that re-rating
                // replaced.
                setBtnBetSelect(selectedBetBtn);
            }
        }


        public void  setBtnGoldNum()
        {
            // Chip amounts scale with the balance across six bands. For example, gold 3000000
            // falls under 5000000 and gets 5000, 10000, 50000 and 100000. Amounts change only when
            // this method runs again.
            long tempBet1 = 0, tempBet2 = 0, tempBet3 = 0, tempBet4 = 0;
            long tempMyGold = User.Role.Gold;
            if (tempMyGold < 500000)//50万
            {
                tempBet1 = 100;
                tempBet2 = 1000;
                tempBet3 = 5000;
                tempBet4 = 10000;
            }
            else if (tempMyGold < 2000000)//200万
            {
                tempBet1 = 1000;
                tempBet2 = 5000;
                tempBet3 = 10000;
                tempBet4 = 50000;
            }
            else if (tempMyGold < 5000000)//500万
            {
                tempBet1 = 5000;
                tempBet2 = 10000;
                tempBet3 = 50000;
                tempBet4 = 100000;
            }
            else if (tempMyGold < 20000000)//2千万
            {
                tempBet1 = 10000;
                tempBet2 = 50000;
                tempBet3 = 100000;
                tempBet4 = 500000;
            }
            else if (tempMyGold < 50000000)//5千万
            {
                tempBet1 = 50000;
                tempBet2 = 100000;
                tempBet3 = 500000;
                tempBet4 = 1000000;
            }
            else//以上
            {
                tempBet1 = 100000;
                tempBet2 = 500000;
                tempBet3 = 1000000;
                tempBet4 = 5000000;
            }

            buttonBets[0].GetComponent<ChipsButton>().value = tempBet1;
            buttonBets[1].GetComponent<ChipsButton>().value = tempBet2;
            buttonBets[2].GetComponent<ChipsButton>().value = tempBet3;
            buttonBets[3].GetComponent<ChipsButton>().value = tempBet4;

            // Each button needs a child named Label.
            buttonBets[0].transform.Find("Label").GetComponent<UILabel>().text = four2wan(tempBet1);
            buttonBets[1].transform.Find("Label").GetComponent<UILabel>().text = four2wan(tempBet2);
            buttonBets[2].transform.Find("Label").GetComponent<UILabel>().text = four2wan(tempBet3);
            buttonBets[3].transform.Find("Label").GetComponent<UILabel>().text = four2wan(tempBet4);
        }

        public static long getVipBetMax()
        {
            return 20000000;
        }

        /// <summary>
        /// Amounts of 10000 or more are shown in units of 10000 using integer division, so 15000
        /// shows as 1万 and 5000000 as 500万. Smaller amounts show as plain digits.
        /// </summary>
        public static string four2wan(long num)
        {
            if (num >= 10000)
            {
                return num / 10000 + "万";
            }
            else
            {
                return num.ToString();
            }
        }

    }
}
