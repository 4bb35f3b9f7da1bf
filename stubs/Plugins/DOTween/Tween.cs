// Stands in for the DOTween plug-in: tweens, sequences and their settings, run on the engine's frame clock.
using System;
using System.Collections.Generic;
using DG.Tweening.Core.Easing;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only these three eases exist here; DOTween has many more, such as OutQuad.
    /// </summary>
    public enum Ease { Linear, InSine, OutBack }

    public abstract class Tween
    {
        public TweenCallback onComplete;
        internal TweenCallback onUpdate, onStart;
        internal object target;
        internal float duration, delay, time;
        internal int loops = 1;
        /// <summary>
        /// Tweens start Linear here, while DOTween's default ease is OutQuad unless its settings
        /// change it.
        /// </summary>
        internal Ease ease = Ease.Linear;
        internal bool playing = true, started, complete, killed, sequenced, lean;

        // Shows the tween at loop time lt (0..duration).
        internal abstract void Goto(float lt);

        internal float Length { get { return delay + duration * Math.Max(loops, 1); } }

        internal void SetTime(float t)
        {
            if (killed)
            {
                return;
            }
            time = t;
            float e = t - delay;
            if (e < 0f)
            {
                return;
            }
            if (!started)
            {
                started = true;
                onStart?.Invoke();
                if (killed)
                {
                    return;
                }
            }
            bool done = duration <= 0f || (loops >= 0 && e >= duration * Math.Max(loops, 1));
            Goto(done ? duration : e % duration);
            onUpdate?.Invoke();
            if (done && !complete && !killed)
            {
                complete = true;
                onComplete?.Invoke();
                if (complete && !sequenced)
                {
                    Stop(false);
                }
            }
        }

        public float Elapsed(bool includeLoops = true)
        {
            float e = Math.Max(0f, time - delay);
            return includeLoops || duration <= 0f ? e : e % duration;
        }

        internal void Stop(bool complete)
        {
            if (killed)
            {
                return;
            }
            if (complete && !this.complete)
            {
                SetTime(loops < 0 ? delay + duration : Length);
                if (!this.complete)
                {
                    this.complete = true;
                    onComplete?.Invoke();
                }
            }
            killed = true;
            DOTween.active.Remove(this);
        }

        public void Restart()
        {
            if (killed)
            {
                return;
            }
            complete = false;
            playing = true;
            SetTime(0f);
        }
    }

    public class Tweener : Tween
    {
        internal Func<Action<float>> setup;
        Action<float> apply;

        internal override void Goto(float lt)
        {
            if (apply == null)
            {
                apply = setup();
            }
            apply(Easing.Evaluate(ease.ToString(), duration > 0f ? lt / duration : 1f));
        }
    }

    /// <summary>
    /// Only Append exists here; DOTween sequences also offer Join, Insert, Prepend and intervals.
    /// </summary>
    public sealed class Sequence : Tween
    {
        readonly List<Tween> items = new List<Tween>();
        readonly List<float> starts = new List<float>();

        public Sequence Append(Tween t)
        {
            DOTween.active.Remove(t);
            t.sequenced = true;
            starts.Add(duration);
            items.Add(t);
            duration += t.Length;
            return this;
        }

        internal override void Goto(float lt)
        {
            for (int i = 0; i < items.Count && !killed; i++)
            {
                if (lt >= starts[i] && !items[i].complete)
                {
                    items[i].SetTime(lt - starts[i]);
                }
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();
        static Runner runner;

        sealed class Runner : MonoBehaviour
        {
            void Update() { Step(Time.deltaTime); }
        }

        internal static T Add<T>(T t, object target) where T : Tween
        {
            t.target = target;
            active.Add(t);
            if (runner == null)
            {
                var go = new GameObject("[DOTween]");
                go.hideFlags = HideFlags.HideInHierarchy;
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<Runner>();
            }
            return t;
        }

        internal static void Step(float dt)
        {
            foreach (Tween t in active.ToArray())
            {
                if (t.killed || !t.playing)
                {
                    continue;
                }
                if (t.target is UnityEngine.Object o && o == null)
                {
                    t.killed = true;
                    active.Remove(t);
                    continue;
                }
                try
                {
                    t.SetTime(t.time + dt);
                }
                catch (Exception e)
                {
                    Debug.LogError(e.ToString());
                    t.Kill();
                }
            }
        }

        internal static int Each(object targetOrId, Action<Tween> act)
        {
            int n = 0;
            foreach (Tween t in active.ToArray())
            {
                if (!t.killed && t.target != null && t.target.Equals(targetOrId))
                {
                    act(t);
                    n++;
                }
            }
            return n;
        }

        internal static Tweener Make(float duration, object target, Func<Action<float>> setup)
        {
            return Add(new Tweener { duration = duration, setup = setup }, target);
        }

        public static Tweener To(Core.DOGetter<float> getter, Core.DOSetter<float> setter, float endValue, float duration)
        {
            return Make(duration, null, () => { float s = getter(); return f => setter(s + (endValue - s) * f); });
        }

        public static Tweener To(Core.DOGetter<int> getter, Core.DOSetter<int> setter, int endValue, float duration)
        {
            return Make(duration, null, () => { int s = getter(); return f => setter((int)Math.Round(s + (endValue - s) * (double)f, MidpointRounding.AwayFromZero)); });
        }

        public static Tweener To(Core.DOGetter<long> getter, Core.DOSetter<long> setter, long endValue, float duration)
        {
            return Make(duration, null, () => { long s = getter(); return f => setter((long)Math.Round(s + (endValue - s) * (double)f, MidpointRounding.AwayFromZero)); });
        }

        public static Sequence Sequence() { return Add(new Sequence(), null); }

        public static int Kill(object targetOrId, bool complete = false) { return Each(targetOrId, t => t.Kill(complete)); }
    }

    // An extension, so that killing a tween that was never made (null) does nothing.
    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false) { t?.Stop(complete); }
        public static bool IsActive(this Tween t) { return t != null && !t.killed; }
    }

    public static class TweenSettings
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        /// <summary>
        /// Every loop restarts from the beginning here; DOTween's SetLoops also takes a LoopType,
        /// such as Yoyo or Incremental.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening.Core.Easing
{
    // Ease curves shared by the tween stand-ins; the name is the curve without any "ease" prefix, any case.
    internal static class Easing
    {
        internal static float Evaluate(string name, float t)
        {
            const float s = 1.70158f, pi = (float)Math.PI;
            name = name.ToLowerInvariant();
            if (name.StartsWith("ease"))
            {
                name = name.Substring(4);
            }
            switch (name)
            {
                case "insine": return 1f - (float)Math.Cos(t * pi / 2f);
                case "outsine": return (float)Math.Sin(t * pi / 2f);
                case "inback": return t * t * ((s + 1f) * t - s);
                case "outback": t -= 1f; return 1f + t * t * ((s + 1f) * t + s);
                case "outcubic": t = 1f - t; return 1f - t * t * t;
                case "inoutcubic": return t < 0.5f ? 4f * t * t * t : 1f - (float)Math.Pow(2f - 2f * t, 3) / 2f;
                case "inoutquad": return t < 0.5f ? 2f * t * t : 1f - (2f - 2f * t) * (2f - 2f * t) / 2f;
                case "inelastic": return t <= 0f || t >= 1f ? t : -(float)(Math.Pow(2, 10 * t - 10) * Math.Sin((10 * t - 10.75) * 2 * Math.PI / 3));
                default: return t;
            }
        }
    }
}
