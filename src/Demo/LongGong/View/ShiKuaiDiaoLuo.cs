/*
 * Spawns the ShiKuaiDiaoLuo prefab under the water root and destroys it 1.5 seconds later. Unlike
 * the other effects here, it takes no position and does not pause LongWang.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Demo.LongGong.Model;
namespace Demo.LongGong.View
{
    public class ShiKuaiDiaoLuo : MonoBehaviour
    {
        void StartDo()
        {
            StartCoroutine(showDelay());
        }

        IEnumerator showDelay()
        {
            yield return new WaitForSeconds(1.5f);
            Destroy(gameObject);
        }

        public static void Show()
        {
            GameObject obj = Demo.Lib.GOManager.getOne().Get("WuQiMen/ShiKuaiDiaoLuo");
            GameObject ins = GameObject.Instantiate(obj) as GameObject;
            ins.transform.parent = Lib.GOManager.getOne().Get("3DGameObject/Water").transform;
            // The coordinates are constant, so every call places it at the same spot.
            ins.transform.localPosition = new Vector3(960, 1700, 0);
            ins.transform.localScale = Vector3.one;
            ins.transform.localEulerAngles = Vector3.zero;

            ins.GetComponent<ShiKuaiDiaoLuo>().StartDo();
        }

    }

}
