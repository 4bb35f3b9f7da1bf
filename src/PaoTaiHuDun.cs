/*
 * Shows a shield effect at a given transform. ShowBegin plays the shield sound, raises the panel's
 * sort order, moves the panel there and plays the intro effect before swapping in the shield.
 * ShowBaoZha then swaps the shield for a burst and hides everything.
 */
using SOLMEREN.Lib;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PaoTaiHuDun : MonoBehaviour
{

    public  GameObject begin;
    public  GameObject huDun;
    public GameObject baoZha;

    /// <summary>
    /// ShowBegin has to run before ShowBaoZha, because it activates this object and Unity cannot
    /// start a coroutine on an inactive one.
    /// </summary>
    public void ShowBegin(Transform trans)
    {
        SOLMEREN.NewPaTa.NewPaTa_SoundList.PlayShield();
        this.gameObject.SetActive(true);
        GetComponent<UIPanel>().sortingOrder = SOLMEREN.UIManager.ChangeSortOrder(this.transform, 300);
        GetComponent<UIPanel>().depth = SOLMEREN.UIManager.ChangeSortOrder(this.transform, 300);
        this.transform.position = trans.position;
        StartCoroutine(Begin());
    }
    private IEnumerator Begin()
    {
        begin.SetActive(true);
        huDun.SetActive(false);
        yield return new WaitForSeconds(FxUtil.ParticleSystemLength(begin));
        huDun.SetActive(true);
        begin.SetActive(false);
    }

    public void ShowBaoZha()
    {
        StartCoroutine(BaoZha());
    }
    private IEnumerator BaoZha()
    {
        baoZha.SetActive(true);
        huDun.SetActive(false);
        yield return new WaitForSeconds(FxUtil.ParticleSystemLength(begin));
        baoZha.SetActive(false);
        gameObject.SetActive(false);
    }

}
