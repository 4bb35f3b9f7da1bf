/*
 * Shows the JinShaQiShiGameObject effect at a given transform on a panel raised in sorting order
 * and depth. HideXuanYun turns the effect and the panel off after the particle length reported by
 * FxUtil.
 */
using System.Collections;
using System.Collections.Generic;
using SOLMEREN.Lib;
using UnityEngine;

public class JinShaQiShi_ShouJiPanel : MonoBehaviour
{
    public GameObject JinShaQiShiGameObject;

    public void Show(Transform trans)
    {
        gameObject.SetActive(true);
        GetComponent<UIPanel>().sortingOrder = SOLMEREN.UIManager.ChangeSortOrder(transform, 300);

        GetComponent<UIPanel>().depth = SOLMEREN.UIManager.ChangeSortOrder(transform, 300);

        transform.position = trans.position;
        JinShaQiShiGameObject.SetActive(true);
        // The panel is activated above, since a coroutine cannot start on an inactive object.
        StartCoroutine(HideXuanYun());
    }

    public IEnumerator HideXuanYun()
    {
        yield return new WaitForSeconds(FxUtil.ParticleSystemLength(JinShaQiShiGameObject));
        JinShaQiShiGameObject.SetActive(false);
        gameObject.SetActive(false);
    }
}
