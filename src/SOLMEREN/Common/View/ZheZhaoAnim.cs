/*
 * Fades a mask in each time it is enabled. Awake makes sure SetScale and TweenAlpha components
 * exist and sets the tween to run linearly from 0 to alpha over 0.3 seconds. OnEnable rewinds and
 * restarts that tween.
 */
using UnityEngine;
using SOLMEREN.Lib;

namespace SOLMEREN.Common.View
{
	public class ZheZhaoAnim : MonoBehaviour
	{
        public float alpha = 0.8f;

        private void Awake()
        {
            SetScale setScale = gameObject.GetComponent<SetScale>();
            if (setScale == null)
                setScale = gameObject.AddComponent<SetScale>();

            TweenAlpha tweenAlpha = gameObject.GetComponent<TweenAlpha>();
            if (tweenAlpha == null)
                tweenAlpha = gameObject.AddComponent<TweenAlpha>();

            tweenAlpha.from = 0;
            tweenAlpha.to = alpha;
            tweenAlpha.animationCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            tweenAlpha.duration = 0.3f;
        }

        private void OnEnable()
        {
            TweenAlpha tweenAlpha = gameObject.GetComponent<TweenAlpha>();
            if (tweenAlpha != null)
            {
                tweenAlpha.ResetToBeginning();
                tweenAlpha.enabled = true;
            }
        }
    }
}
