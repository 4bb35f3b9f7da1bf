/*
 * Plays a one-shot tower effect. Show clones the prefab under the water layer at the given x and
 * calls StartDo, whose coroutine freezes the LongWang path, reveals fx, shakes the scene, plays a
 * hit animation, then resumes the path and destroys itself.
 */
using UnityEngine;
using System.Collections;

using Demo.Lib;
using Demo.LongGong.Model;
using Demo.LongGong.Network;
using System.Collections.Generic;
using Demo.Common.View;
using Demo.Buyu.Logic;
using Demo.Common.Model;

namespace Demo.LongGong.View{
	public class BaoTa : MonoBehaviour {
		public GameObject fx;

		private void StartDo()
		{
			SoundLongGong.PlayLingLongTa ();
			// fx is hidden first so that it only appears after the 0.8 s delay in showFx.
			fx.SetActive (false);
			StartCoroutine(showFx());
		}

		IEnumerator showFx()
		{
			// LongWang must already exist here, since GetOne is null until its Start has run. Its
			// path stays paused for the 1.8 s of the effect, until Resume.
			LongWang.GetOne ().Pause ();
			yield return new WaitForSeconds (0.8f);
			fx.SetActive (true);
			EnterPanel.Shake ();
			LongWang.GetOne ().PlayAttacked2 ();
			yield return new WaitForSeconds (1f);

			LongWang.GetOne ().Resume ();
			Destroy(this.gameObject);
		}

		public static void Show(Vector3 pos){
			//【调整位置】				
			GameObject fxModel = GOManager.getOne().Get("WuQiMen/BaoTa");
			//克隆对象
			GameObject titleG = (GameObject)Instantiate(fxModel);
			titleG.transform.parent = GOManager.getOne().Get("3DGameObject/Water").transform;
			titleG.transform.localPosition = new Vector3(pos.x,540,300);
			titleG.transform.localScale = Vector3.one;
			titleG.transform.localEulerAngles=Vector3.zero;
			titleG.GetComponent<BaoTa>().StartDo();
		}
	}	
}
