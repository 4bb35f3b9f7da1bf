/*
 * A mech boss that replaces the normal fish path with a back-and-forth patrol whose start x comes
 * from Data.RunTime. Appearing starts the boss countdown, the multiplier display, the skill hooks
 * and a timed speech sequence. Disappearing or a real death undoes these and removes every small
 * mech in BuyuSceneModel.SmallJiJias. DOKill stops the patrol tweens before any exit move.
 */
namespace SOLMEREN.GameBuyu
{
    using SOLMEREN.Lib;
    using DG.Tweening;
    using Msg;
    using System;
    using System.Collections;
    using UnityEngine;

    public class JixieBoss : FishBase, IBoss
    {
        private float lastX;
        public int FishType;
        public int Runtime;

        public void BossAppear()
        {
            Singleton<GamePuTongNet>.Instance.SendUpdateBossLeaveTime(Singleton<BuyuSceneModel>.Instance.BossId);
            Scene.GetOne().ShowBossCountDown();
            Scene.GetOne().BossCountDown.GetComponent<BossCountDownPanel>().SetBossName(this.Data.GetName());
            JiJiaBeiLv.instance.SetGameObjectStart(true);
            Singleton<SkillController>.Instance.JiJiaBossApear();
            base.StartCoroutine(this.BossSpeek());
        }
        public void BossDisappear()
        {
            // Unity's overloaded check is false once the object is destroyed, so a late call on a
            // destroyed boss does nothing.
            if (!this)
            {
                return;
            }
            Singleton<SkillController>.Instance.JiJiaBossDisapear();
            JiJiaBeiLv.instance.SetGameObjectStart(false);
            if (Singleton<BuyuSceneModel>.Instance.SmallJiJias.Count > 0)
            {
                for (int i = 0; i < Singleton<BuyuSceneModel>.Instance.SmallJiJias.Count; i++)
                {
                    Singleton<BuyuSceneModel>.Instance.SmallJiJias[i].GetComponent<FishBase>().Disapear();
                }
            }
            Scene.GetOne().HideBossCountDown();
            base.transform.DOKill(false);
            // Sets a fixed rotation, then slides linearly to x 2400 over 5 seconds and removes
            // itself when the slide is done.
            base.transform.localEulerAngles = new Vector3(base.transform.localEulerAngles.x, 90f, 270f);
            base.transform.DOLocalMove(PositionUtil.PositionTransform(new Vector3(2400f, base.transform.localPosition.y, base.transform.localPosition.z)), 5f, false).SetEase<Tweener>(Ease.Linear).onComplete = delegate
            {
                base.Disapear();
            };
        }

        /// <summary>
        /// Each step waits until elapsed time reaches the next mark, and shows speeches 0 to 6 at
        /// 3, 20, 50, 110, 140, 170 and 190 seconds. Elapsed time is 200 minus the countdown's
        /// remaining whole seconds, so with 197 seconds left, elapsed is 3 and speech 0 shows.
        /// </summary>
        private IEnumerator BossSpeek()
        {
            // The later checks read the countdown panel's endTimeTick, so the panel must exist
            // before they run.
            yield return new WaitUntil(() => BossCountDownPanel.Instance != null);
            yield return new WaitUntil(() => (200 - (BossCountDownPanel.Instance.endTimeTick - DateTime.Now.Ticks) / 10000000L) >= 3);
            BossSpeech.Show(0, null);
            yield return new WaitUntil(() => (200 - (BossCountDownPanel.Instance.endTimeTick - DateTime.Now.Ticks) / 10000000L) >= 20);
            BossSpeech.Show(1, null);
            yield return new WaitUntil(() => (200 - (BossCountDownPanel.Instance.endTimeTick - DateTime.Now.Ticks) / 10000000L) >= 50);
            BossSpeech.Show(2, null);
            yield return new WaitUntil(() => (200 - (BossCountDownPanel.Instance.endTimeTick - DateTime.Now.Ticks) / 10000000L) >= 110);
            BossSpeech.Show(3, null);
            yield return new WaitUntil(() => (200 - (BossCountDownPanel.Instance.endTimeTick - DateTime.Now.Ticks) / 10000000L) >= 140);
            BossSpeech.Show(4, null);
            yield return new WaitUntil(() => (200 - (BossCountDownPanel.Instance.endTimeTick - DateTime.Now.Ticks) / 10000000L) >= 170);
            BossSpeech.Show(5, null);
            yield return new WaitUntil(() => (200 - (BossCountDownPanel.Instance.endTimeTick - DateTime.Now.Ticks) / 10000000L) >= 190);
            BossSpeech.Show(6, null);

        }

        /// <summary>
        /// Copies the fish type from Data and makes this transform the one BossSpeech speaks from.
        /// </summary>
        protected override void _init()
        {
            base._init();
            this.FishType = Data.type;
            BossSpeech.SetBoss(base.transform);
        }

        /// <summary>
        /// Replaces the base path setup: positions the boss first, then starts the endless patrol.
        /// </summary>
        protected override void SetFishPath()
        {
            SetStartPosByRunTime();
            JiJiaShouMove();
        }

        void SetStartPosByRunTime()
        {
            base.name = "fish_" + Data.id;
            YLog.Log("机甲兽名字：" + base.name);
            // Centres the boss before x is replaced below, so y starts at 540.
            base.gameObject.transform.localPosition = new Vector3(960, 540, transform.localPosition.z);
            base.gameObject.transform.localScale = Vector3.one * (float)CfgFishModel.FishScale;
            // RunTime is divided by 500 and offset by 100, so RunTime 150000 gives x 400.
            transform.localPosition = new Vector3(100 + Data.RunTime / 100f / 5.0f, transform.localPosition.y, transform.localPosition.z);
        }
        private void JiJiaShouMove()
        {
            // Moves to x 1400 in 5 s, then to x 400 in 5 s, then calls itself again. The loop
            // continues until the transform's tweens are killed.
            transform.DOLocalMove(PositionUtil.PositionTransform(new Vector3(1400, transform.localPosition.y, transform.localPosition.z)), 5f, false).SetEase<Tweener>(Ease.Linear).onComplete =
            delegate ()
            {
                transform.DOLocalMove(PositionUtil.PositionTransform(new Vector3(400, transform.localPosition.y, transform.localPosition.z)), 5f, false).SetEase<Tweener>(Ease.Linear).onComplete =
                delegate ()
                {
                    JiJiaShouMove();
                };
            };
        }

        /// <summary>
        /// A falling x means leftward movement and gives yaw -90 with roll 40. Otherwise, including
        /// an unchanged x, the mirrored angles are used.
        /// </summary>
        void Update()
        {
            if (lastX > transform.localPosition.x)
            {
                lastX = transform.localPosition.x;
                transform.localEulerAngles = new Vector3(0, -90, 40);
            }
            else
            {
                lastX = transform.localPosition.x;
                transform.localEulerAngles = new Vector3(0, 90, -40);
            }
        }

        public override void FishDead(ReportCatchFish fishInfo)
        {
            // RealDie 1 runs the disappear cleanup, without the exit move or the multiplier reset,
            // and also clears JiJiaShouState. base.FishDead runs in every case.
            if (fishInfo.RealDie == 1)
            {
                Singleton<SkillController>.Instance.JiJiaBossDisapear();
                if (Singleton<BuyuSceneModel>.Instance.SmallJiJias.Count > 0)
                {
                    for (int i = 0; i < Singleton<BuyuSceneModel>.Instance.SmallJiJias.Count; i++)
                    {
                        Singleton<BuyuSceneModel>.Instance.SmallJiJias[i].GetComponent<FishBase>().Disapear();
                    }
                }
                Scene.GetOne().HideBossCountDown();
                base.transform.DOKill(false);
                Singleton<BuyuSceneModel>.Instance.JiJiaShouState = false;
            }

            base.FishDead(fishInfo);
        }
    }
}
