/*
 * Fills one row of the rank reward list: the reward icons and amounts for that rank, plus the
 * player's avatar, VIP badge, name, score and rank marker. BuyuRankGiftPanel calls SetData once
 * for each cloned row.
 */
using UnityEngine;
using SOLMEREN.Common;
using GalveDor;
using SOLMEREN.Lib;
using System.Collections.Generic;

namespace SOLMEREN.Activity
{
    /// <summary>
    /// 捕鱼排行榜奖励Item
    /// </summary>
    public class BuyuRankGiftItem : MonoBehaviour
    {
        public GameObject[] RewardItems;
        public GameObject userInfo;

        int actId;

        int itemId;

        void Start()
        {
        }

        public void SetTaskId(int itId)
        {
            itemId = itId;
        }

        /// <summary>
        /// Slots beyond the reward count are hidden, so 4 slots with 2 rewards hide slots 2 and 3.
        /// Icons use the item config's PicID as the sprite name, and each slot's ItemHover gets the
        /// item description.
        /// </summary>
        public void SetRewardItems(List<CommonItemNum> rewardListData)
        {
            for (int i = 0; i < RewardItems.Length; i++)
            {
                if (i < rewardListData.Count)
                {
                    UISprite Icon = RewardItems[i].transform.Find("itemIcon").GetComponent<UISprite>();
                    Icon.spriteName = Singleton<CfgModel>.Instance.GetCfgItem(rewardListData[i].itemId).PicID.ToString();
                   (RewardItems[i].transform.Find("itemNum").GetComponent<UILabel>()).SetText(NumberUtil.ToWan(rewardListData[i].itemNum, 1));

                    RewardItems[i].GetComponent<ItemHover>().SetDesc(Singleton<CfgModel>.Instance.GetCfgItem(rewardListData[i].itemId).Description);
                }
                else
                {
                    RewardItems[i].SetActive(false);
                }
            }
        }

        public void SetData(int aId,BuyuRankGiftModel.RankInfo info)
        {
            actId = aId;

            // RewardList is converted into item and amount pairs by ArrayUtil before display.
            List<CommonItemNum> RewardItemList = ArrayUtil.GetItemList(info.RewardList);
            SetRewardItems(RewardItemList);

            userInfo.transform.Find("Avator").GetComponent<UISprite>().spriteName = info.AvatarID.ToString();
            // The VIP sprite name is "vip" plus the level, so level 5 gives "vip5".
            userInfo.transform.Find("Vip").GetComponent<UISprite>().spriteName = "vip" + info.VipLevel;
            userInfo.transform.Find("Name").GetComponent<UILabel>().text = info.Nick;
            userInfo.transform.Find("Score").GetComponent<UILabel>().text = info.Score + "";
            // All four rank markers are hidden first, then one is shown: a badge for ranks 1 to 3,
            // otherwise the numeric label carrying the rank.
            userInfo.transform.Find("Rank/1").gameObject.SetActive(false);
            userInfo.transform.Find("Rank/2").gameObject.SetActive(false);
            userInfo.transform.Find("Rank/3").gameObject.SetActive(false);
            userInfo.transform.Find("Rank/Num").gameObject.SetActive(false);
            if (info.RankIndex == 1)
            {
                userInfo.transform.Find("Rank/1").gameObject.SetActive(true);
            }else if(info.RankIndex == 2)
            {
                userInfo.transform.Find("Rank/2").gameObject.SetActive(true);
            }else if(info.RankIndex == 3)
            {
                userInfo.transform.Find("Rank/3").gameObject.SetActive(true);
            }
            else
            {
                userInfo.transform.Find("Rank/Num").gameObject.SetActive(true);
                userInfo.transform.Find("Rank/Num").GetComponent<UILabel>().text = info.RankIndex + "";
            }
        }
    }
}
