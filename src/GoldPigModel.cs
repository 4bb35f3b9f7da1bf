/*
 * Holds the gold pig state that the network replies write into. setData copies an info reply,
 * works out from its reward string whether an item was granted, and queues the bag and refresh
 * events. setPrize records the outcome of one hit, and the other methods read this state back for
 * display, with hitStatus -1 marking a finished run.
 */
using System.Collections.Generic;
using Google.Protobuf.Collections;
using SOLMEREN.Common;
using SOLMEREN;
using SOLMEREN.Bag;
using SOLMEREN.Lib;
public class GoldPigModel : Singleton<GoldPigModel>
{

    public int isFree;
    public int getItemId;
    public int getItemNum;
    public long goldCount;
    public int playedCount;
    public int needCount;
    public int totalCount = 5;
    public int hitStatus;
    public int hitAction;
    public int prizeId;
    public string pigName = string.Empty;
    public string prizeRewardList;

    public readonly int SUI_PIAN_ID = 64;
    public readonly int MAX_PIG_ID = 5;

    /// <summary>
    /// An empty RewardList splits into one empty part, so it takes the else branch. For example,
    /// "12:3" sets getItemId 12 and getItemNum 3, and both parts must parse as integers.
    /// </summary>
    public void setData(Msg.ZaJinZhuInfoRep data)
    {
 
        string[] rewardTmp = data.RewardList.Split(':');

        if (rewardTmp != null && rewardTmp.Length >= 2)
        {
            getItemId = int.Parse(rewardTmp[0]);
            getItemNum = int.Parse(rewardTmp[1]);
            isFree = 0;
            int[] param = { getItemId, getItemNum };
            // The bag tip goes through DelayedTask with a delay of 1, while the else branch posts
            // its event at once.
            DelayedTask.Instance.AddDelayedTask(delegate
            {
                SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.BagTip, param);
   
            }, 1);

        }
        else
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.DuiHuanJianTou, null);

            isFree = 1;


        }
        goldCount = data.Money;
        hitStatus = data.Status;

        prizeId = data.CurType;
        playedCount = data.PlayedCount;
        totalCount = data.TotalCount;
        needCount = data.CostItemNum;
        DelayedTask.Instance.AddDelayedTask(delegate
        {
            SOLMEREN.Lib.YLog.Log("砸金猪存钱罐金币:" + goldCount);
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.GoldPig, null);
        }
          , 1);

    }

    /// <summary>
    /// actionType 1 keeps the current prize and sets status 1, or -1 when nextPid is -1. Any other
    /// action moves prizeId to nextPid when nextPid is 1 or more and sets status 0, and otherwise
    /// ends with -1. For example, action 2 with nextPid 3 gives status 0 and prizeId 3.
    /// </summary>
    public void setPrize(int pid, string rewardList, int nextPid, string nextName,int actionType)
    {
        hitAction = actionType;
        if (actionType == 1)
        {
            hitStatus = 1;
            if (nextPid == -1)
            {
                hitStatus = -1;
            }
        }
        else
        {
            if (nextPid >= 1)
            {
                hitStatus = 0;
                prizeId = nextPid;
            }
            else
            {
                hitStatus = -1;
            }
        }

        pigName = nextName;

        prizeRewardList = rewardList;
    }

    /// <summary>
    /// Returns an empty string unless the last info reply granted an item.
    /// </summary>
    public string getBagDesc()
    {
        string desc = string.Empty;
        if (isFree == 0)
        {
            Cfg_Item item = CfgModel.Instance.GetCfgItem(this.getItemId);
            desc = CfgModel.Instance.GetErrMsg(15000042, new[] { item.ItemName, this.getItemNum + "" });

        }
        return desc;
    }

    public bool checkHitIsFinish()
    {
        bool success = false;

        if (hitStatus == -1)
        {
            success = true;
        }
        return success;

    }
    /// <summary>
    /// Returns the count of the last entry parsed from prizeRewardList, or 0 when the list is null,
    /// empty or parses to nothing.
    /// </summary>
    public long getGold()
    {
        long goldCount = 0;
        if (prizeRewardList == null || prizeRewardList == string.Empty)
        {
            return 0;
        }
        List<ItemReward> items = ViewUtil.getListByString(prizeRewardList);
        if (items != null && items.Count > 0)
        {
            goldCount = items[items.Count - 1].itemNum;
        }
        return goldCount;
    }

    /// <summary>
    /// True once prizeId reaches MAX_PIG_ID, for example prizeId 5 or more.
    /// </summary>
    public bool isGoldPig()
    {

        if (GoldPigModel.Instance.prizeId >= GoldPigModel.Instance.MAX_PIG_ID)
        {
            return true;
        }
        return false;
    }
}
