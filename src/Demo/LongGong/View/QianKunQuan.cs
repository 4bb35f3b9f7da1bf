/*
 * Spawns the QianKunQuan effect at the water root's origin and moves only its qianKunQuan child to
 * the requested position. It then runs a timed hit: LongWang pauses with a sound, reacts at 1.9s,
 * and resumes at 2.5s, when the instance destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Demo.LongGong.Model;

namespace Demo.LongGong.View
{
    public class QianKunQuan : MonoBehaviour
    {
        public GameObject fx, qianKunQuan;
        Vector3 pos;

        IEnumerator showFx()
        {
            LongWang.GetOne().Pause();
            SoundLongGong.PlayQianKunQuan();
            yield return new WaitForSeconds(1.9f);
            LongWang.GetOne().PlayAttacked1();
            yield return new WaitForSeconds(0.6f);
            LongWang.GetOne().Resume();
            Destroy(gameObject);
        }

        public static void Show(Vector3 pos)
        {
            GameObject obj = Lib.GOManager.getOne().Get("WuQiMen/QianKunQuan");
            GameObject ins = GameObject.Instantiate(obj) as GameObject;
            ins.transform.parent = Lib.GOManager.getOne().Get("3DGameObject/Water").transform;
            // The root stays at the origin and pos goes to the qianKunQuan child, so other
            // children keep their prefab placement.
            ins.transform.localPosition = Vector3.zero;
            ins.transform.localScale = Vector3.one;
            ins.transform.localEulerAngles = Vector3.zero;
            ins.GetComponent<QianKunQuan>().qianKunQuan.transform.localPosition=pos;
            ins.GetComponent<QianKunQuan>().StartCoroutine(ins.GetComponent<QianKunQuan>().showFx());
        }

    }
}
