/*
 * Shows a keyboard-hotkey tips panel. Start wires the close button and the checkbox, then fills
 * four skill labels with keys chosen by the current game type and mode. The checkbox flips a
 * per-user 0/1 value stored under "KeyboardTiped" plus the user id, and it shows the tick only
 * when the value becomes 0. Closing destroys the panel, and OnDestroy asks SceneManager to release
 * unused UI assets.
 */
using System.Collections.Generic;
using SOLMEREN.Lib;
using Demo.Buyu.Model;
using Demo.Common.Model;
using DG.Tweening;
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
	public class KeyboardTipsPanel : MonoBehaviour
	{
		private void Start()
		{
			UIEventListener.Get(this.ButtonClose).onClick = this.OnCloseKeyboardTips;
			UIEventListener.Get(this.Checkbox).onClick += new UIEventListener.VoidDelegate(this.OnChangeKeyboardCheckbox);

			this.showSkillHotKeyByScene();
		}

		private void OnCloseKeyboardTips(GameObject button)
		{
			Destroy(base.gameObject);
		}


		void OnDestroy()
		{
			SceneManager.UIUnusedAssets();
		}

		private void OnChangeKeyboardCheckbox(GameObject button)
		{
			// A missing key counts the same as 0, so the first click stores 1 and hides the tick.
			if (YStorage.HasKey("KeyboardTiped"+Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.Id) == false ||
				YStorage.GetInt("KeyboardTiped"+Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.Id) == 0)
			{
				YStorage.SetInt("KeyboardTiped"+Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.Id, 1);
				this.CheckboxDuiHao.SetActive(false);
			}
			else
			{
				YStorage.SetInt("KeyboardTiped"+Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.Id, 0);
				this.CheckboxDuiHao.SetActive(true);
			}
		}

		private void showSkillHotKeyByScene()
		{
			List<string> keys = new List<string>();
			GameType gametype = Game.GetOne().GetGameType();
			// In this branch, VIP 6 and above gets Y in place of Q. Every branch adds exactly four
			// entries, including DaJiang's empty fourth, as the loop below needs.
			if(gametype == GameType.XinShouChang || gametype == GameType.JingDian_30 || gametype == GameType.JingDian_300 || Game.GetOne().isPlayingJiJiaShou() || Game.GetOne().isPlayingShouLing())
			{
				if (Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.GetUserInfo().Vip < 6)
				{
					keys.Add("T");
					keys.Add("Q");
					keys.Add("E");
					keys.Add("R");
				}
				else
				{
					keys.Add("T");
					keys.Add("Y");
					keys.Add("E");
					keys.Add("R");
				}
			}
			else if(Game.GetOne().isPlayingShenMi() || Game.GetOne().isPlayingJuLong())
			{
				keys.Add("T");
				keys.Add("Y");
				keys.Add("Q");
				keys.Add("R");
			}
			else if (gametype == GameType.DaJiang)
			{
				keys.Add("R");
				keys.Add("T");
				keys.Add("Y");
				keys.Add(string.Empty);
			}
			else
			{
				keys.Add("T");
				keys.Add("Q");
				keys.Add("E");
				keys.Add("R");
			}
			
			UILabel label;
			string strAll = "";
			// The loop reads keys and skillHotKey at indexes 0 to 3, so skillHotKey needs at least
			// four entries. A null label is skipped, but its key still joins strAll; for example,
			// T, Q, E, R gives "1.TQER" followed by the suffix.
			for (int i = 1; i <= 4; i++)
			{
				label = this.skillHotKey[i - 1];
				if (label != null)
				{
					label.text = keys[i - 1];
				}

				strAll += keys[i - 1];
			}

			this.hotKeyDesc.text = "1." + strAll + "技能使用";
		}
		
		public static void Show(object o)
		{
			if (Game.GetOne().isPlayingPaTa())
			{
				return;
			}
			if (Game.GetOne().isPlayingFriendlyMatch())
			{
				return;
			}
			if (Game.GetOne().isPlayingDaoDanDuoBao())
			{
				return;
			}
		}
		
		public GameObject ButtonClose;
		public GameObject Checkbox;
		public GameObject CheckboxDuiHao;
		public List<UILabel> skillHotKey;
		public UILabel hotKeyDesc;

	}
}
