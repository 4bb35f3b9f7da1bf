/*
 * Plays legacy Animation clips on fish and hooks per-clip events through an AnimitionPostEvent
 * component on each fish's "Fish" child. FishController calls it to play the "attacked" clip and
 * chain back to "normal". Both public entry points skip fish that FishController.IsFishDaed
 * reports as dead, and FishList records the id of each fish that has had an event added.
 */
using SOLMEREN;
using SOLMEREN.GameBuyu;
using SOLMEREN.NewPaTa;
using UnityEngine;
using System.Collections.Generic;
using SOLMEREN.Lib;

public class FishAnimatorController : Singleton<FishAnimatorController>
{
    private string CurrentPlayAnimion=string.Empty;
    /// <summary>
    /// Ids of fish that have had an animation event registered; AddAnimionEvent appends an id only
    /// the first time, so each id appears at most once.
    /// </summary>
    public List<int> FishList = new List<int>();
    //鱼的移动播放动作
    public void PlayFishAnimion(FishBase fish, string animName)
    {
        if (Singleton<FishController>.Instance.IsFishDaed(fish))
            return;
        fish.m_animation.CrossFade("normal");
        fish.m_animation.Play(animName);
        CurrentPlayAnimion = animName;
        // Only the "attacked" clip triggers a sound, chosen by the fish's type.
        if (animName == "attacked")
        {
            PlayAttackSound(fish.Data.type);
        }
    }

    public void PlayAttackSound(int type)
    {
        // Maps fish type ids to sound calls; type 1002 and any type matching no branch play
        // nothing.
        if (type == 1002){
        }else if (type == 1005){
              NewPaTa_SoundList.PlayKZXX();
        }else if (type == 1102 || type == 1152){
                  NewPaTa_SoundList.PlayJLTF();
        }else if (type == 1153 || type == 1103){
               NewPaTa_SoundList.PlayXYLS();
        }else if (type == 1154 || type == 1104){
                NewPaTa_SoundList.PlayDragon();
        }else if (type == 1003){
              NewPaTa_SoundList.PlayFSY();
        }else if (type == 1101 || type == 1151){
               NewPaTa_SoundList.PlayJXQS();
        }else if (type == 1001){
               NewPaTa_SoundList.PlaySBY();

        }
    }

    //为动作添加事件
    public void AddAnimionEvent(FishBase fish, string name,string nextName,int skillType,string tagets)
    {
        if (Singleton<FishController>.Instance.IsFishDaed(fish))
            return;
        // The event component lives on the child named "Fish"; it is reused if present and added
        // otherwise, so repeated calls register on the same component.
        var anim = Global.FindChild<AnimitionPostEvent>(fish.transform, "Fish");
        if (anim == null)
        {
            anim= Global.FindChild(fish.transform, "Fish").AddComponent<AnimitionPostEvent>();
        }
        anim.AddAnimionEvent(fish, name, nextName, skillType, tagets);
        if (IsAddAnimionEvent(fish))
        {
            FishList.Add(fish.Data.id);
        }
    }
    /// <summary>
    /// Returns true when the fish's id is not yet in FishList; the linear scan grows with the
    /// number of fish recorded.
    /// </summary>
    public bool IsAddAnimionEvent(FishBase fish)
    {
        for (int i = 0; i < FishList.Count; i++)
        {
            if (FishList[i] == fish.Data.id)
                return false;
        }
        return true;
    }

    //移除事件
    void RemoveAnimitionEvent(FishBase fish, string name)
    {
        fish.m_animation.GetClip(name).events = null;
    }
}
