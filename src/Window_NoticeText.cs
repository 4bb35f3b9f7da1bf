/*
 * Shows one notice on its label: the label resets below, rises 40 scaled units in 0.3 s, holds for
 * 5.3 s, calls back so the owner starts the next notice, then rises again.
 */
using System.Collections;
using SOLMEREN;
using GalveDor;
using DG.Tweening;
using UnityEngine;

public class Window_NoticeText : MonoBehaviour
{
    public IEnumerator StartNotice(string notice, UIEventListener.VoidDelegate canChangeCallBack)
    {
        gameObject.transform.localPosition = new Vector3(0, -40, 0);
        gameObject.GetComponent<UILabel>().SetText(notice);
        gameObject.transform.DOLocalMoveY(gameObject.transform.localPosition.y + 40 * ManagerRoot.ScaleCoefficient_Y, 0.3f);
        yield return new WaitForSeconds(5.3f);
        canChangeCallBack(gameObject);
        gameObject.transform.DOLocalMoveY(gameObject.transform.localPosition.y + 40 * ManagerRoot.ScaleCoefficient_Y, 0.3f);
    }
}
