/*
 * Spawns the JinGuBang effect prefab at a given horizontal position and drives a timed strike.
 * LongWang pauses, a sound plays, the screen shakes with a hit reaction, then LongWang resumes and
 * the instance is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Demo.LongGong.Model;

namespace Demo.LongGong.View
{
    public class JinGuBang : MonoBehaviour
    {
        public Animation m_animation;
        public GameObject fx, model;


        /// <summary>
        /// Timeline: sound at 0.3s, shake and hit reaction at 2.8s, resume and self-destroy at
        /// 4.0s. The 2.2s and 0.3s waits together make the 2.5s gap.
        /// </summary>
        IEnumerator showFx()
        {
            LongWang.GetOne().Pause();
            yield return new WaitForSeconds(0.3f);
            SoundLongGong.PlayJinGuBang();
            yield return new WaitForSeconds(2.2f);
            yield return new WaitForSeconds(0.3f);
            EnterPanel.Shake();
            LongWang.GetOne().PlayAttacked2();
            yield return new WaitForSeconds(1.2f);
            LongWang.GetOne().Resume();
            Destroy(gameObject);
        }

        private void playAnimate(string action)
        {
            AnimationClip clip = m_animation.GetClip(action);
            if (clip != null)
            {
                m_animation.CrossFade(action);
            }
        }

        public static void Show(Vector3 pos)
        {
            GameObject obj = Demo.Lib.GOManager.getOne().Get("WuQiMen/JinGuBang");
            GameObject ins = GameObject.Instantiate(obj) as GameObject;
            ins.transform.parent = Lib.GOManager.getOne().Get("3DGameObject/Water").transform;
            // Only pos.x is used: y is fixed at 540, and z becomes 0 through the two-argument
            // Vector3 constructor.
            ins.transform.localPosition = new Vector3(pos.x, 540);
            ins.transform.localScale = Vector3.one;
            ins.transform.localEulerAngles = Vector3.zero;
            ins.GetComponent<JinGuBang>().StartCoroutine(ins.GetComponent<JinGuBang>().showFx());
        }


    }
}
