/*
 * Spawns a copy of a prepared effect object for this fish and reports how long the effect plays.
 */
using SOLMEREN.Common;
using SOLMEREN.Lib;
using System;
using UnityEngine;
using SOLMEREN.GameBuyu;
using SOLMEREN.NewPaTa;

/// <summary>
/// 潜艇
/// </summary>
public class ShenTou : FishBase
{
    public GameObject baojinbi;
    public float BaoJinBi()
    {
        // The copy takes the template's parent and local transform so it appears where the
        // template sits; the returned length is read from the template.
        GameObject baojinbizi = UnityEngine.Object.Instantiate(baojinbi);
        baojinbizi.transform.parent = baojinbi.transform.parent;
        baojinbizi.transform.localPosition = baojinbi.transform.localPosition;
        baojinbizi.transform.localEulerAngles = baojinbi.transform.localEulerAngles;
        baojinbizi.transform.localScale = baojinbi.transform.localScale;
        baojinbizi.SetActive(true);
        return FxUtil.ParticleSystemLength(baojinbi);
    }
}
