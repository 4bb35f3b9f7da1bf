/*
 * Holds client-side state for three plan types, GoldTouZi, DiamondTouZi and
 * CannonMultiplyingTouZi. That state is their config lists, the server state entries parsed from
 * JSON, and per-type arrays of claimed reward positions. SetInvestmentState and
 * OnReceiveInvestmentSuccess are the two paths that change it. Both then recompute ShowIcon, push
 * red-dot and state updates to the controller's panel when one exists, and post MessageCenter
 * events. The query methods compare claimed counts with config row counts and with days since
 * purchase, or with the current multiple, to decide what is due. ArrayAdd supplies the int-array
 * membership test those queries use.
 */
using System.Collections.Generic;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using LitJson;
using UnityEngine;
using SOLMEREN.UserInfo;
using System;
namespace SOLMEREN.TouZiPlan
{
    public class TouZiPlanModel : Singleton<TouZiPlanModel>
    {



        /// <summary>
        /// 金币投资数据列表
        /// </summary>
        public List<Cfg_GoldInvestment> GoldInvestments;

        /// <summary>
        /// 钻石投资数据列表
        /// </summary>
        public List<Cfg_ZuanShiInvestment> DiamondInvestments;

        /// <summary>
        /// 倍率计划数据列表
        /// </summary>
        public List<Cfg_MultipleInvestment> MultipleInvestments;

        /// <summary>
        /// 是否显示投资计划图标
        /// </summary>
        private bool showIcon = true;
        /// <summary>
        /// 是否显示投资计划图标
        /// </summary>
        public bool ShowIcon
        {
            // True only when at least one of the three plan switches is on, some enabled plan
            // still has unclaimed rewards, and the stored showIcon flag is set. The first two
            // checks are recomputed on every read.
            get {
				bool ShowIconStatu = Singleton<SwitchStatusModel>.Instance.GetSwitchStatu(SwitchType.GoldIn) || Singleton<SwitchStatusModel>.Instance.GetSwitchStatu(SwitchType.ZuanShiIn) || Singleton<SwitchStatusModel>.Instance.GetSwitchStatu(SwitchType.MultipleIn);
                if (!ShowIconStatu)
                {
                    return false;
                }

                if (IsAllCompleteDone())
                {
                    return false;
                }
                if (!showIcon)
                {
					return false;
                }

                return true;
            }
            // Stores the flag and posts TouZiStatusChange with no payload on every assignment,
            // even when the value is unchanged.
            set {
                showIcon = value;
                SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.TouZiStatusChange, null);
            }
        }

        /// <summary>
        /// 是否首次登录（刷新投资信息协议过来的数据）
        /// 是否首次显示红点
        /// </summary>
        private bool isFirstRedDot = true;

        /// <summary>
        /// 投资信息数据列表
        /// </summary>
        private List<InvestmentState> investmentStates = new List<InvestmentState>();

        /// <summary>
        /// 金币投资已领取的列表
        /// </summary>
        public int[] goldReceiveList = new int[0];

        /// <summary>
        /// 钻石投资已领取的列表
        /// </summary>
        public int[] diamondReceiveList = new int[0];

        /// <summary>
        /// 倍率计划已领取的列表
        /// </summary>
        public int[] multReceiveList = new int[0];

        /// <summary>
        /// The three lists are whatever CfgData holds when Instance is first created.
        /// </summary>
        public TouZiPlanModel()
        {
            //倍率计划数据列表
            MultipleInvestments = CfgData.Instance.Cfg_MultipleInvestments;
            //钻石投资数据列表
            DiamondInvestments = CfgData.Instance.Cfg_ZuanShiInvestments;
            //金币投资数据列表
            GoldInvestments = CfgData.Instance.Cfg_GoldInvestments;
        }



        /// <summary>
        /// Maps type 1, 2 or 3 to a fixed key in the mall config. Any other type returns a freshly
        /// constructed Cfg_Mall.
        /// </summary>
        public Cfg_Mall getgood(int type)
        {
            Cfg_Mall cfg = new Cfg_Mall();
            switch (type)
            {
                //金币投资
                case 1:
                    cfg = CfgModel.Instance.GetCfgMall()[351];
                    break;
                //钻石投资
                case 2:
                    cfg = CfgModel.Instance.GetCfgMall()[353];
                    break;
                //倍率计划
                case 3:
                    cfg = CfgModel.Instance.GetCfgMall()[355];
                    break;
                default:
                    break;
            }
            return cfg;
        }



        /// <summary>
        /// 设置红点状态
        /// </summary>
        public void SetRedDot()
        {
            // The first call made while showIcon is set forces the dot on and clears
            // isFirstRedDot. Later calls show the dot only if some plan has something due. With
            // showIcon off the event carries false and the first-call flag is kept.
            bool hasRedDot = false;
            if (showIcon)
            {
                if (isFirstRedDot)
                {
                    hasRedDot = true;
                    isFirstRedDot = false;
                }
                else
                {
                    hasRedDot = !IsNothingCanReceive();
                }
            }
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.TouZiRedDotStatusChange, hasRedDot);
        }




        #region InvestmentStates

        /// <summary>
        /// Linear search by Type that returns the first match. When there is none it logs a warning
        /// and returns null, which IsThisTypeNothingCanReceive treats as nothing due.
        /// </summary>
        private InvestmentState GetGoldInvestmentState()
        {
            for (int i = 0; i < investmentStates.Count; i++)
            {
                if (investmentStates[i].Type == (int)TouZiType.GoldTouZi)
                {
                    return investmentStates[i];
                }
            }
            Debug.LogWarning("没有找到对应的信息");
            return null;
        }

        private InvestmentState GetDiamondInvestmentState()
        {
            for (int i = 0; i < investmentStates.Count; i++)
            {
                if (investmentStates[i].Type == (int)TouZiType.DiamondTouZi)
                {
                    return investmentStates[i];
                }
            }
            Debug.LogWarning("没有找到对应的信息");
            return null;
        }

        private InvestmentState GetMultInvestmentState()
        {
            for (int i = 0; i < investmentStates.Count; i++)
            {
                if (investmentStates[i].Type == (int)TouZiType.CannonMultiplyingTouZi)
                {
                    return investmentStates[i];
                }
            }
            Debug.LogWarning("没有找到对应的信息");
            return null;
        }

        /// <summary>
        /// 设置投资数据类表
        /// </summary>
        /// <param name="json"></param>
        public void SetInvestmentState(string json)
        {
            // Only the exact text "[]" counts as empty. The icon is hidden, and the previous
            // entries and claimed arrays stay as they were.
            if (json == "[]")
            {
                ShowIcon = false;
                return;
            }
            // Any other payload replaces all entries. A claimed array is overwritten only for
            // Types present in the payload, so a Type missing from the payload keeps its old
            // array.
            investmentStates.Clear();
            JsonData tempJson = JsonMapper.ToObject(json);
            foreach (JsonData item in tempJson)
            {
                InvestmentState tempinvestmentState = new InvestmentState();
                // Each element must carry Type, State, Receive, BuyDate and Today. int.Parse
                // throws if Type or State is not an integer string.
                tempinvestmentState.Type = int.Parse(item["Type"].ToString());
                tempinvestmentState.State = int.Parse(item["State"].ToString());
                tempinvestmentState.Receive = item["Receive"].ToString();
                tempinvestmentState.BuyDate = item["BuyDate"].ToString();
                tempinvestmentState.Today = item["Today"].ToString();
                investmentStates.Add(tempinvestmentState);

                switch (tempinvestmentState.Type)
                {
                    case 1:
                        goldReceiveList = GetAllReceive(tempinvestmentState.Receive);
                        break;
                    case 2:
                        diamondReceiveList = GetAllReceive(tempinvestmentState.Receive);
                        break;
                    case 3:
                        multReceiveList = GetAllReceive(tempinvestmentState.Receive);
                        break;
                    default:
                        break;
                }

                // The label red dot is worked out after this entry's received list is parsed above.
                if (Singleton<TouZiPlanController>.Instance.TouZiPanel)
                {
                    // Skipped when no panel is registered with the controller. The flag passed is
                    // true when this entry's type has something due.
                    Singleton<TouZiPlanController>.Instance.TouZiPanel.SetLabelRedDot((TouZiType)tempinvestmentState.Type, !IsThisTypeNothingCanReceive((TouZiType)tempinvestmentState.Type));
                }
            }
            // Assigning through the property posts TouZiStatusChange. Reading it back in the next
            // condition also applies the switch checks and the stored flag.
            ShowIcon = !IsAllCompleteDone();
            if (ShowIcon && Singleton<TouZiPlanController>.Instance.TouZiPanel)
            {

                Singleton<TouZiPlanController>.Instance.TouZiPanel.SetInvestmentState(investmentStates);
            }

            // The overall red dot is worked out only after every claimed array and ShowIcon have
            // been updated.
            SetRedDot();
        }

        /// <summary>
        /// 取得该类型一共领取了哪些等级的奖励
        /// </summary>
        private int[] GetAllReceive(string s)
        {
            // Splits a '|'-separated list of positions: "10|20|30" gives [10, 20, 30]. An empty
            // string gives an empty array, and a non-numeric piece makes int.Parse throw.
            int[] tempArray = new int[0];
            if (s != string.Empty)
            {
                string[] receives = s.Split('|');
                tempArray = new int[receives.Length];
                for (int i = 0; i < receives.Length; i++)
                {
                    tempArray[i] = int.Parse(receives[i]);
                }
                return tempArray;
            }
            else
            {
                return tempArray;
            }
        }

        /// <summary>
        /// 领取成功时刷新投资数据
        /// </summary>
        public void OnReceiveInvestmentSuccess(TouZiType touZiType, string receiveList)
        {
            for (int i = 0; i < investmentStates.Count; i++)
            {
                if (investmentStates[i].Type == (int)touZiType)
                {
                    // Only the first entry of that Type is updated. If none exists, the entry list
                    // is unchanged but the claimed array below is still replaced.
                    investmentStates[i].Receive = receiveList;
                    break;
                }
            }
            switch (touZiType)
            {
                case TouZiType.GoldTouZi:
                    goldReceiveList = GetAllReceive(receiveList);
                    break;
                case TouZiType.DiamondTouZi:
                    diamondReceiveList = GetAllReceive(receiveList);
                    break;
                case TouZiType.CannonMultiplyingTouZi:
                    multReceiveList = GetAllReceive(receiveList);
                    break;
                default:
                    break;
            }

            // Reads the computed getter and stores the result in the field, which also posts
            // TouZiStatusChange. Once the getter yields false, the field holds false until
            // something assigns true.
            ShowIcon = ShowIcon;
            //领完了？（由于强制刷新红点，所以这里不需要判断是否IsNothingCanReceive）
            if (ShowIcon)
            {
                SetRedDot();
            }
            // Both panel updates run whether or not the icon is still shown.
            if (Singleton<TouZiPlanController>.Instance.TouZiPanel)
            {
                Singleton<TouZiPlanController>.Instance.TouZiPanel.SetLabelRedDot(touZiType, !IsThisTypeNothingCanReceive(touZiType));
            }
            if (Singleton<TouZiPlanController>.Instance.TouZiPanel)
            {
                Singleton<TouZiPlanController>.Instance.TouZiPanel.SetInvestmentState(investmentStates);
            }
        }

        /// <summary>
        /// 是否所有的投资计划都完成？
        /// </summary>
        public bool IsAllCompleteDone()
        {
            // Only types present in investmentStates are checked, and only while their switch is
            // on; an empty list returns true. For example, the gold switch on with 7 gold rows and
            // 5 claimed gives false.
            foreach (InvestmentState item in investmentStates)
            {
                //金币投资完成？
				if (item.Type == (int)TouZiType.GoldTouZi && Singleton<SwitchStatusModel>.Instance.GetSwitchStatu(SwitchType.GoldIn) && goldReceiveList.Length < GoldInvestments.Count)
                { 
                    return false;
                }

                //钻石投资完成？
                if (item.Type == (int)TouZiType.DiamondTouZi && Singleton<SwitchStatusModel>.Instance.GetSwitchStatu(SwitchType.ZuanShiIn) && diamondReceiveList.Length < DiamondInvestments.Count)
                {
                    return false;
                }

                //倍率计划完成？
				if (item.Type == (int)TouZiType.CannonMultiplyingTouZi && Singleton<SwitchStatusModel>.Instance.GetSwitchStatu(SwitchType.MultipleIn) && multReceiveList.Length < MultipleInvestments.Count)
                {
                    return false;
                }



            }
            return true;
        }

        /// <summary>
        /// 该投资计划是否完成？
        /// </summary>
        public bool IsTouZiComplete(TouZiType touZiType)
        {
            switch (touZiType)
            {
                case TouZiType.GoldTouZi:
                    // Complete means the claimed array's length equals the config row count. The
                    // positions inside the array are not compared.
                    return (GoldInvestments.Count == goldReceiveList.Length);
                case TouZiType.DiamondTouZi:
                    return (DiamondInvestments.Count == diamondReceiveList.Length);
                case TouZiType.CannonMultiplyingTouZi:
                    return (MultipleInvestments.Count == multReceiveList.Length);
                default:
                    Debug.LogError("未预料到的投资类型");
                    return false;
            }

        }

        /// <summary>
        /// 是否都没有奖励领取?
        /// </summary>
        /// <returns></returns>
        public bool IsNothingCanReceive()
        {
            // Checks gold, then diamond, then the cannon plan, and returns false at the first type
            // with something due.
            if (!IsThisTypeNothingCanReceive(TouZiType.GoldTouZi))
            {
                return false;
            }
            if (!IsThisTypeNothingCanReceive(TouZiType.DiamondTouZi))
            {
                return false;
            }
            if (!IsThisTypeNothingCanReceive(TouZiType.CannonMultiplyingTouZi))
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// 该类型是否没有奖励领取?
        /// </summary>
        public bool IsThisTypeNothingCanReceive(TouZiType touZiType)
        {
            switch (touZiType)
            {
                case TouZiType.GoldTouZi:
                    // 没有领取时.
                    if (GetGoldInvestmentState() == null || GetGoldInvestmentState().State == 0)
                    {
                        return true;
                    }
                    // Days since purchase, counting the buy day, capped to the number of config
                    // rows. Example: 10 days with 7 rows gives 7, and with 5 claimed, 7 > 5
                    // returns false (something due). A missing state or State 0 has already
                    // returned true above.
                    int buyGoldDayCount11 = GetBuyDayCount(TouZiType.GoldTouZi);
                    buyGoldDayCount11 = Mathf.Clamp(buyGoldDayCount11, 0, GoldInvestments.Count);
                    if (buyGoldDayCount11 > goldReceiveList.Length)
                    {
                        return false;
                    }
                    return true;

                case TouZiType.DiamondTouZi:
                    if (GetDiamondInvestmentState() == null || GetDiamondInvestmentState().State == 0)
                    {
                        return true;
                    }
                    int buyDiamondDayCount = GetBuyDayCount(TouZiType.DiamondTouZi);
                    buyDiamondDayCount = Mathf.Clamp(buyDiamondDayCount, 0, DiamondInvestments.Count);
                    if (buyDiamondDayCount > diamondReceiveList.Length)
                    {
                        return false;
                    }
                    return true;
                case TouZiType.CannonMultiplyingTouZi:
                    if (GetMultInvestmentState() == null || GetMultInvestmentState().State == 0)
                    {
                        return true;
                    }
                    // This type ignores the purchase date. The due count is the number of rows
                    // whose Position is at most the current multiple, compared with how many
                    // positions are claimed.
                    int buyMultDayCount = GetCanReceiveCannonCount();
                    if (buyMultDayCount > multReceiveList.Length)
                    {
                        return false;
                    }
                    return true;
                default:
                    Debug.LogError("未预料到的投资类型！！");
                    return false;
            }
        }





        #endregion



        #region CfgTouZi

        /// <summary>
        /// 取得该天数的金币投资收益
        /// </summary>
        public int GetGoldCountByDayIndex(int index)
        {
            // RewardList is read as id:count and the text after the first colon is parsed. For
            // example, "232:3000" gives 3000.
            string temps = GoldInvestments[index].RewardList;
            string[] dataItems = temps.Split(':');

            return int.Parse(dataItems[1]);
        }

        /// <summary>
        /// 取得该天数的钻石投资收益
        /// </summary>
        public int GetDiamondCountByDayIndex(int index)
        {
            string temps1 = DiamondInvestments[index].RewardList;
            string[] dataItems = temps1.Split(':');

            return int.Parse(dataItems[1]);
        }

        /// <summary>
        /// 取得该天数的倍率计划收益.InCoin==1 金币   InCoin==2  钻石（InCoin与QIANBIDANWEI不一致）
        /// </summary>
        public int GetMultCountByDayIndex(int index, int itemId)
        {
            string[] rewardLists = MultipleInvestments[index].RewardList.Split('|');

            // itemId 0 returns the row's Position instead of an amount. Otherwise the id is
            // matched against the first '|' pair, then the second. For example, "232:3000|231:100"
            // with itemId 231 returns 100. No match logs an error and returns 0.
            if (itemId == 0)
            {
                return MultipleInvestments[index].Position;
            }
            else if (rewardLists[0].Split(':')[0] == itemId.ToString())
            {
                return int.Parse(rewardLists[0].Split(':')[1]);

            }
            else if (rewardLists[1].Split(':')[0] == itemId.ToString())
            {
                return int.Parse(rewardLists[1].Split(':')[1]);
            }
            Debug.LogError("传入的物品索引没有对应的数量！");
            return 0;



        }

        public string GetGoldItemByDayIndex(int index)
        {
            string temps = GoldInvestments[index].RewardList;
            string[] dataItems = temps.Split(':');

            return dataItems[0].ToString();
        }

        public string GetDiamondItemByDayIndex(int index)
        {
            string temps = DiamondInvestments[index].RewardList;
            string[] dataItems = temps.Split(':');

            return dataItems[0].ToString();
        }

        public string GetMultItemByDayIndexAndType(int index, int itemIndex)
        {
            string temps = MultipleInvestments[index].RewardList;
            string[] dataItems = temps.Split('|');
            // itemIndex picks which '|' pair to read, and the id before its colon is returned as
            // text.
            dataItems = dataItems[itemIndex].Split(':');
            return dataItems[0].ToString();
        }

        /// <summary>
        /// index is a position in the config list, not a reward Position. GetIndexByTypeAndPosition
        /// converts the other way.
        /// </summary>
        public int GetPositionByTypeAndIndex(TouZiType touZiType, int index)
        {
            switch (touZiType)
            {
                case TouZiType.GoldTouZi:
                    return GoldInvestments[index].Position;
                case TouZiType.DiamondTouZi:
                    return DiamondInvestments[index].Position;
                case TouZiType.CannonMultiplyingTouZi:
                    return MultipleInvestments[index].Position;
                default:
                    Debug.LogError("没有预料到的投资类型！！");
                    return -1;
            }
        }

        /// <summary>
        /// cannonTouZi matters only for the cannon plan, where it selects the pair index. Its
        /// default of -1 reaches the error branch there.
        /// </summary>
        public string GetItemIdByTypeAndIndex(TouZiType touZiType, int index, int cannonTouZi = -1)
        {
            switch (touZiType)
            {
                case TouZiType.GoldTouZi:
                    return GoldInvestments[index].RewardList.Split(':')[0];
                case TouZiType.DiamondTouZi:
                    return DiamondInvestments[index].RewardList.Split(':')[0];
                case TouZiType.CannonMultiplyingTouZi:
                    return GetCannonMultTouZiByIndexAndItem(index, cannonTouZi);
                default:
                    Debug.LogError("未预料到的投资类型！！");
                    return string.Empty;
            }
        }

        /// <summary>
        /// 根据索引获取红利物品id
        /// </summary>
        /// <param name="index">当前索引值</param>
        /// <param name="itemIndex">红利索引值</param>
        /// <returns></returns>
        private string GetCannonMultTouZiByIndexAndItem(int index, int itemIndex)
        {
            // Both cases read the pair at itemIndex, so 0 returns the first id and 1 the second.
            // The order inside RewardList decides which item that is.
            string[] tempItems = MultipleInvestments[index].RewardList.Split('|');

            switch (itemIndex)
            {
                case 0:
                    //232:3000| 231:100
                    return tempItems[itemIndex].Split(':')[0];
                case 1:
                    //231:100|232:3000
                    return tempItems[itemIndex].Split(':')[0];
                default:
                    Debug.LogError("错误的商品索引！！");
                    return string.Empty;
            }


        }

        #region 获取奖励相关
        /// <summary>
        /// 取得全部金币投资的收益总和
        /// </summary>
        /// <returns></returns>
        public int GetTotalGoldCount()
        {
            // Adds each row's amount over all gold rows, whatever has been claimed.
            int tempCount = 0;
            for (int i = 0; i < GoldInvestments.Count; i++)
            {
                tempCount += GetGoldCountByDayIndex(i);
            }
            return tempCount;
        }

        /// <summary>
        /// 取得全部钻石投资的收益总和
        /// </summary>
        /// <returns></returns>
        public int GetTotalDiamondCount()
        {
            int tempCount = 0;
            for (int i = 0; i < DiamondInvestments.Count; i++)
            {
                tempCount += GetDiamondCountByDayIndex(i);
            }
            return tempCount;
        }

        /// <summary>
        /// 取得全部倍率计划金币的数量
        /// </summary>
        /// <returns>The total mult plan gold count.</returns>
        public int GetTotalMultPlanGoldCount()
        {
            int tempCount = 0;
            for (int i = 0; i < MultipleInvestments.Count; i++)
            {
                // Sums each row's amount for the id given by InCoint.golderType. Rows lacking that
                // id log an error and add 0.
                tempCount += GetMultCountByDayIndex(i, (int)InCoint.golderType);
            }
            return tempCount;
        }

        /// <summary>
        /// 取得全部倍率计划钻石的数量
        /// </summary>
        /// <returns>The total mult plan gold count.</returns>
        public int GetTotalMultPlanDiamondCount()
        {
            int tempCount = 0;
            for (int i = 0; i < MultipleInvestments.Count; i++)
            {
                tempCount += GetMultCountByDayIndex(i, (int)InCoint.diamondType);
            }
            return tempCount;
        }

        /// <summary>
        /// 取得当前可领炮倍计划领取项的值
        /// </summary>
        /// <returns>The can receive cannon count.</returns>
        public int GetCanReceiveCannonCount()
        {
            int thisCanReceiveCount = 0;

            foreach (var item in MultipleInvestments)
            {
                // Counts every row whose Position is at most CurMultiple, wherever it sits in the
                // list. For example, positions 10, 20 and 50 with multiple 30 give 2.
                if (item.Position <= Singleton<UserInfoMoreModel>.Instance.UserMoreInfo.CurMultiple)
                {
                    thisCanReceiveCount++;
                }
            }
            return thisCanReceiveCount;
        }


        /// <summary>
        /// 取得购买了计划的天数
        /// </summary>
        public int GetBuyDayCount(TouZiType touZiType)
        {
            InvestmentState investmentState = null;
            switch (touZiType)
            {
                case TouZiType.GoldTouZi:
                    investmentState = GetGoldInvestmentState();
                    break;
                case TouZiType.DiamondTouZi:
                    investmentState = GetDiamondInvestmentState();
                    break;
                case TouZiType.CannonMultiplyingTouZi:
                    investmentState = GetMultInvestmentState();
                    break;
                default:
                    break;
            }

            // An unknown type or missing state entry logs an error and returns -1. Otherwise the
            // result is DayCount's value.
            if (investmentState == null)
            {
                Debug.LogError("没有找到对应的信息！");
                return -1;
            }
            return DayCount(investmentState.BuyDate, investmentState.Today);
        }

        private int DayCount(string _buyDate, string _today)
        {
            // Both strings are parsed by Convert.ToDateTime with midnight appended, so only the
            // date parts matter. The result is TimeUtil.DateDiff of the two dates plus one.
            DateTime d1 = Convert.ToDateTime(_buyDate + " 00:00:00");
            DateTime d2 = Convert.ToDateTime(_today + " 00:00:00");
            return TimeUtil.DateDiff(d1, d2) + 1;
        }

        #endregion

        /// <summary>
        /// Linear search for the config row with that Position, returning its index. It returns -1
        /// with an error log when nothing matches or the type is unknown.
        /// </summary>
        public int GetIndexByTypeAndPosition(TouZiType touZiType, int position)
        {
            switch (touZiType)
            {
                case TouZiType.GoldTouZi:
                    for (int i = 0; i < GoldInvestments.Count; i++)
                    {
                        if (GoldInvestments[i].Position == position)
                        {
                            return i;
                        }
                    }
                    break;
                case TouZiType.DiamondTouZi:
                    for (int i = 0; i < DiamondInvestments.Count; i++)
                    {
                        if (DiamondInvestments[i].Position == position)
                        {
                            return i;
                        }
                    }
                    break;
                case TouZiType.CannonMultiplyingTouZi:
                    for (int i = 0; i < MultipleInvestments.Count; i++)
                    {
                        if (MultipleInvestments[i].Position == position)
                        {
                            return i;
                        }
                    }
                    break;
                default:
                    break;
            }

            Debug.LogError("传入参数有误或获取信息出错！ \n投资类型：" + touZiType + "  Position:" + position);
            return -1;
        }

        /// <summary>
        /// 取得列表中第一个可以领取的Item的等级
        /// </summary>
        public int GetFirstCanReceiveItenPosition(TouZiType touZiType)
        {

            switch (touZiType)
            {
                case TouZiType.GoldTouZi:
                    int buyDayCount1 = GetBuyDayCount(TouZiType.GoldTouZi);
                    // Walks rows in config order, limited to the first buyDayCount of them, and
                    // returns the first Position not yet claimed. Example: 3 days since purchase,
                    // positions 1, 2, 3 and claimed [1] give 2. A day count of -1 skips the loop
                    // and returns -1.
                    for (int i = 0; i < GoldInvestments.Count && i < buyDayCount1; i++)
                    {
                        int position = GoldInvestments[i].Position;
                        if (!goldReceiveList.Contain(position))
                        {
                            return GoldInvestments[i].Position;
                        }
                    }
                    return -1;
                case TouZiType.DiamondTouZi:
                    int buyDayCount2 = GetBuyDayCount(TouZiType.DiamondTouZi);
                    for (int i = 0; i < DiamondInvestments.Count && i < buyDayCount2; i++)
                    {
                        int position = DiamondInvestments[i].Position;
                        if (!diamondReceiveList.Contain(position))
                        {
                            return DiamondInvestments[i].Position;
                        }
                    }
                    return -1;
                case TouZiType.CannonMultiplyingTouZi:
                    // The limit is how many rows the current multiple reaches. It is applied as an
                    // index bound over rows in config order.
                    int buyDayCount3 = GetCanReceiveCannonCount();
                    for (int i = 0; i < MultipleInvestments.Count && i < buyDayCount3; i++)
                    {
                        int position = MultipleInvestments[i].Position;
                        if (!multReceiveList.Contain(position))
                        {
                            return MultipleInvestments[i].Position;
                        }
                    }
                    return -1;
                default:
                    Debug.LogError("未预料到的投资类型");
                    return -1;
            }



        }

        /// <summary>
        /// 是否是投资状态
        /// </summary>
        public bool IsTouZi(TouZiType touZiType)
        {
            switch (touZiType)
            {
                case TouZiType.GoldTouZi:
                    // True only when the entry's State is 1. Elsewhere, State 0 is treated as
                    // nothing due.
                    return GetGoldInvestmentState().State == 1;
                case TouZiType.DiamondTouZi:
                    return GetDiamondInvestmentState().State == 1;
                case TouZiType.CannonMultiplyingTouZi:
                    return GetMultInvestmentState().State == 1;
                default:
                    Debug.LogError("未预料到的投资类型");
                    return false;
            }
        }


        #endregion





    }

    public static class ArrayAdd
    {
        /// <summary>
        /// Linear scan that returns true on the first equal element. An empty array gives false.
        /// </summary>
        public static bool Contain(this int[] array, int num)
        {
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] == num)
                {

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Logs all index/value pairs on one line. For example, [3, 5] logs ArrayLog [0] 3   [1] 5.
        /// </summary>
        public static void LogArray(this int[] array)
        {
            string tempLog = string.Empty;
            for (int i = 0; i < array.Length; i++)
            {
                tempLog = tempLog + "[" + i + "] " + array[i] + "   ";
            }
            Debug.Log("ArrayLog " + tempLog);
        }

    }
}
