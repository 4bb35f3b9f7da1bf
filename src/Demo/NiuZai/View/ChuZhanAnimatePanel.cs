/*
 * Slides a banner across the screen showing one of two sprites: type 0 for ChuZhan, anything else
 * for KaiZhan. DoAnimate plays a sound, tweens the panel from x -1440 to the centre over 0.4, and
 * queues moveOut after 1. moveOut slides the banner on to x 1440, so it ends off-screen on the
 * opposite side.
 */
using Demo.Lib;
using Demo.NiuZai.Model;
using UnityEngine;

namespace Demo.NiuZai.View
{
    public class ChuZhanAnimatePanel : MonoBehaviour
    {
        public UISprite sprite;


        // Use this for initialization
        void Start()
        {
           this.gameObject.SetActive(true);
        }

        public void ChuZhan()
        {
            DoAnimate(0);
        }

        public void KaiZhan()
        {
            DoAnimate(1);
        }

        public void DoAnimate(int type =0)
        {
            SoundNiuZai.PlayDangdang();
            if (type == 0)
            {
                sprite.spriteName = "zi-chuzhan";
            }
            else {
                sprite.spriteName = "zi-kaizhan";
            }

            TweenUtil.TweenMove(this.gameObject, new Vector3(-1440, 0, 0), Vector3.zero, .4f, 0, UITweener.Style.Once, UITweener.Method.EaseInOut);
            GlobalTaskQueue.AddTask(moveOut, 1f);

        }

        private void moveOut()
        {
            TweenUtil.TweenMove(this.gameObject, Vector3.zero, new Vector3(1440, 0, 0), .4f, 0, UITweener.Style.Once, UITweener.Method.EaseInOut);
           
        }

        
    }
}
