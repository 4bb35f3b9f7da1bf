/*
 * Plays the PlayClean sound and shows JinghuaGameObject at a given transform on a panel raised in
 * sorting order and depth. ShowJingHua then waits for the particle length from FxUtil and hides
 * the effect and the panel.
 */
using System.Collections;
using System.Collections.Generic;
using SOLMEREN.Lib;
using SOLMEREN.NewPaTa;
using UnityEngine;

public class JingHua : MonoBehaviour
{
    public GameObject JinghuaGameObject;

    public void Show(Transform trans)
    {
        NewPaTa_SoundList.PlayClean();
        gameObject.SetActive(true);
        GetComponent<UIPanel>().sortingOrder = SOLMEREN.UIManager.ChangeSortOrder(transform, 300);
        GetComponent<UIPanel>().depth = SOLMEREN.UIManager.ChangeSortOrder(transform, 300);
        transform.position = trans.position;
        // Started after SetActive(true), because Unity does not run coroutines on inactive
        // objects.
        StartCoroutine(ShowJingHua());
    }

    private IEnumerator ShowJingHua()
    {
        JinghuaGameObject.SetActive(true);
        yield return new WaitForSeconds(FxUtil.ParticleSystemLength(JinghuaGameObject));
        JinghuaGameObject.SetActive(false);
        gameObject.SetActive(false);
    }

}
