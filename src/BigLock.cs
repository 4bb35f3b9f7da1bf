/*
 * Plays a lock effect. show activates three sprites and this object, then restarts their alpha and
 * scale tweens. hide only deactivates this object and leaves the sprites and tweens as they are.
 */
using UnityEngine;

public class BigLock : MonoBehaviour {
    public GameObject sprite1;
    public GameObject sprite2;
    public GameObject sprite3;

    // Use this for initialization
    void Start() {

    }

    public void show() {
        sprite1.SetActive(true);
        sprite2.SetActive(true);
        sprite3.SetActive(true);
        this.gameObject.SetActive(true);
        // The tweens are enabled, reset and then played forward. This restarts each one from its
        // start values on every call, even after an earlier run has finished.
        sprite1.GetComponent<TweenAlpha>().enabled = true;
        sprite1.GetComponent<TweenScale>().enabled = true;
        sprite2.GetComponent<TweenScale>().enabled = true;
        sprite3.GetComponent<TweenScale>().enabled = true;
        sprite1.GetComponent<TweenAlpha>().ResetToBeginning();
        sprite1.GetComponent<TweenScale>().ResetToBeginning();
        sprite2.GetComponent<TweenScale>().ResetToBeginning();
        sprite3.GetComponent<TweenScale>().ResetToBeginning();

        sprite1.GetComponent<TweenAlpha>().PlayForward();
        sprite1.GetComponent<TweenScale>().PlayForward();
        sprite2.GetComponent<TweenScale>().PlayForward();
        sprite3.GetComponent<TweenScale>().PlayForward();
    }

    public void hide() {
        this.gameObject.SetActive(false);
    }

}
