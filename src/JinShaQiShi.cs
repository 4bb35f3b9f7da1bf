/*
 * A boss fish that faces its travel direction, plays a timed entrance in BossAppearance, and
 * switches its hit effects in FishAttacked. During the entrance, isInit pins the object to a fixed
 * local position on each update while its LeanTween motion is paused. The coroutine releases both
 * at its end.
 */
using UnityEngine;
using System.Collections;
using SOLMEREN.GameBuyu;
using SOLMEREN.NewPaTa;
using SOLMEREN.Lib;

public class JinShaQiShi : FishBase {
    public GameObject[] AttackedGameObjects;
    public GameObject ChuXianGameObject;
    float lastX;

    bool isInit = false;

    protected override void _init()
    {
        base._init();
        for (int i = 0; i < AttackedGameObjects.Length; i++)
        {
            AttackedGameObjects[i].SetActive(false);
        }
    }

    protected override void SubClassUpdate()
    {
        if (IsTurnTo)
        {
            if (lastX > transform.localPosition.x)
            {
                lastX = transform.localPosition.x;
                Singleton<FishController>.Instance.TurnTo(transform.Find("Fish").transform, new Vector3(25f, -123f, 18f));
            }
            else
            {
                lastX = transform.localPosition.x;
                Singleton<FishController>.Instance.TurnTo(transform.Find("Fish").transform, new Vector3(25f, 123f, -18f));
            }
        }

        // Runs on every update while the entrance coroutine is active, and overrides any other
        // position change.
        if(isInit)
        {
            this.transform.localPosition = new Vector3(960, 650, 300);
        }
    }

    /// <summary>
    /// Timeline: at 0 s it shows the entrance effect and hides the model. At 1.5 s it shows the
    /// model and scales it from zero to 17 over 1 s. At 4 s it hides the effect and resumes
    /// movement.
    /// </summary>
    public override IEnumerator BossAppearance()
    {
        isInit = true;
        LeanTween.pause(gameObject);
        ChuXianGameObject.SetActive(true);
        transform.Find("Fish").gameObject.SetActive(false);
        yield return new WaitForSeconds(1.5f);
        transform.Find("Fish").gameObject.SetActive(true);
        TweenScale TS = transform.Find("Fish").GetComponent<TweenScale>();
        // Adds a TweenScale on first use, so later entrances reuse it.
        if (TS == null)
        {
            TS = transform.Find("Fish").gameObject.AddComponent<TweenScale>();
        }
        TS.from = new Vector3(0f, 0f, 0f);
        TS.to = new Vector3(17f, 17f, 17f);
        TS.duration = 1f;
        TS.ResetToBeginning();
        TS.PlayForward();
        TS.enabled = true;
        yield return new WaitForSeconds(2.5f);
        ChuXianGameObject.SetActive(false);
        isInit = false;
        LeanTween.resume(gameObject);
    }

    /// <summary>
    /// Returns the longest particle length among the effects, or 0 for an empty array.
    /// </summary>
    public override float FishAttacked(bool isTrue)
    {
        float time = 0;
        for (int i = 0; i < AttackedGameObjects.Length; i++)
        {
            AttackedGameObjects[i].SetActive(isTrue);
            time = SOLMEREN.Lib.FxUtil.ParticleSystemLength(AttackedGameObjects[i]) > time ? SOLMEREN.Lib.FxUtil.ParticleSystemLength(AttackedGameObjects[i]) : time;
        }
        return time;
    }
}
