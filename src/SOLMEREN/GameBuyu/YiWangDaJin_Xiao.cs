/*
 * Smaller variant of the big-win overlay: one amount label, scaled to 0.3 and placed at a
 * caller-given point, with the same 3 second lifetime and the same BaoFuLa rules.
 */
using UnityEngine;
using System.Collections;
using SOLMEREN.GameBuyu;
using SOLMEREN.Lib;

namespace SOLMEREN.GameBuyu
{
public class YiWangDaJin_Xiao : MonoBehaviour {
    private long num;
    public UILabel labelNum;
	// Use this for initialization
	void Start ()
    {
        labelNum.text = num.ToString();

        StartCoroutine(lateDead());
	}


    IEnumerator lateDead()
    {
        yield return new WaitForSeconds(3f);
        Destroy(this.gameObject);
    }

    void Update()
    {
        // Any BaoFuLa display removes this overlay at once, and Show refuses to create one while
        // BaoFuLa lasts.
        if (BaoFuLa.isShowing())
        {
            Destroy(this.gameObject);
        }
    }

    public static void Show(long num, Vector3 pos)
    {
        if (BaoFuLa.isShowing())
            return;
        var prefab = ResManager.Load(ResPrefabEnum.Buyu_FX_YiWangDaJin_Xiao);
        var instance = UnityEngine.Object.Instantiate(prefab) as GameObject;
        instance.transform.parent = GameObject.Find("UI Root/Resolution/2DUI").transform;
        // pos is converted with PositionUtil.DecHalfScreen before being used as a local position
        // under 2DUI.
        instance.transform.localPosition = PositionUtil.DecHalfScreen(pos);
        instance.transform.localScale = Vector3.one * 0.3f;
        instance.transform.localEulerAngles = Vector3.zero;

        instance.GetComponent<YiWangDaJin_Xiao>().num = num;
    }
}
}
