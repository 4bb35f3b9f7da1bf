/*
 * Shows timed tip objects over the game. Start stores its own GameObject in the static instance.
 * The static Show finds the component through GetOne and passes the tip number to LateShow, which
 * maps each number to a serialized object. A shown tip is switched on, and a coroutine switches it
 * off after the given seconds; with isShow false the tip is hidden at once. Show does nothing
 * while Game reports JuQing-or-boss play or the NewPaTa_DuoRen type.
 */
using System.Collections;
using SOLMEREN.Lib;
using Demo.Buyu.Model;
using Demo.Common.Model;
using UnityEngine;
using SOLMEREN.Bag;

namespace SOLMEREN.GameBuyu
{
	public class GameTipsPanel : MonoBehaviour
	{
		/// <summary>
		/// This is set in Start, and GetOne returns null until then.
		/// </summary>
		public static GameObject instance = null;

		private const float AutoCloseTimeDefault = 3f;

		public GameObject yourPlace;
		public GameObject guideSuoDing;
		public GameObject waitSuoDing;
		public GameObject BingDongTips;
		public GameObject jiesuopao;
		public GameObject choujiang;
		public GameObject huanpao;
		public GameObject yueka;
		public GameObject dantou;
		public GameObject daoDanTips;
		public GameObject empty;
		
		private void Start()
		{
			GameTipsPanel.instance = gameObject;
		}
		
		public static GameTipsPanel GetOne()
		{
			if (GameTipsPanel.instance == null)
			{
				return null;
			}
			return GameTipsPanel.instance.GetComponent<GameTipsPanel>();
		}
		
		public static void Show2ifHave()
		{
			if (Singleton<UserItemsModel>.Instance.GetCountById(96) > 0)
			{
				Show(2, 3f, true);
			}
		}
		
		public void ShowBingDong(int site)
		{
			if (BingDongTips != null)
			{
				// All four site children are hidden first, so only the child for the given site
				// stays visible. Then tip 4, which is BingDongTips itself, is shown for 3 seconds.
				BingDongTips.transform.Find("site" + 0).gameObject.SetActive(false);
				BingDongTips.transform.Find("site" + 1).gameObject.SetActive(false);
				BingDongTips.transform.Find("site" + 2).gameObject.SetActive(false);
				BingDongTips.transform.Find("site" + 3).gameObject.SetActive(false);
				GameObject tips = BingDongTips.transform.Find("site" + site).gameObject;
				if (tips != null)
				{
					tips.SetActive(true);
				}
				Show(4, 3f, true);
			}
		}

		public void JiangJinYuAndNextPaoBeishu()
		{

		}

		public static void Show(int tips, float AutoCloseTime = 3, bool isShow = true)
		{
			if (Game.GetOne().IsPlay_JuQingOrBoss() || Game.GetOne().GetGameType() == GameType.NewPaTa_DuoRen)
			{
				return;
			}
			
			GameTipsPanel.GetOne().LateShow(tips, AutoCloseTime, isShow);
		}
		
		public void LateShow(int tips, float AutoCloseTime = 3, bool isShow = true)
		{
			GameObject go;
			// Numbers 1 to 10 pick a field. Number 5 picks nothing, so the call has no effect, and
			// any other number falls back to empty.
			switch (tips)
			{
			case 1:
				go = yourPlace;
				break;
			case 2:
				go = guideSuoDing;
				break;
			case 3:
				go = waitSuoDing;
				break;
			case 4:
				go = BingDongTips;
				break;
			case 5:
				go = null;
				break;
			case 6:
				go = choujiang;
				break;
			case 7:
				go = huanpao;
				break;
			case 8:
				go = yueka;
				break;
			case 9:
				go = dantou;
				break;
			case 10:
				go = daoDanTips;
				break;
			default:
				go = empty;
				break;
			}
			if (go != null)
			{
				if (isShow)
				{
					go.SetActive(true);
					// Earlier timers for the same object keep running. A tip shown at 0 s and
					// again at 2 s, both for 3 s, is hidden at 3 s.
					base.StartCoroutine(autoHide(go, AutoCloseTime));
				}
				else
				{
					go.SetActive(false);
				}
			}
		}

		private IEnumerator autoHide(GameObject go, float time)
		{
			yield return new WaitForSeconds(time);
			go.SetActive(false);
			yield break;
		}
	}
}
