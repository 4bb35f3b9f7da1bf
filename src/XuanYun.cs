using UnityEngine;

/// <summary>
/// Stun effect over a player's cannon (NewPaTa SelfDestruction debuff), reused like PaoTaiZhuoShao:
/// shown at the cannon, hidden when the stun ends.
/// </summary>
public class XuanYun : MonoBehaviour
{
    public GameObject XuanYunGameObject;
    public int UserId;

    public void Show(Transform trans, int userId)
    {
        UserId = userId;
        gameObject.SetActive(true);
        GetComponent<UIPanel>().sortingOrder = SOLMEREN.UIManager.ChangeSortOrder(transform, 300);
        GetComponent<UIPanel>().depth = SOLMEREN.UIManager.ChangeSortOrder(transform, 300);
        transform.position = trans.position;
        XuanYunGameObject.SetActive(true);
    }

    public void HideXuanYun()
    {
        XuanYunGameObject.SetActive(false);
        gameObject.SetActive(false);
    }
}
