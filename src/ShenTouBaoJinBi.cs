/*
 * Destroys its GameObject once the longest particle system on it has finished, timed from Start.
 */
using UnityEngine;
using System.Collections;
using SOLMEREN.GameBuyu.Model;
using DG.Tweening;
using SOLMEREN.Lib;

/// <summary>
/// 潜艇爆皇冠，特效播完后销毁
/// </summary>
public class ShenTouBaoJinBi : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(Close());

    }
    IEnumerator Close()
    {
        yield return new WaitForSeconds(SOLMEREN.Lib.FxUtil.ParticleSystemLength(gameObject));
        Object.Destroy(this.gameObject);
    }
}
