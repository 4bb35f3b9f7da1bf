/*
 * Shows a centred big-win overlay on the 2D UI with the amount in a normal and an enlarged label,
 * removed after 3 seconds or as soon as BaoFuLa is showing.
 */
using UnityEngine;
using System.Collections;
using SOLMEREN.GameBuyu;
using SOLMEREN.Lib;

namespace SOLMEREN.GameBuyu
{
public class YiWangDaJin : MonoBehaviour {
    private long num;
    public UILabel labelNum;
    public UILabel labelNumFangDa;
    public GameObject yiTuoJinBi;
	// Use this for initialization
	void Start ()
    {
        // Show assigns num right after instantiation, before Unity calls Start, so the labels
        // receive the real amount.
        labelNum.text = num.ToString();
        labelNumFangDa.text = num.ToString();

        StartCoroutine(lateDead());
	}


    IEnumerator lateDead()
    {
        yield return new WaitForSeconds(3f);
        Destroy(this.gameObject);
    }

    void Update()
    {
        // Checked every frame so the overlay gives way to BaoFuLa.
        if(BaoFuLa.isShowing())
        {
            Destroy(this.gameObject);
        }
    }

    public static void Show(long num)
    {
        if (BaoFuLa.isShowing())
            return;
        var prefab = ResManager.Load(ResPrefabEnum.Buyu_FX_YiWangDaJin);
        var instance = UnityEngine.Object.Instantiate(prefab) as GameObject;
        instance.transform.parent = GameObject.Find("UI Root/Resolution/2DUI").transform;
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localScale = Vector3.one;
        instance.transform.localEulerAngles = Vector3.zero;

        instance.GetComponent<YiWangDaJin>().num = num;
    }
}
}
