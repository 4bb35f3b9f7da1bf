/*
 * Draws a coin stack as a UISprite whose height and vertical centre follow a score, animated
 * through iTween.ValueTo. SetScore clamps the scaled score to 1..60 units. It then starts a tween
 * that calls OnUpdateTween on each step and ValueEnd at the end, and returns the final height in
 * pixels.
 */
using Demo.Buyu.Model;
using UnityEngine;

namespace Demo.Buyu.View
{
    public class JinbiShow : MonoBehaviour
    {

        void Start()
        {

        }
        private float showScore;
        /// <summary>
        /// Pixels per unit of showScore.
        /// </summary>
        private float jinbiHeight = 6.0f;

        private void OnUpdateTween(float value)
        {

            this.gameObject.GetComponent<UISprite>().height = (int)(value * jinbiHeight);
            // y is kept at half the height, so the sprite's centre sits at half its height above
            // the parent origin.
            transform.localPosition = new Vector3 (transform.localPosition.x, value *jinbiHeight/2.0f);
        }

        private void ValueEnd()
        {
            this.gameObject.GetComponent<UISprite>().height = (int)(showScore * jinbiHeight);
            transform.localPosition = new Vector3(transform.localPosition.x, showScore * jinbiHeight / 2.0f);
        }

        public float SetScore(long score, bool needAnimation = true, int cannonType = 0)
        {
            // For zero the height is set to 0 and no tween runs; the return value still uses the
            // previous showScore.
            if (score == 0)
            {
                this.gameObject.GetComponent<UISprite>().height = 0;
            }
            else
            {
                // For example, a score of 1000 with a bullet type entry of 10 gives 50 units,
                // which is a final height of 300.
                showScore = score/2/GameCommon.BulletTypeArray[cannonType];
                if (showScore < 1.0f)
                {
                    showScore = 1.0f;
                }
                if (showScore > 60.0f)
                {
                    showScore = 60.0f;
                }
                // needAnimation false passes a time of 0 instead of 0.5 s.
                float time = needAnimation ? 0.5f : 0;
                iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", showScore,
                                                "time", time, "onupdate", "OnUpdateTween",
                                                "onupdatetarget", this.gameObject, "oncomplete", 
                                                "ValueEnd", "oncompletetarget", this.gameObject));
                
            }
            return showScore * jinbiHeight;

        }
    }
}
