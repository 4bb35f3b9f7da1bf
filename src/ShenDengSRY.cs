/*
 * Plays a short effect at a player's cannon. Show places it at the cannon's up position when
 * Director has a pit for that user, or at the local origin otherwise, and plays the call-fish
 * sound. Start destroys the effect 3 s later.
 */
using UnityEngine;
using System.Collections;

public class ShenDengSRY : MonoBehaviour
{
	IEnumerator destroy(){
		yield return new WaitForSeconds (3f);
		Destroy (this.gameObject);
	}
	void Start(){
		StartCoroutine (destroy ());
	}
	static GameObject instance = null;
	
	public static void Show (uint userId)
	{		
		Vector3 pos;
		pos = new Vector3 ();
		if (Demo.Buyu.Controller.Director.GotUserPit (userId) != null) {
			pos = Demo.Buyu.View.Pao.GetUserPao (userId).GetPaoUpPos ();
		}
		var fishGo = Demo.Lib.ResManager.getOne ().Load (Demo.Lib.ResKey.Buyu_FX_ShenDengSRY, string.Empty) as GameObject;	
		instance = GameObject.Instantiate (fishGo) as GameObject;
		instance.transform.parent = Demo.Lib.GOManager.getOne ().Get ("UI Root/Resolution/3DGameObject/Water", string.Empty, true).transform;
		
		instance.transform.localPosition = pos;
		instance.transform.localScale = Vector3.one;
		instance.transform.localEulerAngles = Vector3.zero;
		
		Demo.Common.Model.SoundCommon.PlayCallFishOut ();
	}
}
