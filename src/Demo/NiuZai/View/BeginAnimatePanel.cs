/*
 * Plays the opening versus animation: two figures and two bars slide in from opposite sides while
 * a VS mark scales up over a background, an effect flashes, and then the figures settle at their
 * final spots. Parts are hidden by moving them to a far-off position rather than by deactivating
 * them. Timing comes from tweens plus delayed tasks on GlobalTaskQueue, so BeginAnimate can be
 * called again to replay the animation.
 */
using Demo.Common.Network;
using Demo.Lib;
using Demo.NiuZai.Model;
using Demo.NiuZai.Network;
using System.Collections.Generic;
using UnityEngine;

namespace Demo.NiuZai.View
{
    public class BeginAnimatePanel : MonoBehaviour
    {
        public GameObject redMan;
        public GameObject blueMan;
        public GameObject redBar;
        public GameObject blueBar;
        public GameObject VS;
        public GameObject huoBg;
        public GameObject bg;
        public GameObject fx;

        /// <summary>
        /// Off-screen position used to hide a part; anything placed here is out of view while its
        /// GameObject stays active.
        /// </summary>
        Vector3 faraway = new Vector3(10000f, 0, 0);
        /// <summary>
        /// Each figure path lists a start, a centre and a final position; moveMan tweens index 0 to
        /// 1 and manMoveToNormalPos tweens 1 to 2, while the bar paths have only a start and an
        /// end.
        /// </summary>
        List<Vector3> redManPath = new List<Vector3>() { new Vector3(-1100, 190), new Vector3(-320, 190), new Vector3(-660, 350) };
        List<Vector3> redBarPath = new List<Vector3>() { new Vector3(-1400, 100), new Vector3(-250, 100) };
        List<Vector3> blueManPath = new List<Vector3>() { new Vector3(1100, -40), new Vector3(320, -40), new Vector3(660, 350) };
        List<Vector3> blueBarPath = new List<Vector3>() { new Vector3(1400, -100), new Vector3(250, -100) };

        // Use this for initialization
        void Start()
        {
            this.gameObject.SetActive(true);
            hideMan();
            hideOther();
            fx.SetActive(false);
        }


        /// <summary>
        /// 开始动画
        /// </summary>
        public void BeginAnimate()
        {
            moveMan();
            GlobalTaskQueue.AddTask(hideOther, 1f);
        }

        private void moveMan()
        {
            SoundNiuZai.PlayBegin();

            VS.transform.localPosition = Vector3.zero;
            bg.transform.localPosition = Vector3.zero;

            TweenUtil.TweenMove(redMan, redManPath[0], redManPath[1], .2f, 0, UITweener.Style.Once, UITweener.Method.EaseInOut);
            TweenUtil.TweenMove(blueMan, blueManPath[0], blueManPath[1], .2f, 0, UITweener.Style.Once, UITweener.Method.EaseInOut);

            TweenUtil.TweenMove(redBar, redBarPath[0], redBarPath[1], .2f, 0, UITweener.Style.Once, UITweener.Method.EaseInOut);
            TweenUtil.TweenMove(blueBar, blueBarPath[0], blueBarPath[1], .2f, 0, UITweener.Style.Once, UITweener.Method.EaseInOut);

            TweenUtil.TweenScale(VS, Vector3.zero, Vector3.one, 0.2f, 0.1f, UITweener.Style.Once, UITweener.Method.EaseInOut);
            // Relative timeline from this call: the slides and the VS scale finish by about 0.3,
            // fx shows at 0.2 and hides at 1.0, and the figures move on at 0.8. Bars, VS and
            // background are hidden at 0.9, and again by BeginAnimate's task at 1.0.
            GlobalTaskQueue.AddTask(showFx, .2f);
            GlobalTaskQueue.AddTask(hideFx, 1f);

            GlobalTaskQueue.AddTask(manMoveToNormalPos, .8f );
            GlobalTaskQueue.AddTask(hideOther, .8f + .1f );

        }

        private void showFx()
        {
            fx.SetActive(true);
        }
        private void hideFx()
        {
            fx.SetActive(false);
        }

        private void manMoveToNormalPos()
        {
            // The figures end at path index 2 and hideOther does not touch them, so they stay
            // visible after the animation; only hideMan, called from Start, moves them away.
            TweenUtil.TweenMove(redMan, redManPath[1], redManPath[2], .1f, 0, UITweener.Style.Once, UITweener.Method.EaseInOut);
            TweenUtil.TweenMove(blueMan, blueManPath[1], blueManPath[2], .1f, 0, UITweener.Style.Once, UITweener.Method.EaseInOut);


        }

        private void hideMan() {
            redMan.transform.localPosition = faraway;
            blueMan.transform.localPosition = faraway;
        }

        private void hideOther()
        {
            redBar.transform.localPosition = faraway;
            blueBar.transform.localPosition = faraway;
            VS.transform.localPosition = faraway;
            bg.transform.localPosition = faraway;
        }

    }
}
