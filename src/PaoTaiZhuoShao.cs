/*
 * Shows a burning effect at a given transform on a UI panel raised to a derived sort order;
 * HideXuanYun turns the effect off and hides the whole object again.
 */
using SOLMEREN.Lib;
using UnityEngine;

public class PaoTaiZhuoShao : MonoBehaviour
{
    public GameObject ZhuoShaoGameObject;

	public void Show(Transform trans)
    {
        this.gameObject.SetActive(true);
        GetComponent<UIPanel>().sortingOrder = SOLMEREN.UIManager.ChangeSortOrder(this.transform, 300);
        GetComponent<UIPanel>().depth = SOLMEREN.UIManager.ChangeSortOrder(this.transform, 300);
        this.transform.position = trans.position;
        ZhuoShaoGameObject.SetActive(true);
    }
    public void HideXuanYun()
    {
        ZhuoShaoGameObject.SetActive(false);
        this.gameObject.SetActive(false);
    }
}
