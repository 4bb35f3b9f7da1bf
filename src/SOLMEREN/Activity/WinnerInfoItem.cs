/*
 * Fills one winner row: it hides itself when the nickname is blank, sets avatar, VIP level, name,
 * scene, share percent and gold, and shows the elapsed time label only when the win time is before
 * timeNow.
 */
using SOLMEREN.Common;
using SOLMEREN.Lib;
using ProtoBuf;
using System;
using UnityEngine;

namespace SOLMEREN.Activity
{
    public class WinnerInfoItem : MonoBehaviour
    {
        public UISprite Avarta;
        public UILabel Vip;
        public UILabel Name;
        public UILabel time;
        public UILabel SceneName;
        public UILabel Percent;
        public UILabel CoinNum;

        public void SetData(WinnerInfo data, long timeNow)
        {
            this.gameObject.SetActive(!string.IsNullOrEmpty(data.Nick.Trim()));
            Avarta.spriteName = data.AvartaID + string.Empty;
            Vip.text = "贵族" + data.VipLevel;
            Name.text = data.Nick;
            // A win at or after timeNow hides the label, though its text is still set.
            time.gameObject.SetActive((timeNow - data.WinTime) > 0);
            time.text = TimeUtil.seconds2FormatStr4(timeNow - data.WinTime) + "前";
            SceneName.text = data.SceneName;
            Percent.text = string.Format("瓜分奖池{0}%", data.Percent);
            CoinNum.text = string.Format("获得{0}", data.GetGold);
        }
    }
}
