/*
 * HUD controller for the mechanical boss event, which lasts 200 seconds. JixieBossShow records the
 * server send tick and the current server tick, detects a late entry and hides the normal UI.
 * Update then derives the elapsed seconds from server time every 10 frames, advances the attack
 * state, and plays timed boss speeches. JixieBossHide resets the timing fields and restores the
 * normal UI. GetBossCanAttack exposes the state, and onCall spends a horn item to summon the boss
 * in boss-room game types.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Buyu.Logic;
using System.Collections.Generic;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Buyu.View;
using Demo.Buyu.Network;

namespace Demo.Common.View{
public class JiXieBossPanel : MonoBehaviour
{
    public bool CanCallBoss = false;
    /// <summary>
    /// Assigned in Start, so GetOne returns null before this component has started.
    /// </summary>
    public static JiXieBossPanel instance = null;
	public GameObject JixieBossGameObjects;
    public GameObject buttonCallSRY;
    public GameObject[] normalUI;
    public UILabel labelRemainTime;
    BossState bossState = BossState.bossCannotAttack;

    public GameObject guangquan;

    public long bossStartTicks = 0;
    public long roleBossStartTicks = 0;

	/// <summary>
	/// Whole seconds since the boss started, derived as 200 minus the remaining time.
	/// </summary>
	int goingTime = 0;
    int totalTime = 200; // 总共200秒
    public bool zhongtujinchang = false;
    
    public FishBase fishObject;

    int frame = 0;

	/// <summary>
	/// Counts the speeches already shown, so each timed speech fires only once.
	/// </summary>
	int speechedOnce = 0;

    public static JiXieBossPanel GetOne()
    {
        return instance;
    }

    void Start()
    {        
        instance = this.gameObject.GetComponent<JiXieBossPanel>();       
        UIEventListener.Get(buttonCallSRY).onClick = onCall;
        // The summon button is offered only in the two BossZhuanChang game types, here and again
        // in ShowNormalUI.
        if(Game.GetOne().GetGameType() == GameType.BossZhuanChang || Game.GetOne().GetGameType() == GameType.BossZhuanChangPwd)
        {   
            buttonCallSRY.SetActive(true);
        }else
        {
            buttonCallSRY.SetActive(false);
        }
    }
	 

    void HideNormalUI()
    {
        for(int i = 0; i < normalUI.Length; i++)
        {
            normalUI[i].SetActive(false);
        }
        Window_BeginnersXuanShang.hideBXS();
    }

    void ShowNormalUI()
    {
        for(int i = 0; i < normalUI.Length; i++)
        {
            normalUI[i].SetActive(true);
        }
        if(Game.GetOne().GetGameType() == GameType.BossZhuanChang || Game.GetOne().GetGameType() == GameType.BossZhuanChangPwd){
            buttonCallSRY.SetActive(true);
        }else
        {
            buttonCallSRY.SetActive(false);
        }
        Window_BeginnersXuanShang.showBXS();
    }
    void onCall(GameObject go)
    {
        if (!CanCallBoss)
        {
            MessageToast.Show("请在鱼潮结束时使用，点击召唤深渊机甲兽");
            return;
        }
        // The button's SkillWidget holds the horn count. With fewer than 1, no request is sent.
        if (go.GetComponent<Buyu.View.SkillWidget>().GetNum() < 1)
        {
            MessageToast.Show("您当前没有机甲兽号角，请去大厅背包内购买");
            return;
        }
        RequestSender.Send_USE_CALLSRY_ITEM_REQUEST();
        go.GetComponent<Buyu.View.SkillWidget>().OnUse();
    }

	public void JixieBossShow(long sendTime)
	{
        
        JixieBossGameObjects.SetActive(true);
        bossStartTicks = sendTime;
        roleBossStartTicks = ServerTime.GetOne().GetServerTimeTick();
        // Ticks are 10,000,000 per second. For example, a send time 30 s old gives 300,000,000
        // ticks, or 30. If Scene.getPastTime() is 5, this counts as a mid-way entry and the
        // incoming-boss banner is shown.
        long durationTick = roleBossStartTicks - bossStartTicks;
        if (durationTick / 10000000 > Demo.Buyu.View.Scene.getPastTime())
        {
            zhongtujinchang = true;
            Demo.Buyu.View.BossLaiXi.Show(Buyu.View.FishType.Fish_JixieBoss);
        }
        
        HideNormalUI();
	}

    public void JixieBossHide()
    {
        goingTime = 0;
        bossStartTicks = 0;
        roleBossStartTicks = 0;
        bossState = BossState.bossDisappear;
        Buyu.View.BossLaiXi.Go(450);
        JixieBossGameObjects.SetActive(false);
        ShowNormalUI();
    }
    public void JixieXiaoDisapear()
    {
        // Targets are gathered first and removed afterwards, so fishMap is not changed while it is
        // enumerated if Disapear removes entries.
        List<FishBase> delFishList = new List<FishBase>();
        foreach (FishBase fish in FishBase.fishMap.Values)
        {
            // Matches the twelve path ids 451 to 462 inclusive.
            if (fish.fishPathId == 451 || fish.fishPathId == 452
                || fish.fishPathId == 453 || fish.fishPathId == 454
                || fish.fishPathId == 455 || fish.fishPathId == 456
                || fish.fishPathId == 457 || fish.fishPathId == 458
                || fish.fishPathId == 459 || fish.fishPathId == 460
                || fish.fishPathId == 461 || fish.fishPathId == 462)
            {
                delFishList.Add(fish);
            }
        }
        foreach (FishBase fishBase in delFishList)
        {
            fishBase.Disapear();
        }                
    }

    void Update()
    {
        frame++;
        if(frame % 10 == 0)
        {
            guangquan.SetActive(CanCallBoss);
        }
        // Once every 60 frames in the normal state, Range(0,10) below 3 gives a 30% chance of a
        // dodge popup on the local role.
        if (bossState == BossState.bossNormal && frame % 60 == 0)
        {
            int a = Random.Range(0, 10);
            if (a < 3)
            {
                MissDongHua.Show(Demo.Buyu.Model.User.Role.Id, "闪避", 1f);
            }
        }
        if (bossStartTicks != 0 && frame % 10 == 0)
        {
            // Example: with the start at S and server time at S+50 s, the end is S+200 s.
            // remainTime is 150 and goingTime is 50. After the end, remainTime clamps to 0 and
            // goingTime to 200.
            long serverTotalTick = bossStartTicks + totalTime * 10000000L;
            int remainTime = (int)((serverTotalTick - ServerTime.GetOne().GetServerTimeTick()) / 10000000);
            remainTime = Mathf.Max(remainTime, 0);
            labelRemainTime.text = Demo.Lib.TimeUtil.seconds2FormatStr(remainTime);
            goingTime = 200 - remainTime;
        }

        // Compares BossState by its underlying order. A late entry stays unattackable during the
        // scene's first 10 seconds. At goingTime 200 no branch matches, so the state is kept.
        if (goingTime <= 0)
        {
            bossState = BossState.bossNotFound;
        }
        else if ((goingTime <= 6 && bossState <= BossState.bossNotFound ) || 
            (zhongtujinchang && Demo.Buyu.View.Scene.getPastTime() < 10))
        {
            bossState = BossState.bossCannotAttack;
        }
        else if (goingTime > 6 && goingTime < 200 && bossState < BossState.bossNormal)
        {
            bossState = BossState.bossNormal;
        }

        // goingTime changes only every 10 frames. Each speech fires on the exact second, and
        // speechedOnce keeps it from repeating on the following frames.
        if (goingTime == 3 && speechedOnce <= 0)
        {
            BossSpeech.Show(0);
            speechedOnce = 1;
        }

        if (goingTime == 20 && speechedOnce <= 1)
        {
            BossSpeech.Show(1);
            speechedOnce = 2;
        }

        if (goingTime == 50 && speechedOnce <= 2)
        {
            BossSpeech.Show(2);
            speechedOnce = 3;
        }

        if (goingTime == 110 && speechedOnce <= 3)
        {
            BossSpeech.Show(3);
            speechedOnce = 4;
        }

        if (goingTime == 140 && speechedOnce <= 4)
        {
            BossSpeech.Show(4);
            speechedOnce = 5;
        }

        if (goingTime == 170 && speechedOnce <= 5)
        {
            BossSpeech.Show(5);
            speechedOnce = 6;
        }

        if (goingTime == 190 && speechedOnce <= 6)
        {
            BossSpeech.Show(6);
            speechedOnce = 7;
        }
    }

    public bool GetBossCanAttack()
    {
        // Every state except bossCannotAttack counts as attackable, bossNotFound included.
        return bossState != BossState.bossCannotAttack;
    }
}
}
