/*
 * Attaches two events to one of a fish's animation clips and handles them when they fire.
 * AddAnimionEvent re-arms two one-shot flags. It then clears events on the default clip and on the
 * named clip, and adds an event at time 0 that calls EventAttackReceiver and one at the clip's end
 * that calls EventReceiver. Both events carry the same payload "id_nextName_skillType_targets".
 * EventAttackReceiver shows an attack effect chosen by fish type, while EventReceiver plays the
 * next animation, fires the skill effect and may resume movement. Both handlers take the FishBase
 * from the parent transform.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SOLMEREN.GameBuyu;
using UnityEngine;
/// <summary>
/// 播放鱼技能动画事件回调
/// </summary>
public class AnimitionPostEvent : MonoBehaviour
{
    /// <summary>
    /// Clip found by name in the latest AddAnimionEvent call; events are added to it.
    /// </summary>
    AnimationClip cilp;
    /// <summary>
    /// Armed by AddAnimionEvent and cleared by the first matching EventAttackReceiver, so the
    /// attack effect runs once per arming.
    /// </summary>
    bool isTrue_1;
    /// <summary>
    /// Armed by AddAnimionEvent and cleared by the first matching EventReceiver, so the end-of-clip
    /// skill runs once per arming.
    /// </summary>
    bool isTrue_2;
    public void EventReceiver(string data)
    {
        if (string.IsNullOrEmpty(data))
            return;
        var fish = transform.parent.GetComponent<FishBase>();
        // A dead fish ignores the event; here the check comes before the payload is parsed.
        if (SOLMEREN.NewPaTa.FishController.Instance.IsFishDaed(fish))
            return;
        // Example: payload "12_idle_3_4|7" gives id 12, nextName "idle", skillType 3 and tagets
        // ["4","7"]; the payload needs at least four '_' fields.
        int id = int.Parse(data.Split(new char[] { '_' })[0]);
        string nextName = data.Split(new char[] { '_' })[1];
        int skillType = int.Parse(data.Split(new char[] { '_' })[2]);
        var tagets = data.Split(new char[] { '_' })[3].Split(new char[] { '|' });
        // Acts only when the payload id equals this fish's Data.id and the flag is still armed.
        if (id == fish.Data.id && isTrue_2)
        {
            // The flag is cleared before the type check, so a type 1202 fish uses up the event and
            // does nothing else.
            isTrue_2 = false;
            if (fish.Data.type == 1202)
            {
                return;
            }
            fish.FishAttacked(false);
            FishAnimatorController.Instance.PlayFishAnimion(fish, nextName);
            // tagets[0] is passed as a number and tagets[1] is looked up as a fish id, so both
            // must parse as integers.
            SOLMEREN.NewPaTa.SkillController.Instance.FishSkill_FX((SOLMEREN.NewPaTa.PaTaFishSkillType)skillType, int.Parse(tagets[0]), fish, FishManager.Instance.GetFish(int.Parse(tagets[1])));
            
            // Movement is recovered only while the fish has a leanTweenDescr.
            if (fish.leanTweenDescr == null)
                return;
            SOLMEREN.NewPaTa.FishController.Instance.RecoverMove(fish, skillType);
        }
    }
    /// <summary>
    /// 播放鱼战技攻击触发
    /// </summary>
    /// <param name="data"></param>
    public void EventAttackReceiver(string data)
    {
        if (string.IsNullOrEmpty(data))
            return;
        // Same payload layout as EventReceiver, but here it is parsed before the dead-fish check.
        int id = int.Parse(data.Split(new char[] { '_' })[0]);
        string nextName = data.Split(new char[] { '_' })[1];
        int skillType = int.Parse(data.Split(new char[] { '_' })[2]);
        var tagets = data.Split(new char[] { '_' })[3].Split(new char[] { '|' });
        var fish = transform.parent.GetComponent<FishBase>();
        if (SOLMEREN.NewPaTa.FishController.Instance.IsFishDaed(fish))
        {
            return;
        }
        if (id == fish.Data.id && isTrue_1)
        {
            isTrue_1 = false;
            // The value returned by FishAttacked(true) is passed as the time argument to whichever
            // effect is shown below.
            var fxTime = fish.FishAttacked(true);
            //普通攻击
            if (fish.Data.type == 1002)
            {
                // Each branch maps fish types to one effect prefab shown at target tagets[0]; type
                // 1003 shows its effect only when skillType is 1.
                SOLMEREN.NewPaTa.FXMotor.Show(int.Parse(tagets[0]), transform.parent.GetComponent<FishBase>().Data.id, ResPrefabEnum.GongJian, fxTime);
            }
            //狂战先锋
            else if (fish.Data.type == 1005)
            {
                SOLMEREN.NewPaTa.FXMotor.Show(int.Parse(tagets[0]), transform.parent.GetComponent<FishBase>().Data.id, ResPrefabEnum.KuangZhanXianDrabetor_effect, fxTime);

            }
            //巨龙土妇
            else if (fish.Data.type == 1102 || fish.Data.type == 1152 || fish.Data.type == 1201)
            {
                // These types show their effect twice through JuLongTuFuFx.
                StartCoroutine(JuLongTuFuFx(int.Parse(tagets[0]), fxTime));
            }
            //沙鱼部收
            else if (fish.Data.type == 1153 || fish.Data.type == 1103)
            {
                SOLMEREN.NewPaTa.FXMotor.Show(int.Parse(tagets[0]), transform.parent.GetComponent<FishBase>().Data.id, ResPrefabEnum.ShaYuBuShou_effect, fxTime);
            }
            //圣皇龙女
            else if (fish.Data.type == 1154 || fish.Data.type == 1104)
            {
                SOLMEREN.NewPaTa.FXMotor.Show(int.Parse(tagets[0]), transform.parent.GetComponent<FishBase>().Data.id, ResPrefabEnum.ShengHuangLongNv_effect, fxTime);
            }
            //冷酷法师
            else if (fish.Data.type == 1003 && skillType == 1)
            {
                SOLMEREN.NewPaTa.FXMotor.Show(int.Parse(tagets[0]), transform.parent.GetComponent<FishBase>().Data.id, ResPrefabEnum.LengKuFaShi_effect, fxTime);
            }
            else if (fish != null)
            {
                //禁杀
                if (fish.Data.type == 1101 || fish.Data.type == 1151)
                {
                    // For types 1101 and 1151, tagets[0] is treated as a user id string, not a
                    // fish id.
                    StartCoroutine(JinShaQiShiFx(tagets[0]));
                }
            }
        }
    }
    /// <summary>
    /// Shows JuLongTuFu_R at the target twice, 0.3 seconds apart, with the same time value each
    /// time.
    /// </summary>
    IEnumerator JuLongTuFuFx(int id, float time)
    {
        SOLMEREN.NewPaTa.FXMotor.Show(id, transform.parent.GetComponent<FishBase>().Data.id, ResPrefabEnum.JuLongTuFu_R, time);
        yield return new WaitForSeconds(0.3f);
        SOLMEREN.NewPaTa.FXMotor.Show(id, transform.parent.GetComponent<FishBase>().Data.id, ResPrefabEnum.JuLongTuFu_R, time);
    }
    /// <summary>
    /// 禁杀炮台受技能
    /// </summary>
    /// <param name="tagets"></param>
    /// <returns></returns>
    IEnumerator JinShaQiShiFx(string tagets)
    {
        // After 1.5 seconds, the panel for the user in tagets is created once and cached on
        // PlayerStatus, then shown at that user's cannon.
        yield return new WaitForSeconds(1.5f);
        SOLMEREN.NewPaTa.PlayerStatus PS = SOLMEREN.NewPaTa.PlayerStatus.GetPlayerStatus((uint)int.Parse(tagets));
        if (PS.JinShaQiShi_PuTong == null)
        {
            PS.JinShaQiShi_PuTong = SOLMEREN.NewPaTa.SkillController.Instance.ShowUserSkillFX(ResPrefabEnum.JinShaQiShi_ShouJiPanel,Cannon.GetUserPao((uint)int.Parse(tagets)).GetFxDirection(),true);
        }
        // Unity's bool conversion treats a destroyed panel as false, so Show is skipped then.
        if (PS.JinShaQiShi_PuTong)
        {
            PS.JinShaQiShi_PuTong.GetComponent<JinShaQiShi_ShouJiPanel>().Show(Cannon.GetUserPao((uint)int.Parse(tagets)).transform);
        }
    }
    /// <summary>
    /// 给动画添加回调函数
    /// </summary>
    /// <param name="fish"></param>
    /// <param name="name"></param>
    public void AddAnimionEvent(FishBase fish, string name, string nextName, int skillType, string tagets)
    {
        // Both flags are re-armed even if the clip is not found below.
        isTrue_1 = true;
        isTrue_2 = true;
        cilp = fish.m_animation.GetClip(name);
        if (cilp == null)
            return;
        AnimationEvent anmitionDeathEvent = new AnimationEvent();
        anmitionDeathEvent.functionName = "EventReceiver";
        anmitionDeathEvent.time = cilp.length;
        // Example: fish named "Fish_12", nextName "idle", skillType 3 and tagets "4|7" give
        // "12_idle_3_4|7"; the handlers act only if "12" equals the fish's Data.id.
        anmitionDeathEvent.stringParameter = fish.name.Split(new char[] { '_' })[1] + "_" + nextName + "_" + skillType+"_"+ tagets;
        AnimationEvent anmitionShotEffectEvent = new AnimationEvent();
        anmitionShotEffectEvent.functionName = "EventAttackReceiver";
        // Time 0 fires at clip start; the other event fires at cilp.length, the clip's end.
        anmitionShotEffectEvent.time = 0;
        anmitionShotEffectEvent.stringParameter = fish.name.Split(new char[] { '_' })[1] + "_" + nextName + "_" + skillType +"_" + tagets;

        // Events are cleared on the default clip and on the clip named by name before the new
        // events are added, so events on the named clip do not add up across calls.
        fish.m_animation.clip.events = null;
        cilp.events = null;
        cilp.AddEvent(anmitionDeathEvent);
        cilp.AddEvent(anmitionShotEffectEvent);
    }
}
