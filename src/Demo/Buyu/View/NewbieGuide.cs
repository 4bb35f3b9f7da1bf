/*
 * Holds the static state and the scripted steps of a newbie tutorial in the fishing game.
 * isNewbieStage gates most steps, and newbieTips lets other panels refuse actions while the
 * tutorial runs. The script spawns a display-only fish at fishPos and locks onto it. It then fires
 * ten visual bullets 0.2 s apart from a coroutine run on Main, and ends in FishDead. FishDead
 * either reports the kill to the server or shows a local missile reward, depending on the fish
 * type. fishObj and currentFishType are set by CreateGoldFish and read by Step5_1 and FishDead, so
 * CreateGoldFish must run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.View;
using Demo.Common.Model;
using Demo.Buyu.Model;

namespace Demo.Buyu.View {

/// <summary>
/// 新手引导类
/// </summary>
internal class NewbieGuide : MonoBehaviour {
    static bool isNewbieStage = false; //是不是新手引导阶段
    public static GameObject fishObj;  //生成的鱼
    /// <summary>
    /// A fixed local position under the Water node. The fish, the aim, the bullets and the coin
    /// effect all use it.
    /// </summary>
    public static Vector3 fishPos = new Vector3(960, 540, 0);
    public static bool isLocked = false;
    public static FishType currentFishType;
    /// <summary>
    /// 设置新手引导状态
    /// </summary>
    /// <param name="isNew"></param>
    public static void SetNewbieState(bool isNew) {
        // Both windows are locked while the tutorial is on and unlocked when it is off.
        Demo.Common.View.Window_BeginnersXuanShang.setUnlock(!isNew);
        Demo.Common.View.Window_TomorrowReward.setUnlock(!isNew);
        // Tested before the assignment, so the reward info is started only on a change from true
        // to false.
        if(!isNew && isNewbieStage) {
            Main.GetOne().StartCoroutine(Demo.Common.View.Window_TomorrowReward.showInfo());
        }
        isNewbieStage = isNew;
    }

    /// <summary>
    /// 完成新手引导
    /// </summary>
    public static void FinishNewbieState() {
        // Unlike SetNewbieState, this leaves the window locks alone and starts no reward info.
        isNewbieStage = false;
    }
    
    /// <summary>
    /// 获得新手引导状态
    /// </summary>
    /// <returns></returns>
    public static bool GetNewbieState() {
        return isNewbieStage;
    }

    /// <summary>
    /// 生成金鲨鱼
    /// </summary>
    /// <param name="type"></param>
    public static void CreateGoldFish(FishType type = FishType.Fish_ShaYuHuang) {
        currentFishType = type;
        object o = ResManager.getOne().Load(
            ResKey.Buyu_Fish_Pic_With_Id, FishBase.FishTypeMap[currentFishType]);
        var fishPrefab = o as GameObject;
        var waterUnderWater = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water/UnderWater");
        // If the water node is missing, it returns without spawning, and fishObj keeps its
        // previous value.
        if (waterUnderWater == null) {
            return;
        }
        fishObj = GameObject.Instantiate(fishPrefab) as GameObject;
        fishObj.transform.parent = waterUnderWater.transform;
        fishObj.transform.localScale = Vector3.one * 15;
        fishObj.transform.localPosition = fishPos;
        fishObj.transform.localEulerAngles = new Vector3(0, 90, -75);
        // The shadow is switched off while FishBase still exists. FishBase is then removed,
        // leaving a purely visual fish.
        if (fishObj.GetComponent<FishBase>().spriteShadow != null) {
            fishObj.GetComponent<FishBase>().spriteShadow.SetActive(false);
        }
        Destroy(fishObj.GetComponent<FishBase>());
    }

    /// <summary>
    /// Shows the aim only. LockGoldFish also turns the cannon and starts firing.
    /// </summary>
    public static void ReadyToLockGoldFish() {
        isLocked = true;
        Aim.Show(fishPos, User.Role.Id);
    }


    public static void LockGoldFish() {
        isLocked = true;
        Aim.Show(fishPos, User.Role.Id);
        Pao.GetRolePao().ShowPaopao(fishPos);
        StartFire();
    }

    public static bool isNewbieLocked() {
        // Both flags must hold, so isLocked left set outside the tutorial reads as false here.
        return isNewbieStage && isLocked;
    }

    public static void StartFire() {
        Main.GetOne().StartCoroutine(fire());
    }
    /// <summary>
    /// 携程发射子弹
    /// </summary>
    public static IEnumerator fire() {
        FireToFish();
        yield return new WaitForSeconds(0.2f);
        FireToFish();
        yield return new WaitForSeconds(0.2f);
        FireToFish();
        yield return new WaitForSeconds(0.2f);
        FireToFish();
        yield return new WaitForSeconds(0.2f);
        FireToFish();
        yield return new WaitForSeconds(0.2f);
        FireToFish();
        yield return new WaitForSeconds(0.2f);
        FireToFish();
        yield return new WaitForSeconds(0.2f);
        FireToFish();
        yield return new WaitForSeconds(0.2f);
        FireToFish();
        yield return new WaitForSeconds(0.2f);
        FireToFish();
        yield return new WaitForSeconds(0.2f);
        FishDead();
    }
   
    /// <summary>
    /// 发射子弹
    /// </summary>
    public static void FireToFish() {
        // Turns the cannon toward fishPos. The bullet that follows has its Bullet component
        // removed, so it only flies along the iTween path.
        Pao.GetRolePao().Fire(Pao.GetRolePao().getHuduByPos(fishPos));
        var bulletModel = ResManager.getOne().Load(ResKey.Buyu_PaoPrefab_Bullet_WITH_ID, "Newbie") as GameObject;
        var waterBulletPanel = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water/BulletPanel").transform;
        // The bullet is created far away, then reparented and placed at the cannon pit (PitX,
        // PitY).
        var gObj = GameObject.Instantiate(bulletModel, new Vector3(-10000, -1000), new Quaternion()) as GameObject;
        Destroy(gObj.GetComponent<Bullet>());
        gObj.transform.parent = waterBulletPanel;
        gObj.transform.localScale = Vector3.one;
        gObj.transform.localPosition = new Vector3(Pao.GetRolePao().PitX, Pao.GetRolePao().PitY, 0);
        Hashtable paras = new Hashtable();
        paras.Add("x", fishPos.x);
        paras.Add("y", fishPos.y);
        // Setting a speed rather than a time makes the flight time depend on the distance to the
        // fish.
        paras.Add("speed", Bullet.GetSpeed());
        paras.Add("movetopath", false);
        paras.Add("orienttopath", true);
        paras.Add("isLocal", true);
        paras.Add("easeType", iTween.EaseType.linear);
        paras.Add("looktime", 0.05f);
        paras.Add("lookahead", 0.05f);
        // iTween calls killself on the bullet by name when it arrives.
        paras.Add("oncomplete", "killself");
        paras.Add("oncompletetarget", gObj);

        iTween.MoveTo(gObj, paras);
        SoundCommon.PlayPaoBase();
    }

    /// <summary>
    /// 新手任务提示
    /// </summary>
    public static bool newbieTips() {
        // Shows a toast and returns true. Callers such as MenuPanel return early on true.
        if(GetNewbieState()) {
            MessageToast.Show("请先进行完新手引导~", MessageToast.speed.normal, "[73BDEE]");
            return true;
        }
        return false;
    }

    public static void FishDead() {
        var animation = fishObj.transform.Find("Fish").GetComponent<Animation>();
        var animationClip = animation.GetClip("dying");
        // The dying clip is crossfaded only if the model has one.
        if (animationClip != null) {
            animation.CrossFade("dying");
        }
        BossDead.Show(fishPos, 1, true);
        Aim.HideAim(UserInfo.Role.Id);
        isLocked = false;
        // Removal is queued with delay 2 so the death can show. The lambda reads the static
        // fishObj when it runs, not when it is queued.
        GlobalTaskQueue.AddTask(() => {
            Destroy(fishObj);
        }, 2);

        // For ShaYuHuang the kill goes to the server. Other types, such as the ShiRenYu from
        // KillBoss, get a local drop with id 94, a score label and a missile tip.
        if (currentFishType == FishType.Fish_ShaYuHuang) {

            Demo.Buyu.Network.RequestSender.Send_CLIENT_KILL_FISH_REQUEST();
        }
        else {
            FishBase.DaoDanDrops(94, fishObj.transform.localPosition, UserInfo.Role.Id, Pao.GetRolePao(), 1);
            //字体显示      
            ScorePanel.GetOne(UserInfo.Role.Id, Pao.GetRolePao().GetPaoUpPos(), 0, "赤焰龙", 1, 94);
            Window_BeginnerGuide.showTipsUseDaoDan();
        }
    }



    public static void Step1() {
        if(isNewbieStage) {
            // The first tip appears one second after Step1.
            Main.GetOne().StartCoroutine(lateTips());
        }
    }
    static IEnumerator lateTips() {
        yield return new WaitForSeconds(1);
        Window_BeginnerGuide.showTips1();
    }
    public static void Step2() {
        // Shown only while the highest cannon multiple is 1.
        if(isNewbieStage && UserInfo.MyCurrentMaxPaoBeishu == 1) {
            Window_BeginnerGuide.showTips2();
        }
    }
    public static void Step3(int cannonBeishu) {
        // Fires at cannon multiple 10 and also sets isLocked.
        if (isNewbieStage && cannonBeishu == 10) {
            isLocked = true;
            Window_BeginnerGuide.showTips3();
        }
    }

    /// <summary>
    /// Runs Step4 after 5 s and Step5 3 s after that.
    /// </summary>
    static IEnumerator otherStep() {
        yield return new WaitForSeconds(5);
        Step4();
        yield return new WaitForSeconds(3);
        Step5();
    }
    public static void Step4() {
        if (isNewbieStage) {
            CreateGoldFish(FishType.Fish_ShaYuHuang);
            Window_BeginnerGuide.showTips4();
        }
    }
    public static void Step5() {
        if (isNewbieStage) {
            Window_BeginnerGuide.showTips5();
        }
    }

    public static void Step5_1() {
        if (isNewbieStage) {
            ReadyToLockGoldFish();
            // Reads currentFishType, so CreateGoldFish (called by Step4) must run first.
            string firstName = FishBase.FishNameMap[currentFishType];
            Window_BeginnerGuide.showTips5_1(firstName);
        }
    }

    
    public static void Step6(long coinNum) {
        if (isNewbieStage) {
            Window_BeginnerGuide.showTips6();
            // Gold rises for good. OutsideGold rises now and is lowered by a task queued with
            // delay 3. With coinNum 100, OutsideGold goes up 100 now and down 100 later, a net of
            // 0.
            UserInfo.Role.Gold += coinNum;
            UserInfo.Role.OutsideGold += coinNum;
            GlobalTaskQueue.AddTask(() => {
                UserInfo.Role.OutsideGold -= coinNum;
            }, 3f);
            JinbiFrame.showCoin(fishPos, Pao.GetRolePao().GetCoinPositon(),
                3, true, true, 0, coinNum);
        }
    }
    public static void Step7() {
        // Unlike the other steps, Step7 is not gated on isNewbieStage.
        GlobalTaskQueue.AddTask(() => {
            Window_BeginnerGuide.showTips7();
        }, 2f);
        SoundCommon.PlayJiangJuan();
        ZhenZhuPanel.Show();
    }

    public static void KillBoss() {
        // Sets the flag directly rather than through SetNewbieState, so the window locks stay as
        // they are. The tip and the fish spawn are both queued with delay 5.
        isNewbieStage = true; //暂时开启新手引导
        BossLaiXi.Show(FishType.Fish_ShiRenYu, true);
        GlobalTaskQueue.AddTask(() => {
            Window_BeginnerGuide.showTipsAttackBoss();
        }, 5f);
        GlobalTaskQueue.AddTask(() => {
            CreateGoldFish(FishType.Fish_ShiRenYu);
        }, 5);
    }
}
}
