/*
 * Tweens a check bar's width with DOTween, from the last requested state to the new one: 40 for
 * off and 99 for on. The text shows only after a move to on finishes. LastStatus keeps the
 * previous call's target.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace SOLMEREN.Set
{
    public class ToggleControl : MonoBehaviour
    {
        public Text textOpen;
        public GameObject checkStatus;

        public void setCheckSprite(bool isOn)
        {
            // The text hides at once when turning off, but only appears in EndTween when turning
            // on.
            if (!isOn)
            {
                textOpen.gameObject.SetActive(false);
            }
            float num = isOn ? 99 : 40;
            // The start width comes from the previous target, not the bar's current width.
            // LastStatus starts false, so the first call starts at 40.
            float change = LastStatus ? 99 : 40;
            Tween t = DOTween.To(() => change, x => change = x, num, 0.3f);
            t.OnUpdate(() =>
            {
                UpdateTween(change);
            });
            // EndTween reads LastStatus when it runs, so it reflects the newest call's target.
            t.onComplete = EndTween;
            LastStatus = isOn;


        }

        private bool LastStatus;
        private void UpdateTween(float Num)
        {
            checkStatus.GetComponent<RectTransform>().sizeDelta = new Vector2(Num, checkStatus.GetComponent<RectTransform>().sizeDelta.y);
        }

        private void EndTween()
        {
            textOpen.gameObject.SetActive(LastStatus);
        }
    }
}
