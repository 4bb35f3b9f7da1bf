/*
 * Slides a help sheet in and out. onShow activates the backdrop, eases helpContent to local y 0
 * with an overshoot and fades the shadow in. onClose reverses this, moving the content to y 900
 * and fading the shadow out. Clicking either the close button or the backdrop closes the sheet.
 */
using UnityEngine;
using System.Collections;

namespace  Demo.LongGong.View{
	public class HelpPanel : MonoBehaviour {
		public static HelpPanel _instance;

		public GameObject buttonShow;
		public GameObject buttonClose;
		public GameObject Bg;
		public GameObject helpContent;
		public GameObject shadow;

		/// <summary>
		/// 获取对象
		/// </summary>
		public static HelpPanel GetOne(){
			// Returns null until Start has run on the panel.
			return _instance;
		}

		// Use this for initialization
		void Start () {
			_instance = gameObject.GetComponent<HelpPanel>();
			
			UIEventListener.Get(buttonShow).onClick = onShow;
			UIEventListener.Get(buttonClose).onClick = onClose;
			UIEventListener.Get(Bg).onClick = onClose;

			// The panel starts closed: the sheet sits at y 900 and the backdrop is inactive until
			// buttonShow is clicked.
			onClose(null);
		}

		void onShow(GameObject go){
			Bg.SetActive(true);
			Hashtable tempHash = new Hashtable ();
			tempHash.Add ("y", 0);
			tempHash.Add ("isLocal", true);
			tempHash.Add ("easetype", iTween.EaseType.easeOutBack);
			iTween.MoveTo (helpContent, tempHash);
			
			Hashtable colorHash = new Hashtable ();
			colorHash.Add ("alpha", 1);
			colorHash.Add ("isLocal", true);
			colorHash.Add ("easetype", iTween.EaseType.linear);
			iTween.FadeTo (shadow, colorHash);
		}
		
		void onClose(GameObject go){
			Bg.SetActive(false);
			Hashtable tempHash = new Hashtable ();
			tempHash.Add ("y", 900);
			tempHash.Add ("isLocal", true);
			tempHash.Add ("easetype", iTween.EaseType.linear);
			iTween.MoveTo (helpContent, tempHash);
			
			Hashtable colorHash = new Hashtable ();
			colorHash.Add ("alpha", 0);
			colorHash.Add ("isLocal", true);
			colorHash.Add ("easetype", iTween.EaseType.linear);
			iTween.FadeTo (shadow, colorHash);
		}
	}	
}
