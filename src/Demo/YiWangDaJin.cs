/*
 * Shows a timed on-screen effect with a number label. Show loads the prefab, parents it under the
 * Water node at (960, 540), and sets num on the new component. Start runs on a later frame, writes
 * num into labelNum, and schedules destruction after 3 s. Nothing is created while BaoFuLa is
 * showing, and an existing effect destroys itself in Update once it appears.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BaoFuLa = SOLMEREN.GameBuyu.BaoFuLa;
namespace Demo
{
	namespace GameBuyu
	{
		public class YiWangDaJin : MonoBehaviour
		{
			/// <summary>
			/// Set by Show right after Instantiate. Start runs later, so the label shows the passed
			/// value rather than 0.
			/// </summary>
			long num = 0;

			public UILabel labelNum;
			public GameObject yiTuoJinBi;

			// Use this for initialization
			void Start ()
			{		
				labelNum.text = num + "";
				StartCoroutine (lateDead ());
			}
			
			IEnumerator lateDead ()
			{
				yield return new WaitForSeconds (3f);
				
				Destroy (gameObject);
			}
			
			// Update is called once per frame
			void Update ()
			{
				if (BaoFuLa.isShowing ()) {
					Destroy (gameObject);
				}
			}

			public static void Show (long num)
			{
				if (BaoFuLa.isShowing ()) {
					return;
				}
				
				var fishGo = Demo.Lib.ResManager.getOne ().Load (Demo.Lib.ResKey.Buyu_FX_YiWangDaJin, string.Empty) as GameObject;
				var instance = GameObject.Instantiate (fishGo) as GameObject;
				instance.transform.parent = Demo.Lib.GOManager.getOne ().Get ("UI Root/Resolution/3DGameObject/Water", string.Empty, true).transform;
				
				instance.transform.localPosition = new Vector3 (960, 540, 0f);
				instance.transform.localScale = Vector3.one;
				instance.transform.localEulerAngles = Vector3.zero;
				
				instance.GetComponent<YiWangDaJin> ().num = num;
			}
		}
	}
}
