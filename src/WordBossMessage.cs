/*
 * Drives the world boss sequence in the fishing scene on a singleton component. Server
 * notifications arrive through public methods. A boss-coming notice fades the backgrounds into the
 * boss backdrop. A boss-come event sets the shield state and, after a queued delay, shows the boss
 * model, portal, HP bar and repeating speech bubbles. Damage, shield-break and reward calls update
 * the HP bar and play coin and hit effects on the model. WorldBossLeave stops speech and music,
 * plays the exit that matches the leave type, and on timeout fades the normal background back in.
 * The static mIsHasBoss flag gates the delayed boss display, the speech bubbles and WaterWave's
 * music switch.
 */
using SOLMEREN.Lib;
using SOLMEREN.WorldBoss;
using Demo.Buyu.Model;
using Demo.Buyu.Network;
using Demo.Buyu.View;
using Demo.Lib;
using System;
using System.Collections.Generic;
using UnityEngine;

public class WordBossMessage : DevelopEngine.MonoSingleton<WordBossMessage>
{
    public GameObject mRenYuMoXing;
    private GameObject go;
    public List<Demo.Common.Network.WorldBossRankInfo> rank = new List<Demo.Common.Network.WorldBossRankInfo>();
    /// <summary>
    /// True while the boss still has HP when it arrives. It is cleared on shield break.
    /// </summary>
    public bool IsHunDun = true;
    public static bool mIsHasBoss = false;

    public void WorldBossComeNotify(Demo.Buyu.Network.WorldBossComeNotify data)
    {
        SetBackground();
    }

    public void WorldBossCome(Demo.Buyu.Network.WorldBossCome data)
    {
        // Any HP at or below 0 counts as no shield, so the shield child is not re-enabled in
        // BossShow.
        if (data.curHP <= 0)
        {
            IsHunDun = false;
        }
        else
        {
            IsHunDun = true;
        }

        // Deferred by 3 so the background fade started by WorldBossComeNotify can play first. The
        // game state is checked only when the task runs.
        SOLMEREN.Lib.GlobalTaskQueue.AddTask(() =>
        {
            if (Demo.Common.Model.Game.GetOne().isCanShowWorldBoss())
            {
                BossShow(data);
            }
        }, 3);
    }

    /// <summary>
    /// Seconds between speech bubbles. InvokeRepeating reads it once at call time, so changes made
    /// in ShowBossSpeech only take effect at the next BossShow.
    /// </summary>
    int second = 40;
    public void BossShow(Demo.Buyu.Network.WorldBossCome data)
    {
        RenYuHuangHou.Create();
        // This local shadows the go field. The delayed task below captures the local.
        GameObject go = SOLMEREN.Lib.Global.FindChild(mRenYuMoXing.transform,"Renyuwanghou-Dun");
        go.SetActive(false);
        ShowChuanSongMen();
        // The scale tween is started and then reset to its beginning.
        mRenYuMoXing.GetComponent<TweenScale>().PlayForward();
        mRenYuMoXing.GetComponent<TweenScale>().ResetToBeginning();
        // After 3.2 s, just past the 3 s portal lifetime, the boss appears only if the model still
        // exists and the boss flag is set.
        SOLMEREN.Lib.GlobalTaskQueue.AddTask(() =>
        {
            if (mRenYuMoXing && mIsHasBoss)
            {
                ShowXueTiao(data.totalHP, data.curHP);
                if (data.curHP > 0)
                {
                    go.SetActive(true);
                }
                // Speech starts at once and then repeats every `second` seconds until StopBoss
                // cancels it.
                InvokeRepeating("ShowBossSpeech", 0f, second);
                mRenYuMoXing.GetComponent<RenYuHuangHou>().Move();
            }
        }, 3.2f);
    }

    /// <summary> 显示传送门 </summary>
    public void ShowChuanSongMen()
    {
        GameObject temp = ResManager.getOne().Load(ResKey.Buyu_ChuanSongMenPanel) as GameObject;
        GameObject ChuanSongMen = GameObject.Instantiate(temp);
        ChuanSongMen.transform.parent = SOLMEREN.Lib.GOManager.getOne().Get("UI Root/Resolution", "", true).transform;
        // Placed at z=600 under the resolution root. The queued task destroys it after 3 s if it
        // still exists.
        ChuanSongMen.transform.localPosition = new Vector3(0, 0, 600);
        ChuanSongMen.transform.localScale = Vector3.one;
        ChuanSongMen.transform.localEulerAngles = Vector3.zero;
        SOLMEREN.Lib.GlobalTaskQueue.AddTask(() =>
        {
            if (ChuanSongMen)
            {
                GameObject.Destroy(ChuanSongMen);
            }
        }, 3f);
    }
    /// <summary> 世界Boss到来，环图背景渐变 </summary>
    private void SetBackground()
    {
        HuanTuQiPaoPanel.Show();
        var back = GameObject.Find("backgroundParent");
        // Fades every child of backgroundParent from alpha 1 to 0 over 3 s, including the boss
        // backdrop itself, before that backdrop is faded in below.
        for (int i = 0; i < back.transform.childCount; i++)
        {
            Demo.Lib.TweenUtil.TweenAlpha(back.transform.GetChild(i).gameObject, 1.0f, 0.0f, 3.0f, 0.0f, UITweener.Style.Once, UITweener.Method.EaseInOut);
        }
        GameObject worldBackgroud = back.transform.Find("WordBossbackground").gameObject;
        worldBackgroud.SetActive(true);
        // The color is set before activation of the fade-in from 0 to 1 over 3 s.
        worldBackgroud.GetComponent<UITexture>().color = SOLMEREN.Lib.ColorUtil.GetColorByString("FFFFFF01");
        Demo.Lib.TweenUtil.TweenAlpha(worldBackgroud, 0.0f, 1.0f, 3.0f, 0.0f, UITweener.Style.Once, UITweener.Method.EaseInOut);
    }

    public void StopBoss()
    {
        // Stops the speech loop started by BossShow.
        CancelInvoke("ShowBossSpeech");
    }

    public void WorldBossLeave(Demo.Buyu.Network.ReportWorldBossLeave data)
    {

        YLog.Error(" =============世界Boss离场====================   "+DateTime.Now);
        Demo.Common.View.BGMAudio.stopBossLaixi();
        StopBoss();
        //人鱼王后离场
        if (data.type == (int)WorldBossLeaveType.TYPE_DEFEATED)
        {
            // Defeat plays the death animation. Damage-finished leaves the model alone. Any other
            // type plays the vanish animation with that type.
            mRenYuMoXing.GetComponent<RenYuHuangHou>().Dead();
        }
        else if (data.type == (int)WorldBossLeaveType.TYPE_DAMAGE_FINISHED)
        {
        }
        else
        {
            mRenYuMoXing.GetComponent<RenYuHuangHou>().XiaoShi(data.type);
        }
        if (XueTiaoPanel.GetOne())
        {
            // When damage is finished the bar stays open and is set to 0. Every other leave type
            // closes it.
            if (data.type == (int)WorldBossLeaveType.TYPE_DAMAGE_FINISHED)
            {
                XueTiaoPanel.GetOne().SetXueTiaoNum(0);
            }
            else
            {
                XueTiaoPanel.GetOne().Close();
            }
        }
        // Only a timeout restores the normal "background" child with the same 3 s cross-fade that
        // SetBackground uses.
        if (data.type == (int)WorldBossLeaveType.TYPE_TIMEOUT)
        {
             HuanTuQiPaoPanel.Show(); 
             var back = GameObject.Find("backgroundParent");
             for (int i = 0; i < back.transform.childCount; i++)
             {
                 Demo.Lib.TweenUtil.TweenAlpha(back.transform.GetChild(i).gameObject, 1.0f, 0.0f, 3.0f, 0.0f, UITweener.Style.Once, UITweener.Method.EaseInOut);
             }
             GameObject worldBackgroud = back.transform.Find("background").gameObject;
             worldBackgroud.SetActive(true);
             worldBackgroud.GetComponent<UITexture>().color = SOLMEREN.Lib.ColorUtil.GetColorByString("FFFFFF01");
             Demo.Lib.TweenUtil.TweenAlpha(worldBackgroud, 0.0f, 1.0f, 3.0f, 0.0f, UITweener.Style.Once, UITweener.Method.EaseInOut);
        }
    }
    public void SetMoXing(GameObject go)
    {
        mRenYuMoXing = go;
    }
    public void ShowXueTiao(long totalHP, long curHP)
    {
        XueTiaoPanel.Show(totalHP, curHP);
    }

    public void SetXueTiaoNum(long num)
    {
        if (XueTiaoPanel.GetOne())
        {
            XueTiaoPanel.GetOne().SetXueTiaoNum(num);
        }

    }

    public void ShowWorldBossLeave(int type)
    {
        WorldBossLeavePanel.Show(type);
    }

    public void ShowZhuanFanLe(long num)
    {
        ZhuanFanLePanel.Show(num);
    }


    public void ShowRenYuWangHouPanel(long num)
    {
        RenYuWangHouPanel.Show(num);
    }

    void ShowBossSpeech()
    {
        if (mIsHasBoss)
        {
            // Picks the next interval between 40 and 60 seconds and a speech id between 0 and 8.
            System.Random _print = new System.Random();
            second = _print.Next(40, 61);
            int id = _print.Next(0, 9);
            WordBossSpeechPanel.Show(id);
        }
      
    }
    ///显示破盾
    public void PoDunBack()
    {
        if (mRenYuMoXing)
        {
            IsHunDun = false;
            SOLMEREN.Lib.Global.FindChild(mRenYuMoXing.transform, "Renyuwanghou-Dun").SetActive(false);
            SOLMEREN.Lib.Global.FindChild(mRenYuMoXing.transform, "Puosui").SetActive(true);
            SOLMEREN.Lib.GlobalTaskQueue.AddTask(() =>
            {
                // The break effect is hidden again after 3 s. mRenYuMoXing is read again when the
                // task runs.
                SOLMEREN.Lib.Global.FindChild(mRenYuMoXing.transform, "Puosui").SetActive(false);
            }, 3f);
        }
        
    }

    public void PoDunReward(long gold,uint userId)
    {
        // Only the local player's cannon is credited with the gold. The hit and coin effects below
        // play for every user.
        if (userId == User.Role.Id)
        {
            Demo.Buyu.View.Pao.GetRolePao().SetGainCoin(gold);
        }
        ShowDiaoXue();
        GoldAnimation.GetOne(mRenYuMoXing.transform.localPosition, gold,true);
        // Coins fly from the boss model to the rewarded user's cannon coin position.
        JinbiFrame.showCoin(mRenYuMoXing.transform.localPosition, Demo.Buyu.View.Pao.GetUserPao(userId).GetCoinPositon(), 4, true, true, 0, 0);
    }
    ///显示掉血
    public void ShowDiaoXue()
    {
        if (mRenYuMoXing)
        {
            GameObject temp = ResManager.getOne().Load(ResKey.Buyu_Diaoxue) as GameObject;
            GameObject gold = GameObject.Instantiate(temp);
            // The hit effect is parented under the model's DiaoXuePrent child and reset to its
            // origin, unit scale and zero rotation.
            gold.transform.parent = mRenYuMoXing.transform.Find("DiaoXuePrent");
            gold.transform.localPosition = Vector3.zero;
            gold.transform.localScale = Vector3.one;
            gold.transform.localEulerAngles = Vector3.zero;
        }
    }
}
