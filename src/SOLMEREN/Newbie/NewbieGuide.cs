/*
 * Runs a scripted beginner tutorial through static state shared by every caller: Step1 to Step7
 * each check the guide flags and open the matching Window_BeginnerGuide tip, some after a delay.
 * CreateGoldFish builds a display-only fish at fishPos. LockGoldFish aims at it and starts fire,
 * which shoots ten bullets and then calls FishDead. FishDead either sends a server request or
 * drops rewards, depending on currentFishType. Because fishObj and currentFishType are set by
 * CreateFish, the fish must be created before LockGoldFish, FishDead, DaoDanFishDead or Step5_1
 * run. KillBoss starts a second pass with Fish_ChiYanLong.
 */
using UnityEngine;
using System;
using System.Collections;
using SOLMEREN.Common;
using SOLMEREN.UserInfo;
using SOLMEREN.GameBuyu;
using SOLMEREN.Newbie;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using System.Collections.Generic;
using SOLMEREN.Common.Model;

namespace SOLMEREN.Newbie
{
    class NewbieGuide : MonoBehaviour
    {
        /// <summary>
        /// Read only by Step1, which also needs isNewbieStage; nothing in this class sets it.
        /// </summary>
        public static bool isXinShou = false;

        /// <summary>
        /// Master switch combined with isNewbieStage in GetNewbieState, isNewbieLocked and
        /// KillBoss; this class never sets it.
        /// </summary>
        public static bool isNeedGuide = false;

        public static GameObject fishObj;

        /// <summary>
        /// Set by SetNewbieState and KillBoss, cleared by FinishNewbieState; the guide counts as
        /// active only while this and isNeedGuide are both true.
        /// </summary>
        static bool isNewbieStage = false;

        public static FishType currentFishType;

        /// <summary>
        /// Shared local position: the fish is placed here, and it is also the cannon's aim point,
        /// the bullet tween target, the death effect position and the coin start point.
        /// </summary>
        public static Vector3 fishPos = new Vector3(960f, 540f, 0);

        /// <summary>
        /// Set by Step3, ReadyToLockGoldFish and LockGoldFish; cleared by FishDead and
        /// FinishNewbieState.
        /// </summary>
        public static bool isLocked = false;

        /// <summary>
        /// Lets Step2 show its tip once; lateTips sets it again.
        /// </summary>
        static bool IsPlayStep2 = true;

        /// <summary>
        /// Keeps Step4 from spawning a second fish on repeated calls until FinishNewbieState resets
        /// it.
        /// </summary>
        static bool showHJ = true; 

        public static void SetNewbieState(bool isNew)
        {
            isNewbieStage = isNew;
            // Posts the start or finish event without checking isNeedGuide.
            if (isNew) SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(global::eGameLogicEventType.NewbieGuideStart, null);
            else SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(global::eGameLogicEventType.NewbieGuideFinish, null);
        }

        public static void FinishNewbieState()
        {
            // Resets the flags but, unlike SetNewbieState(false), posts no NewbieGuideFinish
            // event.
            showHJ = true;
            isLocked = false;
            isNewbieStage = false;
            Newbie.Window_BeginnerGuide.needUserClick = false;
        }

        public static bool GetNewbieState()
        {
            return isNeedGuide && isNewbieStage;
        }

        public static void CreateGoldFish(FishType type = FishType.Fish_HuangJinSha)
        {
            ZhaoHuan.NewbieGuideShow();

            // The 0.9 s delay lets the ZhaoHuan effect play before the fish appears.
            GlobalTaskQueue.AddTask(() =>
            {
                CreateFish(type);
            }, 0.9f);
        }

        static void CreateFish(FishType type = FishType.Fish_HuangJinSha)
        {
            currentFishType = type;

            // Enum.Parse throws if the configured prefab name is not a ResPrefabEnum member.
            GameObject object1 = ResManager.Load((ResPrefabEnum)Enum.Parse(typeof(ResPrefabEnum), CfgModel.Instance.GetCfgFish((int)type).FishPrefabName));

            GameObject object5 = GameObject.Find("UI Root/Resolution/3DGameObject/Water/UnderWater");

            // If the water node is missing, this returns with currentFishType already updated and
            // fishObj still holding its previous value.
            if (object5 == null)
            {
                return;
            }

            fishObj = GameObject.Instantiate(object1);
            fishObj.transform.parent = object5.transform;
            fishObj.transform.localScale = Vector3.one * 15f;
            fishObj.transform.localPosition = new Vector3(fishPos.x, fishPos.y);
            fishObj.transform.localEulerAngles = Vector3.zero;
            fishObj.transform.Find("Fish").localEulerAngles = new Vector3(5, -105, 8);

            if (fishObj.GetComponent<FishBase>().spriteShadow != null)
            {
                fishObj.GetComponent<FishBase>().spriteShadow.SetActive(false);
            }

            // The effect is added while FishBase still exists. The component is then destroyed, so
            // the model stays on screen without FishBase.
            fishObj.GetComponent<FishBase>().addZhaoHuanXuanWo();

            Destroy(fishObj.GetComponent<FishBase>());
        }

        /// <summary>
        /// Only raises the flag; aiming and firing are left to LockGoldFish.
        /// </summary>
        public static void ReadyToLockGoldFish()
        {
            isLocked = true;
        }

        public static void LockGoldFish()
        {
            isLocked = true;
            AimManager.Show(Vector3.zero, UserInfoModel.Instance.Id);
            Cannon.GetRolePao().ShowPaopao(fishPos);
            StartFire();
        }

        public static bool isNewbieLocked()
        {
            return isNeedGuide && isNewbieStage && isLocked;
        }

        public static void StartFire()
        {
            ManagerRoot.Instance.StartCoroutine(fire());
        }

        /// <summary>
        /// Ten shots 0.2 s apart, at 0, 0.2, … 1.8 s, then one more 0.2 s wait, so FishDead runs
        /// about 2.0 s after the start.
        /// </summary>
        public static IEnumerator fire()
        {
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

        public static void FireToFish()
        {
            // Without a cannon the shot is skipped, but fire still reaches FishDead.
            if (!Cannon.GetRolePao()) return;
            Cannon.GetRolePao().Fire(Cannon.GetRolePao().getHuduByPos(fishPos));
            GameObject object1 = ResManager.Load((ResPrefabEnum)Enum.Parse(typeof(ResPrefabEnum), "Bullet_Newbie"));
            Transform transform1 = GameObject.Find("UI Root/Resolution/3DGameObject/Water/BulletPanel").transform;
            // The bullet is created far off-screen, then re-parented and moved to the cannon's pit
            // position.
            GameObject bullet = GameObject.Instantiate(object1, new Vector3(-10000f, -1000f), new Quaternion());
            bullet.transform.parent = transform1;
            bullet.transform.localScale = Vector3.one;
            bullet.transform.localScale = Vector3.one;
            bullet.transform.localPosition = new Vector3((float)Cannon.GetRolePao().PitX, (float)Cannon.GetRolePao().PitY, 0f);
            // The tween lasts 0.4 s, but killself runs at 0.35 s, so the bullet is removed just
            // before it reaches the fish.
            TweenUtil.TweenMove(bullet, bullet.transform.localPosition, fishPos, 0.4f, 0f, UITweener.Style.Once, UITweener.Method.EaseInOut, null);

            DelayedTask.Instance.AddDelayedTask(() =>
            {
                bullet.GetComponent<Bullet_Fate>().killself();
            }, 0.35f);

            SoundCommon.PlayPaoBase();

        }

        /// <summary>
        /// Returns true after showing the toast so callers can cancel their action while the guide
        /// is active.
        /// </summary>
        public static bool newbieTips()
        {
            if (GetNewbieState())
            {
                MessageToast.Show("请先进行完新手引导~", MessageToast.speed.normal, "FFFFFF");
                return true;
            }
            return false;
        }

        public static void FishDead()
        {
            // Needs fishObj and its "Fish" child; the dying animation crossfades only if that clip
            // exists.
            Animation animation = fishObj.transform.Find("Fish").GetComponent<Animation>();
            AnimationClip animationClip = animation.GetClip("dying");
            if (animationClip != null)
            {
                animation.CrossFade("dying");
            }


            BossDead.Show(fishPos, 2, true);
            AimManager.HideUserAim(UserInfoModel.Instance.Id);

            isLocked = false;
            // Destruction waits 2 s so the dying animation and BossDead effect can play.
            GlobalTaskQueue.AddTask(() =>
            {
                GameObject.Destroy(fishObj);
            }, 2f);
            // The Fish_HuangJinSha reward comes from the server. Any other type (Fish_ChiYanLong
            // from KillBoss) drops five shells locally at random offsets of ±200 x and ±150 y
            // around the origin, plus item 311, then shows the next tip.
            if (currentFishType == FishType.Fish_HuangJinSha)
            {
                Singleton<NewbieNet>.Instance.SendGetGoldFishReq();
            }
            else
            {
                //获取
                for (int i = 0; i < 5; i++)
                {
                    Vector3 targetPos = new Vector3(725, 20);
                    ItemDrops.ShellDropsVector(Vector3.zero + new Vector3(UnityEngine.Random.Range(-200, 200), UnityEngine.Random.Range(-150, 150)), 2f, new Vector3(680, -440)); 
                }

                ItemDrops.ThingDrops(311, Vector3.zero);
                ScorePanel.GetOne(UserInfoModel.Instance.Id, Cannon.GetRolePao().GetPaoUpPos(), 0, "huolong", 1, 311);
                Newbie.Window_BeginnerGuide.showTipsUseDaoDan();
            }
        }

        /// <summary>
        /// Plays the same death visuals as FishDead but leaves the aim, isLocked and rewards
        /// untouched.
        /// </summary>
        public static void DaoDanFishDead()
        {
            Animation animation = fishObj.transform.Find("Fish").GetComponent<Animation>();
            AnimationClip animationClip = animation.GetClip("dying");
            if (animationClip != null)
            {
                animation.CrossFade("dying");
            }

            BossDead.Show(fishPos, 2, true);

            GlobalTaskQueue.AddTask(() =>
            {
                GameObject.Destroy(fishObj);
            }, 2f);
        }

        public static void Step1()
        {
            // Gated on isXinShou instead of isNeedGuide, unlike the later steps.
            if (isXinShou && isNewbieStage)
                ManagerRoot.Instance.StartCoroutine(lateTips());
        }

        /// <summary>
        /// 新服务器后移，客户端也做处理
        /// </summary>
        /// <returns></returns>
        static IEnumerator lateTips()
        {
            yield return new WaitForSeconds(1f);
            Newbie.Window_BeginnerGuide.showTips1();
            IsPlayStep2 = true;
        }

        public static void Step2()
        {
            // Fires only at multiple 1 and only once, because IsPlayStep2 is cleared until
            // lateTips sets it again.
            if (GetNewbieState() && UserInfoMoreModel.Instance.UserMoreInfo.CurMultiple == 1 && IsPlayStep2)
            {
                IsPlayStep2 = false;
                Newbie.Window_BeginnerGuide.showTips2();
            }
        }

        public static void Step3()
        {
            // Reaching multiple 10 sets isLocked, so isNewbieLocked becomes true from here on.
            if (GetNewbieState() && UserInfoMoreModel.Instance.UserMoreInfo.CurMultiple == 10)
            {
                isLocked = true;
                Newbie.Window_BeginnerGuide.showTips3();
            }
        }

        public static void Step4()
        {
            if (GetNewbieState())
            {
                // The fish is created only on the first call, but tip 4 is queued on every call,
                // 1.5 s later.
                if (showHJ)
                {
                    showHJ = false;
                    CreateGoldFish(FishType.Fish_HuangJinSha);
                }
                GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
                {
                    Newbie.Window_BeginnerGuide.showTips4();
                }), 1.5f);
            }
        }

        public static void Step5()
        {
            if (GetNewbieState())
            {
                GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
                {
                    Newbie.Window_BeginnerGuide.showTips5();
                }), 1f);
            }
        }
        /// <summary>
        /// 客户端立马更改，服务器迟后一秒更改状态_服务器有可能用客户端切换倍率的协议来对状态进行更改
        /// </summary>
        public static void Step5_1()
        {
            if (GetNewbieState())
            {
                // Reads the name of currentFishType, so CreateFish must already have run.
                ReadyToLockGoldFish();
                string fishName = CfgModel.Instance.GetCfgFish((int)currentFishType).FishName;
                Newbie.Window_BeginnerGuide.showTips5_1(fishName);
            }
        }

        public static void Step6(long coinNum)
        {
            if (GetNewbieState())
            {
                Newbie.Window_BeginnerGuide.showTips6();
                // Both values rise by coinNum, and OutsideGold drops back after 3 s. For coinNum
                // 500, Money1 stays +500 while OutsideGold is +500 for only 3 s.
                GameBuyu.Model.User.Role.Money1 += coinNum;
                GameBuyu.Model.User.Role.OutsideGold += coinNum;
                GlobalTaskQueue.AddTask(() =>
                {
                    GameBuyu.Model.User.Role.OutsideGold -= coinNum;
                }, 3f);
                CoinManager.showCoin(fishPos, Cannon.GetRolePao().GetCoinPositon(), 3, CoinType.JinBi, true, coinNum);
            }
        }

        public static void Step7()
        {
            if (GetNewbieState())
            {
                GlobalTaskQueue.AddTask(() =>
                {
                    Newbie.Window_BeginnerGuide.showTips7();
                }, 2f);
                SoundCommon.PlayJiangJuan();
                ZhenZhuPanel.Show();
            }
        }

        public static void KillBoss()
        {
            // Runs only when the guide is needed but not active. It sets isNewbieStage directly,
            // so no NewbieGuideStart event is posted. The tip and CreateGoldFish are both queued
            // at 5 s, and the fish appears about 0.9 s after that.
            if (isNeedGuide && !isNewbieStage)
            {
                isNewbieStage = true;
                GameBuyu.BossLaiXi.Show(FishType.Fish_ChiYanLong, true);
                GlobalTaskQueue.AddTask(() =>
                {
                    Newbie.Window_BeginnerGuide.showTipsAttackBoss();
                }, 5f);
                GlobalTaskQueue.AddTask(() =>
                {
                    CreateGoldFish(FishType.Fish_ChiYanLong);
                }, 5f);
            }
        }
    }
}
