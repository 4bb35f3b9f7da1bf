/*
 * Drives the in-game function menu. Start binds a click handler to each button, collapses the menu
 * and sets the sound icon from the saved music switch. The more button flips isOpen, and
 * setMenuState then shows or hides the sound, paixing, exit and help buttons and rotates the more
 * button's sprite. The mall and zoushi buttons are not touched by setMenuState. The other handlers
 * open a window, forward to NiuNiuController.instance, or toggle sound.
 */
using UnityEngine;
using UnityEngine.UI;
using Demo.NiuNiu.Model;
using Demo.NiuNiu.Network;
using Demo.Lib;
using Demo.Common.View;
using LitJson;
using DG.Tweening;

namespace Demo.NiuNiu.View
{
    public class FunctionMenuPanel : MonoBehaviour
    {

		public GameObject buttonMall;
		public GameObject buttonMore;
		public GameObject buttonSound;
		public GameObject buttonPaiXing;
		public GameObject buttonHelp;
		public GameObject buttonZouShi;
		public GameObject buttonExit;

		/// <summary>
		/// Expanded state of the menu; false matches the collapsed layout Start applies, so the
		/// first more click opens it.
		/// </summary>
		private bool isOpen = false;
        private bool isSoundOn = true;


		private void Start () {
			this.setMenuState (false);
			UIEventListener.Get (this.buttonMall).onClick = this.onMall;
			UIEventListener.Get (this.buttonMore).onClick = this.onMore;
			UIEventListener.Get (this.buttonPaiXing).onClick = this.onPaiXing;
			UIEventListener.Get (this.buttonHelp).onClick = this.onHelp;
			UIEventListener.Get (this.buttonZouShi).onClick = this.onZouShi;
			UIEventListener.Get (this.buttonExit).onClick = this.onExit;
            UIEventListener.Get(this.buttonSound).onClick = this.onSound;
            // The initial icon follows only the music switch; the sound-effect switch is not read
            // here.
            isSoundOn = Window_Setting.GetMusicSwith();
            if (isSoundOn)
            {//开
                this.buttonSound.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "icon-shengyin";
            }
            else
            {//关
                this.buttonSound.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "icon-shengyinguan";
            }
		}
		
		private void onMore(GameObject go)
		{
			this.isOpen = !this.isOpen;
			this.setMenuState (this.isOpen);
		}



		private void onMall(GameObject go){
            Window_Mall.show(10);
		}

        private void onSound(GameObject go)
        {
            // Music and sound effects are written from one flag, so after the first click both
            // settings hold the same value even if they differed before.
            isSoundOn = !isSoundOn;
            Window_Setting.SetMusicSwith(isSoundOn);
            Window_Setting.SetSoundSwith(isSoundOn);
            if (isSoundOn) {
                go.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "icon-shengyin";
            }
            else{
                go.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "icon-shengyinguan";
            }
		}

		private void onPaiXing(GameObject go){
			NiuNiuController.instance.showPaiXingPanel ();
		}

		private void onHelp(GameObject go){
			NiuNiuController.instance.showHelpPanel ();
		}

		private void onZouShi(GameObject go){
			NiuNiuController.instance.showZouShiPanel ();
		}

		private void onExit(GameObject go){
            Window_Loading.show(0f, string.Empty);
            RequestSender.Instance.leaveGameFieldReq();
		}

		private void setMenuState(bool isOpen){
            // The child named Sprite under the more button turns to 180 degrees when open and back
            // to 0 when closed.
            this.buttonMore.transform.Find("Sprite").localEulerAngles = new Vector3(0, 0, (isOpen ? 180 : 0));
            this.buttonSound.SetActive(isOpen);
            this.buttonPaiXing.SetActive(isOpen);
            this.buttonExit.SetActive(isOpen);
			this.buttonHelp.SetActive (isOpen);
      }




    }
}
