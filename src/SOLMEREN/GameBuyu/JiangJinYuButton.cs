/*
 * Drives a slide-out button for JiangJinYu progress. Update polls
 * JiangJinYuConfig.JiangJinYuUserInfo every frame and redraws on any change: it sets the pool
 * label, then shows either a progress bar or, once the current count reaches the needed count, the
 * ready tip and glow. OnToggle slides buttonOpenPanel with iTween between two local x positions;
 * each opening also starts a 3-second timer that closes it again. OpenDetail and CloseDetail go
 * through OnToggle only when the state differs. Clicking the panel button opens
 * Window_JiangJinYuPanel unless the newbie guide is still active.
 */
using System.Collections;
using SOLMEREN.Lib;
using Demo.Buyu.Model;
using Demo.Buyu.View;
using Demo.Common.Model;
using Demo.Common.View;
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
	//奖金鱼按钮控制
	public class JiangJinYuButton : MonoBehaviour
	{
		public GameObject buttonOpenPanel;
		public GameObject buttonToggle;
		public Widget_JinDuTiao widgetJinDuTiao;
		public GameObject labelTips;
		public UILabel labelJiangchi;
		public GameObject needHide;
		public GameObject spriteGuang;
		public bool cannotClose = false;

		private bool isOpen;

		/// <summary>
		/// These hold the last drawn values, and Update redraws only when either one differs.
		/// Starting at -1 makes the first check count as a change for any other value.
		/// </summary>
		private int lastCaijinFishNum = -1;

		private long lastCaiJinFishGold = -1;

		public static JiangJinYuButton GetOne()
		{
			GameObject go = SOLMEREN.Lib.GOManager.getOne().Get("JiangJinYuButton");
			if (go != null)
			{
				return go.GetComponent<JiangJinYuButton>();
			}
			return null;
		}

		private void Start()
		{
			UIEventListener.Get(this.buttonToggle).onClick = OnToggle;
			UIEventListener.Get(this.buttonOpenPanel).onClick = OnOpenPanel;
			// cannotClose becomes true unless this user's stored value is exactly "false", so a
			// missing key also gives true.
			if (SOLMEREN.Lib.YStorage.GetString(Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.Id + "JiangJinYu_Cannont_Close") != "false")
			{
				this.cannotClose = true;
			}
		}

		private void Update()
		{
			if (JiangJinYuConfig.JiangJinYuUserInfo.CaijinFishGold != this.lastCaiJinFishGold || JiangJinYuConfig.JiangJinYuUserInfo.curCaijinFishNum != this.lastCaijinFishNum)
			{
				// Returning before the cache is updated keeps the change pending, so the refresh
				// is retried every frame until a role exists.
				if (User.Role == null)
				{
					return;
				}

				this.lastCaiJinFishGold = JiangJinYuConfig.JiangJinYuUserInfo.CaijinFishGold;
				this.lastCaijinFishNum = JiangJinYuConfig.JiangJinYuUserInfo.curCaijinFishNum;
				this.labelJiangchi.text = JiangJinYuConfig.JiangJinYuUserInfo.CaijinFishGold.ToString();
				// For example, 3 of 5 fish shows the bar at 3/5, while 5 of 5 hides the bar and
				// shows the tip and glow.
				if (JiangJinYuConfig.JiangJinYuUserInfo.curCaijinFishNum < JiangJinYuConfig.JiangJinYuUserInfo.needCaijinFishNum)
				{
					this.labelTips.SetActive(false);
					this.widgetJinDuTiao.gameObject.SetActive(true);
					this.widgetJinDuTiao.SetCurr(JiangJinYuConfig.JiangJinYuUserInfo.curCaijinFishNum);
					this.widgetJinDuTiao.SetTotal(JiangJinYuConfig.JiangJinYuUserInfo.needCaijinFishNum);
					this.spriteGuang.SetActive(false);
				}
				else
				{
					this.labelTips.SetActive(true);
					this.widgetJinDuTiao.gameObject.SetActive(false);
					this.spriteGuang.SetActive(true);
				}
			}
		}

		private void OnOpenPanel(GameObject go)
		{
			if (NewbieGuide.GetNewbieState())
			{
				MessageToast.Show("请先进行完新手引导~", MessageToast.speed.normal, "[73BDEE]"); // 请先进行完新手引导~
				return;
			}
			Window_JiangJinYuPanel.show();
		}

		public void OnToggle(GameObject go)
		{
			// When the panel is open, the count has reached the needed count and cannotClose is
			// set, the toggle is refused and the panel stays out. This also blocks the timer's
			// CloseDetail.
			if (this.isOpen && this.cannotClose && JiangJinYuConfig.JiangJinYuUserInfo.curCaijinFishNum >= JiangJinYuConfig.JiangJinYuUserInfo.needCaijinFishNum)
			{
				return;
			}
			this.isOpen = !this.isOpen;
			if (this.isOpen)
			{
				// Every opening restarts the 3-second close timer.
				this.lateCloseDetail();
				this.needHide.SetActive(true);
				Hashtable args = new Hashtable();
				args.Add("x", -320);
				args.Add("isLocal", true);
				args.Add("time", 0.3f);
				iTween.MoveTo(this.buttonOpenPanel, args);
			}
			else
			{
				Hashtable args2 = new Hashtable();
				args2.Add("x", -30);
				args2.Add("isLocal", true);
				args2.Add("time", 0.3f);
				// needHide is switched off only after the slide back ends, through the onhide
				// callback.
				args2.Add("oncompletetarget", base.gameObject);
				args2.Add("oncomplete", "onhide");
				iTween.MoveTo(this.buttonOpenPanel, args2);
			}
		}

		private void onhide()
		{
			this.needHide.SetActive(false);
		}

		private IEnumerator autoCloseDetail()
		{
			yield return new WaitForSeconds(3f);
			this.CloseDetail();
			yield break;
		}

		public void lateCloseDetail()
		{
			// StopCoroutine by name only stops coroutines that were started by name, so both calls
			// use the string. This keeps at most one timer running.
			base.StopCoroutine("autoCloseDetail");
			base.StartCoroutine("autoCloseDetail");
		}

		public void OpenDetail()
		{
			if (!this.isOpen)
			{
				this.OnToggle(null);
			}
		}

		public void CloseDetail()
		{
			if (this.isOpen)
			{
				this.OnToggle(null);
			}
		}

		public static void ShowFirstTips()
		{
			// The stored flag makes this tip appear at most once per user id, and only once the
			// count has reached the needed count.
			if (YStorage.GetString(Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.Id + "__YIJING_CHOUGUOJIANGLE__") != "true" && JiangJinYuConfig.JiangJinYuUserInfo.curCaijinFishNum >= JiangJinYuConfig.JiangJinYuUserInfo.needCaijinFishNum)
			{
				YStorage.SetString(Singleton<SOLMEREN.UserInfo.UserInfoModel>.Instance.Id + "__YIJING_CHOUGUOJIANGLE__", "true");
				Demo.Buyu.View.GameTipsPanel.Show(6, 3f, true);
			}
		}
	}
}
