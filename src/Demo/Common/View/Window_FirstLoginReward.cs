/*
 * Shows a one-time reward window: a closed gift waits until the overlay is clicked, then the
 * opened gift appears and both fade, after which the reward popup opens and this window destroys
 * itself. show creates a single shared instance under the UI root, or reuses it, and raises its
 * panel depth on each call. OnClose clears that instance, so the next show builds a new one.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;
namespace Demo.Common.View{
	public class Window_FirstLoginReward : MonoBehaviour {
		
		public GameObject giftClose;
		public GameObject giftOpen;
		
		public GameObject zhezhao;
		
		/// <summary>
		/// Static flag read and written through the two accessors below; OnClose resets it to
		/// false.
		/// </summary>
		private  static  bool canOpenBeginnersGuide;
		
		private void Start() {
			giftOpen.SetActive(false);
			giftClose.SetActive(true);
			UIEventListener.Get(zhezhao).onClick = giftCloseClick;
			SoundCommon.PlayHuanYingRRBY();
		}
		
		private void giftCloseClick(GameObject button) {
			StartCoroutine(aa());
		}
		
		/// <summary>
		/// The overlay fade starts at once, the opened gift fades after 3 seconds, and the window
		/// closes 0.8 seconds later, 3.8 seconds after the click.
		/// </summary>
		private IEnumerator aa() {
			giftOpen.SetActive(true);
			giftClose.SetActive(false);
			zhezhao.GetComponent<TweenAlpha>().enabled = true;
			yield return new WaitForSeconds(3.0f);
			giftOpen.GetComponent<TweenAlpha>().enabled = true;
			yield return new WaitForSeconds(0.8f);
			OnClose();
		}

		private void OnClose() {
			string rewardStr = string.Empty;
			rewardStr = "1:200|20:100|96:2|98:2";
			
			SoundCommon.PlayJiangJuan();
			Window_OpenGift.show(rewardStr, "恭喜您", "恭喜您获得启航礼包", 0, enterGame, Window_OpenGift.titleType.congregation, "继续赢奖券");
			canOpenBeginnersGuide = false;
			instance = null;
			Destroy(gameObject);
			DragonBall_Old.isPushing = false;
		}
		
		public static void setCanOpenBeginnersGuide(bool canOpen) {
			canOpenBeginnersGuide = canOpen;
		}
		
		public static bool getCanOpenBeginnersGuide() {
			return canOpenBeginnersGuide;
		}
		
		public static Window_FirstLoginReward GetOne() {
			return instance.GetComponent<Window_FirstLoginReward>();
		}
		public static GameObject instance = null;
		public static void show() {
			if (instance == null) {
				GameObject goOpenLogin = ResManager.getOne().Load(ResKey.Common_Window_FirstLoginReward) as GameObject;
				instance =  Instantiate(goOpenLogin) as GameObject;
				instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, false).transform;
				instance.transform.localPosition = Vector3.zero;
				instance.transform.localScale = Vector3.one;
				instance.transform.localEulerAngles = Vector3.zero;
			}
			instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
			instance.GetComponent<UIPanel>().sortingOrder = 400;
		}
		
		private void enterGame() {
			FunctionMenu.onStartGame(null);
		}
	}
}
