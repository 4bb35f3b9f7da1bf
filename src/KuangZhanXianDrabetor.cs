/*
 * Hides the fish's hit effects on init. FishAttacked shows or hides all of them together and
 * returns the longest particle length among them, or 0 when the array is empty.
 */
using UnityEngine;
using SOLMEREN.Lib;
using SOLMEREN.GameBuyu;
using SOLMEREN.NewPaTa;

/// <summary>
/// 狂战先锋
/// </summary>
public class KuangZhanXianDrabetor : FishBase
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
