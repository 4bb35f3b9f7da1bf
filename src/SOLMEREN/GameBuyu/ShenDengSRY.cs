/*
 * Plays a one-off effect above a user's cannon together with its sound; the effect destroys itself
 * 3 seconds after its Start runs.
 */
using UnityEngine;
using System.Collections;
using SOLMEREN.GameBuyu;
using Demo.Common.Model;

namespace SOLMEREN.GameBuyu
{
public class ShenDengSRY : MonoBehaviour {

    IEnumerator destroy()
    {
        yield return new WaitForSeconds(3f);
        Destroy(this.gameObject);
    }
    void Start()
    {
        StartCoroutine(destroy());
    }

    /// <summary>
    /// Only remembers the most recent effect; Show never checks it, so overlapping calls each
    /// create their own effect.
    /// </summary>
    private static GameObject instance = null;
    public static void Show(uint userId)
    {
        
        Vector3 paoPos = new Vector3();
        // Without a cannon for the user, the effect sits at the Water node's origin.
        if (Cannon.GetUserPao(userId) != null)
            paoPos = Cannon.GetUserPao(userId).GetPaoUpPos();

        var prefab = ResManager.Load(ResPrefabEnum.Buyu_FX_ShenDengSRY);
        instance = UnityEngine.Object.Instantiate(prefab) as GameObject;
        instance.transform.parent = GameObject.Find("UI Root/Resolution/3DGameObject/Water").transform;

        instance.transform.localPosition = paoPos;
        instance.transform.localScale = Vector3.one;
        instance.transform.localEulerAngles = Vector3.zero;

        SoundCommon.PlayCallFishOut();
    }

    
}
}
