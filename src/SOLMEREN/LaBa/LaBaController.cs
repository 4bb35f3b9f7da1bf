/*
 * Runs one spin of the slot reels, keeping all shared state in the LaBaModel singleton. StartPlay
 * loads the result list, stop callback, reel count and row height into the model, resets it to
 * Idle, and calls Play, which starts only from Idle. StartSpin spins every reel, switches the
 * state to Spinning once acceleration ends, and schedules StopSpin. Each reel's Stop then snaps it
 * to a row, and the last reel returns the model to Idle and runs the callback.
 */
namespace SOLMEREN.LaBa
{
    using SOLMEREN.Lib;
    using DG.Tweening;
    using Lib;
    using System.Collections.Generic;
    using UnityEngine;

    public class LaBaController : MonoBehaviour
    {
        public Reel[] reels;
        private int currentReelIndex;

        /// <summary>
        /// Demo entry with a single result value and a callback that only logs.
        /// </summary>
        public void Show()
        {
            List<int> betList = new List<int> {
                5
            };
            this.StartPlay(betList, delegate {
                Debug.Log("===================    结束");
            });
        }

        public void StartPlay(List<int> list, EventDelegate.Callback callback)
        {
            Singleton<LaBaModel>.Instance.state = State.Idle;
            Singleton<LaBaModel>.Instance.LaBaBetRep = list;
            Singleton<LaBaModel>.Instance.StopDelegate = callback;
            Singleton<LaBaModel>.Instance.reelsCount = this.reels.Length;
            // Row height comes from the first UIGrid in the children; Reel uses it for wrapping
            // and snapping.
            Singleton<LaBaModel>.Instance.YSpacing = base.GetComponentInChildren<UIGrid>().cellHeight;
            this.Play();
        }

        public void Play()
        {
            if (this.isIdle)
            {
                this.StartSpin();
            }
        }

        public void Stop()
        {
            if (this.isSpinning)
            {
                this.StopSpin();
            }
        }

        /// <summary>
        /// A duration of 0 picks the default auto-stop delay: 0.7 s, or 0.4 s in auto mode. A
        /// negative duration schedules no stop, leaving it to a later call.
        /// </summary>
        public void StartSpin(float duration = 0f)
        {
            if (!this.isIdle)
            {
                return;
            }
            this.SwitchState(State.SpinStarting);
            if (duration == 0f)
            {
                duration = 0.7f;
                if (Singleton<LaBaModel>.Instance.IsAuto)
                {
                    duration = 0.4f;
                }
            }
            float time = 0f;
            this.currentReelIndex = 0;
            Sequence sequence = DOTween.Sequence();
            foreach (Reel reel in this.reels)
            {
                sequence.Append(TweenUtil.Tween(time, new TweenCallback(reel.Spin), null));
            }
            float num2 = 0.2f;
            if (Singleton<LaBaModel>.Instance.IsAuto)
            {
                num2 = 0.1f;
            }
            // After 0.2 s (0.1 s in auto), which is the time SymbolHolder.Accelerate takes to
            // reach full speed, the state turns to Spinning so that Stop() is accepted.
            Extension.Append(sequence, num2 - time, null, new TweenCallback(this.OnIntroComplete));
            if (duration > 0f)
            {
                DelayedTask.Instance.AddDelayedTask(new DelayedTask.DelayedTaskDelegate(this.StopSpin), duration);
            }
        }

        /// <summary>
        /// Stops reels from currentReelIndex on, each 0.3 s after the previous one; with three
        /// reels and index 0 they stop at 0, 0.3 and 0.6 s. The state is not changed here; the last
        /// reel's Stop sets Idle.
        /// </summary>
        public void StopSpin()
        {
            float num = 0.3f;
            for (int i = this.currentReelIndex; i < this.reels.Length; i++)
            {
                // Invoke calls Reel.Stop by its name string, so renaming that method breaks this
                // without any compile error.
                this.reels[i].Invoke("Stop", (i - this.currentReelIndex) * num);
            }
        }

        private void OnIntroComplete()
        {
            this.SwitchState(State.Spinning);
        }

        private void SwitchState(State newState)
        {
            Singleton<LaBaModel>.Instance.state = newState;
        }

        public bool isIdle
        {
            get
            {
                return (Singleton<LaBaModel>.Instance.state == State.Idle);
            }
        }

        public bool isSpinning
        {
            get
            {
                return (Singleton<LaBaModel>.Instance.state == State.Spinning);
            }
        }
    }
}
