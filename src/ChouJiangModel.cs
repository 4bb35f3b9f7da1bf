/*
 * Indexes the ticket configuration by type and keeps the player's jackpot, fish and prize state
 * for the ChouJiang panels. The constructor splits tickets by CannonMul into two lists per
 * CaijinType, and getCfgByType picks one by the player's current multiple. setData derives the
 * highest reachable type from a reply, and setPrizeId uses that type to build the prize list the
 * animation shows, with the won prize at selectIndex.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChouJiangModel : Singleton<ChouJiangModel>
{
    public Dictionary<int, SOLMEREN.Common.Cfg_TicketType> _cfgType;
    public Dictionary<int, List<SOLMEREN.Common.Cfg_Ticket>> _cfgList1;
    public Dictionary<int, List<SOLMEREN.Common.Cfg_Ticket>> _cfgList2;

    public int caiJinTypeMax;
    public int caiJinType;
    public int caiJin;
    public int fish;
    public int fishNeed;
    public int prizeId;
    public string prizeRewardList;
    public int selectIndex;
    public List<SOLMEREN.Common.Cfg_Ticket> selectData;

    public ChouJiangModel()
    {
        _cfgList1 = new Dictionary<int, List<SOLMEREN.Common.Cfg_Ticket>>();
        _cfgList2 = new Dictionary<int, List<SOLMEREN.Common.Cfg_Ticket>>();
        foreach (SOLMEREN.Common.Cfg_Ticket cfg in Singleton<SOLMEREN.Common.CfgData>.Instance.Cfg_Tickets)
        {
            Dictionary<int, List<SOLMEREN.Common.Cfg_Ticket>> _cfgList;
            // Tickets with CannonMul 0 go to _cfgList1 and all others to _cfgList2, each list in
            // configuration order.
            if (cfg.CannonMul == 0)
            {
                _cfgList = _cfgList1;
            }
            else
            {
                _cfgList = _cfgList2;
            }

            List<SOLMEREN.Common.Cfg_Ticket> list;
            if (_cfgList.ContainsKey(cfg.CaijinType))
            {
                list = _cfgList[cfg.CaijinType];
            }
            else
            {
                list = new List<SOLMEREN.Common.Cfg_Ticket>();
                _cfgList.Add(cfg.CaijinType, list);
            }
            list.Add(cfg);
        }

        _cfgType = new Dictionary<int, SOLMEREN.Common.Cfg_TicketType>();
        foreach (SOLMEREN.Common.Cfg_TicketType cfg in Singleton<SOLMEREN.Common.CfgData>.Instance.Cfg_TicketTypes)
        {
            // A repeated CaijinType makes Add throw ArgumentException.
            _cfgType.Add(cfg.CaijinType, cfg);
        }

        caiJinTypeMax = _cfgType.Count;
    }

    public string getCfgTypeName(int id)
    {
        if (_cfgType.ContainsKey(id))
        {
            return _cfgType[id].CaijinName;
        }
        return string.Empty;
    }

    public int getCfgTypeNeedGold(int id)
    {
        if (_cfgType.ContainsKey(id))
        {
            return _cfgType[id].NeedGold;
        }
        return 0;
    }

    public int getCfgTypeNeedGoldFish(int id)
    {
        if (_cfgType.ContainsKey(id))
        {
            return 0;
        }
        return 0;
    }

    /// <summary>
    /// 得到指定彩金类型的内容
    /// </summary>
    public List<SOLMEREN.Common.Cfg_Ticket> getCfgByType(int type)
    {
        List<SOLMEREN.Common.Cfg_Ticket> list = new List<SOLMEREN.Common.Cfg_Ticket>();
        int CannonMul = SOLMEREN.UserInfo.UserInfoMoreModel.Instance.UserMoreInfo.CurMultiple;
        // Below 300 the CannonMul 0 tickets apply, e.g. multiple 100 uses _cfgList1 and 500 uses
        // _cfgList2. The cached list itself is returned, so callers that change it change the
        // cache; an unknown type gives a new empty list.
        if (CannonMul < 300)
        {
            if (_cfgList1.ContainsKey(type))
            {
                list = _cfgList1[type];
            }
        }
        else
        {
            if (_cfgList2.ContainsKey(type))
            {
                list = _cfgList2[type];
            }
        }
        return list;
    }

    public SOLMEREN.Common.Cfg_Ticket getCfgByPrizeId(int prizeId)
    {
        SOLMEREN.Common.Cfg_Ticket cfg;
        cfg = new SOLMEREN.Common.Cfg_Ticket();

        // Returns the first ticket with a matching PrizeId, or a new default ticket when none
        // matches.
        foreach (SOLMEREN.Common.Cfg_Ticket c in Singleton<SOLMEREN.Common.CfgData>.Instance.Cfg_Tickets)
        {
            if (c.PrizeId == prizeId)
            {
                cfg = c;
                break;
            }
        }
        return cfg;
    }

    /// <summary>
    /// 接收数据
    /// </summary>
    public void setData(Msg.GetTicketInfoRep data)
    {
        // A field of -1 keeps the previous value.
        if (data.CaiJin != -1)
        {
            caiJin = data.CaiJin;
        }
        if (data.UserHaveGoldFish != -1)
        {
            fish = data.UserHaveGoldFish;
        }
        if (data.NeedGoldFish != -1)
        {
            fishNeed = data.NeedGoldFish;
        }

        caiJinType = 0;

        // Walks types in the dictionary's enumeration order and keeps the last one passing before
        // the first failure, e.g. NeedGold 100, 500, 1000 with caiJin 600 yields the second type;
        // if fish is below fishNeed every type fails and the result stays 0.
        foreach (SOLMEREN.Common.Cfg_TicketType cfg in _cfgType.Values)
        {
            if (caiJin >= cfg.NeedGold &&
                fish >= fishNeed)
            {
                caiJinType = cfg.CaijinType;
            }
            else
            {
                break;
            }
        }
    }

    public void setPrizeId(int id, string rewardList)
    {
        prizeId = id;
        SOLMEREN.Common.Cfg_Ticket cfg;
        cfg = new SOLMEREN.Common.Cfg_Ticket();
        selectData = new List<SOLMEREN.Common.Cfg_Ticket>();

        List<SOLMEREN.Common.Cfg_Ticket> list = getCfgByType(caiJinType);
        prizeRewardList = rewardList;

        // Tickets of the current type other than the won one keep their order, e.g. eight tickets
        // and selectIndex 5 give the seven others with the prize inserted at index 5; if several
        // share the PrizeId, only the last is inserted.
        foreach (SOLMEREN.Common.Cfg_Ticket c in list)
        {
            if (c.PrizeId == id)
            {
                cfg = c;
                SOLMEREN.Lib.YLog.Log("抽到奖励ID：" + id + " 物品名字：" + c.PrizeName);
            }
            else
            {
                selectData.Add(c);
            }
        }
        // A selectIndex beyond the list length throws ArgumentOutOfRangeException; an unmatched
        // prize inserts a default ticket.
        selectData.Insert(selectIndex, cfg);
    }
}
