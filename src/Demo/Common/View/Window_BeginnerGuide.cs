/*
 * Runs an on-screen beginner tutorial. The static show overloads and the showTipsN entry points
 * lazily create one shared window from a prefab, print a tip with a typewriter effect and reveal
 * one of eight step overlays. The static needUserClick flag is true while a step overlay is up.
 * Clicking a step's target button hides the overlay and tip and hands control to game code, which
 * later calls the next entry point; clicking elsewhere on the overlay animates a hint finger
 * toward the target. The callback given to show runs once the tip finishes typing, and OnFinish or
 * OnFinishBossDaoDanGuide destroy the window and clear the shared instance.
 */
using UnityEngine;
using System.Collections;
using Demo.Common.Model;
using Demo.Lib;
using DG.Tweening;
namespace Demo.Common.View
{
    public class Window_BeginnerGuide : MonoBehaviour
    {
        /// <summary>
        /// 当前处于新手引导中不可点击的操作
        /// </summary>
        public static bool needUserClick = false;
        
        /// <summary>
        /// The single live window GameObject; null until show first runs and again after OnFinish
        /// or OnFinishBossDaoDanGuide, so the next show builds a fresh one.
        /// </summary>
        public static GameObject instance = null;

        /// <summary>
        /// Container of tipsLabel; showTips turns it on and hideTips turns it off.
        /// </summary>
        public GameObject tips;
        /// <summary>
        /// Step overlays 1 to 8, picked by the step argument of show; hideStep turns all of them
        /// off.
        /// </summary>
        public GameObject step1;
        public GameObject step2;
        public GameObject step3;
        public GameObject step4;
        public GameObject step5;
        public GameObject step6;
        public GameObject step7;
        public GameObject step8;

        public GameObject tipsLabel;

        /// <summary>
        /// Target buttons inside each step overlay; Start binds each one to its stepNClick handler.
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
        /// Areas away from the target in steps 2 to 8; a click on one moves the finger with the
        /// same number toward its target.
        /// </summary>
        public GameObject notStepButton2;
        public GameObject notStepButton3;
        public GameObject notStepButton4;
        public GameObject notStepButton5;
        public GameObject notStepButton6;
        public GameObject notStepButton7;
        public GameObject notStepButton8;

        /// <summary>
        /// Hint fingers animated by moveFinger; each carries a PlaySequenceFrameOld that is paused
        /// while the finger moves.
        /// </summary>
        public GameObject finger2;
        public GameObject finger3;
        public GameObject finger4;
        public GameObject finger5;
        public GameObject finger6;
        public GameObject finger7;
        public GameObject finger8;

        /// <summary>
        /// Static so that show can set it before any instance exists; every show call replaces it,
        /// even with null, and onFinishTipsTypewriter invokes it.
        /// </summary>
        private static EventDelegate.Callback onFinishTipsTypewriterCallBack;

        /// <summary>
        /// Button handlers only exist once the instantiated window has started; step 2's fake
        /// target labels get fixed texts here.
        /// </summary>
        void Start()
        {
            UIEventListener.Get(step1Button).onClick = step1Click;
            UIEventListener.Get(step2Button).onClick = step2Click;
            UIEventListener.Get(step3Button).onClick = step3Click;
            UIEventListener.Get(step4Button).onClick = step4Click;
            UIEventListener.Get(step5Button).onClick = step5Click;
            UIEventListener.Get(step6Button).onClick = step6Click;
            UIEventListener.Get(step7Button).onClick = step7Click;
            UIEventListener.Get(step8Button).onClick = step8Click;

            UIEventListener.Get(notStepButton2).onClick = notStepButton2Click;
            UIEventListener.Get(notStepButton3).onClick = notStepButton3Click;
            UIEventListener.Get(notStepButton4).onClick = notStepButton4Click;
            UIEventListener.Get(notStepButton5).onClick = notStepButton5Click;
            UIEventListener.Get(notStepButton6).onClick = notStepButton6Click;
            UIEventListener.Get(notStepButton7).onClick = notStepButton7Click;
            UIEventListener.Get(notStepButton8).onClick = notStepButton8Click;

            step2.transform.Find("targetFake/NeedHide/LabelNextBeishu").GetComponent<UILabel>().text = "10";
            step2.transform.Find("targetFake/NeedHide/JieSuoZeng").GetComponent<UILabel>().text = "500";
        }


        /// <summary>
        /// Returns null when no window exists; every static entry point goes through show, which
        /// creates the window before calling this.
        /// </summary>
        public static Window_BeginnerGuide GetOne()
        {
            if(instance == null)
            {
                return null;
            }
            return instance.GetComponent<Window_BeginnerGuide>();
        }

        /// <summary>
        /// Every call resets the window first: it takes a new panel depth, hides the tip and all
        /// step overlays, then shows the tip only for a non-empty string and an overlay only for
        /// steps 1 to 8. Any other step, such as the 0 used by the tip-only overload, shows no
        /// overlay, so needUserClick stays false.
        /// </summary>
        public static void show(string s, int step, EventDelegate.Callback callBack = null)
        {
            if(instance == null)
            {
                // Created once and parented under the UI resolution root with an identity local
                // transform, so the prefab layout is kept relative to that root.
                GameObject prefab = ResManager.getOne().Load(ResKey.Common_Window_BeginnersGuide, string.Empty) as GameObject;
                instance = GameObject.Instantiate(prefab) as GameObject;
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
            }

            // Depth is fetched again on every show, not only when the window is created.
            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
            instance.GetComponent<UIPanel>().sortingOrder = 400;

            GetOne().hideTips();
            GetOne().hideStep();

            if(s != string.Empty )
            {
                GetOne().showTips(s);
            }

            onFinishTipsTypewriterCallBack = callBack;

            switch(step)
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
            }
        }

        /// <summary>
        /// Tip-only overload: step 0 shows no overlay, and onConfirm runs once the tip finishes
        /// typing. This is how showTips3, showTips4 and showTips7 chain to their next action.
        /// </summary>
        public static void show(string s, EventDelegate.Callback onConfirm=null)
        {
            show(s, 0, onConfirm);
        }

        /// <summary>
        /// Overlay-only overload: the empty string skips the tip, and the stored callback is
        /// cleared.
        /// </summary>
        public static void show(int step)
        {
            show(string.Empty, step, null);
        }

        /// <summary>
        /// The old TypewriterEffect is destroyed and a new one is added while the label is
        /// inactive, so each tip types its own text with its own onFinished subscription.
        /// </summary>
        private void showTips(string s)
        {
            if (tipsLabel.GetComponent<TypewriterEffect>() != null)
            {
                Destroy(tipsLabel.GetComponent<TypewriterEffect>());
            }
            tipsLabel.SetActive(false);
            tipsLabel.GetComponent<UILabel>().text = s;
            TypewriterEffect tw = tipsLabel.AddComponent<TypewriterEffect>();

            tipsLabel.SetActive(true);

            EventDelegate.Add(tw.onFinished, onFinishTipsTypewriter);
            tips.SetActive(true);
        }
        /// <summary>
        /// Public hook that makes the current typewriter complete at once; it does nothing when no
        /// effect is attached.
        /// </summary>
        public void finishTipsTypewriter()
        {
            TypewriterEffect tw = tipsLabel.GetComponent<TypewriterEffect>();
            if (tw != null)
            {
                tw.Finish();
            }
        }

        /// <summary>
        /// Removes itself from the effect's onFinished, then runs the callback stored by the most
        /// recent show call, if there is one.
        /// </summary>
        public void onFinishTipsTypewriter()
        {
            EventDelegate.Remove(tipsLabel.GetComponent<TypewriterEffect>().onFinished, onFinishTipsTypewriter);
            if(onFinishTipsTypewriterCallBack != null)
            {
                onFinishTipsTypewriterCallBack();
            }
        }

        public void hideTips()
        {
            tips.SetActive(false);
        }

        /// <summary>
        /// Only adds one overlay; callers run hideStep first, as show does, so earlier overlays are
        /// cleared.
        /// </summary>
        private void showStep(GameObject go)
        {
            needUserClick = true;
            go.SetActive(true);
        }

        private void hideStep()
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
        /// Each stepNClick first hides the overlay and tip, which also clears needUserClick, then
        /// hands off to game code; step 1 fires at NewbieGuide.fishPos.
        /// </summary>
        private void step1Click(GameObject button)
        {
            hideStep();
            hideTips();
            Buyu.View.Pao.GetRolePao().SendFireCMD(Buyu.View.NewbieGuide.fishPos);
        }

        private void step2Click(GameObject button)
        {
            hideStep();
            hideTips();

            GameBuyu.NextBeishuPanel.GetOne().OnJieSuoPanel(null);
        }

        private void step3Click(GameObject button)
        {
            hideStep();
            hideTips();
            Buyu.View.NewbieGuide.Step5_1();
        }

        private void step4Click(GameObject button)
        {
            hideStep();
            hideTips();
            Buyu.View.NewbieGuide.LockGoldFish();
        }

        private void step5Click(GameObject button)
        {
            hideStep();
            hideTips();
            // choujiangCallback runs when that panel reports back and continues the guide.
            Window_JiangJinYuPanel.show(choujiangCallback);
        }

        private void step6Click(GameObject button)
        {
            hideStep();
            hideTips();
            Buyu.View.NewbieGuide.CreateGoldFish(Buyu.View.FishType.Fish_ShaYuHuang);
            // Steps 6, 7 and 8 chain directly: step 6 spawns the Fish_ShaYuHuang fish and opens
            // step 7 without a tip.
            showTipsUseDaoDan2();
        }

        private void step7Click(GameObject button)
        {
            hideStep();
            hideTips();
            showTipsUseDaoDan3();
        }

        private void step8Click(GameObject button)
        {
            hideStep();
            hideTips();
            // Queues three delayed tasks, two with a 1.2 delay and the last with 4; that last task
            // opens NewbieGuideDaoDanTipsPanel, starts BossLaiXi and clears needUserClick.
            DanTou.Show(Buyu.View.NewbieGuide.fishObj, UserInfo.Role.Id, 0);
            //等鱼弹起
            GlobalTaskQueue.AddTask(
                new GlobalTaskQueue.DelegateTask(delegate ()
                {
                    Buyu.View.NewbieGuide.FishDead();
                }), 1.2f);
            //服务器发收割协议
            GlobalTaskQueue.AddTask(
                new GlobalTaskQueue.DelegateTask(delegate ()
                {
                    Buyu.Network.RequestSender.Send_CLIENT_KILL_BOSS_REQUEST();
                }), 1.2f);
            //播动画
            GlobalTaskQueue.AddTask(
                new GlobalTaskQueue.DelegateTask(delegate ()
                {
                    NewbieGuideDaoDanTipsPanel.Show();
                    Demo.Buyu.View.BossLaiXi.Go(403);
                    needUserClick = false;
                }), 4);
        }

        /// <summary>
        /// Miss handlers: each step sends its own finger to its own fixed local point.
        /// </summary>
        private void notStepButton2Click(GameObject button)
        {
            moveFinger(finger2, new Vector3(754, 76));
        }

        private void notStepButton3Click(GameObject button)
        {
            moveFinger(finger3, new Vector3(247, -495));
        }

        private void notStepButton4Click(GameObject button)
        {
            moveFinger(finger4, new Vector3(55, -32));
        }

        private void notStepButton5Click(GameObject button)
        {
            moveFinger(finger5, new Vector3(750, 200));
        }

        private void notStepButton6Click(GameObject button)
        {
            moveFinger(finger6, new Vector3(940, -10));
        }

        private void notStepButton7Click(GameObject button)
        {
            moveFinger(finger7, new Vector3(848, -24));
        }

        private void notStepButton8Click(GameObject button)
        {
            moveFinger(finger8, new Vector3(30, 0));
        }

        /// <summary>
        /// The finger jumps to the pointer position, converted by PositionUtil.RealPos2Default and
        /// shifted by (960, 540), with z forced to 0. It pauses its frame animation, then glides
        /// linearly in local space at speed 1000 to the target x and y.
        /// </summary>
        private void moveFinger(GameObject finger, Vector3 to)
        {
            Vector3 pos = PositionUtil.RealPos2Default(Input.mousePosition) - new Vector3(960, 540);
            finger.transform.localPosition = new Vector3(pos.x, pos.y, 0);
            finger.GetComponent<PlaySequenceFrameOld>().Pause();
            Hashtable ht = new Hashtable();
            ht.Add("x", to.x);
            ht.Add("y", to.y);
            ht.Add("speed", 1000);
            ht.Add("movetopath", false);
            ht.Add("isLocal", true);
            ht.Add("easeType", iTween.EaseType.linear);
            // iTween calls oncomplete by name on oncompletetarget and passes the finger as the
            // parameter, so renaming afterMoveTo stops the finger animation from resuming.
            ht.Add("oncomplete", "afterMoveTo");
            ht.Add("oncompletetarget", this.gameObject);
            ht.Add("oncompleteparams", finger);
            iTween.MoveTo(finger, ht);
        }

        private void afterMoveTo(GameObject finger)
        {
            finger.GetComponent<PlaySequenceFrameOld>().Continue();
        }

        #region 响应事件
        /// <summary>
        /// Advances NewbieGuide to Step7 and, when the SDK layer requires a rename, opens the
        /// nickname window.
        /// </summary>
        private void choujiangCallback(GameObject button)
        {
            Buyu.View.NewbieGuide.Step7();
            if (SdkConnect.SdkOthers.isMustRename())
            {
                Window_ChangeNick.show(null);
            }
        }
        #endregion

        /// <summary>
        /// Clearing instance before Destroy lets a later show create a new window instead of
        /// touching the destroyed one; NewbieGuide's newbie state is switched off.
        /// </summary>
        public void OnFinish()
        {
            Demo.Buyu.View.NewbieGuide.SetNewbieState(false);
            instance = null;
            Destroy(gameObject);
        }

        /// <summary>
        /// Same teardown as OnFinish, but ends the guide through FinishNewbieState.
        /// </summary>
        public void OnFinishBossDaoDanGuide()
        {
            Buyu.View.NewbieGuide.FinishNewbieState();
            instance = null;
            Destroy(gameObject);
        }

        #region 静态外部调用接口

        /// <summary>
        /// Public entry points, one per guide moment; each replaces whatever tip or overlay is
        /// currently up.
        /// </summary>
        public static void showTips1()
        {
            show(string.Format("欢迎来到{0}！\n点击屏幕，向鱼儿开炮吧！", "人人捕鱼"), 1);
        }

        public static void showTips2()
        {
            show(string.Format("哇哦！捕鱼获得了钻石奖励了耶！\n试试用钻石升级炮倍吧！"), 2);
        }

        public static void showTips3()
        {
            // Tip only; NewbieGuide.Step4 runs after the text finishes typing.
            show(string.Format("恭喜你成功升级炮倍！\n炮倍数越高，捕获鱼获得的金币就越多噢！"), Demo.Buyu.View.NewbieGuide.Step4);
        }

        public static void showTips4()
        {
            show(string.Format("咦，一条金色的鲨鱼？\n好像很厉害耶！"), Demo.Buyu.View.NewbieGuide.Step5);
        }

        public static void showTips5()
        {
            show(string.Format("不用担心，试试锁定技能吧！\n锁定技能可以追踪攻击并提升捕获概率噢！"), 3);
        }

        public static void showTips5_1(string fishName)
        {
            show(string.Format("点击"+ fishName + "，开始攻击吧！"), 4);
        }

        public static void showTips6()
        {
            show(string.Format("(*@ο@*) 哇, 你太棒了！\n捕获黄金鱼可以抽奖哦，快来点击试试吧！"), 5);
        }

        public static void showTips7()
        {
            // GetOne() is evaluated before show runs, so the window must already exist; the guide
            // closes itself once this tip finishes typing.
            show(string.Format("恭喜你，完成了首次抽奖！\n不要停，还有更丰厚的奖励等着你哟！"),GetOne().OnFinish);
        }

        public static void showTipsAttackBoss()
        {
            show(string.Format("运气太好了，居然遇到首领了，赶快使用锁定捕获它！"), 3);
        }

        public static void showTipsUseDaoDan()
        {
            // Shows step 6 after a delay of 2 through GlobalTaskQueue rather than immediately.
            GlobalTaskQueue.AddTask(
                new GlobalTaskQueue.DelegateTask(delegate ()
                {
                    show(string.Format("居然掉导弹了，赶快使用一下试试效果吧！"), 6);
                }), 2f);
        }
        public static void showTipsUseDaoDan2()
        {
            show(string.Empty, 7);
        }
        public static void showTipsUseDaoDan3()
        {
            show(string.Empty, 8);
        }
        #endregion
    }
}
