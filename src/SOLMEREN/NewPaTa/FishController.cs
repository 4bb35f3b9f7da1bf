/*
 * Drives fish movement and facing during skills: it pauses, resumes or cancels a fish's LeanTween
 * path, rotates the fish toward a cannon or another fish through a CharacterMotor component, and
 * starts the "attacked" animation via FishAnimatorController. StopMove and RecoverMove work as a
 * pair: StopMove moves the child "Fish" rotation onto the root so the fish keeps its look while
 * paused, and RecoverMove hands it back. Most actions first check IsFishDaed. BuffFishDic tracks
 * fish showing buff visuals, and shijian records when each fish id was last stopped or cancelled.
 */
using UnityEngine;
using SOLMEREN;
using SOLMEREN.GameBuyu;
using System.Collections.Generic;
using System;

 namespace  SOLMEREN.NewPaTa 
 {
 public class FishController : Singleton<FishController>
 {
     /// <summary>
     /// Fish with buff visuals, keyed by fish id; SetBuffFish adds each id once, and RemoveBuffFish
     /// clears the visuals before it drops the entry.
     /// </summary>
     public Dictionary<int, FishBase> BuffFishDic = new Dictionary<int, FishBase>();
     /// <summary>
     /// Speed factor for TurnTo's per-frame interpolation.
     /// </summary>
     private float rotateSpeed=5f;
 
     /// <summary>
     /// Last time each fish id was stopped or had its movement cancelled; entries are overwritten
     /// and are not removed in this class.
     /// </summary>
     Dictionary<int, DateTime> shijian = new Dictionary<int, DateTime>();
     //判断鱼是否死亡
     public  bool IsFishDaed(FishBase fish)
     {
         // A null fish counts as dead; otherwise a fish is dead only when DeadInfo exists, names
         // this fish's id and has RealDie set to 1.
         if (fish == null)
         {
             return true;
         }
         else if (fish.Data.DeadInfo!=null&& fish.Data.id == fish.Data.DeadInfo.FishId && fish.Data.DeadInfo.RealDie == 1)
         {
             return true;
         }
 
         return false;
     }
 
     public void SetBuffFish(FishBase fish)
     {
 
         if (fish != null&& !BuffFishDic.ContainsKey(fish.Data.id))
         {
             BuffFishDic.Add(fish.Data.id, fish);
         }
     }
 
     public void RemoveBuffFish(int fishID)
     {
         // Each call turns off at most one buff visual, DoubleAttackBuff before HuDun, and
         // returns; the entry is removed only on a call that finds neither active, so a fish
         // showing both needs three calls to leave the dictionary.
         if (BuffFishDic.ContainsKey(fishID))
         {
             FishBase fish = BuffFishDic[fishID];
             if (fish.DoubleAttackBuff != null && fish.DoubleAttackBuff.activeSelf)
             {
                 fish.DoubleAttackBuff.SetActive(false);
                 return;
             }
             else if (fish.HuDun != null && fish.HuDun.activeSelf)
             {
                 fish.HuDun.SetActive(false);
                 return;
             }
             else
             {
                 BuffFishDic.Remove(fishID); ;
             }
         }
     }
     public  void TurnTo(Transform trage, Vector3 eulerAngles)
     {
         if (trage.localRotation==Quaternion.Euler(eulerAngles))
         {
             return;
         }
         // Each call covers a fraction deltaTime*5 of the remaining rotation, about 0.083 at 60
         // fps, so it must run every frame; within 5 degrees it snaps to the exact target, which
         // lets the equality check above end the turning.
         trage.localRotation = Quaternion.Lerp(Quaternion.Euler(trage.localEulerAngles), Quaternion.Euler(eulerAngles), UnityEngine.Time.deltaTime * rotateSpeed);
         if (Quaternion.Angle(trage.localRotation, Quaternion.Euler(eulerAngles)) < 5) {
             trage.localEulerAngles = eulerAngles;
         }
     }
 
     public  void StopMove(FishBase fish,int skillType)
     {
         if (IsFishDaed(fish))
         {
             return;
         }
         if (fish != null)
         {
             shijian[fish.Data.id] = DateTime.Now;
             LeanTween.pause(fish.gameObject);
             if (fish.leanTweenDescr != null)
             {
                 // Turning off orient-to-path keeps the paused tween from overwriting the rotation
                 // set below.
                 fish.leanTweenDescr.setOrientToPath(false);
             }
             fish.IsTurnTo = false;
             if (fish.Data.type != 1003 || fish.Data.type == 1003 && skillType == 1)//非锯齿鲨
             {
                 // Moves the child's rotation onto the root and zeroes the child, so the fish
                 // looks the same while the root carries its heading.
                 fish.transform.localEulerAngles = fish.transform.Find("Fish").localEulerAngles;
                 fish.transform.Find("Fish").localEulerAngles = Vector3.zero;
             }
         }
     }
 
     public  void RecoverMove(FishBase fish, int skillType)
     {
         if (IsFishDaed(fish))
         {
             return;
         }
         if (fish != null)
         {
             LeanTween.resume(fish.gameObject);
             fish.IsTurnTo = true;
             // For fish without a fixed angle, the root is reset and the path tween steers
             // orientation again.
             if (!fish.Data.isSolideAngle())
             {
                 fish.transform.localEulerAngles = Vector3.zero;
                 if (fish.leanTweenDescr != null)
                 {
                     fish.leanTweenDescr.setOrientToPath(true);
                 }

             }
             if (fish.Data.type != 1003 || fish.Data.type == 1003 && skillType == 1)
             {
                 // Copies the root rotation back to the child; when the branch above has run, the
                 // root is already zero, so the child is zeroed as well.
                 fish.transform.Find("Fish").localEulerAngles = fish.transform.localEulerAngles;
                 if (fish.GetComponent<CharacterMotor> () )
                 {
                     // Lets the motor restore its stored rotation for this fish id before the root
                     // is cleared.
                     fish.GetComponent<CharacterMotor>().RecoverRotation(fish.Data.id);
                 }
                 fish.transform.localEulerAngles = Vector3.zero;
             }
         }
     }
     //取消所有移动
     public void CancelMove(FishBase fish)
     {
         // Does nothing unless a tween descriptor exists; clearing it afterwards makes later Stop
         // and Recover calls skip the orient-to-path toggles.
         if (fish!=null && fish.leanTweenDescr != null)
         {
             shijian[fish.Data.id] = DateTime.Now;
             LeanTween.cancel(fish.gameObject);
             fish.leanTweenDescr = null;
         }
     }
 
     /// <summary>
     /// 移动到目标
     /// </summary>
     /// <param name="go"></param>
     /// <param name="skillType"></param>
     /// <param name="UserId"></param>
     /// <param name="fishID"></param>
     /// 
     public void MoveToTage(FishBase go,int skillType, int UserId, int fishID=0)
     {
         if (UserId!=0&&Cannon.GetUserPao((uint)UserId)==null)
         {
             return;
         }
         Transform tage = Cannon.GetUserPao((uint)UserId).fishChaoXiang;
         // Places the aim point 500 units lower in z than the fish, keeping the cannon point's x
         // and y.
         tage.localPosition=new Vector3(tage.localPosition.x, tage.localPosition.y, go.transform.localPosition.z - 500);
         // A type 1001 fish that is not already at its slot for this cannon walks there and plays
         // "attacked" on arrival; if it has no slot, the method stops.
         if (go.Data.type == 1001 &&!Cannon.GetUserPao((uint)UserId).IsShaoBingPos(go)) {
             Transform sbposition = Cannon.GetUserPao((uint)UserId).GetShaoBingPos(go.Data.id);
             if (sbposition==null) {
                 return;
             }
             // The slot takes the fish's own z, so the target sits at the fish's depth.
             sbposition.localPosition = new Vector3(sbposition.localPosition.x, sbposition.localPosition.y, go.transform.localPosition.z);
             MoveTo(go, sbposition, skillType,UserId, fishID, () => {
                 Singleton<FishAnimatorController>.Instance.PlayFishAnimion(go, "attacked");
             });
         } 
         //自爆虾
         else if (go.Data.type == 1004) {
             // A type 1004 fish leaves its path and runs to the aim point at doubled motor speeds;
             // on arrival it is hidden, stopped, pooled, and fires the skill effect against
             // motor.taget.
             CancelMove (go);
                 NewPaTa_SoundList.PlayZiBao ();
                 Singleton<FishAnimatorController> .Instance.PlayFishAnimion (go, "attacked");
                 go.FishAttacked (true);
                 CharacterMotor motor = go.GetComponent<CharacterMotor> ();
                 if (motor == null) {
                     motor = go.gameObject.AddComponent<CharacterMotor> ();
                 }
                 motor.taget = UserId;
                 motor.mMoveEnd = () => {
                     go.DestroyFishObject (false);
 
                    go.ZhenPing();
                     go.FishSound ();//死亡语音
                     go.FishAttacked (false);
                     go.gameObject.SetActive (false);
                     if (go.m_animation != null) {
                         go.m_animation.Stop ();
                     }
                     // The fish is moved far away before it goes back to the pool.
                     go.transform.localPosition = Vector3.one * 10000;
                     go.GoToPool ();
                     SingletonMonoBehaviour<SkillController>.Instance.RemoveFishSkillFX (go);
                    SingletonMonoBehaviour<SkillController>.Instance.FishSkill_FX((PaTaFishSkillType)skillType, motor.taget, null, null);
                 };
                 motor.tagePoint = tage.position;
                 // Both speeds are multiplied from the component's current values.
                 motor.moveSpeed *= 2;
                 motor.rotateSpeed *= 2;
                 motor.isMove = true;
         } else {
             Singleton<FishAnimatorController> .Instance.PlayFishAnimion (go, "attacked");
             // Other types attack in place; the event target string joins the user and fish ids,
             // so UserId 7 and fishID 0 give "7|0".
             Singleton<FishAnimatorController> .Instance.AddAnimionEvent (go, "attacked", "normal", (int)skillType,UserId+"|"+ fishID);
         }
     }
     void MoveTo(FishBase go, Transform tage, int skillType, int UserId,int fishID, CharacterMotor.MoveEnd dataEnd)
     {
         // The tween is cancelled first so it does not move the fish while the motor does.
         CancelMove(go);
         CharacterMotor motor = go.GetComponent<CharacterMotor>();
         if (motor == null)
         {
             motor = go.gameObject.AddComponent<CharacterMotor>();
             // taget is set only on a newly added motor; an existing motor keeps its earlier
             // value.
             motor.taget = UserId;
         }
         motor.tagePoint = tage.position;
         motor.mMoveEnd = dataEnd;
         Singleton<FishAnimatorController>.Instance.AddAnimionEvent(go, "attacked", "normal", (int)skillType,UserId+"|"+ fishID);
         // isMove is set last, after the target point, the callback and the animation event are in
         // place.
         motor.isMove = true;
          
     }

    /// <summary>
    /// 朝向目标
    /// </summary>
    /// <param name="fish"></param>
    /// <param name="skillType"></param>
    /// <param name="UserId"></param>
    /// <param name="fishID"></param>
    public void TurnToTage(FishBase fish, int skillType, int UserId,int fishID=0)
    {
        if (UserId != 0&&Cannon.GetUserPao((uint)UserId) == null)
        {
            return;
        }
        if (fish.Data.DeadInfo != null && fish.Data.id== fish.Data.DeadInfo.FishId && fish.Data.DeadInfo.RealDie == 1)
        {
            return;
        }
        // This check and the next one make sure the target fish exists and is not dead before its
        // transform is used.
        if (fishID != 0 && Singleton<FishManager>.Instance.GetFish(fishID) == null)
        {
            return;
        }
        if (fishID != 0 && Singleton<FishManager>.Instance.GetFish(fishID).Data.DeadInfo != null && Singleton<FishManager>.Instance.GetFish(fishID).Data.DeadInfo.FishId == fishID && fish.Data.DeadInfo != null && fish.Data.DeadInfo.RealDie == 1)
        {
            return;
        }
         // UserId 0 means aim at another fish by fishID; otherwise aim at the user's cannon point.
         Transform tage = UserId==0? Singleton<FishManager>.Instance.GetFish(fishID).transform: Cannon.GetUserPao((uint)UserId).fishChaoXiang;
        tage.localPosition = new Vector3(tage.localPosition.x, tage.localPosition.y, fish.transform.localPosition.z - 500);
        if (tage==null)
        {
            return;
        }
        StopMove(fish, skillType);
        // Eligible fish turn with the motor and play "attacked" only when the turn ends; the rest
        // play it at once.
        if (fish.Data.type != 1003 || fish.Data.type == 1003 && skillType == 1)//非锯齿鲨
        {
            CharacterMotor motor = fish.GetComponent<CharacterMotor>();
            if (motor == null)
            {
                motor = fish.gameObject.AddComponent<CharacterMotor>();
            }
            // The starting rotation is stored on the motor along with the target point before the
            // turn is enabled.
            motor.OldQuaternion = fish.transform.rotation;
            motor.tagePoint = tage.position;
            motor.isTurn = true;
            motor.mTurnEnd = () =>
            {
                Singleton<FishAnimatorController>.Instance.PlayFishAnimion(fish, "attacked");
            };
        }
        else
        {
            Singleton<FishAnimatorController>.Instance.PlayFishAnimion(fish, "attacked");
        }
        
        // The event is registered in both branches, so "attacked" chains to "normal" however it
        // was started.
        Singleton<FishAnimatorController>.Instance.AddAnimionEvent(fish, "attacked", "normal", skillType,UserId+"|"+ fishID);
    }
    }

 }
