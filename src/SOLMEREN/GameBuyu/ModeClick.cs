/*
 * Replays a scale tween and an alpha tween each time the object is enabled. After one second it
 * rewinds both tweens and hides the object, so the next activation plays them from the beginning.
 */
using System.Collections;
using SOLMEREN.Lib;
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
	public class ModeClick : MonoBehaviour
	{
		private void Start()
		{
		}

		private void OnEnable()
		{
			base.gameObject.GetComponent<TweenScale>().enabled = true;
			base.gameObject.GetComponent<TweenAlpha>().enabled = true;
			base.StartCoroutine(this.Suicide());
		}

		private void OnDisable()
		{
		}

		private IEnumerator Suicide()
		{
			yield return new WaitForSeconds(1f);
			base.gameObject.GetComponent<TweenScale>().ResetToBeginning();
			base.gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
			base.gameObject.SetActive(false);
			yield break;
		}
	}
}
