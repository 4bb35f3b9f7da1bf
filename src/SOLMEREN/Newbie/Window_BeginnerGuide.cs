/*
 * Runs the beginner tutorial overlay as a single window whose GameObject is held in the static
 * instance. The static show overloads create the window on demand, clear any earlier tip and step,
 * display optional text and one of eight step overlays, and store a callback that is also queued
 * to run half a second later. Clicking a step button records a tracking point, hides the overlay
 * and moves the tutorial on through NewbieGuide, ChouJiangController or ForgeNet; the notStep
 * buttons only animate a hint finger. The window ends by destroying itself, and OnDestroy always
 * reports the tutorial as finished.
 */
using UnityEngine;
using SOLMEREN.GameBuyu;
using SOLMEREN.Lib;
using DG.Tweening;
using SOLMEREN.Common.View;
using SOLMEREN.GameBuyu.Model;
using System.Collections.Generic;
using SOLMEREN.Forge;
using SOLMEREN.UserInfo;

namespace SOLMEREN.Newbie
{
    public class Window_BeginnerGuide : MonoBehaviour
    {
        //该对象作为判断window_BeginnerGuide窗口unit 
        public static GameObject instance = null;

        public GameObject tips;
        public GameObject tipsLabel;

        /// <summary>
        /// Step overlays, numbered to match the step argument of show. hideStep deactivates all
        /// eight.
        /// </summary>
        public GameObject step1;
        public GameObject step2;
        public GameObject step3;
        public GameObject step4;
        public GameObject step5;
        public GameObject step6;
        public GameObject step7;
        public GameObject step8;
        /// <summary>
        /// Buttons whose clicks advance the tutorial; Start wires each one to the matching
        /// stepNClick.
        /// </summary>
        public GameObject step1Button;
        public GameObject step2Button;
        public GameObject step3Button;
        public GameObject step4Button;
        public GameObject step5Button;
        public GameObject step6Button;
        public GameObject step7Button;
        public GameObject step8Button;

        /// <summary>
        /// Buttons that do not advance the tutorial. Each click tweens the finger with the same
        /// number to a fixed target.
        /// </summary>
        public GameObject notStepButton2;
        public GameObject notStepButton3;
        public GameObject notStepButton4;
        public GameObject notStepButton5;
        public GameObject notStepButton6;
        public GameObject notStepButton7;
        public GameObject notStepButton8;
        public GameObject finger2;
        public GameObject finger3;
        public GameObject finger4;
        public GameObject finger5;
        public GameObject finger6;
        public GameObject finger7;
        public GameObject finger8;

        /// <summary>
        /// True while a step overlay is shown. showStep sets it, hideStep clears it, and the
        /// closing boss sequence in step8Click clears it once the boss entrance is forced.
        /// </summary>
        public static bool needUserClick = false;

        /// <summary>
        /// Callback from the latest show call, kept static so onFinishTipsTypewriter can still
        /// reach it. Each show call overwrites it, with null when none is given.
        /// </summary>
        static EventDelegate.Callback onFinishTipsTypewriterCallBack;


        // Use this for initialization
        void Start () {
            UIEventListener.Get(this.step1Button).onClick = step1Click;
            UIEventListener.Get(this.step2Button).onClick = step2Click;
            UIEventListener.Get(this.step3Button).onClick = step3Click;
            UIEventListener.Get(this.step4Button).onClick = step4Click;
            UIEventListener.Get(this.step5Button).onClick = step5Click;
            UIEventListener.Get(this.step6Button).onClick = step6Click;
            UIEventListener.Get(this.step7Button).onClick = step7Click;
            UIEventListener.Get(this.step8Button).onClick = step8Click;
            //不影响step的button
            UIEventListener.Get(this.notStepButton2).onClick = notStepButton2Click;
            UIEventListener.Get(this.notStepButton3).onClick = notStepButton3Click;
            UIEventListener.Get (this.notStepButton4).onClick = notStepButton4Click;
            UIEventListener.Get(this.notStepButton5).onClick = notStepButton5Click;
            UIEventListener.Get(this.notStepButton6).onClick = notStepButton6Click;
            UIEventListener.Get(this.notStepButton7).onClick = notStepButton7Click;
            UIEventListener.Get(this.notStepButton8).onClick = notStepButton8Click;
            // Fills two labels under step2's targetFake with fixed texts before the overlay is
            // first shown.
            GalveDor.TextAddFunc.SetText(this.step2.transform.Find("targetFake/NeedHide/LabelNextBeishu").GetComponent<UILabel>(),"10");
            GalveDor.TextAddFunc.SetText(this.step2.transform.Find("targetFake/NeedHide/HideUnlock/GlodNum").GetComponent<UILabel>(),"300");
            
            // Listeners are registered each time a window starts, not once per session.
            AddEvent();
        }

        /// <summary>
        /// Maps three game-logic events to tutorial steps: EnoughToUnlockCannonMulti leads to
        /// Step2, UnlockCannonSuccess to Step3 and CaiJinChouJiangFinish to Step7.
        /// </summary>
        public static void AddEvent()
        {
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.EnoughToUnlockCannonMulti, o =>
            {
                NewbieGuide.Step2();
            });

            MessageCenter.Instance.AddEventListener(eGameLogicEventType.UnlockCannonSuccess, o =>
            {
                NewbieGuide.Step3();
            });

            MessageCenter.Instance.AddEventListener(eGameLogicEventType.CaiJinChouJiangFinish, o =>
            {
                NewbieGuide.Step7();
            });
        }

        /// <summary>
        /// Returns null when no window exists, so callers that dereference the result need a window
        /// already created by show.
        /// </summary>
        public static Window_BeginnerGuide GetOne()
        {
            if (instance == null)
                return null;
            return instance.GetComponent<Window_BeginnerGuide>();
        }

        public static void show(string s, int step, EventDelegate.Callback callBack = null, Vector3 top = default(Vector3))
        {
            // Created lazily from the NewbieGuide prefab under the 2DUI root with its transform
            // reset; later calls reuse the same window.
            if (instance == null)
            {
                GameObject go = ResManager.Load(ResPrefabEnum.NewbieGuide);
                instance = Instantiate(go) as GameObject;
                instance.transform.parent = GameObject.Find("UI Root/Resolution/2DUI").transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
            }

            // Clearing first ensures that after each call only one tip and at most one step
            // overlay are visible.
            GetOne().hideTips();
            GetOne().hideStep();

            // Empty text leaves the tips node hidden by the call above.
            if (s != string.Empty)
            {
                GetOne().showTips(s);
                // top defaults to Vector3.zero, so callers that omit it place the tips box at its
                // parent's origin.
                instance.transform.Find("tips").transform.localPosition = top;
            }

            // Values 1 to 8 pick a step overlay. A step of 0 or any other value shows none, which
            // is how the text-only overload works.
            switch (step)
            {
                case 1:
                    GetOne().showStep(GetOne().step1);
                    break;
                case 2:
                    GetOne().showStep(GetOne().step2);
                    break;
                case 3:
                    GetOne().showStep(GetOne().step3);
                    break;
                case 4:
                    GetOne().showStep(GetOne().step4);
                    break;
                case 5:
                    GetOne().showStep(GetOne().step5);
                    break;
                case 6:
                    GetOne().showStep(GetOne().step6);
                    break;
                case 7:
                    GetOne().showStep(GetOne().step7);
                    break;
                case 8:
                    GetOne().showStep(GetOne().step8);
                    break;
                default:
                    break;
            }

            onFinishTipsTypewriterCallBack = callBack;

            // Besides being stored above, the same callback is queued to run after 0.5 seconds.
            // showTips3, for example, reaches NewbieGuide.Step4 this way.
            GlobalTaskQueue.AddTask(() =>
           {
               //开始轨迹出现
               if (callBack != null)
                   callBack();

           }, 0.5f);

        }

        /// <summary>
        /// Text-only overload: step 0 shows no overlay.
        /// </summary>
        public static void show(string s, EventDelegate.Callback onConfirm = null, Vector3 top = default(Vector3))
        {
            show(s, 0, onConfirm, top);
        }

        /// <summary>
        /// Overlay-only overload: empty text keeps the tips hidden, and no callback is stored.
        /// </summary>
        public static void show(int step)
        {
            show(string.Empty, step, null);
        }

        void showTips(string s)
        {
            // Turning the label off and on around the text change makes components that react to
            // OnEnable see the new text.
            tipsLabel.SetActive(false);
            tipsLabel.GetComponent<UILabel>().text = s;
            tipsLabel.SetActive(true);
            tips.SetActive(true);
        }

        /// <summary>
        /// Invokes the callback stored by the most recent show call, if there is one.
        /// </summary>
        public void onFinishTipsTypewriter()
        {
            if (onFinishTipsTypewriterCallBack != null)
                onFinishTipsTypewriterCallBack();
        }

        public void hideTips()
        {
            tips.SetActive(false);
        }

        /// <summary>
        /// Marks that the player must click before the overlay goes away.
        /// </summary>
        void showStep(GameObject go)
        {
            needUserClick = true;
            go.SetActive(true);
        }

        void hideStep()
        {
            needUserClick = false;
            step1.SetActive(false);
            step2.SetActive(false);
            step3.SetActive(false);
            step4.SetActive(false);
            step5.SetActive(false);
            step6.SetActive(false);
            step7.SetActive(false);
            step8.SetActive(false);
        }

        /// <summary>
        /// Fires at NewbieGuide.fishPos, then either starts the first lottery guide or, when
        /// isNeedGuide is false, ends the tutorial through OnFinish.
        /// </summary>
        void step1Click(GameObject button)
        {
            //开始射击，捕获金鱼
            BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Guide_NewPlayer1);
            hideStep();
            hideTips();
            Cannon.GetRolePao().SendFireCMD(NewbieGuide.fishPos);
           
            //进入新手抽奖
            if (NewbieGuide.isNeedGuide)
            {
                ChouJiangController.Instance.firstGuide(0);
            }
            else
            {
                OnFinish();
            }
        }

        void step2Click(GameObject button)
        {
            //升级炮倍到10
            BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Guide_NewPlayer2);
            hideStep();
            hideTips();
            // Sends a forge request with arguments 1 and 0. No next step is shown here; AddEvent's
            // UnlockCannonSuccess listener calls NewbieGuide.Step3.
            ForgeNet.Instance.SendForge(1, 0);

        }

        void step3Click(GameObject button)
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, so the tracking point switches to 11
            // only once this user's GuideTomorrowGiftClose value is positive.
            if (PlayerPrefs.GetInt("GuideTomorrowGiftClose" + UserInfoModel.Instance.Id) > 0)
            {
                BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Guide_NewPlayer11);
            }
            else
            {
                BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Guide_NewPlayer3);
            }
            hideStep();
            hideTips();
            NewbieGuide.Step5_1();
        }

        void step4Click(GameObject button)
        {
            // Same per-user check as step3Click, here choosing between tracking points 12 and 4.
            if (PlayerPrefs.GetInt("GuideTomorrowGiftClose" + UserInfoModel.Instance.Id) > 0)
            {
                BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Guide_NewPlayer12);
            }
            else
            {
                //使用锁定
                BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Guide_NewPlayer4);
            }
            hideStep();
            hideTips();
            NewbieGuide.LockGoldFish();
        }

        void step5Click(GameObject button)
        {
            //点击炮台进行抽奖
            BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Guide_NewPlayer5);
            hideStep();
            hideTips();
            ChouJiangController.Instance.firstGuide(1);
        }

        void step6Click(GameObject button)
        {
            BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Guide_NewPlayer13);
            hideStep();
            hideTips();
            // Spawns the Fish_HuangJinSha fish and moves straight on to step 7's overlay.
            NewbieGuide.CreateGoldFish(FishType.Fish_HuangJinSha);
            showTipsUseDaoDan2();
        }

        void step7Click(GameObject button)
        {
            BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Guide_NewPlayer14);
            hideStep();
            hideTips();
            showTipsUseDaoDan3();
        }
        void step8Click(GameObject button)
        {
            BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Guide_NewPlayer15);
            hideStep();
            hideTips();
            // Shows DanTou for the player's role with fixed arguments. Then, with a 1.2-second
            // delay, it both marks the missile fish dead and requests the boss gold.
            SOLMEREN.GameBuyu.DanTou.Show(SOLMEREN.GameBuyu.Model.User.Role.Id, 0, 311, 0, 1);
            GlobalTaskQueue.AddTask(() =>
            {
                NewbieGuide.DaoDanFishDead();
            }, 1.2f);
            GlobalTaskQueue.AddTask(() =>
            {
                Singleton<NewbieNet>.Instance.SendGetBossGoldReq();
            }, 1.2f);
            // The closing sequence is registered with DragonBall against the
            // NewPlayerGetBossGoldRepId packet. Inside it, tasks with delays of 2, 4 and 5 seconds
            // show the missile tips panel, force the boss entrance and clear needUserClick, then
            // hide the tips and destroy the window.
            DragonBall.Instance.AddConfig("endAllNewbieGuide", new List<Msg.PCK>() { Msg.PCK.NewPlayerGetBossGoldRepId }, () =>
            {
                GlobalTaskQueue.AddTask(() =>
                {
                    NewbieGuideDaoDanTipsPanel.Show();
                }, 2f);
                GlobalTaskQueue.AddTask(() =>
                {
                    //创建boss出场动画
                    BossLaiXi.ForceGo();
                    needUserClick = false;
                }, 4f);
                //动画结束
                GlobalTaskQueue.AddTask(() =>
                {
                    hideTips();
                    // Ends through OnFinishBossDaoDanGuide, which, unlike OnFinish, leaves the
                    // newbie state untouched.
                    OnFinishBossDaoDanGuide();
                }, 5f);
            });
        }

        void notStepButton2Click(GameObject button)
        {
            // The targets for fingers 2, 5, 6 and 7 add SetAlign.offsetH to x; the other fingers
            // use fixed coordinates.
            moveFinger(finger2,new Vector3(754+SetAlign.offsetH,76));
        }

        void notStepButton3Click(GameObject button)
        {
            moveFinger(finger3, new Vector3(247, -495));
        }

        void notStepButton4Click(GameObject button)
        {
            moveFinger(finger4, new Vector3(55, -32));
        }

        void notStepButton5Click(GameObject button)
        {
            moveFinger(finger5, new Vector3(750 + SetAlign.offsetH,200));
        }

        void notStepButton6Click(GameObject button)
        {
            moveFinger(finger6, new Vector3(940 + SetAlign.offsetH, -10));
        }

        void notStepButton7Click(GameObject button)
        {
            moveFinger(finger7, new Vector3(848 + SetAlign.offsetH, -24));
        }

        void notStepButton8Click(GameObject button)
        {
            moveFinger(finger8, new Vector3(30,0));
        }

        /// <summary>
        /// Snaps the finger to the current pointer, converted by PositionUtil.RealPos2Default and
        /// offset by (960, 540), and pauses its frame animation. It then tweens the finger to the
        /// target over 0.5 seconds and resumes the animation after the same 0.5 seconds.
        /// </summary>
        void moveFinger(GameObject finger, Vector3 to)
        {
            Vector3 pos = PositionUtil.RealPos2Default(Input.mousePosition) - new Vector3(960f, 540f);
            finger.transform.localPosition = new Vector3(pos.x, pos.y, 0f);
            finger.GetComponent<PlaySequenceFrame>().Pause();

            finger.transform.DOLocalMove(to, 0.5f);

            DelayedTask.Instance.AddDelayedTask(() =>
            {
                finger.GetComponent<PlaySequenceFrame>().Continue();
            }, 0.5f);
        }

        //退出新手引导
        public void OnFinish()
        {
            // Clearing instance before destroying lets a later show call build a new window.
            instance = null;
            Destroy(gameObject);
            // Unlike OnFinishBossDaoDanGuide, this also sets the newbie state to false; OnDestroy
            // then runs FinishNewbieState in both cases.
            NewbieGuide.SetNewbieState(false);
        }

        public void OnFinishBossDaoDanGuide()
        {
            instance = null;
            Destroy(gameObject);
        }

        public static void showTips1()
        {
            show(YLanguage.Format("[17447DFF]欢迎来到{0}！[-]\n[EECD12FF]点击屏幕[-][17447DFF]，向鱼儿[-][EECD12FF]开炮[-][17447DFF]吧！[-]", "人人捕鱼"), 1, null, new Vector3(-10, -203));
        }

        public static void showTips2()
        {
            show(YLanguage.Format("[17447DFF]哇哦！捕鱼获得了[-][EECD12FF]钻石奖励[-][17447DFF]了耶！\n试试用[-][EECD12FF]钻石升级炮倍[-][17447DFF]吧！[-]"), 2, null, new Vector3(14, 130));
        }

        public static void showTips3()
        {
            // Passes NewbieGuide.Step4 as the callback with no overlay, so the next step comes
            // from the queued callback rather than a click; showTips4 does the same with Step5.
            show(YLanguage.Format("[17447DFF]恭喜你成功升级炮倍！[-]\n[EECD12FF]炮倍数越高[-][17447DFF]，捕获鱼获得的[-][EECD12FF]金币就越多[-][17447DFF]噢！[-]"), NewbieGuide.Step4, new Vector3(-249, -175));
        }

        public static void showTips4()
        {
            show(YLanguage.Format("[17447DFF]咦，一条金色的鲨鱼？\n好像很厉害耶！[-]"), NewbieGuide.Step5, new Vector3(-444, -173));
        }

        public static void showTips5()
        {
            show(YLanguage.Format("[17447DFF]不用担心，试试[-][EECD12FF]锁定技能[-][17447DFF]吧！\n锁定技能可以追踪攻击并[-][EECD12FF]提升捕获概率[-][17447DFF]噢！[-]"), 3, null, new Vector3(-382, -206));
        }

         public static void showTips5_1(string fishName)
        {
            show(YLanguage.Format("[17447DFF]点击{0}，开始攻击吧！[-]", fishName), 4, null, new Vector3(-382, -206));
        }

        public static void showTips6()
        {
            show(YLanguage.Format("[17447DFF](*@ο@*) 哇, 你太棒了！\n捕获[-][EECD12FF]黄金鱼可以抽奖哦[-][17447DFF]，快来点击试试吧！[-]"), 5, null, new Vector3(-19, 249));
        }

        public static void showTips7()
        {
            // GetOne() is evaluated before show runs, so a window must already exist. Step 0 shows
            // no overlay, and OnFinish is both stored and queued.
            show(YLanguage.Format("[17447DFF]恭喜你，完成了首次抽奖！\n不要停，还有更丰厚的奖励等着你哟！[-]"), GetOne().OnFinish, new Vector3(-61, 12+15));
        }

        public static void showTipsAttackBoss()
        {
            // Reuses step 3's overlay, so the click path is the same as for showTips5.
            show(YLanguage.Format("[17447DFF]运气太好了，居然遇到[-][EECD12FF]首领[-][17447DFF]了，赶快使用[-][EECD12FF]锁定[-][17447DFF]捕获它！[-]"), 3, null, new Vector3(-382, -206));
        }

        public static void showTipsUseDaoDan()
        {
            // Shows step 6 after a 2-second delay rather than at once.
            GlobalTaskQueue.AddTask(() =>
                {
                    show(YLanguage.Format("[17447DFF]居然掉导弹了，赶快使用一下试试效果吧！[-]"), 6, null, new Vector3(-61, 27));
                }, 2f);
        }

        public static void showTipsUseDaoDan2()
        {
            // Empty text with step 7 shows only the overlay, with no tip and no callback.
            show("", 7);
        }
        
        public static void showTipsUseDaoDan3()
        {
            show("", 8);
        }

        void OnDestroy()
        {
           // Runs for either finish path and for any other destruction of the window.
           NewbieGuide.FinishNewbieState();
        }
    }
}
