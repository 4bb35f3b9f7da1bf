/*
 * Fills a waiting panel shown after sign-up. Every time it is enabled it refreshes the title,
 * total player count and top-three awards from BaoMingPanel's static race info and reward list,
 * using the same item-1 versus item-101 choice as that panel. The close button quits the race,
 * leaves the game server and returns to the arena panel, and SetCurrentUser updates the live
 * player count.
 */
using Demo.Common.Network;
using Demo.Lib;

using UnityEngine;

using Demo.Buyu.Network;

namespace Demo.Common.View
{
public class BaoMingWatingPanel : MonoBehaviour
{
    public GameObject buttonClose;

    public UILabel labelTitle;
    public UILabel labelCurrentUserNum;
    public UILabel labelTotalUserNum;
    public UILabel[] labelAwardsJinBi;
    public UILabel[] labelAwardsLiQuan;

    public UISprite spriteAwardItem1;
    public UISprite spriteAwardItem2;
    public UISprite spriteAwardItem3;

    public static BaoMingWatingPanel GetOne()
    {
        if (HallController.GetOne() == null)
        {
            return null;
        }
        return HallController.GetOne().BaoMingWaitingPanel.GetComponent<BaoMingWatingPanel>();  
    }

    // Use this for initialization
    private void Start ()
	{
        UIEventListener.Get(buttonClose).onClick = onBack;
    }

    /// <summary>
    /// Refreshing on every enable keeps the panel current each time the hall shows it, but also
    /// needs BaoMingPanel.CurrentRaceInfo set before activation.
    /// </summary>
    void OnEnable()
    {
        SetInfo();
    }

    /// <summary>
    /// The quit request is sent before the leave request, so the race sign-up is dropped before the
    /// server is left.
    /// </summary>
    void onBack(GameObject go)
    {
        RequestSender.Send_QUIT_RACE_REQUEST();
        RequestSender.Send_LEAVE_GAME_SERVER_REQUEST();
        HallController.GetOne().ShowJingJiChangPanel();
    }


    public void SetInfo()
    {
        labelTitle.text = BaoMingPanel.CurrentRaceInfo.name;
        labelTotalUserNum.text = BaoMingPanel.CurrentRaceInfo.peopleNum.ToString();

        //设置奖励
        var awardFirst = BaoMingPanel.GetAwardByRank(1);
        var awardSecond = BaoMingPanel.GetAwardByRank(2);
        var awardThird = BaoMingPanel.GetAwardByRank(3);

        if (spriteAwardItem1 != null)
        {
            spriteAwardItem1.spriteName = "1";
        }
        if (spriteAwardItem2 != null)
        {
            spriteAwardItem2.spriteName = "1";
        }
        if (spriteAwardItem3 != null)
        {
            spriteAwardItem3.spriteName = "1";
        }

        // labelAwardsJinBi needs at least three entries, one per rank, or these lines throw.
        labelAwardsJinBi[0].text = "x" + awardFirst[1];
        labelAwardsJinBi[1].text = "x" + awardSecond[1];
        labelAwardsJinBi[2].text = "x" + awardThird[1];

        if (awardFirst[101] > 0 && spriteAwardItem1 != null)
        {
            spriteAwardItem1.spriteName = "101";
            labelAwardsJinBi[0].text = "x " + awardFirst[101];
        }
        if (awardSecond[101] > 0 && spriteAwardItem2 != null)
        {
            spriteAwardItem2.spriteName = "101";
            labelAwardsJinBi[1].text = "x " + awardSecond[101];
        }
        if (awardThird[101] > 0 && spriteAwardItem3 != null)
        {
            spriteAwardItem3.spriteName = "101";
            labelAwardsJinBi[2].text = "x " + awardThird[101];
        }

        // The item-2 labels are filled only when exactly three are assigned; any other count
        // leaves them untouched.
        if (labelAwardsLiQuan.Length == 3)
        {
            labelAwardsLiQuan[0].text = FormatOutput.ShowHuaFei(awardFirst[2]) + "个";
            labelAwardsLiQuan[1].text = FormatOutput.ShowHuaFei(awardSecond[2]) + "个";
            labelAwardsLiQuan[2].text = FormatOutput.ShowHuaFei(awardThird[2]) + "个";
        }


		
	}

    public void SetCurrentUser(int userNum)
    {
        labelCurrentUserNum.text = userNum.ToString();
    }
}
}
