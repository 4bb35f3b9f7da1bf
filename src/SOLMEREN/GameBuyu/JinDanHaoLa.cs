/*
 * Spawns a one-off effect under the water layer at a screen-centred position and lets it destroy
 * itself after keepTime seconds. No reference is kept, so each Show adds an independent copy.
 */
using System;
using System.Collections;
using SOLMEREN.Lib;
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
	public class JinDanHaoLa : MonoBehaviour
	{
		private void Start()
		{
			base.StartCoroutine(this.lateDestroy());
		}

		private IEnumerator lateDestroy()
		{
			yield return new WaitForSeconds(this.keepTime);
			UnityEngine.Object.Destroy(base.gameObject);
			yield break;
		}

		public static void Show()
		{
			GameObject gameObject = ResManager.Load(ResPrefabEnum.Buyu_FX_JinDanHaoLa);
			GameObject gameObject2 = UnityEngine.Object.Instantiate<GameObject>(gameObject);
			gameObject2.transform.parent = GameObject.Find("UI Root/Resolution/3DGameObject/Water").transform;
			gameObject2.transform.localPosition = PositionUtil.AddHalfScreen(Vector3.zero);
			gameObject2.transform.localScale = Vector3.one;
			gameObject2.transform.localEulerAngles = Vector3.zero;
		}

		/// <summary>
		/// Lifetime in seconds, read when lateDestroy starts waiting.
		/// </summary>
		private float keepTime = 6f;
	}
}
