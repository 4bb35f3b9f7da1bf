/*
 * One symbol slot on a reel. Reel.FixedUpdate reads its speed to scroll it, Accelerate ramps that
 * speed up, and Stop halts it and eases it onto a row.
 */
namespace SOLMEREN.LaBa
{
    using DG.Tweening;
    using UnityEngine;

    public class SymbolHolder : MonoBehaviour
    {
        [HideInInspector]
        public UISprite Sprite;
        [HideInInspector]
        public UILabel Label;
        [HideInInspector]
        public float speed;

        private void Awake()
        {
            // Reel.Stop writes to the sprite when one is present and to the label otherwise.
            this.Sprite = base.GetComponent<UISprite>();
            this.Label = base.GetComponent<UILabel>();
        }

        internal void Accelerate(float destSpeed)
        {
            float duration = 0.2f;
            if (Singleton<LaBaModel>.Instance.IsAuto)
            {
                duration = 0.1f;
            }
            DOTween.To(() => this.speed, delegate (float x) {
                this.speed = x;
            }, destSpeed, duration).SetEase<Tweener>(Ease.InSine);
        }

        internal void Stop(float destY)
        {
            // With speed at zero, Reel.FixedUpdate skips this holder, so only the tween moves it.
            DOTween.Kill(this.speed, false);
            this.speed = 0f;
            Tweener tween = base.transform.DOLocalMoveY(destY, 0.2f, false).SetEase<Tweener>(Ease.OutBack);
            tween.OnUpdate(delegate {
                // OutBack overshoots. If the holder dips below the reel bottom by 60 plus one row
                // (below -860 with row height 200 and three holders), it shifts up one reel length
                // and a new tween finishes the remaining time toward the matching target.
                if (this.y < ((base.transform.parent.GetComponent<Reel>().maxY - 60f) - base.transform.parent.GetComponent<Reel>().spacing))
                {
                    this.y -= base.transform.parent.GetComponent<Reel>().maxY;
                    base.transform.DOLocalMoveY(destY - base.transform.parent.GetComponent<Reel>().maxY, 0.2f - tween.Elapsed(true), false).SetEase<Tweener>(Ease.OutBack);
                    tween.Kill(false);
                }
            });
        }

        public float y
        {
            get
            {
                return base.transform.localPosition.y;
            }
            set
            {
                base.transform.localPosition = new Vector3(0f, value, 0f);
            }
        }
    }
}
