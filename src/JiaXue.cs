/*
 * Plays a one-shot effect at a given transform. Show plays the PlayLife sound, raises the panel's
 * sorting order and depth and moves it there. ShowJingHua hides the effect and the whole object
 * once FxUtil's particle length has passed.
 */
using System.Collections;
using System.Collections.Generic;
using SOLMEREN.Lib;
using SOLMEREN.NewPaTa;
using UnityEngine;

public class JiaXue : MonoBehaviour
{
    public GameObject jiaXueGameObject;

    public void Show(Transform trans)
    {
        NewPaTa_SoundList.PlayLife();
        gameObject.SetActive(true);
        GetComponent<UIPanel>().sortingOrder = SOLMEREN.UIManager.ChangeSortOrder(transform, 300);
        GetComponent<UIPanel>().depth = SOLMEREN.UIManager.ChangeSortOrder(transform, 300);
        transform.position = trans.position;
        // The coroutine starts only after SetActive(true), because Unity cannot start a coroutine
        // on an inactive object.
        StartCoroutine(ShowJingHua());
    }

    private IEnumerator ShowJingHua()
    {
        jiaXueGameObject.SetActive(true);
        yield return new WaitForSeconds(FxUtil.ParticleSystemLength(jiaXueGameObject));
        jiaXueGameObject.SetActive(false);
        gameObject.SetActive(false);
    }
}
