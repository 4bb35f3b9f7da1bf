/*
 * Controls a boss with hit effects, facing toward its direction of travel, and an entrance
 * sequence. Hit effects start hidden, and FishAttacked toggles them together and returns their
 * longest particle length. During BossAppearance, isInit pins the object at a fixed position each
 * frame while LeanTween on it is paused, so the entrance plays in place before movement resumes.
 */
using UnityEngine;
using System.Collections.Generic;
using SOLMEREN.Lib;
using Spine;
using Spine.Unity;
using DG.Tweening;
using System.Collections;
using SOLMEREN.NewPaTa;
using SOLMEREN.GameBuyu;
using SOLMEREN.GameBuyu.Model;

/// <summary>
/// 沙鱼部首
/// </summary>
public class ShaYuBuShou : FishBase
{
    /// <summary>
    /// 被打后特效
    /// </summary>
    public GameObject[] AttackedGameObjects;
    /// <summary>
    /// Previous-frame x; a drop means leftward movement and picks the negative Y turn.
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
                Singleton<FishController>.Instance.TurnTo(transform.Find("Fish").transform, new Vector3(23, -123, 14));
            }
            else
            {
                lastX = transform.localPosition.x;
                Singleton<FishController>.Instance.TurnTo(transform.Find("Fish").transform, new Vector3(23, 123, -14));
            }
        }

        if (isInit)
        {
            transform.localPosition = new Vector3(960f, 650f, 300f);
        }

    }
    public override IEnumerator BossAppearance()
    {
        // Setting isInit first means the next SubClassUpdate already holds the position while the
        // effect plays.
        isInit = true;

        LeanTween.pause(gameObject);
        ChuXianGameObject.SetActive(true);
        transform.Find("Fish").gameObject.SetActive(false);

        // Timeline: the effect plays alone for 1.5 s, then the fish grows from scale 0 to 20 over
        // 1 s; at 4 s in, the effect hides and movement resumes.
        yield return new WaitForSeconds(1.5f);
        transform.Find("Fish").gameObject.SetActive(true);
        TweenScale TS = transform.Find("Fish").GetComponent<TweenScale>();
        if (TS == null)
            TS = transform.Find("Fish").gameObject.AddComponent<TweenScale>();
        TS.from = new Vector3(0, 0, 0);
        TS.to = new Vector3(20, 20, 20);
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
