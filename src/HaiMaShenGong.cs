/*
 * A fish that turns its child "Fish" toward its travel direction on each update while IsTurnTo is
 * set. FishAttacked switches its hit effects on or off as a group.
 */
using UnityEngine;
using SOLMEREN.GameBuyu;
using SOLMEREN.NewPaTa;
using SOLMEREN.Lib;

public class HaiMaShenGong : FishBase {
    public GameObject[] AttackedGameObjects;
    float lastX;

    /// <summary>
    /// Hides every hit effect at setup, so none shows until FishAttacked turns them on.
    /// </summary>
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
                Singleton<FishController>.Instance.TurnTo(transform.Find("Fish").transform, new Vector3(26f, -132f, 18f));
            }
            else
            {
                lastX = transform.localPosition.x;
                Singleton<FishController>.Instance.TurnTo(transform.Find("Fish").transform, new Vector3(26f, 132f, -18f));
            }
        }
    }

    /// <summary>
    /// Returns the longest particle length among the effects. For example, lengths 0.8 and 1.5 give
    /// 1.5, and an empty array gives 0.
    /// </summary>
    public override float FishAttacked(bool isTrue)
    {
        float time = 0f;
        for (int i = 0; i < AttackedGameObjects.Length; i++)
        {
            AttackedGameObjects[i].SetActive(isTrue);
            time = SOLMEREN.Lib.FxUtil.ParticleSystemLength(AttackedGameObjects[i]) > time ? SOLMEREN.Lib.FxUtil.ParticleSystemLength(AttackedGameObjects[i]) : time;
        }
        return time;
    }
}
