/*
 * When the effects setting is on, Show spawns the bomb effect at pos under the Water node and
 * plays the bomb sound. Each instance destroys itself three seconds after Start.
 */
using Demo.Common.Model;
using Demo.Lib;
using UnityEngine;
using System.Collections;

namespace Demo.Common.View
{
	public class HeDan:MonoBehaviour
	{
		public HeDan ()
		{
		}

		private void Start(){
			StartCoroutine (Suicide());
		}

		private IEnumerator Suicide ()
		{
			yield return new WaitForSeconds (3);
			Destroy (gameObject);
		}

		public static void Show (Vector3 pos)
		{
			if (! Window_Setting.GetTexiaoSwith ()) {
				
				return;
			}
			GameObject temp = (GameObject) (ResManager.getOne ().Load (ResKey.Buyu_FX_HeDan));
			GameObject instance = GameObject.Instantiate (temp) as GameObject;
			instance.transform.parent = GOManager.getOne ().Get ("UI Root/Resolution/3DGameObject/Water").transform;
			// pos is applied as a local position inside the Water node.
			instance.transform.localPosition = pos;
			instance.transform.localEulerAngles = Vector3.zero;
			instance.transform.localScale = Vector3.one;
			SoundCommon.PlayBomb ();
		}
	}
}
