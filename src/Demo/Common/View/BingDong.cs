/*
 * Freeze effect. When the effects setting is on, Show spawns the prefab at (960, 540) under the
 * Water node and plays the ice sound. Each instance destroys itself BingDongTime seconds, 10 by
 * default, after Start.
 */
using Demo.Lib;
using UnityEngine;
using System.Collections;
using Demo.Common.Model;

namespace Demo.Common.View
{
	public class BingDong:MonoBehaviour
	{
		private float BingDongTime = 10f;

		public BingDong ()
		{
		}

		private void Start ()
		{
			StartCoroutine (lateDestroy ());
		}

		private IEnumerator lateDestroy(){
			yield return new WaitForSeconds (BingDongTime);
			DebugLog.Info ("------------------");
			Destroy (gameObject);
		}
		
		public static void Show ()
		{
			// With effects switched off, Show creates nothing and plays no sound.
			if (! Window_Setting.GetTexiaoSwith ()) {
				
				return;
			}
			GameObject temp = (GameObject) (ResManager.getOne ().Load (ResKey.Buyu_FX_BingDong));
			GameObject instance = GameObject.Instantiate (temp) as GameObject;
			instance.transform.parent = GOManager.getOne ().Get ("UI Root/Resolution/3DGameObject/Water").transform;
			instance.transform.localPosition = new Vector3 (960, 540f, 0);
			instance.transform.localScale = Vector3.one;
			instance.transform.localEulerAngles = Vector3.zero;
			
			SoundCommon.PlayIce ();
		}
	}
}
