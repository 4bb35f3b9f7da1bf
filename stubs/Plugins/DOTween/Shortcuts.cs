// Stands in for the DOTween plug-in: the Transform shortcuts (move, scale, jump, shake, punch, path) and path tweens.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// DOTween also offers CatmullRom and other path types; here every path is made of straight
    /// lines between its points.
    /// </summary>
    public enum PathType { Linear }

    public enum PathMode { Full3D }

    public enum OrientType { None, ToPath }

    public static class ShortcutExtensions
    {
        static Tweener Move(Transform t, float duration, Func<Vector3> get, Action<Vector3> set, Func<Vector3, float, Vector3> at)
        {
            return DOTween.Make(duration, t, () => { Vector3 s = get(); return f => set(at(s, f)); });
        }

        static Vector3 Lerp(Vector3 a, Vector3 b, float f) { return a + (b - a) * f; }

        /// <summary>
        /// Here and in the other shortcuts, snapping is ignored; DOTween rounds the values to whole
        /// numbers when it is true.
        /// </summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Move(target, duration, () => target.localPosition, v => target.localPosition = v, (s, f) => Lerp(s, endValue, f));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Move(target, duration, () => target.localPosition, v => target.localPosition = v,
                (s, f) => { Vector3 p = target.localPosition; p.y = s.y + (endValue - s.y) * f; return p; });
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Move(target, duration, () => target.position, v => target.position = v,
                (s, f) => { Vector3 p = target.position; p.y = s.y + (endValue - s.y) * f; return p; });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Move(target, duration, () => target.localScale, v => target.localScale = v, (s, f) => Lerp(s, endValue, f));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, Vector3.one * endValue, duration);
        }

        public static Tweener DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            return Move(target, duration, () => target.localPosition, v => target.localPosition = v, (s, f) =>
            {
                float j = f * Math.Max(numJumps, 1) % 1f;
                return Lerp(s, endValue, f) + Vector3.up * (f >= 1f ? 0f : jumpPower * 4f * j * (1f - j));
            });
        }

        /// <summary>
        /// Vibrato and randomness are ignored here: each frame draws a fresh random offset,
        /// shrinking linearly when fadeOut is set, whereas DOTween uses vibrato to set how often
        /// the shake changes direction.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            return Move(target, duration, () => target.localPosition, v => target.localPosition = v, (s, f) =>
            {
                float k = f >= 1f ? 0f : fadeOut ? 1f - f : 1f;
                return s + new Vector3(strength.x * UnityEngine.Random.Range(-1f, 1f), strength.y * UnityEngine.Random.Range(-1f, 1f), strength.z * UnityEngine.Random.Range(-1f, 1f)) * k;
            });
        }

        /// <summary>
        /// Elasticity is ignored here; DOTween uses it to set how far the punch swings back past
        /// the start.
        /// </summary>
        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            return Move(target, duration, () => target.localEulerAngles, v => target.localEulerAngles = v,
                (s, f) => s + punch * ((1f - f) * (float)Math.Sin(f * Math.Max(vibrato, 1) * Math.PI)));
        }

        /// <summary>
        /// Resolution and gizmoColor have no effect here.
        /// </summary>
        public static TweenerCore<Vector3, Path, PathOptions> DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            var tw = new TweenerCore<Vector3, Path, PathOptions> { duration = duration, plugOptions = new PathOptions() };
            tw.setup = () =>
            {
                var p = new Path(target.localPosition, path);
                return f =>
                {
                    Vector3 v = p.At(f);
                    if (tw.plugOptions.orientType == OrientType.ToPath && p.At(Math.Min(f + 0.01f, 1f)) - v != Vector3.zero)
                    {
                        target.localRotation = Quaternion.LookRotation(p.At(Math.Min(f + 0.01f, 1f)) - v);
                    }
                    target.localPosition = v;
                };
            };
            return DOTween.Add(tw, target);
        }

        public static int DOKill(this Transform target, bool complete = false) { return DOTween.Kill(target, complete); }

        public static int DOPause(this Transform target) { return DOTween.Each(target, t => t.playing = false); }
    }
}

namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener
    {
        public TPlugOptions plugOptions;
    }
}

namespace DG.Tweening.Plugins.Options
{
    public class PathOptions
    {
        public OrientType orientType;
    }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    // A polyline from the start point through the given points, walked at an even speed.
    public class Path
    {
        readonly Vector3[] pts;
        readonly float[] acc;

        internal Path(Vector3 start, Vector3[] points)
        {
            pts = new Vector3[points.Length + 1];
            pts[0] = start;
            points.CopyTo(pts, 1);
            acc = new float[pts.Length];
            for (int i = 1; i < pts.Length; i++)
            {
                acc[i] = acc[i - 1] + (pts[i] - pts[i - 1]).magnitude;
            }
        }

        internal float Length { get { return acc[acc.Length - 1]; } }

        internal Vector3 At(float f)
        {
            float d = Length * Math.Max(0f, Math.Min(f, 1f));
            for (int i = 1; i < pts.Length; i++)
            {
                if (d <= acc[i] && acc[i] > acc[i - 1])
                {
                    return pts[i - 1] + (pts[i] - pts[i - 1]) * ((d - acc[i - 1]) / (acc[i] - acc[i - 1]));
                }
            }
            return pts[pts.Length - 1];
        }
    }
}
