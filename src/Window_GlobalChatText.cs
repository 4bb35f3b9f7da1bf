/*
 * Shows one chat line on its label: the label resets 40 units down, slides up in 0.3 s, holds for
 * 15 seconds, calls back so the owner can start the next line, then slides further up.
 */
using System.Collections;
using SOLMEREN;
using GalveDor;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

public class Window_GlobalChatText : MonoBehaviour
{
    public IEnumerator StartNotice(string notice, UIEventListener.VoidDelegate canChangeCallBack)
    {
        gameObject.transform.localPosition = new Vector3(0, -40, 0);
        gameObject.GetComponent<UILabel>().SetText(notice);
        gameObject.transform.DOLocalMoveY(gameObject.transform.localPosition.y + 40 * ManagerRoot.ScaleCoefficient_Y, 0.3f);
        yield return new WaitForSeconds(15f);
        canChangeCallBack(gameObject);
        // Starts from the current y, so the label rises another 40 scaled units.
        gameObject.transform.DOLocalMoveY(gameObject.transform.localPosition.y + 40 * ManagerRoot.ScaleCoefficient_Y, 0.3f);
    }
}
