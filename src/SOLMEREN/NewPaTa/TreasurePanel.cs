/*
 * Draws the slot row and the box stock of the treasure screen from NewPaTaModel. It sends each
 * click either to a NewPaTaNet request or, through NewPaTaController, to the TreasureItem popup.
 * SetInfo rebuilds every slot's state and click handler from TreasureList on each call. The values
 * the handlers need are kept on the clicked GameObjects with GameObjectData, not in fields.
 * Unlocked plays the unlock effect and then asks again for user info, items and slot status.
 */
using System.Collections;
using System.Collections.Generic;
using SOLMEREN.NewPaTa;
using SOLMEREN.Lib;
using SOLMEREN.Activity;
using SOLMEREN.Common;
using Msg;
using SOLMEREN.UserInfo;
using UnityEngine;

namespace SOLMEREN.NewPaTa
{
    public class TreasurePanel : BasePanel
    {
        public GameObject btnClose;

        public GameObject diamond;

        /// <summary>
        /// Slot objects in TreasureList order. SetInfo indexes this for every TreasureList entry,
        /// and Unlocked and TreasureItem use pos - 1, so positions are 1-based.
        /// </summary>
        public List<GameObject> siteList;
        /// <summary>
        /// Stock entries: entry i stands for item id 58 + i in its stored value, icon, count and
        /// description.
        /// </summary>
        public List<GameObject> treasureList;
        void Start()
        {
            UIEventListener.Get(btnClose).onClick = OnClose;
        }

        /// <summary>
        /// Frame counter: the diamond label is refreshed from UserInfoModel every tenth frame, not
        /// every frame.
        /// </summary>
        int s = 0;
        void Update()
        {
            s++;
            if(s >= 10)
            {
                diamond.GetComponent<UILabel>().text = Singleton<UserInfoModel>.Instance.UserInfo.Money2.ToString();
                s = 0;
            }
        }

        public void SetInfo()
        {
            List<TreasureStatus> treasureStateList = Singleton<NewPaTaModel>.Instance.TreasureList;
            // Marks the first locked slot in list order; only that slot gets a real price and the
            // buy handler.
            bool isFirst = true;
            int isfistNeed = -1;
            //宝箱位置
            for (int i = 0; i < treasureStateList.Count; i++)
            {
                GameObjectData.Get(siteList[i]).SetValue(treasureStateList[i].Pos);
                // Clears the handler and effects first, so a slot whose state changed since the
                // last call keeps no handler from before.
                UIEventListener.Get(siteList[i]).onClick = null;
                siteList[i].transform.Find("UnLock/effect").gameObject.SetActive(false);
                siteList[i].transform.Find("effect").GetComponent<ParticleSystem>().Stop();
                // Status 0, locked: the price is hidden as ??? and the hint gets white text with a
                // dark outline.
                if (treasureStateList[i].TreasureLevelStatus == 0)//未解锁
                {
                    if (isFirst)
                    {
                        isFirst = !isFirst;
                        isfistNeed = i;
                    }

                    siteList[i].transform.Find("Locking").gameObject.SetActive(true);
                    siteList[i].transform.Find("UnLock").gameObject.SetActive(false);
                    siteList[i].transform.Find("Locking/Price/Item").GetComponent<UISprite>().spriteName = treasureStateList[i].UpTreasureLevelNeedItemID.ToString();
                    siteList[i].transform.Find("Locking/Price/Label").GetComponent<UILabel>().text = "???";
                    siteList[i].transform.Find("Locking/Hint").GetComponent<UILabel>().text = "未开启";
                    siteList[i].transform.Find("Locking/Hint").GetComponent<UILabel>().color = ColorUtil.GetColorByString("FFFFFFFF");
                    siteList[i].transform.Find("Locking/Hint").GetComponent<UILabel>().effectColor = ColorUtil.GetColorByString("333333FF");
                }
                else if (treasureStateList[i].TreasureLevelStatus == 1)//已解锁该位置可用，当前无宝箱／宝箱已开出
                {
                    // Status 1, unlocked and empty: only IsEmpty shows, and the slot has no click
                    // handler.
                    siteList[i].transform.Find("Locking").gameObject.SetActive(false);
                    siteList[i].transform.Find("UnLock").gameObject.SetActive(true);
                    siteList[i].transform.Find("UnLock/IsEmpty").gameObject.SetActive(true);
                    siteList[i].transform.Find("UnLock/Using").gameObject.SetActive(false);
                }
                else//正在解锁
                {
                    // Any other status: a box is in the slot, with its icon and the unlock effect.
                    siteList[i].transform.Find("Locking").gameObject.SetActive(false);
                    siteList[i].transform.Find("UnLock").gameObject.SetActive(true);
                    siteList[i].transform.Find("UnLock/IsEmpty").gameObject.SetActive(false);
                    siteList[i].transform.Find("UnLock/Using").gameObject.SetActive(true);
                    siteList[i].transform.Find("UnLock/Using/Icon").GetComponent<UISprite>().spriteName = treasureStateList[i].TreasureLevelItemID.ToString();
                    siteList[i].transform.Find("UnLock/effect").gameObject.SetActive(true);
                    // Time left of zero or less means the box is ready: the Open marker shows and
                    // a click opens it for free.
                    if (treasureStateList[i].TreasureLevelTime <= 0)//已经解锁完毕
                    {
                        siteList[i].transform.Find("UnLock/Using/Time").gameObject.SetActive(false);
                        siteList[i].transform.Find("UnLock/Using/Open").gameObject.SetActive(true);
                        UIEventListener.Get(siteList[i]).onClick = OnOpenTreasure;
                    }
                    else//未解锁完毕
                    {
                        siteList[i].transform.Find("UnLock/Using/Open").gameObject.SetActive(false);
                        siteList[i].transform.Find("UnLock/Using/Time").gameObject.SetActive(true);
                        siteList[i].transform.Find("UnLock/Using/Time").GetComponent<UILabel>().text = TimeUtil.seconds2FormatStr2(treasureStateList[i].TreasureLevelTime);
                        // TimeFlies gets an absolute deadline in ticks (10,000,000 per second), so
                        // the label keeps counting after this call. TreasureItem.Update copies
                        // this same label.
                        siteList[i].transform.Find("UnLock/Using/Time").GetComponent<TimeFlies>().endtime = System.DateTime.Now.Ticks + 10000000L * treasureStateList[i].TreasureLevelTime;
                        // The box item id and count are stored on child objects so
                        // OnOpenTreasureWithMoney can hand them to the popup.
                        GameObjectData.Get(siteList[i].transform.Find("UnLock/Using").gameObject).SetValue(treasureStateList[i].TreasureLevelItemID);
                        GameObjectData.Get(siteList[i].transform.Find("UnLock/Using/Icon").gameObject).SetValue(treasureStateList[i].TreasureLevelItemNum);
                        UIEventListener.Get(siteList[i]).onClick = OnOpenTreasureWithMoney;
                    }
                }
            }
            // Fills in only the first locked slot. With statuses 2, 1, 0, 0, index 2 shows its
            // price, the buy hint in red and OnBuySite, while index 3 keeps ???.
            if (isfistNeed >= 0 && isfistNeed < siteList.Count)
            {
                siteList[isfistNeed].transform.Find("Locking/Price/Label").GetComponent<UILabel>().text = treasureStateList[isfistNeed].UpTreasureLevelNeedItemNum.ToString();
                siteList[isfistNeed].transform.Find("Locking/Hint").GetComponent<UILabel>().text = "点击购买";
                siteList[isfistNeed].transform.Find("Locking/Hint").GetComponent<UILabel>().color = ColorUtil.GetColorByString("E71919FF");
                siteList[isfistNeed].transform.Find("Locking/Hint").GetComponent<UILabel>().effectColor = ColorUtil.GetColorByString("14290FFF");
                UIEventListener.Get(siteList[isfistNeed]).onClick = OnBuySite;
            }

            //宝箱库存
            for (int i = 0; i < treasureList.Count; i++)
            {
                GameObjectData.Get(treasureList[i]).SetValue(58 + i);
                // Entry 0 (item 58) goes through OnTreasureItem, which can open the count popup.
                // Every other entry puts in one box directly.
                if (i > 0)
                {
                    UIEventListener.Get(treasureList[i]).onClick = OnTreasure;
                }
                else
                {
                    UIEventListener.Get(treasureList[i]).onClick = OnTreasureItem;
                }
                treasureList[i].GetComponent<ItemHover>().SetDesc(Singleton<CfgModel>.Instance.GetCfgItem(58 + i).Description);
                treasureList[i].transform.Find("Icon").GetComponent<UISprite>().spriteName = (58 + i).ToString();
                treasureList[i].transform.Find("Count").GetComponent<UILabel>().text = Singleton<NewPaTaModel>.Instance.GetItemNum(58 + i).ToString();
            }
            diamond.GetComponent<UILabel>().text = Singleton<NewPaTaModel>.Instance.userPataInfo.Money2.ToString();
        }

        void OnBuySite(GameObject go)
        {
            // Position stored on the slot by SetInfo.
            int pos = (int)GameObjectData.Get(go).GetValue();
            Singleton<NewPaTaNet>.Instance.Send_UpTreasureLevelReqId(pos);
        }


        /// <summary>
        /// pos is the 1-based slot position. After one second of effect it requests user info,
        /// items and treasure status.
        /// </summary>
        public IEnumerator Unlocked(int pos)
        {
            siteList[pos - 1].transform.Find("effect").gameObject.SetActive(true);
            siteList[pos - 1].transform.Find("effect").GetComponent<ParticleSystem>().Play();
            yield return new WaitForSeconds(1);
            siteList[pos - 1].transform.Find("effect").gameObject.SetActive(false);
            Singleton<NewPaTaNet>.Instance.Send_GetPataUserInfoReqId();
            Singleton<NewPaTaNet>.Instance.Send_GetPataUserItemReqId();
            Singleton<NewPaTaNet>.Instance.Send_GetTreasureStatusReqId();
        }

        void OnOpenTreasure(GameObject go)
        {
            int pos = (int)GameObjectData.Get(go).GetValue();
            // Action 2 opens the box at pos. Item and count are 0 because the slot already holds
            // the box.
            Singleton<NewPaTaNet>.Instance.Send_OpenOrPutInTreasureReqId(2, pos, 0, 0);
        }

        void OnOpenTreasureWithMoney(GameObject go)
        {
            // Sends a fresh status request and registers the popup as a callback with DragonBall
            // for the GetTreasureStatusRepId message. The three values are read now from what
            // SetInfo stored and captured by the lambda.
            Singleton<NewPaTaNet>.Instance.Send_GetTreasureStatusReqId();
            var netMsgList = new List<PCK>() { PCK.GetTreasureStatusRepId };
            int TreasureId = (int)GameObjectData.Get(go).GetValue();
            int TreasureItemId = (int)GameObjectData.Get(go.transform.Find("UnLock/Using").gameObject).GetValue();
            int TreasureNum = (int)GameObjectData.Get(go.transform.Find("UnLock/Using/Icon").gameObject).GetValue();
            Singleton<DragonBall>.Instance.AddConfig("show", netMsgList, () =>
            {
                // Type 1 selects the open-quickly layout; TreasureId is the slot position.
                Singleton<NewPaTaController>.Instance.ShowTreasureItem(1,TreasureItemId, TreasureNum, TreasureId);
            });
        }

        void OnTreasure(GameObject go)
        {
            int id = (int)GameObjectData.Get(go).GetValue();
            // Puts in one box of the item id stored on the entry.
            Singleton<NewPaTaNet>.Instance.Send_OpenOrPutInTreasureReqId(1, 0, id, 1);
        }

        void OnTreasureItem(GameObject go)
        {
            // Holding none of item 58, this sends a put-in of one. Otherwise it opens the popup in
            // put-in layout (type 0) with the held count as the upper limit.
            if (Singleton<NewPaTaModel>.Instance.GetItemNum(58) <= 0)
            {
                Singleton<NewPaTaNet>.Instance.Send_OpenOrPutInTreasureReqId(1,0, (int)GameObjectData.Get(go).GetValue(), 1);
            }
            else
            {
                int pos = (int)GameObjectData.Get(go).GetValue();
                Singleton<NewPaTaController>.Instance.ShowTreasureItem(0,58, (int)Singleton<NewPaTaModel>.Instance.GetItemNum(58), pos);
            }
        }

        /// <summary>
        /// 关闭键回调
        /// </summary>
        /// <param name="go"></param>
        void OnClose(GameObject go)
        {
            UIManager.GetInstance.CloseWin(this, true);
        }
    }
}
