/*
 * Spawns a one-shot weapon effect under the water root and runs a timed sequence on it. The
 * LongWang model is paused, the two effect objects and animations switch on in stages, and about
 * one second later the model resumes and the instance destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Demo.LongGong.Model;

namespace Demo.LongGong.View
{
    public class HuoJianQiang : MonoBehaviour
    {
        public Animation m_animation;
        public GameObject fxZhuan;
        public GameObject fxCi;

        /// <summary>
        /// Both effect objects start hidden so the coroutine decides when each appears. The
        /// coroutine runs on this instance, so destroying the object also ends the sequence.
        /// </summary>
        void StartDo()
        {
            playAnimate("zhuan");
            fxCi.SetActive(false);
            fxZhuan.SetActive(false);
            StartCoroutine(showFx());
        }

        /// <summary>
        /// Timeline: at 0s pause and sound, at 0.2s the zhuan effect, at 0.5s the ci effect with
        /// its animation and hit reaction, at 1.0s resume and self-destroy. Resume comes before
        /// Destroy so the pause set at the start is lifted.
        /// </summary>
        IEnumerator showFx()
        {
            LongWang.GetOne().Pause();
            SoundLongGong.PlayHuoJianQiang();
            yield return new WaitForSeconds(0.2f);
            fxZhuan.SetActive(true);
            yield return new WaitForSeconds(0.3f);
            fxCi.SetActive(true);
            playAnimate("ci");
            LongWang.GetOne().PlayAttacked1();
            yield return new WaitForSeconds(0.5f);
            LongWang.GetOne().Resume();
            Destroy(gameObject);
        }

        /// <summary>
        /// CrossFade is only called when the clip exists, so a missing clip name is skipped.
        /// </summary>
        private void playAnimate(string action)
        {
            AnimationClip clip = m_animation.GetClip(action);
            if (clip != null)
            {
                m_animation.CrossFade(action);
            }
        }

        /// <summary>
        /// pos is local to the water root, and scale and rotation are reset so the prefab's own
        /// transform values do not carry over.
        /// </summary>
        public static void Show(Vector3 pos)
        {
            GameObject obj = Demo.Lib.GOManager.getOne().Get("WuQiMen/HuoJianQiang");
            GameObject ins = GameObject.Instantiate(obj) as GameObject;
            ins.transform.parent = Lib.GOManager.getOne().Get("3DGameObject/Water").transform;
            ins.transform.localPosition = pos;
            ins.transform.localScale = Vector3.one;
            ins.transform.localEulerAngles = Vector3.zero;

            ins.GetComponent<HuoJianQiang>().StartDo();
        }

    }
}
