/*
 * Fills one row of a removal log from a log record with the formatted prize time, the combo count,
 * the largest removal and the score, and shows the background sprite only when isShowBg is true.
 */
using SOLMEREN.Lib;
using Msg;
using UnityEngine;

namespace SOLMEREN.BaoShiMiCheng
{
    public class RecordItem : MonoBehaviour
    {
        public GameObject Time;
        public GameObject ComboNum;
        public GameObject MaxNum;
        public GameObject WinScore;
        public GameObject SpriteBG;

        public void SetItemInfo(BaoShiMiChengRemoveLogInfo data, bool isShowBg)
        {
            Time.GetComponent<UILabel>().text = TimeUtil.Timestamp2ExpireTime2(data.PrizeTimeStamp);
            ComboNum.GetComponent<UILabel>().text = data.ComboNum.ToString();
            MaxNum.GetComponent<UILabel>().text = data.MaxRemoveNum.ToString();
            WinScore.GetComponent<UILabel>().text = data.Score.ToString();
            SpriteBG.SetActive(isShowBg);
        }
    }
}
