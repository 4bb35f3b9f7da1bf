/*
 * Shows a banner at (960, 540) under the Water node for two seconds. Show sets type on the new
 * instance, and Start, which runs afterwards, activates begin for type 0 or finish for any other
 * value. The banner then destroys itself after two seconds.
 */
using Demo.Lib;
using UnityEngine;
using System.Collections;

namespace Demo.Common.View
{
	public class DaJiangBegin:MonoBehaviour
	{
		public GameObject begin;
		public GameObject finish;
		private int type = 0; //0 开始 1 结束
		public DaJiangBegin ()
		{
		}

		private void Start(){
			if(type == 0){
				begin.SetActive(true);
				finish.SetActive(false);
			}else{
				begin.SetActive(false);
				finish.SetActive(true);
			}
			StartCoroutine (Suicide());
		}

		private IEnumerator Suicide ()
		{
			yield return new WaitForSeconds (2f);
			Destroy (gameObject);
		}

		public static void Show (int type = 0)
		{
			GameObject temp = (GameObject) (ResManager.getOne ().Load (ResKey.Buyu_DaJiangBegin));
			GameObject instance = GameObject.Instantiate (temp) as GameObject;
			instance.transform.parent = GOManager.getOne ().Get ("UI Root/Resolution/3DGameObject/Water").transform;
			instance.transform.localPosition = new Vector3 (960f, 540f);
			instance.transform.localEulerAngles = Vector3.zero;
			instance.transform.localScale = Vector3.one;
			// Set right after Instantiate and before Start runs, so Start sees the requested type
			// rather than the default 0.
			instance.GetComponent<DaJiangBegin>().type = type;
		}
	}
}
