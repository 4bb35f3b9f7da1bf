/*
 * Drives a race sign-up panel with four tier buttons, each carrying a GameInfo game type. Start
 * wires the click handlers and sets up the per-tier cannon-multiple lock overlays, and Show
 * activates the panel and selects the first tier. Picking a tier records the race type at once,
 * then a coroutine leaves the current game server, waits half a second, requests the tier's game
 * type and highlights the button. The static CurrentRaceInfo and rewardList are shared with
 * BaoMingWatingPanel, and UpdateRaceInfo and UpdateAward read them, so they must be assigned
 * before either runs.
 */
using Demo.Common.Network;
using Demo.Lib;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using Demo.Common;

using Demo.Buyu;
using Demo.Buyu.Network;
using Demo.Common.Model;

namespace Demo.Common.View
{
public class BaoMingPanel : MonoBehaviour
{  
    public GameObject titleXinshou;
    public GameObject titleChuji;
    public GameObject titleGaoji;
    public GameObject titleDashi;
    
    public GameObject buttonXinshou; 
    public GameObject buttonChuji; 
    public GameObject buttonGaoji; 
    public GameObject buttonDashi; 
  
    public GameObject ButtonBack;
    public GameObject ButtonSignUp;
    public GameObject ButtonRaceRule;

    public UILabel LabelTotalUser;
    public UILabel LabelSignUpPrice;

    public UILabel jinbi1;
    public UILabel jinbi2;
    public UILabel jinbi3;

    public UILabel liquan1;
    public UILabel liquan2;
    public UILabel liquan3;

    public UISprite spriteAwardItem1;
    public UISprite spriteAwardItem2;
    public UISprite spriteAwardItem3;


    public GameObject BeishuLimit1;
    public GameObject BeishuLimit2;
    public GameObject BeishuLimit3;
    public GameObject BeishuLimit4;


    /// <summary>
    /// Shared with BaoMingWatingPanel.SetInfo; both read its fields directly, so it must be
    /// assigned before any refresh.
    /// </summary>
    public static SManRenRaceInfo CurrentRaceInfo;

    /// <summary>
    /// Set by the tier handlers and read by UpdateRaceInfo to pick the visible title.
    /// </summary>
    public RaceType currentRaceType = RaceType.chuji;

    /// <summary>
    /// Reward ranges consumed by GetAwardByRank; while null every rank's awards come out as zero.
    /// </summary>
    public static List<SRaceReward> rewardList;

    /// <summary>
    /// The panel is activated before OnXinshou because that handler starts a coroutine, which Unity
    /// cannot run on an inactive GameObject.
    /// </summary>
    public void Show()
    {
       
        gameObject.SetActive(true);
        OnXinshou(buttonXinshou);
    }

    /// <summary>
    /// Returns null while no HallController exists; otherwise fetches this component from the
    /// hall's sign-up panel object.
    /// </summary>
    public static BaoMingPanel GetOne()
    {
        if (HallController.GetOne()==null)
        {
            return null;
        }
        return HallController.GetOne().BaoMingPanel.GetComponent<BaoMingPanel>();
       
    }

	// Use this for initialization
	private void Start ()
	{
		UIEventListener.Get(ButtonRaceRule).onClick = new UIEventListener.VoidDelegate(OnRaceRule);
        UIEventListener.Get(ButtonBack).onClick = new UIEventListener.VoidDelegate(onBack);
        UIEventListener.Get(ButtonSignUp).onClick = new UIEventListener.VoidDelegate(onSignUp);


        UIEventListener.Get(buttonXinshou).onClick = new UIEventListener.VoidDelegate(OnXinshou);
        UIEventListener.Get(buttonChuji).onClick = new UIEventListener.VoidDelegate(OnChuji);
        UIEventListener.Get(buttonGaoji).onClick = new UIEventListener.VoidDelegate(OnGaoji);
        UIEventListener.Get(buttonDashi).onClick = new UIEventListener.VoidDelegate(OnDashi);
        
        // Lock overlays are set once here, so a cannon unlocked while the panel stays alive is not
        // reflected until Start runs again.
        SetBaseInfo();


    }

    private void OnRaceRule(GameObject button)
    {
        Window_RuleExplainPanel.Show(1);
    }

    /// <summary>
    /// For each tier, looks up the button's game type in GameConfigMap, writes the required cannon
    /// multiple into the overlay label and hides the overlay once the player's max multiple reaches
    /// it. Example: required 100, player at 100, so the overlay is hidden; at 50 it stays. A tier
    /// without config keeps its overlay and label untouched, and nothing here re-shows a hidden
    /// overlay.
    /// </summary>
    private void SetBaseInfo()
    {
        int gameType = buttonXinshou.GetComponent<GameInfo>().gameType;
        if (GameConfig.GameConfigMap.ContainsKey(gameType))
        {
            BeishuLimit1.transform.Find("Label").GetComponent<UILabel>().text = StrUtil.GetText("需解锁{0}倍炮", GameConfig.GameConfigMap[gameType].NeedMinCannonMultiple);
            if (UserInfo.MyCurrentMaxPaoBeishu >= GameConfig.GameConfigMap[gameType].NeedMinCannonMultiple)
            {
                BeishuLimit1.SetActive(false);
            }
        }
      
        gameType = buttonChuji.GetComponent<GameInfo>().gameType;
        if (GameConfig.GameConfigMap.ContainsKey(gameType))
        {
            BeishuLimit2.transform.Find("Label").GetComponent<UILabel>().text = StrUtil.GetText("需解锁{0}倍炮", GameConfig.GameConfigMap[gameType].NeedMinCannonMultiple);
            if (UserInfo.MyCurrentMaxPaoBeishu >= GameConfig.GameConfigMap[gameType].NeedMinCannonMultiple)
            {
                BeishuLimit2.SetActive(false);
            }
        }
        gameType = buttonGaoji.GetComponent<GameInfo>().gameType;
        if (GameConfig.GameConfigMap.ContainsKey(gameType))
        {
            BeishuLimit3.transform.Find("Label").GetComponent<UILabel>().text = StrUtil.GetText("需解锁{0}倍炮", GameConfig.GameConfigMap[gameType].NeedMinCannonMultiple);
            if (UserInfo.MyCurrentMaxPaoBeishu >= GameConfig.GameConfigMap[gameType].NeedMinCannonMultiple)
            {
                BeishuLimit3.SetActive(false);
            }
        }
        gameType = buttonDashi.GetComponent<GameInfo>().gameType;
        if (GameConfig.GameConfigMap.ContainsKey(gameType))
        {
            BeishuLimit4.transform.Find("Label").GetComponent<UILabel>().text = StrUtil.GetText("需解锁{0}倍炮", GameConfig.GameConfigMap[gameType].NeedMinCannonMultiple);
            if (UserInfo.MyCurrentMaxPaoBeishu >= GameConfig.GameConfigMap[gameType].NeedMinCannonMultiple)
            {
                BeishuLimit4.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Clears the "current" marker on all four buttons first so exactly the clicked one ends up
    /// marked.
    /// </summary>
    private void SetButtonHightlight(GameObject button)
    {
        buttonXinshou.transform.Find("current").gameObject.SetActive(false);
        buttonChuji.transform.Find("current").gameObject.SetActive(false);
        buttonGaoji.transform.Find("current").gameObject.SetActive(false);
        buttonDashi.transform.Find("current").gameObject.SetActive(false);
        button.transform.Find("current").gameObject.SetActive(true);
    }

    /// <summary>
    /// Order matters: the leave request goes out, a waiting window covers the half-second pause,
    /// and only then is the new game type sent and the button highlighted, so the switch request
    /// follows the leave.
    /// </summary>
    private IEnumerator changeChang(GameObject button)
    {

        RequestSender.Send_LEAVE_GAME_SERVER_REQUEST();
        Window_Waiting.Show(0.7f,string.Empty,0.5f);
        yield return new WaitForSeconds(0.5f);
        PackSender.sendGameType(button.GetComponent<GameInfo>().gameType);
        SetButtonHightlight(button);
    }


    /// <summary>
    /// Each tier handler sets the race type immediately; the server switch and highlight happen
    /// later inside the coroutine.
    /// </summary>
    private void OnXinshou(GameObject button)
    {
        currentRaceType = RaceType.xinshou;
        StartCoroutine(changeChang(button));
    }

    private void OnChuji(GameObject button)
    {
        currentRaceType = RaceType.chuji;
        StartCoroutine(changeChang(button));
    } 
    
    private void OnGaoji(GameObject button)
    {
        currentRaceType = RaceType.gaoji;
        StartCoroutine(changeChang(button));
    }

    private void OnDashi(GameObject button)
    {
        currentRaceType = RaceType.dashi;
        StartCoroutine(changeChang(button));
    }

    
    /// <summary>
    /// Leaves the game server and returns the hall to the arena panel.
    /// </summary>
    void onBack(GameObject go)
    {
        RequestSender.Send_LEAVE_GAME_SERVER_REQUEST();
        HallController.GetOne().ShowJingJiChangPanel();
    }

    /// <summary>
    /// Only sends the sign-up request and changes no UI itself; SetStateSignedUp and SetStateQuited
    /// carry the visible state changes.
    /// </summary>
    void onSignUp(GameObject go)
    {
        DebugLog.Info("报名-发包");
        RequestSender.Send_SIGNUP_RACE_REQUEST();
    }


    /// <summary>
    /// Shows a three-button confirmation whose give-up option calls QuitRace; the other option just
    /// closes the box.
    /// </summary>
    void onQuit(GameObject go)
    {
        MessageBox.Show(StrUtil.GetText("退出比赛"), StrUtil.GetText("比赛马上开始，您确定弃赛吗？"), 3,  StrUtil.GetText("继续比赛"), null,  null, StrUtil.GetText("放弃比赛"), QuitRace, null);
    }

    void QuitRace(GameObject go)
    {
        DebugLog.Info("退赛-发包");
        RequestSender.Send_QUIT_RACE_REQUEST();
    }

    void Proc_GET_RACE_LEAVE_TIME_REQUEST()
    {
        RequestSender.Send_GET_RACE_LEAVE_TIME_REQUEST();
    }

    /// <summary>
    /// Moves the hall to the waiting panel and asks for fresh user info with the flag set to true.
    /// </summary>
    public void SetStateSignedUp()
    {
        HallController.GetOne().ShowBaoMingWaitingPanel();
        PackSender.GetUserInfo(true);

    }

    /// <summary>
    /// Restores the sign-up label and rebinds the button to onSignUp, replacing any other click
    /// handler.
    /// </summary>
    public void SetStateQuited()
    {
        //报名界面
        ButtonSignUp.transform.Find("Label").GetComponent<UILabel>().text = StrUtil.GetText("我要报名");
        UIEventListener.Get(ButtonSignUp).onClick = new UIEventListener.VoidDelegate(onSignUp);
    }

    public void SetTotalUserNum(int totalNum)
    {
        LabelTotalUser.GetComponent<UILabel>().text = totalNum.ToString();
    }

    public void SetSignUpPrice(long price)
    {
        LabelSignUpPrice.GetComponent<UILabel>().text = price.ToString();
    }

    /// <summary>
    /// Hides all four titles and then shows the one matching currentRaceType; any other value
    /// leaves all hidden. Player count and fee come from CurrentRaceInfo, which must be non-null.
    /// </summary>
    public void UpdateRaceInfo()
    {

        titleXinshou.SetActive(false);
        titleChuji.SetActive(false);
        titleGaoji.SetActive(false);
        titleDashi.SetActive(false);
        if (currentRaceType == RaceType.xinshou)
        {
            titleXinshou.SetActive(true);
        }
        else if (currentRaceType == RaceType.chuji)
        {
            titleChuji.SetActive(true);
        }
        else if (currentRaceType == RaceType.gaoji)
        {
            titleGaoji.SetActive(true);
        }
        else if (currentRaceType == RaceType.dashi)
        {
            titleDashi.SetActive(true);
        }
        LabelTotalUser.text = CurrentRaceInfo.peopleNum.ToString();
        LabelSignUpPrice.text = CurrentRaceInfo.signUpGold.ToString();

    }

    /// <summary>
    /// Each rank's icon defaults to sprite "1" with the item-1 count; when item 101 has a positive
    /// count and the sprite exists, the icon switches to "101" and the label shows that count
    /// instead. Example: rank 1 with item 1 at 5000 and item 101 at 2 shows sprite "101" and "x 2".
    /// Without a sprite the label keeps the item-1 count.
    /// </summary>
    public void UpdateAward()
    {
        Dictionary<int,long> awardFirst = GetAwardByRank(1);
        Dictionary<int, long> awardSecond = GetAwardByRank(2);
        Dictionary<int, long> awardThird = GetAwardByRank(3);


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

        jinbi1.text = "x " + awardFirst[1];
        liquan1.text = FormatOutput.ShowHuaFei(awardFirst[2]) + StrUtil.GetText("个");
        jinbi2.text = "x " + awardSecond[1];
        liquan2.text = FormatOutput.ShowHuaFei(awardSecond[2]) + StrUtil.GetText("个");
        jinbi3.text = "x " + awardThird[1];
        liquan3.text = FormatOutput.ShowHuaFei(awardThird[2]) + StrUtil.GetText("个");
        if (awardFirst[101] > 0 && spriteAwardItem1 != null)
        {
            spriteAwardItem1.spriteName = "101";
            jinbi1.text = "x " + awardFirst[101];
        }
        if (awardSecond[101] > 0 && spriteAwardItem2 != null)
        {
            spriteAwardItem2.spriteName = "101";
            jinbi2.text = "x " + awardSecond[101];
        }
        if (awardThird[101] > 0 && spriteAwardItem3 != null)
        {
            spriteAwardItem3.spriteName = "101";
            jinbi3.text = "x " + awardThird[101];
        }
    }

    /// <summary>
    /// Keys 1, 2 and 101 start at zero so callers can index them without a missing-key error. Every
    /// entry whose startSite..endSite range includes rank copies all its items in, and a later
    /// matching entry overwrites an earlier one for the same item id. Example: entries 1..1
    /// {1:1000} and 1..3 {1:200, 2:50} give rank 1 {1:200, 2:50, 101:0}; rank 4 stays all zero.
    /// </summary>
    public static Dictionary<int, long> GetAwardByRank(int rank)
    {
        Dictionary<int, long> resultDic = new Dictionary<int, long>();
        resultDic[1] = 0; // 金币
        resultDic[2] = 0; // 礼券
        resultDic[101] = 0;
        if (rewardList != null)
        {
            for (int i = 0; i < rewardList.Count; ++i)
            {
                if (rank >= rewardList[i].startSite)
                {
                    if (rank <= rewardList[i].endSite)
                    {
                        foreach (var reward in rewardList[i].srewards)
                        {
                            resultDic[reward.itemId] = reward.number;
                        }
                    }
                }
            }
        }        
        return resultDic;
    }
}
}
