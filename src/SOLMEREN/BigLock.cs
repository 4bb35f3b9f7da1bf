/*
 * Shows a three-sprite lock effect by activating the sprites and this object, then replaying their
 * NGUI tweens from the start; hide only deactivates this object.
 */
using UnityEngine;

namespace SOLMEREN
{
    public class BigLock : MonoBehaviour
    {
        /// <summary>
        /// sprite1 needs both a TweenAlpha and a TweenScale component, while sprite2 and sprite3
        /// need only a TweenScale, or show fails on the missing component.
        /// </summary>
        public GameObject sprite1;
        public GameObject sprite2;
        public GameObject sprite3;

        void Start()
        {
            
        }

        public void show()
        {
            sprite1.SetActive(true);
            sprite2.SetActive(true);
            sprite3.SetActive(true);
            this.gameObject.SetActive(true);
            sprite1.GetComponent<TweenAlpha>().enabled = true;
            sprite1.GetComponent<TweenScale>().enabled = true;
            sprite2.GetComponent<TweenScale>().enabled = true;
            sprite3.GetComponent<TweenScale>().enabled = true;

            // Resetting before PlayForward makes each call of show replay the animation from its
            // first frame rather than from where an earlier show left it.
            sprite1.GetComponent<TweenAlpha>().ResetToBeginning();
            sprite1.GetComponent<TweenScale>().ResetToBeginning();
            sprite2.GetComponent<TweenScale>().ResetToBeginning();
            sprite3.GetComponent<TweenScale>().ResetToBeginning();

            sprite1.GetComponent<TweenAlpha>().PlayForward();
            sprite1.GetComponent<TweenScale>().PlayForward();
            sprite2.GetComponent<TweenScale>().PlayForward();
            sprite3.GetComponent<TweenScale>().PlayForward();
        }

        public void hide()
        {
            this.gameObject.SetActive(false);
        }
        


    }
}
