/*
 * Keeps one effect instance in a static field. Show creates it at (960, 540) under the Water node
 * and stores it there. The static Destroy destroys whatever the field currently holds.
 */
using Demo.Lib;
using UnityEngine;

namespace Demo.Common.View
{
	public class KuangBaoZi:MonoBehaviour
	{
		public KuangBaoZi ()
		{
		}

		private void Start ()
		{
			
		}

		private static GameObject instance = null;

		/// <summary>
		/// Does nothing while the field is null, such as before any Show.
		/// </summary>
		public static void Destroy ()
		{
			if (instance != null) {
				GameObject.Destroy (instance);
			}
		}

		public static void Show ()
		{
			GameObject temp = (GameObject) (ResManager.getOne ().Load (ResKey.Buyu_FX_KuangBaoZi));
			instance = GameObject.Instantiate (temp) as GameObject;
			instance.transform.parent = GOManager.getOne ().Get ("UI Root/Resolution/3DGameObject/Water").transform;
			instance.transform.localPosition = new Vector3 (960f, 540f, 0);
			instance.transform.localScale = Vector3.one;
			instance.transform.localEulerAngles = Vector3.zero;
		}
	}
}
