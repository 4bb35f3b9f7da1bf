/*
 * Shows a banner centred on the 2D UI and destroys it 3.5 seconds after its Start runs; Show takes
 * no parameters and creates a new copy on every call.
 */
using UnityEngine;
using System.Collections;
using SOLMEREN.GameBuyu;
using SOLMEREN.Lib;

namespace SOLMEREN.GameBuyu
{
public class YuChaoLaiLin : MonoBehaviour {

	// Use this for initialization
    void Start()
    {
        StartCoroutine(lateDead());
    }


    IEnumerator lateDead()
    {
        yield return new WaitForSeconds(3.5f);
        Destroy(this.gameObject);
    }

    public static void Show()
    {
        var prefab = ResManager.Load(ResPrefabEnum.Buyu_YuChaoLaiLin);
        var instance = UnityEngine.Object.Instantiate(prefab) as GameObject;
        instance.transform.parent = GameObject.Find("UI Root/Resolution/2DUI").transform;
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localScale = Vector3.one;
        instance.transform.localEulerAngles = Vector3.zero;
    }
}
}
