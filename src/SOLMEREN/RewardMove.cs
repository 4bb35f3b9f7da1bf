/*
 * Animates a cloned reward object into a RewardMove panel under the UI canvas. It holds at full
 * scale, moves it to endPosition, then shrinks it away. Afterwards it plays a drop sound, closes
 * the panel and invokes the callback. ShowList starts one such animation per reward with staggered
 * delays and schedules one final callback.
 */
using SOLMEREN.Lib;
using SOLMEREN.Common.Model;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SOLMEREN
{
    public class RewardMove : BasePanel
    {
        /// <summary>
        /// 获得奖励位移策划播放效果(只掉落一个奖励)
        /// </summary>
        /// <param name="RewardTmp">掉落模板</param>
        /// <param name="endPosition">掉落结束坐标</param>
        /// <param name="speed">过程时间，from为本地坐标,为永久停留</param>
        /// <param name="delay">延迟几秒播放</param>
        /// <param name="callback">掉落回调</param>
        /// <param name="ScaleMaxSize">放大最大尺寸</param>
        /// <param name="ScaleMinSize">结束时缩小到的尺寸</param>
        /// <param name="ScaleOnMoving">移动时是否放大缩小，默认否，移动完成后，再放大缩小</param>

        public static void Show(GameObject RewardTmp, Vector3 endPosition, float speed = 1f, float delay = 0f, EventDelegate.Callback callback = null, SoundCommon.ItemDropSound ItemDropSound = SoundCommon.ItemDropSound.None, float ScaleMaxSize = 1f, float ScaleMinSize = 0.5f, bool ScaleOnMoving = false)
        {
            // Both durations are clamped to at least 0.1 s, so a zero or negative delay becomes
            // 0.1.
            delay = delay > 0.1f ? delay : 0.1f;
            speed = speed > 0.1f ? speed : 0.1f;
            RewardMove This = (RewardMove)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.RewardMove, false, true);
            This.transform.SetParent(UIManager.GetInstance.CanvasTransform);
            // The clone starts at the template's world position but is parented to the panel, so
            // its local position is measured from the panel.
            GameObject Reward = (GameObject)Object.Instantiate(RewardTmp);
            Reward.transform.parent = This.transform;
            Reward.transform.position = RewardTmp.transform.position;
            Reward.transform.localEulerAngles = Vector3.zero;
            Reward.transform.localScale = Vector3.one * ScaleMaxSize;
            Reward.SetActive(true);
            // The coroutine runs on the panel, so it stops when the panel object is disabled or
            // destroyed.
            This.StartCoroutine(This.Amin(Reward, endPosition, speed, delay, callback, ItemDropSound, ScaleMaxSize, ScaleMinSize, ScaleOnMoving));
        }

        IEnumerator Amin(GameObject Reward, Vector3 endPosition, float speed = 1f, float delay = 0f, EventDelegate.Callback callback = null, SoundCommon.ItemDropSound ItemDropSound = SoundCommon.ItemDropSound.None, float ScaleMaxSize = 1f, float ScaleMinSize = 0.5f, bool ScaleOnMoving = false)
        {
            // Existing tweens on the clone are reused and set up again rather than added twice.
            TweenScale ThisTweenScale = Reward.GetComponent<TweenScale>() ? Reward.GetComponent<TweenScale>() : Reward.AddComponent<TweenScale>();
            ThisTweenScale.style = UITweener.Style.Once;
            ThisTweenScale.delay = 0f;
            ThisTweenScale.duration = delay;
            ThisTweenScale.from = Reward.transform.localScale;
            // Show has already set the scale to ScaleMaxSize, so this phase holds that size for
            // delay seconds.
            ThisTweenScale.to = Vector3.one * ScaleMaxSize;
            ThisTweenScale.ResetToBeginning();
            ThisTweenScale.enabled = true;
            ThisTweenScale.PlayForward();
            TweenPosition ThisTweenPosition = Reward.GetComponent<TweenPosition>() ? Reward.GetComponent<TweenPosition>() : Reward.AddComponent<TweenPosition>();
            ThisTweenPosition.style = UITweener.Style.Once;
            // The move starts after delay and lasts speed seconds, from the clone's local position
            // to endPosition.
            ThisTweenPosition.delay = delay;
            ThisTweenPosition.duration = speed;
            ThisTweenPosition.from = Reward.transform.localPosition;
            ThisTweenPosition.to = endPosition;
            ThisTweenPosition.ResetToBeginning();
            ThisTweenPosition.enabled = true;
            ThisTweenPosition.PlayForward();
            yield return new WaitForSeconds(delay);
            // With ScaleOnMoving, the clone shrinks to ScaleMinSize while it moves. Otherwise it
            // keeps full size until it arrives.
            if (ScaleOnMoving)
            {
                ThisTweenScale.delay = 0f;
                ThisTweenScale.duration = speed;
                ThisTweenScale.from = Reward.transform.localScale;
                ThisTweenScale.to = Vector3.one * ScaleMinSize;
                ThisTweenScale.ResetToBeginning();
                ThisTweenScale.enabled = true;
                ThisTweenScale.PlayForward();
            }
            yield return new WaitForSeconds(speed);
            ThisTweenScale.delay = 0f;
            ThisTweenScale.duration = 0.2f;
            ThisTweenScale.from = Reward.transform.localScale;
            // Final 0.2 s shrink to 0.2 of unit scale. Total run time is delay + speed + 0.2; for
            // example 0.3 + 1 + 0.2 = 1.5 s.
            ThisTweenScale.to = Vector3.one * 0.2f;
            ThisTweenScale.ResetToBeginning();
            ThisTweenScale.enabled = true;
            ThisTweenScale.PlayForward();
            yield return new WaitForSeconds(0.2f);
            SoundCommon.PlayItemDropSound(ItemDropSound);
            // The panel is closed before the callback runs.
            UIManager.GetInstance.CloseWin(this);
            if (callback != null)
            {
                callback();
            }
        }
        /// <summary>
        /// 立即播放连续奖励，自动销毁(只适用于有顺序的Reward列表)
        /// </summary>
        /// <param name="RewardTmpList">需要播放的Reward集合</param>
        /// <param name="endPosition">Reward集合统一目的地</param>
        /// <param name="time">播放时间周期，(播放时间周期 = 最后一个Reward动画表演时间 + 最后一个Reward停顿几秒 + 最后一个Reward消失几秒，最后触发回调)</param>
        /// <param name="interval">每个Reward之间的间隔</param>
        /// <param name="callback">结束回调</param>
        public static void ShowList(List<GameObject> RewardTmpList, Vector3 endPosition, float time = 3f, float interval = 0.3f, DelayedTask.DelayedTaskDelegate callback = null)
        {
            Vector3 endPosition2 = endPosition;
            Vector3 endPosition3 = Vector3.zero;
            // Travel time per reward is what remains of time after the staggered starts. Example:
            // time 3, interval 0.3 and 4 rewards give 3 - 1.2 = 1.8 s. Show raises any result
            // below 0.1 to 0.1.
            float time2 = time - interval * RewardTmpList.Count;
            for (int i = 0; i < RewardTmpList.Count; i++)
            {
                endPosition = endPosition3 == Vector3.zero ? endPosition2 : endPosition3;
                // Reward i starts after interval * i seconds, so 0, 0.3, 0.6 and 0.9 in the
                // example. Show raises the first to 0.1. The last reward then ends at 0.9 + 1.8 +
                // 0.2 = 2.9 s.
                Show(RewardTmpList[i], endPosition, time2, interval * (i), null, SoundCommon.ItemDropSound.Normal);
            }
            // The callback is timed from time alone, not from the rewards finishing, so a clamped
            // travel time can make the rewards end after it fires.
            DelayedTask.Instance.AddDelayedTask(callback, time);
        }
    }
}
