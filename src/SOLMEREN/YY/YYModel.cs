/*
 * Holds YY activity config and the player's YY progress. The constructor sorts the config rows by
 * activity type into a reward list and three lookups keyed by requirement number. setData
 * overwrites the progress fields from each server reply.
 */
using Demo.Common;
using System.Collections.Generic;
using SOLMEREN.Lib;
using SOLMEREN.Common;
using SOLMEREN.Bag;
using Msg;
using SOLMEREN.UserInfo;

using SOLMEREN;

namespace SOLMEREN.YY
{
  public  class YYModel:Singleton<YYModel>
    {
        //新手奖励
        public List<ItemReward> lstNewPlayer;
        //累计登录 右边的表
        public Dictionary<int, string> loginList;
        //泡倍奖励
        public Dictionary<int, string> paopeiList;
        //YY等级奖励
        public Dictionary<int, string> yyLevelList;
        //累计登录 左边
        public int leijiLoginDays;
        //YY等级
        public int yyLevel;
        //新手领取状态 0不能领取 1等路领取 2已经领取
        public int newPlayerRewardGet;
        //累计登录领取状态
        public int leijiLoginRewardGet;
        //已经领取的泡倍奖励活动ID 以都逗号隔开
        public string multipleRewardGet = string.Empty;
        //已经领取的YY等级活动ID 以都逗号隔开
        public string yyLevelRewardGet = string.Empty;
        public static int YYCpsId = 86;

        public YYModel()
        {
            lstNewPlayer = new List<ItemReward>();
            loginList = new Dictionary<int, string>();
            paopeiList = new Dictionary<int, string>();
            yyLevelList = new Dictionary<int, string>();


            foreach (Cfg_YYConfig cfg in CfgData.Instance.Cfg_YYConfigs)
            {
                // For type 1, each matching row replaces lstNewPlayer, so the last row wins. For
                // types 2 to 4, rows are keyed by RequirNum, and Dictionary.Add throws if a key
                // repeats within a type.
                if (cfg.ActivityType == 1)
                {
                    lstNewPlayer = ViewUtil.getListByString(cfg.RewardList);

                }
                else if (cfg.ActivityType == 2)
                {
                    loginList.Add(cfg.RequirNum, cfg.RewardList);
                }
                if (cfg.ActivityType == 3)
                {
                    paopeiList.Add(cfg.RequirNum, cfg.RewardList);
                }
                if (cfg.ActivityType == 4)
                {

                    yyLevelList.Add(cfg.RequirNum, cfg.RewardList);

                }
            }

        }

        /// <summary>
        /// Every progress field is replaced on each reply, including the two strings that list
        /// claimed activity IDs.
        /// </summary>
        public void setData(GetYYUserInfoRep data)
        {
            leijiLoginDays = data.LeiJiLoginDays;
            yyLevel = data.YYLevel;
            newPlayerRewardGet = data.NewPlayerRewardGet;
            leijiLoginRewardGet = data.LeiJiLoginRewardGet;
            multipleRewardGet = data.YYMltipleRewardGet;
            yyLevelRewardGet = data.YYLevelRewardGet;
        }



    }
}
