/*
 * Runs the tower task banner: the current level, the target fish (or a text label when there is
 * none) and the progress as num/total. Update polls PaTaGameModel and PaTaConfigModel every frame
 * and rewrites a widget only when its cached value changes. startAnimate slides the banner from y
 * = 240 to 0 with a spine effect. endAnimate scales it, plays the end spine, slides it back and
 * opens the award panel, with steps timed through GlobalTaskQueue. Update also stops the game when
 * progress reaches the level-0 target.
 */
using UnityEngine;
using SOLMEREN.Lib;
using SOLMEREN.Common;

namespace SOLMEREN.PaTa
{
    public class TaskPanel : MonoBehaviour
    {
        public GameObject taskShow;
        public UILabel labelLevel;
        public UILabel labelProgress;
        public UISprite spriteTargetFish;
        public GameObject SpineStart;
        public GameObject SpineEnd;
        public GameObject labelTaskFish;


        /// <summary>
        /// These are the last values shown. They start as sentinels so the first Update writes any
        /// label whose model value differs.
        /// </summary>
        private int labelShowLevel = 0;
        private int labelShowTaskNum = -1;
        private long labelShowTaskTotalNum = -1;
        private int spriteTargetFishId =  0;
        public static TaskPanel Instance;
        // Use this for initialization
        void Start()
        {
            // The banner starts parked above the view at y = 240, where both animations start or
            // end.
            taskShow.transform.localPosition = new Vector3(0, 240, 0);
        }

        public void startAnimate()
        {
            SoundPaTa.PlayBegin();
            SpineStart.SetActive(true);
            SpineStart.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(1, "animation", false);
            TweenUtil.TweenMove(taskShow, new Vector3(0, 240, 0), new Vector3(0, 0, 0), 1f, 0f, UITweener.Style.Once, UITweener.Method.EaseInOut);
            // The start spine is hidden again once a 2 s delay has passed on the "PaTaTask" queue.
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
            {
                SpineStart.SetActive(false);
            }), 2f, "PaTaTask");
        }

        public void endAnimate()
        {
            // Sequence: the sprite stretches to y scale 2.1 with the completion sound, the end
            // spine is shown after 0.6, and after 2.5 the spine is hidden, the banner slides back
            // up, the sprite shrinks and the award panel opens.
            TweenUtil.TweenScale(taskShow.transform.Find("Sprite").gameObject, Vector3.one, new Vector3(1, 2.1f, 1), 1f, 0f, UITweener.Style.Once, UITweener.Method.BounceIn);
            SoundPaTa.PlayTaskCompelete();
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
            {
                SpineEnd.SetActive(true);
                SpineEnd.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(1, "animation", false);
            }), 0.6f, "PaTaTask");
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
            {
                SpineEnd.SetActive(false);
                TweenUtil.TweenMove(taskShow, new Vector3(0, 0, 0), new Vector3(0, 240, 0), 1f, 0f, UITweener.Style.Once, UITweener.Method.EaseInOut);
                TweenUtil.TweenScale(taskShow.transform.Find("Sprite").gameObject, new Vector3(1, 2.1f, 1), Vector3.one, 1f, 0f, UITweener.Style.Once, UITweener.Method.BounceIn);
                Director.Instance.panelAward.SetActive(true);
            }), 2.5f, "PaTaTask");
        }

        void Update()
        {
            // Instance is assigned each frame here, not in Start, so it stays null until this
            // panel's first Update.
            TaskPanel.Instance = this.gameObject.GetComponent<TaskPanel>();
            int level = Singleton<PaTaGameModel>.Instance.GetCurrLevel();

            if (this.labelShowLevel != level)
            {
                this.labelLevel.text = YLanguage.Format("第{0}层", level);
                this.labelShowLevel = level;
            }
            int fishId = Singleton<PaTaConfigModel>.Instance.GetTaskFishId(level);
            if (this.spriteTargetFishId != fishId)
            {
                // A fish id of -1 means there is no target fish, so the text label is shown
                // instead of the sprite.
                if (fishId != -1)
                {
                    this.spriteTargetFish.gameObject.SetActive(true);
                    labelTaskFish.SetActive(false);
                    this.spriteTargetFish.spriteName = Singleton<CfgModel>.Instance.GetCfgFish(fishId).FishImage;
                }
                else
                {
                    this.spriteTargetFish.gameObject.SetActive(false);
                    labelTaskFish.SetActive(true);
                }
                
                this.spriteTargetFishId = fishId;
            }

            int num = Singleton<PaTaGameModel>.Instance.GetTaskNum();
            long total = Singleton<PaTaConfigModel>.Instance.GetTaskFishNum(level);
            if (this.labelShowTaskNum != num 
                ||
                this.labelShowTaskTotalNum != total)
            {
                // For example, 3 caught out of 10 reads "3/10".
                this.labelProgress.text = YLanguage.Format("{0}/{1}", num, total);
                this.labelShowTaskNum = num;
                this.labelShowTaskTotalNum = total;

                //各层目标和0层目标一样时的特殊情况，在渔场第一次捕获指定数量目标后，就停止开炮。
                if (Director.Instance != null 
                        && Director.Instance.isBuYuing
                        && num >= Singleton<PaTaConfigModel>.Instance.GetTaskFishNum(0) 
                        && num > 0
                        && Singleton<PaTaConfigModel>.Instance.GetTaskFishNum(0) > 0)
                {
                    // This runs only inside the change branch, so once per progress change. With a
                    // level-0 target of 10, the update that shows num 10 stops the game; a level-0
                    // target of 0 never triggers it.
                    Director.Instance.StopGame(true);
                }
            }
        }
    }
}
