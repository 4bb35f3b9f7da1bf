/*
 * Static helpers for starting animations. Tween builds a DOTween tween over a private float that
 * serves only as a timer for its start and complete callbacks. The NGUI helpers reuse or add a
 * tweener component on the target, overwrite its settings, reset it and play it forward, so a
 * second call on the same object restarts that component. TweenNumber drives iTween's ValueTo,
 * which reports each value by calling a named method on the object.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace SOLMEREN.Lib {
    public class TweenUtil {
        public static DG.Tweening.Tweener Tween(float duration = 0, DG.Tweening.TweenCallback onStart = null, DG.Tweening.TweenCallback onComplete = null) {
            float value = 0;
            // Durations at or below 0.01 become 0.01, so a call with the default 0 still runs for
            // a tiny moment and fires onComplete.
            if (duration <= 0.01f) {
                duration = 0.01f;
            }
            // The float goes from 0 to 1 and nothing reads it; the tween matters only for its
            // timing and callbacks.
            DG.Tweening.Tweener tween = DG.Tweening.DOTween.To(() => { return value; }, x => value = x, 1, duration);
            if (onStart != null) {
                tween.OnStart(onStart);
            }
            if (onComplete != null) {
                tween.OnComplete(onComplete);
            }

            // Returned so callers can chain more settings or kill it.
            return tween;
        }
        public static void TweenMove(GameObject go, Vector3 from, Vector3 to, float time, float delay = 0f, UITweener.Style moveStyle = UITweener.Style.Once, UITweener.Method method = UITweener.Method.EaseInOut, EventDelegate.Callback callBack = null) {
            // An existing TweenPosition is reused, so overlapping calls on one object share one
            // component and the later call's settings win.
            TweenPosition tween = go.GetComponent<TweenPosition>();
            if (tween == null) {
                tween = go.AddComponent<TweenPosition>();
            }
            tween.from = from;
            tween.to = to;
            tween.duration = time;
            tween.delay = delay;
            tween.method = method;
            tween.style = moveStyle;
            //重置
            tween.ResetToBeginning();
            // The reset just above puts the tween back at its start, so a reused component plays
            // from the beginning instead of resuming where it stopped.
            tween.enabled = true;
            // Only the move helper takes a finish callback; the scale, rotation and alpha helpers
            // leave the component's finish callbacks as they are.
            tween.SetOnFinished(callBack);
            tween.PlayForward();
        }

        public static void TweenScale(GameObject go, Vector3 from, Vector3 to, float time, float delay = 0f, UITweener.Style moveStyle = UITweener.Style.Once, UITweener.Method method = UITweener.Method.EaseInOut) {
            TweenScale tween = go.GetComponent<TweenScale>();
            if (tween == null) {
                tween = go.AddComponent<TweenScale>();
            }
            tween.from = from;
            tween.to = to;
            tween.duration = time;
            tween.delay = delay;
            tween.method = method;
            tween.style = moveStyle;
            //重置
            tween.ResetToBeginning();
            tween.enabled = true;
            tween.PlayForward();
        }

        public static void TweenRotation(GameObject go, float from, float to, float time, float delay = 0f, UITweener.Style moveStyle = UITweener.Style.Once, UITweener.Method method = UITweener.Method.EaseInOut) {
            TweenRotation tween = go.GetComponent<TweenRotation>();
            if (tween == null) {
                tween = go.AddComponent<TweenRotation>();
            }
            // Rotation is only about the z axis: from and to are z angles, with x and y fixed at
            // zero.
            tween.from = new Vector3(0, 0, from);
            tween.to = new Vector3(0, 0, to);
            tween.duration = time;
            tween.delay = delay;
            tween.method = method;
            tween.style = moveStyle;
            //重置
            tween.ResetToBeginning();
            tween.enabled = true;
            tween.PlayForward();
        }

        public static void TweenAlpha(GameObject go, float from, float to, float time,
            float delay = 0f, UITweener.Style moveStyle = UITweener.Style.Once,
            UITweener.Method method = UITweener.Method.EaseInOut) {
            TweenAlpha tween = go.GetComponent<TweenAlpha>();
            if (tween == null) {
                tween = go.AddComponent<TweenAlpha>();
            }
            tween.from = from;
            tween.to = to;
            tween.duration = time;
            tween.delay = delay;
            tween.method = method;
            tween.style = moveStyle;
            //重置
            tween.ResetToBeginning();
            tween.enabled = true;
            tween.PlayForward();
        }

        public static void TweenNumber(GameObject go, float from, float to, float time,float delay = 0f,
            iTween.LoopType moveStyle = iTween.LoopType.loop, iTween.EaseType method = iTween.EaseType.linear) {

            Hashtable ht = new Hashtable();
            ht.Add("from", from);
            ht.Add("to", to);
            ht.Add("time", time);
            ht.Add("delay", delay);
            ht.Add("easeType", method);
            // The default loop type is loop, so unless the caller passes another type the value
            // starts again from 'from' after each run.
            ht.Add("loopType", moveStyle);
            // iTween calls the method named TweenNumberUpdate on go on each update with the
            // current value, so go needs a component that defines it.
            ht.Add("onupdate", "TweenNumberUpdate");
            ht.Add("onupdatetarget", go);
            
            iTween.ValueTo(go, ht);
        }
    }
}
