/*
 * Runs an activity built around a prize wheel and a set of required items. SetData parses the
 * activity's JSON config into wheel entries keyed by id, the list of required item ids (ziIDList),
 * a cost item and per-item exchange limits. SetUserData then lays the server's player progress
 * over that config: it marks prizes already won, recomputes the red dot and refreshes the open
 * panel. The red dot is on only while the bag holds at least one of each required item. Bag-change
 * events are subscribed in the constructor and removed in OnMyDestroy, and they push new counts to
 * the panel. UserOperationCallBack handles the server's reply to a draw or exchange.
 */
namespace SOLMEREN.Activity
{
    using SOLMEREN.Common;
    using SOLMEREN.Common.View;
    using LitJson;
    using System;
    using System.Collections.Generic;

    public class JiZiModel : ActivityBaseModel
    {
        private const ActivitiesType type = ActivitiesType.JiZi;
        public Dictionary<int, JiZiZhuanPanItem> dicJZZhuanPan;
        public string jiangChiName;
        public List<CommonItemNum> itemExchangeTimes = new List<CommonItemNum>();
        public int bigPrizePlayerNum;
        public int chouJiangTimesDay;
        public int chouJiangTimesAll;
        public CommonItemNum costItem;
        public int isFastDuiHuan;
        /// <summary>
        /// Starts as an empty array so that UpdateDicZhuanPan has something valid to loop over even
        /// before any server ids have arrived.
        /// </summary>
        private int[] alreadyGetPrizeID = new int[0];
        public int[] ziIDList = new int[0];

        public JiZiModel()
        {
            MessageCenter singleton = SingletonMonoBehaviour<MessageCenter>.Instance;
            // OnMyDestroy must remove this listener. It builds a new delegate for the same
            // instance method, and C# delegate equality (same target, same method) lets that
            // removal match this one.
            singleton.AddEventListener(eGameLogicEventType.BackBagInfo, new Callback_GameLogic_Handle(this.BagItemsChange));
        }

        public void BagItemsChange(object o)
        {
            this.SetLstZiNum();
        }

        public override void CheckRedDot()
        {
            this.canShowRedDot = this.IsCanChouJiang();
            base.CheckRedDot();
        }

        public static JiZiModel GetOne(int id)
        {
            // The cast throws if the model stored under this id is of another activity type.
            return (JiZiModel) Singleton<ActivityBaseModel>.Instance.activityModelMap[id];
        }

        public List<JiZiZhuanPanItem> GetLstConfigZhuanPan()
        {
            // Copies the values into a new list, so sorting never touches the dictionary. The sort
            // is ascending by sortID: entries with sortIDs 3, 1, 2 come back as 1, 2, 3.
            List<JiZiZhuanPanItem> item = new List<JiZiZhuanPanItem>(this.dicJZZhuanPan.Values);
            item.Sort((a, b) => a.sortID.CompareTo(b.sortID));
            return item;
        }

        /// <summary>
        /// Reads the bag count for each required item, then fails on the first count below 1.
        /// Counts [2, 0, 5] give false at the second item. An empty ziIDList gives true.
        /// </summary>
        public bool IsCanChouJiang()
        {
            bool flag = true;
            List<int> list = new List<int>();
            foreach (int num in this.ziIDList)
            {
                int item = Singleton<SOLMEREN.Bag.UserItemsModel>.Instance.GetCountById(num);
                list.Add(item);
            }
            using (List<int>.Enumerator enumerator2 = list.GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    if (enumerator2.Current < 1)
                    {
                        flag = false;
                        break;
                    }
                }
            }
            return flag;
        }

        public override void OnMyDestroy()
        {
            MessageCenter singleton = SingletonMonoBehaviour<MessageCenter>.Instance;
            singleton.RemoveEventListener(eGameLogicEventType.BackBagInfo, new Callback_GameLogic_Handle(this.BagItemsChange));
        }

        public override void SetData()
        {
            // The wheel dictionary is replaced rather than cleared, so entries from an earlier
            // config never survive a reload.
            this.dicJZZhuanPan = new Dictionary<int, JiZiZhuanPanItem>();
            this.itemExchangeTimes.Clear();
            this.detailConfig = this.GetDetailConfig();
            JsonData data = JsonMapper.ToObject(this.detailConfig);
            this.jiangChiName = data["jiangChiName"].ToString();
            string input = data["ziList"].ToString();
            // ziList is a pipe-separated id list: "101|102|103" becomes [101, 102, 103]. Any empty
            // segment, including an empty string, makes int.Parse throw here.
            this.ziIDList = Array.ConvertAll<string, int>(input.Split(new char[] { '|' }), int.Parse);
            string str2 = data["ziCost"].ToString();
            // ziCost has the form "id:count": "2001:5" gives itemId 2001 and itemNum 5. If it is
            // malformed, the exception is swallowed and costItem keeps whichever fields were set
            // before the failure.
            try
            {
                this.costItem = new CommonItemNum();
                string[] strArray2 = str2.Split(new char[] { ':' });
                this.costItem.itemId = Convert.ToInt32(strArray2[0]);
                this.costItem.itemNum = Convert.ToInt32(strArray2[1]);
            }
            catch
            {
            }
            JsonData data2 = data["zhuanPanList"];
            foreach (JsonData data3 in data2)
            {
                int key = int.Parse(data3["id"].ToString());
                int itemID = int.Parse(data3["itemID"].ToString());
                int itemNum = int.Parse(data3["itemNum"].ToString());
                int sortID = int.Parse(data3["sortID"].ToString());
                string tag = data3["tag"].ToString();
                JiZiZhuanPanItem item = new JiZiZhuanPanItem {
                    id = key,
                    itemID = itemID,
                    itemNum = itemNum,
                    sortID = sortID,
                    tag = tag
                };
                // Uses the indexer rather than Add, so a repeated id overwrites the earlier entry
                // instead of throwing.
                this.dicJZZhuanPan[key] = item;
            }
            JsonData data4 = data["itemExchangeTimes"];
            foreach (JsonData data5 in data4)
            {
                // Each exchange entry is parsed on its own, so one bad entry is skipped and the
                // rest are still added. The per-item limit ("times") is stored in itemNum.
                try
                {
                    CommonItemNum item2 = new CommonItemNum {
                        itemId = int.Parse(data5["itemID"].ToString()),
                        itemNum = int.Parse(data5["times"].ToString())
                    };
                    this.itemExchangeTimes.Add(item2);
                }
                catch
                {
                }
            }
        }

        public void SetUserData(string json)
        {
            JsonData data = JsonMapper.ToObject(json);
            this.bigPrizePlayerNum = int.Parse(data["JiangChiPlayerNum"].ToString());
            this.chouJiangTimesDay = int.Parse(data["ChouJiangTimesDay"].ToString());
            this.chouJiangTimesAll = int.Parse(data["ChouJiangTimesAll"].ToString());
            string input = data["AlreadyGetPrizeID"].ToString();
            // With an empty id string the previous array is kept, so prizes marked on an earlier
            // call stay marked.
            if (input != string.Empty)
            {
                this.alreadyGetPrizeID = Array.ConvertAll<string, int>(input.Split(new char[] { '|' }), int.Parse);
            }
            // Needs dicJZZhuanPan filled by SetData first. Won ids that are not in the wheel are
            // ignored.
            this.UpdateDicZhuanPan(this.alreadyGetPrizeID);
            this.CheckRedDot();
            // The red dot is recomputed before the refresh, so the panel redraws against the new
            // state.
            if (null != Singleton<ActivityController>.Instance.GetChildActivityPanel(this.id))
            {
                Singleton<ActivityController>.Instance.GetChildActivityPanel(this.id).Refresh();
            }
        }

        private void SetLstZiNum()
        {
            // Does nothing while no panel is open. The cast assumes the open child panel for this
            // id is a JiZiPanel.
            ActivityBasePanel childActivityPanel = Singleton<ActivityController>.Instance.GetChildActivityPanel(this.id);
            if (null != childActivityPanel)
            {
                JiZiPanel panel = (JiZiPanel) childActivityPanel;
                panel.SetLstZiNum();
            }
        }

        private void UpdateDicZhuanPan(int[] alreadyGetPrizeID)
        {
            foreach (int num in alreadyGetPrizeID)
            {
                if (this.dicJZZhuanPan.ContainsKey(num))
                {
                    // Reads the entry, changes it and stores it back. This keeps the change even
                    // when the entry type is a value type, where editing a copy alone would be
                    // lost.
                    JiZiZhuanPanItem item = this.dicJZZhuanPan[num];
                    // Won entries get a fixed marker tag in place of their configured tag.
                    item.tag = "拥有";
                    this.dicJZZhuanPan[num] = item;
                }
            }
        }

        public void UserOperationCallBack(string json)
        {
            JsonData data = JsonMapper.ToObject(json);
            int msgId = int.Parse(data["MsgID"].ToString());
            string operationParam = data["MsgParam"].ToString();
            int num2 = int.Parse(data["Tag"].ToString());
            // Tag 1 is the success path. Any other value shows the server error message instead.
            if (num2 == 1)
            {
                // After a successful operation, bag, skins, user info, month card and this
                // activity's state are all requested again from the server.
                Singleton<SOLMEREN.Bag.BagNet>.Instance.Send_GetUserBagReq();
                Singleton<SOLMEREN.ChangeCannon.ChangeCannonNet>.Instance.SendUserCannonSkinReq();
                Singleton<SOLMEREN.ChangeCannon.ChangeCannonNet>.Instance.SendUserWingSkinReq();
                Singleton<SOLMEREN.UserInfo.UserInfoNet>.Instance.Send();
                Singleton<SOLMEREN.MonthCard.MonthCardNet>.Instance.SendMothCardInfoReq();
                Singleton<ActivityNet>.Instance.Send_Activity_UserInfo(this.id);
                int num3 = int.Parse(data["OperationType"].ToString());
                string input = data["PrizeIDs"].ToString();
                // PrizeIDs is a pipe list here, and an empty string yields an empty id array.
                int[] numArray = Array.ConvertAll<string, int>(input.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries), int.Parse);
                ActivityBasePanel childActivityPanel = Singleton<ActivityController>.Instance.GetChildActivityPanel(this.id);
                // OperationType 1 and 2 spin the wheel to the returned prize ids. OperationType 3
                // is an exchange, which closes the dialog, shows a toast and refreshes one bag
                // item.
                switch (num3)
                {
                    case 1:
                    case 2:
                        if (null != childActivityPanel)
                        {
                            ((JiZiPanel) childActivityPanel).StartRotation(numArray);
                        }
                        break;

                    case 3:
                        if ((null != childActivityPanel) && (this.isFastDuiHuan == 0))
                        {
                            ((JiZiPanel) childActivityPanel).CloseDuiHuan(null);
                        }
                        // OtherReqiur is read as the item id passed to the single-item bag
                        // refresh.
                        int num4 = int.Parse(data["OtherReqiur"].ToString());
                        MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(16000013), MessageToast.speed.normal, "FFFFFF");
                        Singleton<SOLMEREN.Bag.BagNet>.Instance.Send_PCK_GetUserBagSingleReq(num4);
                        break;
                }
            }
            else
            {
                // On failure the toast is built from MsgID plus MsgParam, and the panel's buttons
                // are enabled again.
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(msgId, operationParam), MessageToast.speed.normal, "FFFFFF");
                ActivityBasePanel panel2 = Singleton<ActivityController>.Instance.GetChildActivityPanel(this.id);
                if (null != panel2)
                {
                    ((JiZiPanel) panel2).EnableBtns();
                }
            }
        }
    }
}
