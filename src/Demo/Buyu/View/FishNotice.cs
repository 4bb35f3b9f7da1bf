/*
 * Shows one fish notice banner at a time. GetOne destroys any notice still held in the static
 * field, loads the prefab under the Water node at (-960, 740) and stores the message. On the next
 * Start, the message is split on '|' into the name, multiplier and award labels. Each notice
 * destroys itself three seconds after Start and clears the static field.
 */
using Demo.Lib;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Demo.Buyu.View
{
	public class FishNotice:MonoBehaviour
	{
		public UILabel labelFishName;
		public UILabel labelMulti;
		public UILabel labelAward;
		
		
		private UISprite fishImg;
		
		private string fishMessage = string.Empty;
		
		private static GameObject notice = null;

		private void Start(){
			StartCoroutine (lateKill ());
			// The message needs at least three '|'-separated parts; with fewer, reading list[1] or
			// list[2] throws.
			string[] list = fishMessage.Split ('|');
			labelFishName.text = list[0];
			labelMulti.text = list[1];
			labelAward.text = list[2];
		}

		private IEnumerator lateKill(){
			yield return new WaitForSeconds(3.0f);
			killself ();
		}

		private void killself ()
		{
			notice = null;
			Destroy (gameObject);
		}
		
		public static void GetOne (int fishType, string message)
		{
			if (notice != null) {
				notice.GetComponent<FishNotice>().killself();
			}


			GameObject temp = (GameObject) (ResManager.getOne ().Load (ResKey.Buyu_Common_FishNotice));
			notice = GameObject.Instantiate (temp) as GameObject;
			notice.transform.parent = GOManager.getOne ().Get ("UI Root/Resolution/3DGameObject/Water").transform;
			notice.transform.localPosition = new Vector3 (-960f, 740f, 0f);
			notice.transform.localScale = Vector3.one;
			notice.transform.localEulerAngles = Vector3.zero;
			// The message is set right after Instantiate and before Start runs, so Start reads the
			// new text rather than the empty default.
			notice.GetComponent<FishNotice>().fishMessage = message;
			
			
			
		}
	}
}
