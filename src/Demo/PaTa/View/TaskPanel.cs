/*
 * Task banner for the current tower level. Each frame Update reads the current level, target fish
 * and kill count from the game and config models, and rewrites the labels only when a value
 * changes. When the count meets the configured goal it stops the game through Director.
 * startAnimate slides the banner down from y 240 with a start effect. endAnimate stretches it,
 * shows an end effect, slides it back and opens the award panel.
 */
using System;
using UnityEngine;
using Demo.Lib;
using Demo.Buyu.View;
using Demo.Buyu.Model;
using Demo.PaTa.Model;

namespace Demo.PaTa.View
{
    public class TaskPanel : MonoBehaviour
    {
        public GameObject taskShow;
        public UILabel labelLevel;
        public UILabel labelProgress;
        public UISprite spriteTargetFish;
        public GameObject SpineStart, SpineEnd;
        public GameObject labelTaskFish;
        private int labelShowLevel = 0;
        private int labelShowTaskNum = -1;
        private long labelShowTaskTotalNum = -1;
        private int spriteTargetFishId = 0;


        public static TaskPanel Instance;
        void Start()
        {
            // y 240 is the raised position that both animations slide from and back to.
            taskShow.transform.localPosition = new Vector3(0, 240, 0);
        }

        public void startAnimate()
        {
            Demo.PaTa.Model.SoundPaTa.PlayBegin();
            SpineStart.SetActive(true);
            SpineStart.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(1, "animation", false);
            TweenUtil.TweenMove(taskShow, new Vector3(0, 240, 0), new Vector3(0, 0, 0), 1.0f, 0f, UITweener.Style.Once, UITweener.Method.EaseInOut);
            // The start effect is switched off 2 seconds after being shown, covering the 1-second
            // slide-in.
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(delegate()
                {
                    SpineStart.SetActive(false);
                }), 2.0f);
        }
        public void endAnimate()
        {
            TweenUtil.TweenScale(taskShow.transform.Find("Sprite").gameObject, Vector3.one, new Vector3(1, 2.1f, 1), 1.0f, 0f, UITweener.Style.Once, UITweener.Method.BounceIn);
            Demo.PaTa.Model.SoundPaTa.PlayTaskCompelete();
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(delegate()
                {
                    SpineEnd.SetActive(true);
                    SpineEnd.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(1, "animation", false);
                }), 0.6f);
            // Runs 2.5 seconds in, after the 0.6-second delay plus 1.4s of end effect and 0.5s
            // margin. It hides the effect, reverses the slide and stretch, and opens the award
            // panel.
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(delegate()
                {
                    SpineEnd.SetActive(false);
                    TweenUtil.TweenMove(taskShow, new Vector3(0, 0, 0), new Vector3(0, 240, 0), 1.0f, 0f, UITweener.Style.Once, UITweener.Method.EaseInOut);
                    TweenUtil.TweenScale(taskShow.transform.Find("Sprite").gameObject, new Vector3(1, 2.1f, 1), Vector3.one, 1.0f, 0f, UITweener.Style.Once, UITweener.Method.BounceIn);
                    Director.Instance.panelAward.SetActive(true);
                }), 0.6f + 1.4f + 0.5f);
        }

		void Update()
		{
			// Instance is reassigned on every frame, not just once in Start.
			TaskPanel.Instance = this.gameObject.GetComponent<TaskPanel>();

            int level = PaTaGameModel.Instance.GetCurrLevel();
            if (labelShowLevel != level)
            {
                labelLevel.text = string.Format("第{0}层", level);
                labelShowLevel = level;
            }
            int targetFishId = PaTaConfigModel.Instance.GetTaskFishId(level);
            if (spriteTargetFishId != targetFishId)
            {
                // A target id of -1 means no specific fish, so the text label is shown in place of
                // the fish sprite.
                if (targetFishId != -1)
                {
                    spriteTargetFish.gameObject.SetActive(true);
                    labelTaskFish.SetActive(false);
                    spriteTargetFish.spriteName = FishBase.FishImg[(FishType)targetFishId];
                }
                else
                {
                    spriteTargetFish.gameObject.SetActive(false);
                    labelTaskFish.SetActive(true);
                }
                spriteTargetFishId = targetFishId;
            }

            int taskFishNum = PaTaGameModel.Instance.GetTaskNum();
            long totalTaskFishNum = PaTaConfigModel.Instance.GetTaskFishNum(level);
            // The cached counts start at -1 so the first frame always writes the progress text.
            // The stop check below runs only on frames where this text changes.
            if (labelShowTaskNum != taskFishNum || labelShowTaskTotalNum != totalTaskFishNum)
            {
                labelProgress.text = String.Format("{0}/{1}", taskFishNum, totalTaskFishNum);
                labelShowTaskNum = taskFishNum;
                labelShowTaskTotalNum = totalTaskFishNum;

                //任务已经结束，并且不是大妖怪
                if(Director.Instance != null && Director.Instance.isBuYuing && taskFishNum >= PaTaConfigModel.Instance.GetTaskFishNum(0) && taskFishNum > 0 && PaTaConfigModel.Instance.GetTaskFishNum(0) > 0)
                {
                    Director.Instance.StopGame(true);
                }
            }
        }
    }
}
