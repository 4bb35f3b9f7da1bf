/*
 * Runs a dice guess on the current award. init resets the award display and plays a shaking
 * animation, and after a delay it shows the three guess buttons. Each button sends a bet request
 * with choice 3, 2 or 1 and hides the buttons, so one guess is made per round. SetResult takes the
 * response, shows both dice and multiplies the model's award by curMulti. Through nested delayed
 * tasks it then either closes the panel on a zero multiplier or offers to collect or guess again.
 * onGet sends the collect request and closes the panel; onBiBei starts another round with the
 * stored award.
 */
using System;
using UnityEngine;
using Demo.PaTa.Network;
using Demo.PaTa.Model;
using DG;
using Spine.Unity;
using Demo.Lib;
using Demo.Common.Network;

namespace Demo.PaTa.View
{
    public class BiBeiPanel : MonoBehaviour
    {
        /// <summary>
        /// Markers for the chosen guess; HideYaZhuState turns all three off.
        /// </summary>
        public GameObject spriteXiao;
        public GameObject spriteHe;
        public GameObject spriteDa;

        public GameObject buttonDa;
        public GameObject buttonHe;
        public GameObject buttonXiao;

        public GameObject buttonGet;
        public GameObject buttonBiBei;                

        public GameObject spineShaiZhong;
        public GameObject YaZhuButtons;

        /// <summary>
        /// Moved between local y 345, where init parks it, and y 0, where SetResult slides it in;
        /// onBiBei reads its y to tell which.
        /// </summary>
        public GameObject Award;
        public UISprite spriteItem;
        public UILabel labelNum;
        public UILabel labelTips;

        public UISprite spriteShaiZi1;
        public UISprite spriteShaiZi2;

        public static BiBeiPanel Instance = null;

        void Start()
        {
            Instance = gameObject.GetComponent<BiBeiPanel>();
            UIEventListener.Get(buttonDa).onClick = onDa;
            UIEventListener.Get(buttonHe).onClick = onHe;
            UIEventListener.Get(buttonXiao).onClick = onXiao;

            UIEventListener.Get(buttonGet).onClick = onGet;
            UIEventListener.Get(buttonBiBei).onClick = onBiBei;
        }

        /// <summary>
        /// The default argument new AwardItem() means AwardItem is a value type. StartLevelGame
        /// calls this with no argument.
        /// </summary>
        public void init(AwardItem itemInfo = new AwardItem())
        {
            // Parks the award raised and transparent, which matches the start values of the
            // slide-in tweens in SetResult.
            Award.transform.Find("bg").GetComponent<UISprite>().alpha = 0;
            Award.transform.localPosition = new Vector3(0, 345, 0);
            labelTips.text = string.Empty;
            HideButton();
            SetAwardItem(itemInfo);

            spriteShaiZi1.spriteName = "1";
            spriteShaiZi2.spriteName = "1";
            
            spineShaiZhong.SetActive(true);

            stopYaZhu();
            HideYaZhuState();
            //摇色子动画
            if (gameObject.activeSelf)
            {
                SoundPaTa.PlayYaoShaiZi();
                // Track 1 is used for every skeleton animation here, so each SetAnimation replaces
                // the one before it.
                spineShaiZhong.GetComponent<SkeletonAnimation>().state.SetAnimation(1, "yaosahzi", false);
                GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
                {
                    spineShaiZhong.GetComponent<SkeletonAnimation>().state.SetAnimation(1, "jingzhi", false);
                    resetYaZhu();
                }), 1);
            }
        }

        /// <summary>
        /// Shows this choice's marker, sends choice 3 and hides the buttons; onHe and onXiao do the
        /// same with 2 and 1.
        /// </summary>
        void onDa(GameObject go)
        {
            spriteDa.SetActive(true);
            RequestSender.Instance.Send_BIBEI_REQUEST(3);
            stopYaZhu();
        }

        void onHe(GameObject go)
        {
            spriteHe.SetActive(true);
            RequestSender.Instance.Send_BIBEI_REQUEST(2);
            stopYaZhu();
        }

        void onXiao(GameObject go)
        {
            spriteXiao.SetActive(true);
            RequestSender.Instance.Send_BIBEI_REQUEST(1);
            stopYaZhu();
        }

        void onBiBei(GameObject go)
        {
            // A y below 10 means the award is slid in at 0. In that case it is faded and moved
            // back to 345, and init runs from a task with delay 2. Otherwise the award is already
            // parked and init runs at once.
            if (Award.transform.localPosition.y < 10)
            {
                TweenUtil.TweenAlpha(Award.transform.Find("bg").gameObject, 1, 0, 1, 0, UITweener.Style.Once, UITweener.Method.EaseInOut);
                TweenUtil.TweenMove(Award, new Vector3(0, 0, 0), new Vector3(0, 345, 0), 1, 0, UITweener.Style.Once, UITweener.Method.EaseInOut);
                labelTips.text = string.Empty;
                GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() => { init(PaTaGameModel.Instance.GetCurrAward()); }), 2);
            }
            else
            {
                init(PaTaGameModel.Instance.GetCurrAward());
            }            
        }

        void HideButton()
        {
            buttonGet.SetActive(false);
            buttonBiBei.SetActive(false);
        }

        void ShowButton()
        {
            buttonGet.SetActive(true);
            buttonBiBei.SetActive(true);
        }
        
        public void SetAwardItem(AwardItem itemInfo)
        {
            spriteItem.spriteName = Demo.Common.Model.Items.getItemById(itemInfo.itemId).ImgID.ToString();
            labelNum.text = "+" + itemInfo.itemNum.ToString();
        }

        void onGet(GameObject go)
        {
            //奖励
            RequestSender.Instance.Send_GET_AWARD_REQUEST();
            // The flying reward starts from the item sprite. The panel then hides, and a delayed
            // task resumes the Men panel's animation.
            Common.View.RewardMove.Show(spriteItem.gameObject, new Vector3(0, -500, 0));
            gameObject.SetActive(false);
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() => MenPanel.Instance.startAnimation()),1.5f);
        }

        public void SetResult(BetResponse result)
        {
            // Three nested tasks, each with delay 1: first open the cup and show the dice, then
            // slide the award in, then count up and report the outcome.
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
            {
                spineShaiZhong.SetActive(true);
                spineShaiZhong.GetComponent<SkeletonAnimation>().state.SetAnimation(1, "kaigai", false);
                spriteShaiZi1.spriteName = result.shaizi1.ToString();
                spriteShaiZi2.spriteName = result.shaizi2.ToString();
                AwardItem award = PaTaGameModel.Instance.GetCurrAward();
                // For example, an award of 100 with curMulti 2 becomes 200, and oldAwardNum keeps
                // 100 so the count tween runs from 100 to 200. With curMulti 0 the award becomes
                // 0.
                int oldAwardNum = award.itemNum;
                award.itemNum = award.itemNum * result.curMulti;
                // award is a copy of the value-type item, so the multiplied amount has to be
                // written back to the model.
                PaTaGameModel.Instance.SetCurrAward(award);

                if(result.curMulti > 0)
                {
                    SoundPaTa.PlayYaZhong();
                }

                GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
                {
                    TweenUtil.TweenMove(Award, new Vector3(0, 345, 0), new Vector3(0, 0, 0), 1, 0, UITweener.Style.Once, UITweener.Method.EaseInOut);
                    TweenUtil.TweenAlpha(Award.transform.Find("bg").gameObject, 0, 1, 1, 0, UITweener.Style.Once, UITweener.Method.EaseInOut);
                    GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
                    {                        
                        TweenUtil.TweenNumber(gameObject, oldAwardNum, award.itemNum, 1, 0, iTween.LoopType.none, iTween.EaseType.linear);
                        // A zero multiplier ends the guessing: after delay 3 the panel closes and
                        // the Men panel's animation resumes.
                        if (result.curMulti == 0)
                        {
                            labelTips.text = "[6BD6FFFF]猜错了，奖励没有了[-]";
                            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() => { gameObject.SetActive(false); MenPanel.Instance.startAnimation(); }), 3);
                        }
                        else
                        {
                            labelTips.text = "[FFFB80FF]猜对啦！奖励翻倍[-]";
                            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() => {
                                // Sets the label to the final amount and brings back the collect
                                // and guess-again buttons.
                                SetAwardItem(award);
                                ShowButton();
                                TweenUtil.TweenAlpha(Award.transform.Find("bg").gameObject, 1, 0, 1, 0, UITweener.Style.Once, UITweener.Method.EaseInOut);
                            }), 3);
                        }
                    }), 1);
                }), 1);                
            }), 1);
            // Queued directly with delay 3.5, not inside the nested chain above.
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() => spineShaiZhong.SetActive(false)), 3.5f);
        }

        /// <summary>
        /// Writes a tweened value to the label with a leading plus sign, in the same format as
        /// SetAwardItem.
        /// </summary>
        void TweenNumberUpdate(object obj)
        {
            int num = Convert.ToInt32(obj);
            labelNum.text = "+" + num.ToString();
        }

        void stopYaZhu()
        {
            YaZhuButtons.SetActive(false);
        }

        /// <summary>
        /// Re-shows the guess buttons and clears any marker left from the previous guess.
        /// </summary>
        void resetYaZhu()
        {
            YaZhuButtons.SetActive(true);
            HideYaZhuState();
        }

        void HideYaZhuState()
        {
            spriteDa.SetActive(false);
            spriteHe.SetActive(false);
            spriteXiao.SetActive(false);
        }
    }
}
