/*
 * Shows a full-screen effect at the Water node centre (960, 540) and destroys it 3.5 s after
 * Start. FishBase.Kuaidianpao is called right after the effect is created, without waiting for it.
 */
using UnityEngine;
using System.Collections;

public class YuChaoLaiLin : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		StartCoroutine (lateDead ());
	}

	IEnumerator lateDead ()
	{
		yield return new WaitForSeconds (3.5f);
		Destroy (gameObject);
	}

	public static void Show ()
	{
		var fishGo = Demo.Lib.ResManager.getOne ().Load (Demo.Lib.ResKey.Buyu_YuChaoLaiLin, string.Empty) as GameObject;
		var instance = GameObject.Instantiate (fishGo) as GameObject;
		instance.transform.parent = Demo.Lib.GOManager.getOne ().Get ("UI Root/Resolution/3DGameObject/Water", string.Empty, true).transform;

		instance.transform.localPosition = new Vector3 (960, 540, 0f);
		instance.transform.localScale = Vector3.one;
		instance.transform.localEulerAngles = Vector3.zero;
		Demo.Buyu.View.FishBase.Kuaidianpao ();
	}
}
