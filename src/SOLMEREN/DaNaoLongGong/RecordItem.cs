/*
 * Fills one log row from a DaNaoLongGongRemoveLogInfo entry: the prize time formatted by TimeUtil,
 * the combo count and the score. It also shows or hides the row's background sprite as the caller
 * asks.
 */
using GalveDor;
using SOLMEREN.Lib;
using Msg;

namespace SOLMEREN.DaNaoLongGong
{
    public class RecordItem : UnityEngine.MonoBehaviour
    {
        public UnityEngine.GameObject Time;
        public UnityEngine.GameObject ComboNum;
        public UnityEngine.GameObject WinScore;
        public UnityEngine.GameObject SpriteBG;

        public void SetItemInfo(DaNaoLongGongRemoveLogInfo data, bool isShowBg)
        {
            TextAddFunc.SetText(Time.GetComponent<UILabel>(), TimeUtil.Timestamp2ExpireTime2(data.PrizeTimeStamp));
            TextAddFunc.SetText(ComboNum.GetComponent<UILabel>(), data.ComboNum.ToString());
            TextAddFunc.SetText(WinScore.GetComponent<UILabel>(), data.Score.ToString());
            SpriteBG.SetActive(isShowBg);
        }
    }
}
