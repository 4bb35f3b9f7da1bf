// Stands in for the LeanTween plug-in: moves, spline moves and value tweens of a GameObject on the frame clock (on the DOTween stand-in's runner).
using System;
using DG.Tweening;
using DG.Tweening.Plugins.Core.PathCore;
using UnityEngine;

public enum LeanTweenType { linear }

public class LTDescr
{
    internal Tweener tween;
    internal bool orientToPath;

    public LTDescr setDelay(float delay) { tween.delay = delay; return this; }
    public LTDescr setEase(LeanTweenType easeType) { return this; }
    public LTDescr setTime(float time) { tween.duration = time; return this; }
    public LTDescr setOrientToPath(bool doesOrient) { orientToPath = doesOrient; return this; }
    public LTDescr setOnComplete(Action onComplete) { tween.onComplete = () => onComplete(); return this; }
    public LTDescr setOnComplete(Action<object> onComplete, object onCompleteParam) { tween.onComplete = () => onComplete(onCompleteParam); return this; }
}

public class LeanTween
{
    static LTDescr Make(GameObject gameObject, float time, Func<LTDescr, Action<float>> setup)
    {
        var d = new LTDescr();
        d.tween = DOTween.Make(time, gameObject, () => setup(d));
        d.tween.lean = true;
        return d;
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Make(gameObject, time, d => { Vector3 s = t.localPosition; return f => t.localPosition = s + (to - s) * f; });
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Make(gameObject, time, d =>
        {
            float s = t.localPosition.x;
            return f => { Vector3 p = t.localPosition; p.x = s + (to - s) * f; t.localPosition = p; };
        });
    }

    /// <summary>
    /// Here straight lines run from the current position through every point; LeanTween draws a
    /// curve whose first and last points only steer it.
    /// </summary>
    public static LTDescr moveSplineLocal(GameObject gameObject, Vector3[] to, float time)
    {
        Transform t = gameObject.transform;
        return Make(gameObject, time, d =>
        {
            var path = new Path(t.localPosition, to);
            return f =>
            {
                Vector3 p = path.At(f), dir = path.At(Math.Min(f + 0.01f, 1f)) - p;
                if (d.orientToPath && dir != Vector3.zero)
                {
                    t.localRotation = Quaternion.LookRotation(dir);
                }
                t.localPosition = p;
            };
        });
    }

    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        return Make(gameObject, time, d => f => callOnUpdate(from + (to - from) * f));
    }

    static void Each(GameObject gameObject, Action<Tween> act) { DOTween.Each(gameObject, t => { if (t.lean) act(t); }); }

    public static void cancel(GameObject gameObject) { Each(gameObject, t => t.Kill()); }
    public static void pause(GameObject gameObject) { Each(gameObject, t => t.playing = false); }
    public static void resume(GameObject gameObject) { Each(gameObject, t => t.playing = true); }
}
