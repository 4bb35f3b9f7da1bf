/*
 * Animates an animal model through its legacy Animation component. Update plays idle at random
 * intervals unless isDancing is set, and PlayDancing runs the dance clip as a sequence that
 * reschedules itself.
 */
using UnityEngine;
using Demo.ForestBall.View;
using Demo.Lib;

namespace Demo.ForestBall.View
{
    public class AnimalModel : MonoBehaviour
    {
        public int danceFrame;
        public bool isDancing;

        private Animation m_animation;
        private int frame = 0;
        private int intervalFrame = 60;
        private int danceTimes = 0;

        /// <summary>
        /// Forces 30 fps, then cross-fades only to a clip that exists and is not already playing,
        /// so repeated calls don't restart it.
        /// </summary>
        protected void animate(string action)
        {
            Application.targetFrameRate = 30;
            m_animation = this.gameObject.GetComponent<Animation>();
            bool test = m_animation.IsPlaying(action);

            if (test)
            {
                return;
            }
            AnimationClip clip = m_animation.GetClip(action);

            if (clip != null)
            {
                m_animation.CrossFade(action);
            }
        }

        public void PlayIdel()
        {
            animate("idel");
        }

        /// <summary>
        /// Plays twice, rescheduling itself after danceFrame/30 seconds (a danceFrame of 60 gives 2
        /// s). The third call resets the count and clears isDancing, which lets idle play again.
        /// </summary>
        public void PlayDancing()
        {
            if (danceTimes < 2)
            {
                isDancing = true;
                animate("dancing");
                danceTimes++;
                GlobalTaskQueue.AddTask(() =>
                {
                    PlayDancing();
                }, (float)danceFrame / 30);
            }
            else
            {
                danceTimes = 0;
                isDancing = false;
            }
            
        }

        void Update()
        {
            frame++;
            if (frame % intervalFrame == 0 && isDancing == false)
            {
                PlayIdel();
                // The next idle comes after 150 to 299 frames; the first one waits 60.
                intervalFrame = Random.Range(150, 300);
            }
        }
    }
}
