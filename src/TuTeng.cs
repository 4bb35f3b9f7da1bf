/*
 * Runs one-shot effects for a fish. The appearance effect is shown on init and the explosion on
 * death, and ChuXianHide hides each again after its particle length. Hit effects are toggled by
 * FishAttacked, which returns their longest length.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SOLMEREN.Lib;
using SOLMEREN.Common;
using Spine;
using Spine.Unity;
using DG.Tweening;
using SOLMEREN.GameBuyu;
using SOLMEREN.NewPaTa;

/// <summary>
/// 土腾
/// </summary>
public class TuTeng : FishBase
{
    /// <summary>
    /// 被打后特效
    /// </summary>
    public GameObject[] AttackedGameObjects;
    public GameObject ChuXian;
    /// <summary>
    /// 爆炸特效
    /// </summary>
    public GameObject BaoZhao;
    [HideInInspector]
    public int userID;

    protected override void _init()
    {
        base._init();
        // The appearance effect is switched on here and hidden by the coroutine once its particles
        // finish.
        ChuXian.gameObject.SetActive(true);
        StartCoroutine(ChuXianHide(ChuXian));
        foreach (var item in AttackedGameObjects)
        {

            item.SetActive(false);
        }
    }
    /// <summary>
    /// Runs the base dying animation first, then shows the explosion and schedules it to hide.
    /// </summary>
    public override void animateDying()
    {
        base.animateDying();
        BaoZhao.SetActive(true);
        StartCoroutine(ChuXianHide(BaoZhao));
    }

    /// <summary>
    /// Waits for the object's particle length, then deactivates it rather than destroying it.
    /// </summary>
    IEnumerator ChuXianHide(GameObject go)
    {
        yield return new WaitForSeconds(FxUtil.ParticleSystemLength(go));
        go.gameObject.SetActive(false);
    }

    /// <summary>
    /// Activates or hides every hit effect and keeps the largest particle length; an empty array
    /// gives 0.
    /// </summary>
    public override float FishAttacked(bool isTrue)
    {
        float value = 0;
        foreach (var item in AttackedGameObjects)
        {
            item.SetActive(isTrue);
            value = FxUtil.ParticleSystemLength(item) > value ? FxUtil.ParticleSystemLength(item) : value;
        }
        return value;
    }
}
