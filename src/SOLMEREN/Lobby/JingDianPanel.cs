/*
 * Runs a game selection panel. Three game buttons request a game only when their carousel icon is
 * centered. The mWeekRank and mShenHaiXunBaoSai buttons close this panel and open the small-game
 * selector. Start hooks up clicks and stock events and slides the two extra buttons in after short
 * delays when their switches are on. SetBtuClick keeps the last pressed button's collider disabled
 * until another button is pressed or the panel is re-enabled.
 */
using SOLMEREN.Activity;
using SOLMEREN.Common;
using SOLMEREN.GameBuyu;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;
using Msg;
using UnityEngine;
using SOLMEREN;

namespace SOLMEREN.Lobby
{
	public class JingDianPanel : BasePanel
	{
		public GameObject Btn_Close;

		public GameObject Btn_XinShou;

		public GameObject Btn_30;

		public GameObject Btn_300;

		public GameObject mWeekRank;

		public GameObject mShenHaiXunBaoSai;

		private GameObject oldBtu;

		private void Start()
		{
			// Marks this panel as the one the hall should show, and ExchangeScene resets it to
			// None on close.
			HallController.needShowPanel = ShowPanel.JingDian;
			MessageCenter.Instance.AddEventListener(eGameLogicEventType.UpdataStockNum, new Callback_GameLogic_Handle(this.SetStockNum));
			MessageCenter.Instance.AddEventListener(eGameLogicEventType.ActivityCollect, new Callback_GameLogic_Handle(this.SetStockNumStart));
			// Close and the two extra buttons assign with =, which replaces earlier onClick
			// handlers. The game buttons use +=, which leaves other handlers on those objects in
			// place.
			UIEventListener.Get(Btn_Close).onClick = new UIEventListener.VoidDelegate(OnclickBtn_Close);
			UIEventListener.Get(Btn_XinShou).onClick += new UIEventListener.VoidDelegate(OnClickBtn_XinShou);
			UIEventListener.Get(Btn_30).onClick += new UIEventListener.VoidDelegate(OnClickBtn_30);
			UIEventListener.Get(Btn_300).onClick += new UIEventListener.VoidDelegate(OnClickBtn_300);
			UIEventListener.Get(mWeekRank).onClick = new UIEventListener.VoidDelegate(OnClick_mWeekRank);
			UIEventListener.Get(mShenHaiXunBaoSai).onClick = new UIEventListener.VoidDelegate(OnClick_mShenHaiXunBaoSai);

			// The mShenHaiXunBaoSai button requires its main switch plus at least one of the L, M
			// or H switches.
			bool ShowSHXBIcon = false;
			if (SwitchStatusModel.Instance.GetSmallGameStatu(SmallGameType.ShenHaiXunBaoSai))
			{
				if (SwitchStatusModel.Instance.GetSmallGameStatu(SmallGameType.ShenHaiXunBaoSaiL) ||
				    SwitchStatusModel.Instance.GetSmallGameStatu(SmallGameType.ShenHaiXunBaoSaiM) ||
				    SwitchStatusModel.Instance.GetSmallGameStatu(SmallGameType.ShenHaiXunBaoSaiH))
				{
					ShowSHXBIcon = true;
				}
			}

			// After 0.3 s, each enabled button slides in over 0.5 s from 500 units to the right of
			// its position at that moment.
			DelayedTask.Instance.AddDelayedTask(delegate
			{
				mWeekRank.SetActive(SwitchStatusModel.Instance.GetSmallGameStatu(SmallGameType.WeekRank));

				if (SwitchStatusModel.Instance.GetSmallGameStatu(SmallGameType.WeekRank))
				{
					TweenPosition tpwr = mWeekRank.GetComponent<TweenPosition>();
					if (!tpwr)
					{
						tpwr = mWeekRank.AddComponent<TweenPosition>();
					}
					Vector3 oldpos = mWeekRank.transform.localPosition;
					tpwr.from = new Vector3(oldpos.x + 500, oldpos.y, oldpos.z);
					tpwr.to = oldpos;
					tpwr.duration = 0.5f;
					tpwr.PlayForward();
				}

				if (ShowSHXBIcon)
				{
					TweenPosition tpsh = mShenHaiXunBaoSai.GetComponent<TweenPosition>();
					if (!tpsh)
					{
						tpsh = mShenHaiXunBaoSai.AddComponent<TweenPosition>();
					}
					Vector3 oldshpos = mShenHaiXunBaoSai.transform.localPosition;
					tpsh.from = new Vector3(oldshpos.x + 500, oldshpos.y, oldshpos.z);
					tpsh.to = oldshpos;
					tpsh.duration = 0.5f;
					tpsh.delay = 0.2f;
					tpsh.PlayForward();
				}

			}, 0.3f);

			// Activation at 0.5 s equals the 0.3 s task plus the slide's 0.2 s delay.
			DelayedTask.Instance.AddDelayedTask(delegate
			{
				mShenHaiXunBaoSai.SetActive(ShowSHXBIcon);
			}, 0.5f);

		}

		/// <summary>
		/// Shows the Panel child on Btn_30 and Btn_300 only while the JinZhuJiangFu activity is in
		/// the activity map.
		/// </summary>
		private void SetStockNumStart(object o)
		{
			Global.FindChild(Btn_30.transform, "Panel").SetActive(ActivityBaseModel.Instance.activityModelMap.ContainsKey(JinZhuJiangFuModel.ID));
			Global.FindChild(Btn_300.transform, "Panel").SetActive(ActivityBaseModel.Instance.activityModelMap.ContainsKey(JinZhuJiangFuModel.ID));
		}

		/// <summary>
		/// Writes each game type's current stock count into its button's label. It does nothing
		/// when the activity is absent.
		/// </summary>
		private void SetStockNum(object o)
		{
			if (!ActivityBaseModel.Instance.activityModelMap.ContainsKey(JinZhuJiangFuModel.ID)) return;
			Global.FindChild(Btn_30.transform, "Panel").GetComponentInChildren<UILabel>().text = JinZhuJiangFuModel.GetOne(JinZhuJiangFuModel.ID).GetCurrSceneStockNum(GameType.JingDian_30) + string.Empty;
			Global.FindChild(Btn_300.transform, "Panel").GetComponentInChildren<UILabel>().text = JinZhuJiangFuModel.GetOne(JinZhuJiangFuModel.ID).GetCurrSceneStockNum(GameType.JingDian_300) + string.Empty;
		}

		private void OnDestroy()
		{
			MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.UpdataStockNum, new Callback_GameLogic_Handle(this.SetStockNum));
			MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.ActivityCollect, new Callback_GameLogic_Handle(this.SetStockNumStart));
            SceneManager.UIUnusedAssets();
		}

		/// <summary>
		/// Clears the disabled button on every enable, so all buttons are clickable again.
		/// </summary>
		private void OnEnable()
		{
			this.SetBtuClick(null);
		}

		/// <summary>
		/// Re-enables the previous button's BoxCollider and disables the new one's, so the same
		/// button cannot be pressed twice in a row. Passing null only re-enables.
		/// </summary>
		public void SetBtuClick (GameObject btu) {
			if (oldBtu) {
				BoxCollider oldCollider = oldBtu.GetComponent<BoxCollider>();
				if (oldCollider) {
					oldCollider.enabled = true;
				}
			}
			oldBtu = btu;
			if (btu) {
				BoxCollider coli = btu.GetComponent<BoxCollider>();
				if (coli) {
					coli.enabled = false;
				}
			}
		}

		public void OnclickBtn_Close(GameObject go)
		{
            UIManager.GetInstance.CloseWin(this, false);
			ExchangeScene();
			// Lobby widgets are restored only when the lobby panel exists.
			if (Singleton<LobbyController>.Instance.panel != null)
			{
				Singleton<LobbyController>.Instance.panel.ShowWiget();
			}
		}

		private void ExchangeScene()
		{
			HallController.needShowPanel = ShowPanel.None;
		}

		private void OnClick_mWeekRank(GameObject go)
		{
			SetBtuClick(go);
			this.OnclickBtn_Close(null);
			Singleton<LobbyController>.Instance.ShowSeletSmallGame();
			// The selector may not exist yet, so the click is replayed by a task that runs once
			// SeletSmallGame is non-null.
			DelayedTask.Instance.AddDelayedTask(delegate
			{
				Singleton<LobbyController>.Instance.SeletSmallGame.OnClick_mWeekRank(null);
			}, () => Singleton<LobbyController>.Instance.SeletSmallGame != null);
		}

		private void OnClick_mShenHaiXunBaoSai(GameObject go)
		{
			SetBtuClick(go);
			this.OnclickBtn_Close(null);
			Singleton<LobbyController>.Instance.ShowSeletSmallGame();
			DelayedTask.Instance.AddDelayedTask(delegate
			{
				Singleton<LobbyController>.Instance.SeletSmallGame.OnClick_mShenHaiXunBaoSai(null);
			}, () => Singleton<LobbyController>.Instance.SeletSmallGame != null);
		}

		private void OnClickBtn_XinShou(GameObject go)
		{
			// Only a centered icon sends the selection. Each button passes its own number (1, 2 or
			// 3) with false.
			if (go.GetComponent<GameIconAnim>().CurrentPlace != GameIconAnim.Place.Center) return;
			SetBtuClick(go);
			GamePuTongController.Instance.SendSelectGameSvr(1, false);
		}

		private void OnClickBtn_30(GameObject go)
		{
			if (go.GetComponent<GameIconAnim>().CurrentPlace != GameIconAnim.Place.Center) return;
			SetBtuClick(go);
			GamePuTongController.Instance.SendSelectGameSvr(2, false);
		}

		private void OnClickBtn_300(GameObject go)
		{
			if (go.GetComponent<GameIconAnim>().CurrentPlace != GameIconAnim.Place.Center) return;
			SetBtuClick(go);
			GamePuTongController.Instance.SendSelectGameSvr(3, false);
		}
	}
}
