using DG.Tweening;

namespace SOLMEREN.Lib
{
    public static class Extension
    {
        /// <summary>Appends a wait of the given length with callbacks at its start and end.</summary>
        public static Sequence Append(Sequence sequence, float duration, TweenCallback onStart, TweenCallback onComplete)
        {
            return sequence.Append(TweenUtil.Tween(duration, onStart, onComplete));
        }
    }
}
