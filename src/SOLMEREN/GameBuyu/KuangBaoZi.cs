/*
 * Spawns an effect under the water layer at (960, 540) and keeps it in a static field so that
 * Destroy can remove it later.
 */
using System;
using SOLMEREN.Lib;
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
	public class KuangBaoZi : MonoBehaviour
	{
		private void Start()
		{
		}

		public static void Destroy()
		{
			// Unity's null comparison also treats an already destroyed object as null.
			if (KuangBaoZi.instance != null)
			{
				UnityEngine.Object.Destroy(KuangBaoZi.instance);
			}
		}

		public static void Show()
		{
			GameObject gameObject = ResManager.Load(ResPrefabEnum.Buyu_FX_KuangBaoZi);
			// Each Show overwrites the reference, so Destroy only reaches the most recent copy.
			KuangBaoZi.instance = UnityEngine.Object.Instantiate<GameObject>(gameObject);
			KuangBaoZi.instance.transform.parent = GameObject.Find("UI Root/Resolution/3DGameObject/Water").transform;
			KuangBaoZi.instance.transform.localPosition = new Vector3(960f, 540f, 0f);
			KuangBaoZi.instance.transform.localScale = Vector3.one;
			KuangBaoZi.instance.transform.localEulerAngles = Vector3.zero;
		}

		private static GameObject instance = null;
	}
}
