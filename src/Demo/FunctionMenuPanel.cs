/*
 * Wires the top menu buttons. A toggle expands or collapses the sound, help and exit buttons. The
 * sound button saves the setting through Window_Setting, pauses or resumes game sounds and swaps
 * its sprite to match. Help opens the controller's help panel. Exit hides the table panels, shows
 * loading, sends the leave request and clears stored sound volumes. SetUserNum shows the table's
 * player count.
 */
using UnityEngine;
using Demo.ForestBall.Network;
using Demo.Common;
using Demo.Common.View;

namespace Demo
{
	namespace ForestBall
	{
		namespace View
		{
			public class FunctionMenuPanel : MonoBehaviour
			{
				// button 
				public GameObject buttonMall;

				public GameObject buttonMore;

				public GameObject buttonSound;

				public GameObject buttonHelp;

				public GameObject buttonExit;

				public UILabel allUserNum;

				/// <summary>
				/// Tracks whether the collapsible buttons are shown; it starts false to match the
				/// setMenuState(false) call in Start.
				/// </summary>
				private bool isOpen;

				private bool isSoundOn = true;

				void Start ()
				{
					setMenuState (false);

					UIEventListener.Get (buttonMall).onClick = onMall;
					UIEventListener.Get (buttonMore).onClick = onMore;
					UIEventListener.Get (buttonSound).onClick = onSound;
					UIEventListener.Get (buttonHelp).onClick = onHelp;
					UIEventListener.Get (buttonExit).onClick = onExitSLWH;
					// The saved setting replaces the default true, and the sprite and normal
					// sprite are set to match, so the button shows the real state.
					isSoundOn = Window_Setting.GetSoundSwith ();
					if (isSoundOn) {
						buttonSound.GetComponent<UISprite> ().spriteName = "anniu-shengyin";
						buttonSound.GetComponent<UIButton> ().normalSprite = "anniu-shengyin";
					} else {
						buttonSound.GetComponent<UIButton> ().normalSprite = "anniu-shengyinguanbi";
						buttonSound.GetComponent<UISprite> ().spriteName = "anniu-shengyinguanbi";
					}
				}

				private void onMore (GameObject go)
				{
					// The go argument is unused, which lets CloseMore call this with null.
					isOpen = !isOpen;
					setMenuState (isOpen);
				}

				public void CloseMore ()
				{
					if (isOpen) {
						onMore (null);
					}
				}

				private void onMall (GameObject go)
				{
					Window_Mall.show (Shop.enMALL_TAB_TYPE.eMALL_TAB_TYPE_PURCHASE_XzYx);
				}

				private void onSound (GameObject go)
				{
					SOLMEREN.Lib.YLog.Error ("sound+:" + isSoundOn);
					isSoundOn = !isSoundOn;
					// The new state is saved before sounds are paused or resumed.
					Window_Setting.SetSoundSwith (isSoundOn);
					if (isSoundOn) {
						Model.SoundForestBall.ContinueAllSound ();
						buttonSound.GetComponent<UISprite> ().spriteName = "anniu-shengyin";
						buttonSound.GetComponent<UIButton> ().normalSprite = "anniu-shengyin";
					} else {
						Model.SoundForestBall.ParseAllSound ();
						buttonSound.GetComponent<UIButton> ().normalSprite = "anniu-shengyinguanbi";
						buttonSound.GetComponent<UISprite> ().spriteName = "anniu-shengyinguanbi";
					}
				}

				private void onHelp (GameObject go)
				{
					ForestBallController.GetOne ().helpPanel.gameObject.SetActive (true);
				}

				private void onExitSLWH (GameObject go)
				{
					ForestBallController.GetOne ().rotatePanel.gameObject.SetActive (false);
					ForestBallController.GetOne ().betPanel.gameObject.SetActive (false);
					Window_Loading.show (0.0f, string.Empty);
					RequestSender.Instance.Send_LEAVE_GAME_TABLE_REQUEST ();
					Model.SoundForestBall.soundsVolume.Clear ();
				}

				private void setMenuState (bool isOpen)
				{
					// The toggle button is turned 180 degrees while the menu is open.
					buttonMore.transform.localEulerAngles = new Vector3 (0, 0, isOpen ? 180 : 0);
					buttonSound.SetActive (isOpen);
					buttonExit.SetActive (isOpen);
					buttonHelp.SetActive (isOpen);
				}

				public void SetUserNum (int num)
				{
					allUserNum.text = num.ToString ();
				}
			}
		}
	}
}
