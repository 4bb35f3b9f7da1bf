/*
 * Blinks each pointer in PointerList in a staggered wave. OnEnable hides them all, and animCtrl
 * starts one loop per pointer 0.1 s apart. Each loop shows its pointer for 0.5 s, hides it for 0.5
 * s and then starts itself again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NewbiePointer : MonoBehaviour 
{
    private float LightTime = 0.5f;       //时间参数
    private float DurkTime = 0.5f;
    private float SpaceTime = 0.1f;
    public GameObject[] PointerList;             //UI变量

    void OnEnable()
    {
        for (int i = 0; i < PointerList.Length; i++)
        {
            PointerList[i].SetActive(false);
        }
        StartCoroutine(animCtrl());
    }

    void OnDisable()
    {
        // Stops every blink loop, so each enable starts over from all pointers hidden.
        StopAllCoroutines();
    }

    IEnumerator animCtrl()                                      //启动所有光标动画
    {
        for (int i = 0; i < PointerList.Length; i++)
        {
            StartCoroutine(anim(PointerList[i]));
            yield return new WaitForSeconds(SpaceTime);
        }
    }
    IEnumerator anim(GameObject go)                            //协程
    {
        go.SetActive(true);
        yield return new WaitForSeconds(LightTime);
        go.SetActive(false);
        yield return new WaitForSeconds(DurkTime);
        StartCoroutine(anim(go));
    }
}
