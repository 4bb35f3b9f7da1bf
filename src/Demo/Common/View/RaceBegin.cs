/*
 * Race start sequence. Show places the prefab at (960, 540) under the Water node. On Start, a
 * coroutine plays sounds RaceBegin3 down to RaceBegin0 at 1.3-second steps, then destroys the
 * object 1.3 seconds after the last sound, 5.2 seconds in all.
 */
using Demo.Common.Model;
using Demo.Lib;
using UnityEngine;
using System.Collections;

namespace Demo.Common.View
{
	public class RaceBegin:MonoBehaviour
	{
		public RaceBegin ()
		{
		}

		private void Start(){
			StartCoroutine (Suicide());
		}

		private IEnumerator Suicide ()
		{
			SoundCommon.PlayRaceBegin3 ();
			yield return new WaitForSeconds (1.3f);
			SoundCommon.PlayRaceBegin2 ();
			yield return new WaitForSeconds (1.3f);
			SoundCommon.PlayRaceBegin1 ();
			yield return new WaitForSeconds (1.3f);
			SoundCommon.PlayRaceBegin0 ();
			yield return new WaitForSeconds (1.3f);
			Destroy (gameObject);
		}

		public static void Show ()
		{
			GameObject temp = (GameObject) (ResManager.getOne ().Load (ResKey.Buyu_RaceBegin));
			GameObject instance = GameObject.Instantiate (temp) as GameObject;
			instance.transform.parent = GOManager.getOne ().Get ("UI Root/Resolution/3DGameObject/Water").transform;
			instance.transform.localPosition = new Vector3 (960f, 540f);
			instance.transform.localEulerAngles = Vector3.zero;
			instance.transform.localScale = Vector3.one;
		}
	}
}
