/*
 * Plays a scale and fade tween each time the object is enabled. After one second it rewinds both
 * tweens and deactivates the object, so the next enable replays them from the start.
 */
using UnityEngine;
using System.Collections;
using Demo.Common.Model;
using Demo.Lib;


namespace Demo.Common.View
{
    public class ModeClick : MonoBehaviour
    {
        #region Mono
        void Start()
        {
        }
        void OnEnable()
        {
            gameObject.GetComponent<TweenScale>().enabled = true;
            gameObject.GetComponent<TweenAlpha>().enabled = true;
            StartCoroutine(Suicide());
        }
        void OnDisable()
        {
        }
        IEnumerator Suicide()
        {
            yield return new WaitForSeconds(1f);
            gameObject.GetComponent<TweenScale>().ResetToBeginning();
            gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
            gameObject.SetActive(false);
        }
        #endregion

    }
}
