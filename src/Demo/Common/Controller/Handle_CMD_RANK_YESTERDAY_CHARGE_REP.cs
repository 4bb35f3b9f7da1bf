/*
 * Handles ranking replies for yesterday and today across several boards, plus the reward claim for
 * yesterday. Only the level and fishing boards read their package. Each of these decodes RankList
 * records from offset 0 into a static list on Window_RankingPanel. The level reply then calls
 * Window_RankingPanel.Show(0). The fishing reply only stores and logs its list, which stays there
 * until the panel next reads it.
 */
using System;
using UnityEngine;

using Demo.Common.Network;
using Demo.Lib;
using DG.Tweening;
using Demo.Common.View;
using UnityEngine.UI;
namespace Demo.Common.Controller
{
    //昨天充值排行榜
    public class Handle_CMD_RANK_YESTERDAY_CHARGE_REP : ProcAbs
    {
        public Handle_CMD_RANK_YESTERDAY_CHARGE_REP() { }
        public override void Handle(NetPackage np)
        {            
            
        }
    }
    //昨天捕鱼排行榜 
    public class Handle_CMD_RANK_YESTERDAY_BUYU_REP : ProcAbs
    {
        public Handle_CMD_RANK_YESTERDAY_BUYU_REP() { }
        public override void Handle(NetPackage np)
        {
            
        }
    }
    //昨天财富排行榜 
    public class Handle_CMD_RANK_YESTERDAY_USER_REP : ProcAbs
    {
        public Handle_CMD_RANK_YESTERDAY_USER_REP() { }
        public override void Handle(NetPackage np)
        {
            
        }
    }
    //领取奖励 (昨日)
    public class Handle_CMD_RANK_GETREWARD_REP : ProcAbs
    {
        public Handle_CMD_RANK_GETREWARD_REP() { }
        public override void Handle(NetPackage np)
        {            
            
        }
    }
    //今天充值排行榜 
    public class Handle_CMD_RANK_TODAY_CHARGE_REP : ProcAbs
    {
        public Handle_CMD_RANK_TODAY_CHARGE_REP() { }
        public override void Handle(NetPackage np)
        {
            
        }
    }
    //今天捕鱼排行榜 
    public class Handle_CMD_RANK_TODAY_BUYU_REP : ProcAbs
    {
        public Handle_CMD_RANK_TODAY_BUYU_REP() { }
        public override void Handle(NetPackage np)
        {
            
        }
    }
    //今天财富排行榜
    public class Handle_CMD_RANK_TODAY_USER_REP : ProcAbs
    {
        public Handle_CMD_RANK_TODAY_USER_REP() { }
        public override void Handle(NetPackage np)
        {
        }
    }
    //今天返利排行榜 
    public class Handle_CMD_RANK_TODAY_FANLI_REP : ProcAbs
    {
        public Handle_CMD_RANK_TODAY_FANLI_REP() { }
        public override void Handle(NetPackage np)
        {
            
        }
    }
    //今天等级排行榜
    public class Handle_CMD_RANK_TODAY_EXP_REP : ProcAbs
    {
        public Handle_CMD_RANK_TODAY_EXP_REP() { }
        public override void Handle(NetPackage np)
        {            
            // The static field is replaced, not appended to, so each reply drops the previous
            // level board.
            Window_RankingPanel.levelRank = NetUtil.BytesToStructs<RankList>(np.GetContent(), 0, typeof(RankList));
			DebugLog.Info("排行榜数据--等级榜-返回");
			// Logs the record count, for example 0 when the body holds no records.
			DebugLog.Info(Window_RankingPanel.levelRank.Count);
            // Show runs only after the field is set, so the panel reads the list that just arrived
            // and not the previous one.
            Window_RankingPanel.Show(0);
        }
    }
    //今天捕鱼排行榜 
    public class Handle_CMD_RANK_TODAY_FISH_REP : ProcAbs
    {
        public Handle_CMD_RANK_TODAY_FISH_REP() { }
        public override void Handle(NetPackage np)
        {            
            // Overwrites the fishing board list. Nothing is shown here, so the data waits for a
            // later panel display.
            Window_RankingPanel.buyuRank = NetUtil.BytesToStructs<RankList>(np.GetContent(), 0, typeof(RankList));
			DebugLog.Info("排行榜数据--捕鱼榜-返回");
			DebugLog.Info(Window_RankingPanel.buyuRank.Count);
        }
    }
}
