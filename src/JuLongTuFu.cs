/*
 * Turns the boss's child named "Fish" each frame to face the way it is moving along x, and plays
 * an entrance sequence. BossAppearance pauses LeanTween motion on the object and sets isInit.
 * While isInit is set, SubClassUpdate pins the object at a fixed spot. About four seconds later
 * the flag clears and motion resumes.
 */
using UnityEngine;
using System.Collections.Generic;
using SOLMEREN.Lib;
using Spine;
using Spine.Unity;
using DG.Tweening;
using System.Collections;
using SOLMEREN.GameBuyu;
using SOLMEREN.GameBuyu.Model;
using SOLMEREN.NewPaTa;

/// <summary>
/// 巨龙屠夫boss
/// </summary>
public class JuLongTuFu : FishBase
{
    /// <summary>
    /// X position from the previous update; comparing it with the current x tells leftward from
    /// rightward movement.
    /// </summary>
    private float lastX;
    private bool isInit;
    public GameObject ChuXianGameObject;

    protected override void SubClassUpdate()
    {
        if (IsTurnTo)
        {
            // A smaller x than last time picks the negative Y turn; an equal or larger x picks the
            // mirrored one.
            if (lastX > transform.localPosition.x)
            {
                lastX = transform.localPosition.x;
                Singleton<FishController>.Instance.TurnTo(transform.Find("Fish").transform, new Vector3(35, -131, 25));
            }
            else
            {
                lastX = transform.localPosition.x;
                Singleton<FishController>.Instance.TurnTo(transform.Find("Fish").transform, new Vector3(35, 131, -25));
            }
        }

        if (isInit)
        {
            transform.localPosition = new Vector3(960f, 650f, 300f);
        }
    }
    public override IEnumerator BossAppearance()
    {
        // Without the entrance effect object the whole sequence is skipped, so isInit stays false
        // and LeanTween is never paused.
        if (ChuXianGameObject == null) yield break;

        isInit = true;
        LeanTween.pause(gameObject);
        ChuXianGameObject.SetActive(true);
        transform.Find("Fish").gameObject.SetActive(false);

        yield return new WaitForSeconds(1.5f);
        transform.Find("Fish").gameObject.SetActive(true);
        TweenScale TS = transform.Find("Fish").GetComponent<TweenScale>();
        if (TS == null)
            TS = transform.Find("Fish").gameObject.AddComponent<TweenScale>();
        // The fish grows from scale 0 to 20 over one second, starting 1.5 s in; the following 2.5
        // s wait keeps the effect visible 1.5 s after the growth ends.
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
}
