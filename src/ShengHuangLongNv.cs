/*
 * Controls a boss with hit effects, facing toward its direction of travel, and an entrance
 * sequence. Hit effects start hidden, and FishAttacked toggles them together and returns their
 * longest particle length. BossAppearance pauses LeanTween on the object and sets isInit, which
 * makes SubClassUpdate hold it at a fixed position each frame until the entrance ends and motion
 * resumes.
 */
using UnityEngine;
using System.Collections.Generic;
using SOLMEREN.Lib;
using Spine;
using Spine.Unity;
using DG.Tweening;
using System.Collections;
using SOLMEREN.GameBuyu;
using SOLMEREN.NewPaTa;

/// <summary>
/// 圣皇龙女
/// </summary>
public class ShengHuangLongNv : FishBase
{
    /// <summary>
    /// 被打后特效
    /// </summary>
    public GameObject[] AttackedGameObjects;
    /// <summary>
    /// Previous-frame x; a smaller current x picks the negative Y turn, otherwise the mirrored one.
    /// </summary>
    private float lastX;
    private bool isInit;
    public GameObject ChuXianGameObject;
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
                Singleton<FishController>.Instance.TurnTo(transform.Find("Fish").transform, new Vector3(25, -123, 18));
            }
            else
            {
                lastX = transform.localPosition.x;
                Singleton<FishController>.Instance.TurnTo(transform.Find("Fish").transform, new Vector3(25, 123, -18));
            }
        }
        // Overrides any other position change each frame while the entrance runs.
        if (isInit)
        {
            transform.localPosition = new Vector3(960f, 650f, 300f);
        }
    }
    public override IEnumerator BossAppearance()
    {
        isInit = true;

        LeanTween.pause(gameObject);
        ChuXianGameObject.SetActive(true);
        transform.Find("Fish").gameObject.SetActive(false);

        // Timeline: the effect plays alone for 1.5 s, then the fish grows from scale 0 to 25 over
        // 1 s; at 4 s in, the effect hides and movement resumes.
        yield return new WaitForSeconds(1.5f);
        transform.Find("Fish").gameObject.SetActive(true);
        TweenScale TS = transform.Find("Fish").GetComponent<TweenScale>();
        if (TS == null)
            TS = transform.Find("Fish").gameObject.AddComponent<TweenScale>();
        TS.from = new Vector3(0, 0, 0);
        TS.to = new Vector3(25, 25, 25);
        TS.duration = 1;
        TS.ResetToBeginning();
        TS.PlayForward();
        TS.enabled = true;
        yield return new WaitForSeconds(2.5f);
        ChuXianGameObject.SetActive(false);
        isInit = false;
        LeanTween.resume(gameObject);

    }
    /// <summary>
    /// Activates or hides every effect and keeps the largest particle length; an empty array gives
    /// 0.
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
