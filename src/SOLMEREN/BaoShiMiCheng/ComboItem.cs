/*
 * Fills one row of a multiplier table from a Cfg_BSMC_Mul entry. The description joins RemoveNum
 * with a translated label, and each colour's stored integer is scaled by 0.0001, so 10000 shows as
 * 1.
 */
using SOLMEREN.Common;

namespace SOLMEREN.BaoShiMiCheng
{
    public class ComboItem : UnityEngine.MonoBehaviour
    {
        public UILabel Green, Blue, Yellow, Red, Purple, Desc;
        public void SetItemInfo(Cfg_BSMC_Mul data)
        {
            Desc.text = data.RemoveNum + Lib.YLanguage.Translate("相连");
            Green.text = (data.Green_1 * 0.0001).ToString();
            Blue.text = (data.Blue_2 * 0.0001).ToString();
            Yellow.text = (data.Yellow_3 * 0.0001).ToString();
            Red.text = (data.Red_4 * 0.0001).ToString();
            Purple.text = (data.Purple_5 * 0.0001).ToString();
        }
    }
}
