/*
 * Shows and auto-hides in-game hint objects chosen by an integer tip index, and keeps per-role
 * guide counters read from LocalStorage. Start stores the panel's GameObject in the static
 * instance that GetOne resolves. Until a panel has started, the static methods find no panel and
 * skip their work. Show runs LateShow as a coroutine on the global MonoBehaviour. LateShow filters
 * by game mode, waits out an open gift window and maps the index to a field. When the tip is
 * shown, it starts autoHide on the panel to deactivate it after the given seconds.
 */
using System.Collections;
using System.Collections.Generic;
using Demo.Buyu.View;
using Demo.Common.View;
using Demo.Lib;
using UnityEngine;
using Demo.Common.Model;
using Demo.GameBuyu;

namespace Demo.Buyu.View
{
    public partial class GameTipsPanel : MonoBehaviour
    {
		public GameObject yourPlace;
		public GameObject guideSuoDing;
		public GameObject waitSuoDing;
		public GameObject BingDongTips;
		public GameObject jiesuopao;
		public GameObject choujiang;
		public GameObject huanpao;
		public GameObject yueka;
		public GameObject dantou;
		public GameObject Keyboard;
		public GameObject KeyboardButtonClose;
		public GameObject KeyboardCheckbox;
		public GameObject KeyboardCheckboxDuiHao;
		public GameObject daoDanTips;
		public GameObject empty;
		
		private const float AutoCloseTimeDefault = 3.0f;
		
		public static GameObject instance = null;
		
		public static long lastPlayTime = 0;
		public static int _GuideSuoDing_Times_;
		public static int _GuideBingDong_Times_;
		public static int _GuideUnlockPao_Times_;
		
		void Start()
		{
			// Counters are keyed with the role id as prefix, so each role keeps its own guide
			// counts.
			_GuideSuoDing_Times_ = LocalStorage.GetInt(UserInfo.Role.Id + "_GuideSuoDing_Times_");
			_GuideBingDong_Times_ = LocalStorage.GetInt(UserInfo.Role.Id + "_GuideBingDong_Times_");
			_GuideUnlockPao_Times_ = LocalStorage.GetInt(UserInfo.Role.Id + "_GuideUnlockPao_Times_");
			
			instance = this.gameObject;
			// Runs two seconds later through Unity's string-based Invoke, so renaming
			// JiangJinYuAndNextPaoBeishu breaks this call without a compile error.
			Invoke("JiangJinYuAndNextPaoBeishu", 2.0f);
            TipsWidget.checkTipsPositions();	
		}
		
		/// <summary>
		/// Shows tip 2 (guideSuoDing) for three seconds, but only when the item map has key 96 with
		/// a positive count.
		/// </summary>
		public static void Show2ifHave()
		{
			if (UserItems.itemMap.ContainsKey(96))
			{
				if (UserItems.itemMap[96].Count > 0)
				{
					Show(2, 3.0f);
				}
			}
		}
		
		/// <summary>
		/// Activates the site children under BingDongTips, then shows tip 4 for three seconds.
		/// Nothing is shown when the panel has no BingDongTips assigned.
		/// </summary>
		public static void ShowBingDong(int site)
		{
			if (GetOne().BingDongTips != null)
			{
				GetOne().BingDongTips.transform.Find("site" + 0).gameObject.SetActive(true);
				GetOne().BingDongTips.transform.Find("site" + 1).gameObject.SetActive(true);
				GetOne().BingDongTips.transform.Find("site" + 2).gameObject.SetActive(true);
				GetOne().BingDongTips.transform.Find("site" + 3).gameObject.SetActive(true);
				GameObject tipSite = GetOne().BingDongTips.transform.Find("site" + site).gameObject;
				if (tipSite != null)
				{
					tipSite.SetActive(true);
				}
				Show(4, 3.0f);
			}
		}
		
		/// <summary>
		/// Opens the detail views of NextBeishuPanel and JiangJinYuButton, each only if its
		/// instance exists.
		/// </summary>
		public void JiangJinYuAndNextPaoBeishu()
		{
		    if (NextBeishuPanel.GetOne() != null)
            {
                NextBeishuPanel.GetOne().OpenDetail();
            }
            if (JiangJinYuButton.GetOne() != null)
            {
                JiangJinYuButton.GetOne().OpenDetail();
            }
		}
		
		/// <summary>
		/// 获得UI实例
		/// </summary>
		/// <returns></returns>
		public static GameTipsPanel GetOne()
		{
			if(instance == null)
				return null;
			return instance.GetComponent<GameTipsPanel>();
		}
		/// <summary>
		/// Returns at once while the newbie guide is active. Otherwise the coroutine runs
		/// immediately up to its first wait. The tip is therefore set before Show returns unless
		/// the gift window forces the one-second delay.
		/// </summary>
		public static void Show(int tips, float AutoCloseTime = AutoCloseTimeDefault, bool isShow = true)
		{
			if(NewbieGuide.GetNewbieState() == true)
				return;
			
			GOManager.GetGlobalMono().StartCoroutine(LateShow(tips,AutoCloseTime,isShow));			
		}
		
		public static IEnumerator LateShow(int tips, float AutoCloseTime = AutoCloseTimeDefault, bool isShow = true)
		{
			// Outside the jingdian mode only tips 3 and 9 pass; every other index is dropped.
			if(!Game.GetOne().isPlayingJingDianType() && tips != 3 && tips != 9)
				yield break;
			
			// This is a single one-second wait. If the gift window is still open afterwards, the
			// tip is shown anyway.
			if (Window_OpenGift.isShowing())
			{
				yield return new WaitForSeconds(1.0f);
			}
				
			if(GameTipsPanel.GetOne() != null)
			{
				GameObject tipsObject;
				switch(tips)
				{
				case 1:
					tipsObject = GetOne().yourPlace;
					break;
				case 2:
					tipsObject = GetOne().guideSuoDing;
					break;
				case 3:
					tipsObject = GetOne().waitSuoDing;
					break;
				case 4:
					tipsObject = GetOne().BingDongTips;
					break;
				// Index 5 maps to no object, so this tip is ignored below.
				case 5:
					tipsObject = null;
					break;
				case 6:
					tipsObject = GetOne().choujiang;
					break;
				case 7:
					tipsObject = GetOne().huanpao;
					break;
				case 8:
					tipsObject = GetOne().yueka;
					break;
				case 9:
					tipsObject = GetOne().dantou;
					break;
				case 10:
					tipsObject = GetOne().daoDanTips;
					// Tip 10 also plays the first-time effect on DanTouPanel, whose instance is
					// dereferenced directly here.
					DanTouPanel.GetOne().ShowFirstTimeFx();
					break;
				// Any unknown index falls back to the empty object.
				default:
					tipsObject = GetOne().empty;
					break;
				}
			
				if(tipsObject != null)
				{
					if(isShow)
					{
						tipsObject.SetActive(true);
						// The hide timer runs on the panel, so disabling or destroying the panel
						// stops the timer before it hides the tip.
						GetOne().StartCoroutine(GetOne().autoHide(tipsObject, AutoCloseTime));
					}
					else
					{
						// With isShow false the tip is hidden at once and no timer starts.
						tipsObject.SetActive(false);
					}
				}
			}
		}
		
		private IEnumerator autoHide(GameObject go, float time)
		{
            yield return new WaitForSeconds(time);
			Hide(go);
		}
		public static void Hide(GameObject go)
		{
			go.SetActive(false);
		}
		
		
		private static void PlayGuideSound(int soundIndex = 0)
		{
		}
		
		private void OnCloseKeyboardTips(GameObject button)
		{
			Keyboard.SetActive(false);
		}
		/// <summary>
		/// Flips the role's stored KeyboardTiped flag between 0 and 1. A missing or 0 value becomes
		/// 1 and hides the check mark; 1 becomes 0 and shows it.
		/// </summary>
		private void OnChangeKeyboardCheckbox(GameObject button)
		{
			if(!LocalStorage.HasKey("KeyboardTiped" + UserInfo.Role.Id) || LocalStorage.GetInt("KeyboardTiped" + UserInfo.Role.Id) == 0)
			{
				LocalStorage.SetInt("KeyboardTiped" + UserInfo.Role.Id, 1);
				KeyboardCheckboxDuiHao.SetActive(false);
			}
			else
			{
				LocalStorage.SetInt("KeyboardTiped" + UserInfo.Role.Id, 0);
				KeyboardCheckboxDuiHao.SetActive(true);
			}
		}
	}
}
