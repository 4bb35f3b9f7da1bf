/*
 * Hides hit effects on init and toggles them together in FishAttacked, which returns their longest
 * particle length. SubClassUpdate turns the child "Fish" each frame toward its direction of travel
 * along x.
 */
using UnityEngine;
using SOLMEREN.Lib;
using DG.Tweening;
using SOLMEREN.GameBuyu;
using SOLMEREN.NewPaTa;

/// <summary>
/// 冷酷法师
/// </summary>
public class LengKuFaShi : FishBase
{
    /// <summary>
    /// 被打后特效
    /// </summary>
    public GameObject[] AttackedGameObjects;
    /// <summary>
    /// X position from the previous update, used to tell leftward from rightward movement.
    /// </summary>
    private float lastX;

    protected override void _init()
    {
        base._init();

        foreach (var item in AttackedGameObjects)
        {
            item.SetActive(false);
        }
    }
    protected override void SubClassUpdate()
    {
        if (IsTurnTo)
        {
            if (lastX > transform.localPosition.x)
            {
                lastX = transform.localPosition.x;
                Singleton<FishController>.Instance.TurnTo(transform.Find("Fish").transform, new Vector3(25, -142, 16));
                // Returning here skips the mirrored turn below; lastX has already been updated.
                return;
            }
            lastX = transform.localPosition.x;
            Singleton<FishController>.Instance.TurnTo(transform.Find("Fish").transform, new Vector3(25, 142, -16));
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
