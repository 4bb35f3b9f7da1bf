/*
 * Works like YiWangDaJin but with its own prefab and a caller-chosen local position under the
 * Water node. Show assigns num before Start writes it to the label. The effect destroys itself
 * after 3 s, or sooner once BaoFuLa is showing, and is never created while BaoFuLa is showing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BaoFuLa = SOLMEREN.GameBuyu.BaoFuLa;
namespace Demo
{
	namespace GameBuyu
	{
		public class YiWangDaJin_Xiao : MonoBehaviour
		{
			long num = 0;
			
			public UILabel labelNum;

			// Use this for initialization
			void Start ()
			{		
				labelNum.text = num+"";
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
			
			public static void Show (long num, Vector3 pos)
			{
				if (BaoFuLa.isShowing ()) {
					return;
				}
				
				var fishGo = Demo.Lib.ResManager.getOne ().Load (Demo.Lib.ResKey.Buyu_FX_YiWangDaJin_Xiao, string.Empty) as GameObject;
				var instance = GameObject.Instantiate (fishGo) as GameObject;
				instance.transform.parent = Demo.Lib.GOManager.getOne ().Get ("UI Root/Resolution/3DGameObject/Water", string.Empty, true).transform;
				
				// The position is applied in the Water node's local space.
				instance.transform.localPosition = pos;
				instance.transform.localScale = Vector3.one;
				instance.transform.localEulerAngles = Vector3.zero;
				
				instance.GetComponent<YiWangDaJin_Xiao> ().num = num;
			}
		}
	}
}
