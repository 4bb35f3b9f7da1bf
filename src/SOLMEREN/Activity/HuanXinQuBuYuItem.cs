/*
 * Renders one leaderboard row. The entry's reward list goes into a fixed set of reward slots, and
 * the player's VIP badge, nickname, score and rank marker are written into userInfo children found
 * by path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GalveDor;
using SOLMEREN.Common;
using SOLMEREN.Lib;
namespace SOLMEREN.Activity
{
    public class HuanXinQuBuYuItem : MonoBehaviour
    {
        public GameObject[] RewardItems;
        public GameObject userInfo;

        /// <summary>
        /// Slots beyond the reward count are hidden, and rewards beyond the slot count are dropped;
        /// with 4 slots and 2 rewards, slots 0 and 1 are filled and slots 2 and 3 are hidden. The
        /// icon and hover text come from the item config, and the count is formatted by
        /// NumberUtil.ToWan with argument 1.
        /// </summary>
        public void SetRewardItems(List<CommonItemNum> rewardListData)
        {
            for (int index = 0; index < RewardItems.Length; index++)
            {
                if (index < rewardListData.Count)
                {
                    UISprite RewardIcon = RewardItems[index].transform.Find("itemIcon").GetComponent<UISprite>();
                    RewardIcon.spriteName = Singleton<CfgModel>.Instance.GetCfgItem(rewardListData[index].itemId).PicID.ToString();
                    TextAddFunc.SetText(RewardItems[index].transform.Find("itemNum").GetComponent<UILabel>(), NumberUtil.ToWan(rewardListData[index].itemNum, 1));
                    RewardItems[index].GetComponent<ItemHover>().SetDesc(Singleton<CfgModel>.Instance.GetCfgItem(rewardListData[index].itemId).Description);
                }
                else
                {
                    RewardItems[index].SetActive(false);
                }
            }
        }  
        public void SetData(HuanXinQuBuYuModel.RankInfo info)
        {
            List<CommonItemNum> rewardListData = ArrayUtil.GetItemList(info.RewardList);
            SetRewardItems(rewardListData);
            userInfo.transform.Find("Vip").GetComponent<UISprite>().spriteName = "vip" + info.VipLevel;
            userInfo.transform.Find("Name").GetComponent<UILabel>().text = info.Nick;
            userInfo.transform.Find("Score").GetComponent<UILabel>().text = info.Score + "条";
            // All four rank markers are cleared first, so a reused row never shows two. Ranks 1 to
            // 3 get their own marker; any other value, including 0, shows the number label, so
            // RankIndex 7 shows 7.
            userInfo.transform.Find("Rank/1").gameObject.SetActive(false);
            userInfo.transform.Find("Rank/2").gameObject.SetActive(false);
            userInfo.transform.Find("Rank/3").gameObject.SetActive(false);
            userInfo.transform.Find("Rank/Num").gameObject.SetActive(false);
            if (info.RankIndex == 1)
            {
                userInfo.transform.Find("Rank/1").gameObject.SetActive(true);
            }
            else if (info.RankIndex == 2)
            {
                userInfo.transform.Find("Rank/2").gameObject.SetActive(true);
            }
            else if (info.RankIndex == 3)
            {
                userInfo.transform.Find("Rank/3").gameObject.SetActive(true);
            }
            else
            {
                userInfo.transform.Find("Rank/Num").gameObject.SetActive(true);
                userInfo.transform.Find("Rank/Num").GetComponent<UILabel>().text = info.RankIndex.ToString();
            }
        }
    }
}
