/*
 * Manages the four chip buttons used to choose a bet amount. setBtnGoldNum assigns chip values in
 * tiers by the player's gold. setBtnBetStatus opens or closes betting and enables only the chips
 * the player can afford. Clicks select a chip and publish its amount through the static
 * selectedBetNum and canBet that BetPanel reads. The selected button shows a pressed sprite, and
 * when it becomes unusable setBtnBetSelectDefault falls back to the highest usable chip.
 */
using Demo.NiuZai.Model;
using UnityEngine;

namespace Demo.NiuZai.View
{
    public class ChipsPanel : MonoBehaviour
    {

        ///筹码
        public GameObject[] buttonBets;//按钮,4个

        /// <summary>
        /// Currently pressed chip button, or null when none can be used; selectedBetNum mirrors its
        /// value and is 0 in that case.
        /// </summary>
        private GameObject selectedBetBtn = null;
        /// <summary>
        /// Static, so BetPanel can read the chosen amount and the betting state without a reference
        /// to this panel.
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
        }

        public void setBtnBetStatus(bool status)
        {
            int type = 1;
            if (status)
            {
                canBet = true;
                long bet = NiuZaiController.GetOne().panelBet.GetAllMyBetGold();
                long gold = User.Role.Gold;
                for (int i = 0; i < buttonBets.Length; i++)
                {
                    // type is 1, so this reduces to chip value > gold: with 3000 gold a 5000 chip
                    // is disabled and a 1000 chip enabled, whatever has already been bet.
                    if ((bet + buttonBets[i].GetComponent<ChipsButton>().value) * type > gold + bet)
                    {
                        setBtnBetDisable(buttonBets[i]);
                    }
                    else
                    {
                        setBtnBetEnable(buttonBets[i]);
                    }
                }
                // Runs after the enable pass, so the current selection is checked against the new
                // canBet flags.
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

        private void setBtnBetSelect(GameObject go)
        {
            // Restores the previous button's sprite before pressing the new one. When the same
            // button is passed again, it is reset and then pressed, which is how the default
            // selection refreshes it.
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

            this.selectedBetBtn = go;
            selectedBetNum = go.GetComponent<ChipsButton>().value;
            go.GetComponent<UISprite>().spriteName = "btn-pressed";
        }

        /// <summary>
        /// 将选择的筹码置为默认――最大的可押的筹码，如果为空，则设置为null，且 bet为0
        /// </summary>
        private void setBtnBetSelectDefault()
        {
            if (selectedBetBtn == null || !(selectedBetBtn.GetComponent<ChipsButton>().canBet))
            {
                bool found = false;
                // Scans from the last button down; setBtnGoldNum gives ascending values, so the
                // first usable button found is the largest affordable chip.
                for (int i = buttonBets.Length - 1; i >= 0; i--)
                {
                    if (buttonBets[i].GetComponent<ChipsButton>().canBet)
                    {
                        setBtnBetSelect(buttonBets[i]);
                        found = true;
                        break;
                    }
                }
                if (!found)//未找到可用的筹码
                {
                    selectedBetNum = 0;
                    selectedBetBtn = null;
                }
            }
            else
            {
                setBtnBetSelect(selectedBetBtn);
            }
        }

        public void setBtnGoldNum()
        {
            long num1 = 0;
            long num2 = 0;
            long num3 = 0;
            long num4 = 0;
            long gold = User.Role.Gold;

            // Example: 1,200,000 gold falls in the second tier, giving chips of 1000, 5000, 10000
            // and 50000, labelled 1000, 5000, 1万 and 5万.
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
            // Values and labels are set from Start; later gold changes do not re-tier the chips
            // unless this method is called again.
            buttonBets[0].GetComponent<ChipsButton>().value = num1;
            buttonBets[1].GetComponent<ChipsButton>().value = num2;
            buttonBets[2].GetComponent<ChipsButton>().value = num3;
            buttonBets[3].GetComponent<ChipsButton>().value = num4;

            buttonBets[0].transform.Find("Label").GetComponent<UILabel>().text = four2wan(num1);
            buttonBets[1].transform.Find("Label").GetComponent<UILabel>().text = four2wan(num2);
            buttonBets[2].transform.Find("Label").GetComponent<UILabel>().text = four2wan(num3);
            buttonBets[3].transform.Find("Label").GetComponent<UILabel>().text = four2wan(num4);

        }

        /// <summary>
        /// 获取单局最大可押注数
        /// </summary>
        public static long getVipBetMax()
        {
            // Fixed cap per round, in gold, used by BetPanel.onBet for its check and its toast.
            long vipBetMax = 20000000;
            return vipBetMax;
        }

        public static string four2wan(long num)
        {
            // Amounts of 10000 or more are shown in units of ten thousand using integer division,
            // so 15000 becomes 1万 and 9999 stays 9999.
            if (num >= 10000)
            {
                return (num / 10000).ToString() + "万";
            }
            else
            {
                return num.ToString();
            }
        }
    }
}
