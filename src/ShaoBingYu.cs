/*
 * Hides the fish's hit effects in _init. FishAttacked turns all of them on or off and returns the
 * longest particle length, or 0 when there are none.
 */
using UnityEngine;
using DG.Tweening;
using SOLMEREN.Lib;
using SOLMEREN.Common;
using SOLMEREN.GameBuyu;

/// <summary>
/// 烧饼鱼
/// </summary>
public class ShaoBingYu : FishBase
{
    /// <summary>
    /// 被打后特效
    /// </summary>
    public GameObject[] AttackedGameObjects;
    protected override void _init()
    {
        base._init();

        foreach (var item in AttackedGameObjects)
        {
            item.SetActive(false);
        }
    }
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
