/*
 * Runs a popup for one treasure slot. SetInfo fills it and picks one of two confirm layouts by
 * type. The player then either puts a chosen count of item 58 into a slot or pays diamonds to open
 * that slot's box at once. The add and minus buttons share no field: each press re-parses
 * NumsLabel, changes the count and rewrites costTimer from the first Cfg_PataOuts row. In the
 * open-quickly layout, Update copies the countdown text from the matching TreasurePanel slot on
 * every frame.
 */
using UnityEngine;
using System.Collections;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using Msg;
using SOLMEREN.UserInfo;
using SOLMEREN.NewPaTa;

namespace SOLMEREN.NewPaTa
{
    public class TreasureItem : BasePanel
    {
        public GameObject BtnClose;
        public GameObject itemIcon;
        public GameObject itemNums;
        public GameObject title;
        public GameObject BtnOK;

        public GameObject BtnAdd;
        public GameObject BtnMin;
        public GameObject NumsLabel;

        public GameObject costTimer;

        public GameObject BtnOpen;
        public GameObject costMoney;
        public GameObject timer;
        public GameObject openNums;
        public GameObject Conform1;
        public GameObject Conform2;
        /// <summary>
        /// Set true by SetInfo for any type other than 0, and false for type 0; Update mirrors the
        /// slot countdown only while it is true.
        /// </summary>
        private bool isTimeGo = false;
        /// <summary>
        /// Slot position from SetInfo, used 1-based: Update reads siteList[i - 1], so position 1 is
        /// the first slot.
        /// </summary>
        private int i = 0;

        /// <summary>
        /// Upper bound on the count. One unit costs NeedTime / maxnum, so putting in maxnum units
        /// costs the full NeedTime.
        /// </summary>
        int maxnum = 5;

        public void Start()
        {
            UIEventListener.Get(BtnClose).onClick = OnClose;
            UIEventListener.Get(BtnOK).onClick = OnPutIn;
            UIEventListener.Get(BtnAdd).onClick = OnAdd;
            UIEventListener.Get(BtnMin).onClick = onMin;
            UIEventListener.Get(BtnOpen).onClick = onOpen;
        }
        /// <summary>
        /// Reads the slot's Time label, which TreasurePanel.SetInfo starts with a TimeFlies
        /// deadline, instead of running a second countdown here.
        /// </summary>
        void Update()
        {
            if(isTimeGo && Singleton<NewPaTaController>.Instance.treasurePanel != null)
            {
                timer.GetComponent<UILabel>().text = Singleton<NewPaTaController>.Instance.treasurePanel.siteList[i - 1].transform.
                    Find("UnLock/Using/Time").GetComponent<UILabel>().text;
            }
        }

        /// <summary>
        /// 关闭键回调
        /// </summary>
        /// <param name="go"></param>
        public void OnClose(GameObject go)
        {
            UIManager.GetInstance.CloseWin(this, true);
        }

        /// <summary>
        /// 设置宝箱投进信息
        /// </summary>
        /// <param name="type"></param>
        /// <param name="itemId"></param>
        /// <param name="itemNum"></param>
        /// <param name="pos"></param>
        public void SetInfo(int type,int itemId, int itemNum, int pos)
        {
            // Type 0 shows the put-in layout (Conform2) with no countdown. Any other type shows
            // the open-quickly layout (Conform1) and starts mirroring slot pos.
            if(type == 0)
            {
                isTimeGo = false;
                Conform1.SetActive(false);
                Conform2.SetActive(true);
            }
            else
            {
                isTimeGo = true;
                i = pos;
                Conform1.SetActive(true);
                Conform2.SetActive(false);
            }
            // Stores the slot position on the open button so onOpen can read it back from the
            // clicked object.
            GameObjectData.Get(BtnOpen).SetValue(pos);
            itemIcon.GetComponent<UISprite>().spriteName = itemId.ToString();
            itemNums.GetComponent<UILabel>().text = "x" + itemNum;
            title.GetComponent<UILabel>().text = Singleton<CfgModel>.Instance.GetCfgItem(itemId).ItemName;
            // The count resets to 1 on each call, so the time shown below is for one unit: with
            // NeedTime 3600 and maxnum 5 it is 720 seconds.
            NumsLabel.GetComponent<UILabel>().text = "1";
            costTimer.GetComponent<UILabel>().text =TimeUtil.seconds2FormatStr2(Singleton<CfgData>.Instance.Cfg_PataOuts[0].NeedTime / maxnum);
            costMoney.GetComponent<UILabel>().text = Singleton<CfgData>.Instance.Cfg_PataOuts[0].NeedDiamond.ToString();
            openNums.GetComponent<UILabel>().text = Singleton<NewPaTaModel>.Instance.userPataInfo.LeftOpenTreasureQuicklyNum.ToString();
        }

        void onOpen(GameObject go)
        {
            // Reads back the position SetInfo stored on this button.
            int pos = (int)GameObjectData.Get(go).GetValue();
            Singleton<NewPaTaNet>.Instance.Send_OpenTreasureQuicklyReqId(pos);
            OnClose(null);
        }

        /// <summary>
        /// 投进宝箱
        /// </summary>
        /// <param name="go"></param>
        void OnPutIn(GameObject go)
        {
            // Puts in the count currently shown, with action 1, slot 0 and item id 58.
            // TreasurePanel.OnTreasure uses the same argument pattern with a fixed count of 1.
            Singleton<NewPaTaNet>.Instance.Send_OpenOrPutInTreasureReqId(1,0, 58, int.Parse(NumsLabel.GetComponent<UILabel>().text));
            OnClose(null);
        }

        void onMin(GameObject go)
        {
            // The label text is the count. From 3 this shows 2 and 2 × (NeedTime / maxnum). From 1
            // it drops to 0 and shows a zero time.
            int currNum = int.Parse(NumsLabel.GetComponent<UILabel>().text);
            currNum--;
            if(currNum > 0)
            {
                NumsLabel.GetComponent<UILabel>().text = currNum.ToString();
                // NeedTime / maxnum is worked out first and then multiplied by the count.
                costTimer.GetComponent<UILabel>().text = TimeUtil.seconds2FormatStr2(Singleton<CfgData>.Instance.Cfg_PataOuts[0].NeedTime / maxnum * currNum);
            }
            else
            {
                NumsLabel.GetComponent<UILabel>().text = "0";
                costTimer.GetComponent<UILabel>().text = "00:00:00";
            }
        }

        void OnAdd(GameObject go)
        {
            // The held quantity of item 58 caps the count.
            int maxItemNum = (int)Singleton<NewPaTaModel>.Instance.GetItemNum(58);
            int currNum = int.Parse(NumsLabel.GetComponent<UILabel>().text);
            currNum++;
            if(currNum>maxItemNum)
            {
                NumsLabel.GetComponent<UILabel>().text = maxItemNum.ToString();
                costTimer.GetComponent<UILabel>().text = TimeUtil.seconds2FormatStr2(Singleton<CfgData>.Instance.Cfg_PataOuts[0].NeedTime / maxnum * maxItemNum);
            }
            else
            {
                NumsLabel.GetComponent<UILabel>().text = currNum.ToString();
                costTimer.GetComponent<UILabel>().text = TimeUtil.seconds2FormatStr2(Singleton<CfgData>.Instance.Cfg_PataOuts[0].NeedTime / maxnum * currNum);
            }

            // This maxnum cap runs after the held-quantity cap and overrides it. Holding 8 and
            // pressing at 5 gives 6: the first branch shows 6, then this block replaces it with 5
            // and the full NeedTime.
            if (currNum > maxnum)
            {
                NumsLabel.GetComponent<UILabel>().text = maxnum.ToString();
                costTimer.GetComponent<UILabel>().text = TimeUtil.seconds2FormatStr2(Singleton<CfgData>.Instance.Cfg_PataOuts[0].NeedTime);
            }
        }

        /// <summary>
        /// Absolute deadline for RunTime, in DateTime ticks.
        /// </summary>
        long endtime;

        /// <summary>
        /// Counts s seconds down on the timer label once a second. One second is 10,000,000 ticks,
        /// and the label shows whole seconds left, rounded down by integer division.
        /// </summary>
        public IEnumerator RunTime(long s)
        {
            endtime = System.DateTime.Now.Ticks + s * 10000000;
            while(endtime >= System.DateTime.Now.Ticks)
            {
                timer.GetComponent<UILabel>().text = TimeUtil.seconds2FormatStr2((endtime-System.DateTime.Now.Ticks)/10000000);
                yield return new WaitForSeconds(1);
            }
            // Reached once the deadline has passed; it leaves the label at zero.
            timer.GetComponent<UILabel>().text = "00:00:00";
        }
    }
}
