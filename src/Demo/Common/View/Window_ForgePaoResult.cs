/*
 * Shows the outcome of a forge attempt. The multiple, the cannon base and stand sprites, and an
 * optional rebate line are set at once, while the success or failure panel appears after a 3
 * second delay. show reuses a single shared instance, raises its panel depth on every call and
 * starts lateLoad on it. Closing is ignored until one second after the reveal.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;
namespace Demo.Common.View{
	public class Window_ForgePaoResult : MonoBehaviour {
		public static GameObject instance = null;
		
		public GameObject ButtonClose;
		public GameObject zhezhao;
		public GameObject body;
		public GameObject success;
		public GameObject fail;
		
		public GameObject BeiShu1;
		public GameObject BeiShu2;
		public GameObject Pao;
		public GameObject PaoSite;
		public GameObject Rebate1;
		
		/// <summary>
		/// Set only by lateLoad, so clicks on the close button before then do nothing.
		/// </summary>
		private bool canClose = false;
		
		public UIAtlas petUIAtlas;
		
		void Start () {
			UIEventListener.Get(ButtonClose).onClick = OnClose;
		}
		
		/// <summary>
		/// rebate is either empty or "id:count"; for "7:2" the label shows 2 and the item's name,
		/// and an id missing from the item table leaves the label unchanged.
		/// </summary>
		public static void show(bool Result, int BeiShu, int paoId, string rebate = "") {
			if (instance == null) {
				GameObject goOpenStrip = ResManager.getOne().Load(ResKey.Common_Window_Forge_Pao_Result) as GameObject;
				instance =  Instantiate(goOpenStrip) as GameObject;
				instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
				instance.transform.localPosition = Vector3.zero;
				instance.transform.localScale = Vector3.one;
				instance.transform.localEulerAngles = Vector3.zero;
			}
			instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
			instance.GetComponent<UIPanel>().sortingOrder = 400;
			GetOne().BeiShu1.GetComponent<UILabel>().text = BeiShu.ToString();
			GetOne().BeiShu2.GetComponent<UILabel>().text = BeiShu.ToString();
			
			GetOne().Pao.GetComponent<UISprite>().spriteName = "base_" + paoId;
			GetOne().PaoSite.GetComponent<UISprite>().spriteName = "bottom_" + paoId;
			
			if (rebate != string.Empty) {
				CommonItemNum rebateInfo = new CommonItemNum();
				rebateInfo.itemId = Convert.ToInt32(rebate.Split(':')[0]);
				rebateInfo.itemNum = Convert.ToInt64(rebate.Split(':')[1]);
				if (Items.itemDict.ContainsKey(rebateInfo.itemId)) {
					ItemInfo itemInfo = Items.getItemById(rebateInfo.itemId);
					GetOne().Rebate1.GetComponent<UILabel>().text = rebateInfo.itemNum + "个" + itemInfo.Name + "已返还到您的背包内";
				}
			} else {
				GetOne().Rebate1.GetComponent<UILabel>().text = string.Empty;
			}
			
			// Each call starts another lateLoad, so calling show again on an open window repeats
			// the delayed reveal.
			GetOne().StartCoroutine(GetOne().lateLoad(Result));
		}
		
		private IEnumerator lateLoad(bool Result) {
			yield return new WaitForSeconds(3f);
			// Skips the reveal if the shared instance was cleared during the wait.
			if (instance != null) {
				zhezhao.SetActive(true);
				body.SetActive(true);
				if (Result) {
					success.SetActive(true);
					fail.SetActive(false);
				} else {
					success.SetActive(false);
					fail.SetActive(true);
				}
				yield return new WaitForSeconds(1f);
				canClose = true;
			}
		}
		
		public static Window_ForgePaoResult GetOne() {
			if (instance != null) {
				return instance.GetComponent<Window_ForgePaoResult>();
			}
			return null;
		}
		
		private void OnClose(GameObject button) {
			if (canClose == true) {
				instance = null;
				Destroy(gameObject);
			}
		}
	}
}
