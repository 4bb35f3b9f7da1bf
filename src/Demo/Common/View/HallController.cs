/*
 * Switches the hall's full-screen panels: HideAll deactivates every panel, then one is activated
 * and recorded in currentShowPanel so HideMainPanel(false) can restore it. Which register window
 * is shown or closed depends on the SDK channel id and the real-name flag from SdkConnect. Some
 * entries also start or stop the arena music, send a state request, or queue a scene load through
 * GlobalTaskQueue. Other code reaches the controller through the static instance, which is set in
 * Start.
 */
using UnityEngine;
using System.Collections;
using Demo.Common.Model;
using Demo.Common.Network;

namespace Demo.Common.View
{
	public class HallController : MonoBehaviour
	{
		UIInput InputUserName;
		UIInput InputPassword;
		public static int lastGameType = 0;
		public static int lastGameId = 0;

		public GameObject LoginPanel;
		public GameObject GuestPanel;	
		public GameObject WindowRegister;
		public GameObject WindowRegisterOnlyUserNick;
		public GameObject WindowRegister01;
		public GameObject WindowRegister2;
		public GameObject MainPanel;
		public GameObject jingDianPanel;

		public GameObject JingJiChangPanel;
		public GameObject SmallGamePanel;
		public GameObject BaoMingPanel;
		public GameObject BaoMingWaitingPanel;
		public GameObject Pk2DanTouPanel;
	
		public GameObject BossZhuanChangPanel;
		public GameObject GameListPanel;
	
		// window的返回按钮
		public GameObject ButtonBack;
		
		/// <summary>
		/// Last panel opened by a Show method that records it. ShowGuestPanel, ShowLoginPanel,
		/// ShowRegisterPanel, ShowLongGongPanel and ShowDaJiangPanel leave it unchanged.
		/// </summary>
		public GameObject currentShowPanel;
		/// <summary>
		/// Null until Start runs, so GetOne and HideMainPanel see nothing before then.
		/// </summary>
		public static HallController instance;

		public static ShowPanel needShowPanel = ShowPanel.ShowPanel_Guest;
		public static bool pushFirstCharge = false;
		public static bool NeedInitMainScript = true;

		public static HallController GetOne ()
		{
			return instance;
		}

		void Start ()
		{	
			Cursor.visible = true;
			Window_Loading.OnClose (0.5f, 0);
			instance = gameObject.GetComponent<HallController> ();		
		}	

		public void HideWindowRegister ()
		{
			// Channels 136 and 172 use WindowRegister2; elsewhere the real-name flag picks which
			// register window to close.
			if (SdkConnect.SdkOthers.getCpsID () == 136 || SdkConnect.SdkOthers.getCpsID () == 172) {
				if (WindowRegister2 != null) {
					WindowRegister2.SetActive (false);
				}
			} else {
				if (!SdkConnect.SdkOthers.IsShiMing ()) {
					if (WindowRegister01 != null) {
						WindowRegister01.SetActive (false);
					}
				} else {
					if (WindowRegister != null) {
						WindowRegister.SetActive (false);
					}					
				}
			}
			// The nickname-only window is closed regardless of channel or real-name flag.
			if (WindowRegisterOnlyUserNick) {
				WindowRegisterOnlyUserNick.SetActive (false);
			}
		}

		public void HideWindowLogin ()
		{
			if (LoginPanel != null) {
				LoginPanel.SetActive (false);
			}
		}

		/// <summary>
		/// Loads the prefab through ResManager, instantiates it as a child of this controller, and
		/// resets its local position, scale and rotation so it sits at the parent's origin,
		/// unscaled.
		/// </summary>
		private GameObject GetNewWindow (Demo.Lib.ResKey resKey)
		{
			var prefab = Demo.Lib.ResManager.getOne ().Load (resKey, string.Empty) as GameObject;
			var instance = GameObject.Instantiate (prefab) as GameObject;
			instance.transform.parent = transform;
			instance.transform.localPosition = Vector3.zero;
			instance.transform.localScale = Vector3.one;
			instance.transform.localEulerAngles = Vector3.zero;
			
			return instance;
		}

		/// <summary>
		/// There are no null checks here, so every field listed must be assigned in the scene.
		/// BossZhuanChangPanel and GameListPanel are not touched.
		/// </summary>
		private void HideAll ()
		{
			LoginPanel.SetActive (false);
			GuestPanel.SetActive (false);
			WindowRegister.SetActive (false);
			WindowRegisterOnlyUserNick.SetActive (false);
			WindowRegister01.SetActive (false);
			WindowRegister2.SetActive (false);
			MainPanel.SetActive (false);
			JingJiChangPanel.SetActive (false);
			SmallGamePanel.SetActive (false);
			BaoMingPanel.SetActive (false);
			BaoMingWaitingPanel.SetActive (false);
			Pk2DanTouPanel.SetActive (false);
			jingDianPanel.SetActive (false);
		}

		public void ShowGuestPanel ()
		{
			HideAll ();
			GuestPanel.SetActive (true);
		}
		public void ShowLoginPanel (bool clearPass = false)
		{
			BGMAudio.stopRaceBaoMing ();
			// With clearPass true, the login window's autoPassword is switched off before the
			// panel is shown.
			if (clearPass) { 
				LoginPanel.transform.GetComponent<Window_Login> ().autoPassword = false;
			} 
			HideAll ();
			LoginPanel.SetActive (true);
		}
		

		public void ShowRegisterPanel ()
		{
			HideAll ();
			// Channel 146 with real-name on gets the nickname-only window. Other channels choose
			// WindowRegister01 when real-name is off and WindowRegister when it is on, the same
			// split HideWindowRegister uses.
			if (SdkConnect.SdkOthers.getCpsID () == 136 || SdkConnect.SdkOthers.getCpsID () == 172) {
				if (WindowRegister2 != null) {
					WindowRegister2.SetActive (true);
				}
			} else if (SdkConnect.SdkOthers.getCpsID () == 146 && SdkConnect.SdkOthers.IsShiMing ()) {
				if (WindowRegisterOnlyUserNick) {
					WindowRegisterOnlyUserNick.SetActive (true);
				}
			} else {
				if (!SdkConnect.SdkOthers.IsShiMing ()) {
					WindowRegister01.SetActive (true);
					
				} else {					
					WindowRegister.SetActive (true);
				}
			}
		}


		public void ShowMainPanel ()
		{            
			BGMAudio.stopRaceBaoMing ();
			HideAll ();
			MainPanel.SetActive (true);            
			currentShowPanel = MainPanel;
			
			StartCoroutine (pushWindow ());
		}	

		public void ShowJingJiChangPanel ()
		{
			BGMAudio.startRaceBaoMing ();
			HideAll ();
			JingJiChangPanel.SetActive (true);
			currentShowPanel = JingJiChangPanel;
			// Asks the server for the current state and shows a waiting window while the reply is
			// pending.
			PackSender.Send_CMD_GOT_NOW_GS_STATE_REQ ();
			
			Window_Waiting.Show (0.7f, string.Empty, 10f, true);
		}
		
		public void ShowJingDianPanel ()
		{
			HideAll ();
			jingDianPanel.SetActive (true);
			currentShowPanel = jingDianPanel;
		}
		public void ShowSmallGamePanel ()
		{
			HideAll ();
			SmallGamePanel.SetActive (true);
			currentShowPanel = SmallGamePanel;
		}

		public void ShowLongGongPanel ()
		{
			// Random.Range with two ints excludes the upper bound, so the loading window starts at
			// a value from 20 to 49. Unlike the other entries this does not call HideAll. The
			// scene load is queued to run 0.5 s later.
			Window_Loading.show (UnityEngine.Random.Range (20, 50), string.Empty);
			Demo.Lib.GlobalTaskQueue.AddTask (() => {
				Demo.Lib.SceneManager.GetOne ().LoadScene ("SmallGame", false);
			}, 0.5f);
		}
		
		public void ShowDaJiangPanel ()
		{
			HideAll ();
			// currentShowPanel is not updated here, so HideMainPanel(false) restores whatever
			// panel was recorded before.
			SOLMEREN.GameBuyu.DaJiangSaiPanel.Show ();
		}
		
		public void ShowJJCTypePanel ()
		{
			// The race music starts 0.5 s after the switch via lateChangeBGM, whereas
			// ShowJingJiChangPanel starts it immediately.
			StartCoroutine (lateChangeBGM ());
			HideAll ();
			BaoMingPanel.GetComponent<BaoMingPanel> ().Show ();
			currentShowPanel = BaoMingPanel;
		}
		public void ShowPk2DanTouPanel ()
		{
			StartCoroutine (lateChangeBGM ());
			HideAll ();
			Pk2DanTouPanel.GetComponent<Pk2DanTouPanel> ().Show ();
			currentShowPanel = Pk2DanTouPanel;
		}
		IEnumerator lateChangeBGM ()
		{
			yield return new WaitForSeconds (0.5f);
			BGMAudio.startRaceBaoMing ();
		}

		public void ShowBaoMingWaitingPanel ()
		{
			HideAll ();
			BaoMingWaitingPanel.SetActive (true);
			currentShowPanel = BaoMingWaitingPanel;
		}



		IEnumerator pushWindow ()
		{				
			yield return new WaitForSeconds (2f);	
		}


		/// <summary>
		/// With hide true, all panels are hidden. With false, they are hidden and then
		/// currentShowPanel is reactivated, which must be non-null by then. Nothing happens before
		/// Start has set the instance.
		/// </summary>
		public static void HideMainPanel (bool hide = true)
		{
			if (GetOne () != null) {
				if (hide) {
					GetOne ().HideAll ();				
				} else {
					GetOne ().HideAll ();
					GetOne ().currentShowPanel.SetActive (true);
				}
			}
		}		
	}
}
