/*
 * Shows a boss-incoming banner for a fish type and dims the game background while a boss is
 * active. Show filters out unsuitable moments, picks a prefab, creates or reactivates the single
 * static banner, and calls Start1. Start1 fills in the score label, plays the warning sound and
 * schedules removal. After 5.8 seconds, Come greys the background and posts BossLaixiBegin, then
 * Clear destroys the banner. Go (for a boss fish) and ForceGo (always) restore the background,
 * post BossLaixiEnd and clear bossCome, which Come requires.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SOLMEREN.Common;
using SOLMEREN.Common.Model;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;
using SOLMEREN.WorldBoss;
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
	public class BossLaiXi : MonoBehaviour
	{
		private void Start1(FishType fishType)
		{
			if (this.ScoreLabel != null)
			{
				// Uses the first config row for this fish type and shows its last '|'-separated
				// multiplier, so "100|200|300" shows 300.
				List<Cfg_Fish> list = Singleton<CfgData>.Instance.Cfg_Fishs;
				for (int i = 0; i < list.Count; i++)
				{
					if (list[i].FishType == (int)fishType)
					{
						string[] array = list[i].FishMultiple.Split(new char[]
						{
							'|'
						});
						if (array.Length > 0)
						{
							this.ScoreLabel.text = array[array.Length - 1];
						}
						break;
					}
				}
			}
			// The warning sound is skipped while a world boss is present, except in the new PaTa
			// fuben mode.
			if (!WorldBossController.mIsHasBoss || SingletonMonoBehaviour<StoryModeController>.Instance.IsNewPaTaFuBen())
			{
				SoundCommon.PlayBossLaixi();
			}
			base.StartCoroutine(this.lateDead());
		}

		private IEnumerator lateDead()
		{
			yield return new WaitForSeconds(5.8f);
			BossLaiXi.Come();
			BossLaiXi.Clear();
			yield break;
		}

		public static void Clear()
		{
			UnityEngine.Object.Destroy(BossLaiXi.instance);
			BossLaiXi.instance = null;
		}

		public static void Show(FishType fishType, bool force = false)
		{
			// Nothing is shown outside Gaming or during PaTa. It is also skipped in the first 2
			// seconds of a scene unless force is set, and while WaterWave.isYuChaoing is true.
			if (ManagerRoot.Instance.whereAmI != WhereAmI.Gaming || Game.GetOne().isPlayingPaTa())
			{
				return;
			}
			if (Scene.getPastTime() < 2f && !force)
			{
				return;
			}
			if (WaterWave.isYuChaoing())
			{
				return;
			}
			// Come dims the background only while this flag is true. Go and ForceGo clear it.
			BossLaiXi.bossCome = true;
			string prefabName = string.Empty;
			// BingLong is the fallback for any fish type not matched below.
			ResPrefabEnum prefab = ResPrefabEnum.BossLaiXi_BingLong;
			if (fishType == FishType.Fish_AnYeMoLong || fishType == FishType.Fish_AnYeMoLong2 || fishType == FishType.Fish_AnYeMoLong3)
			{
				prefab = ResPrefabEnum.BossLaiXi_AnYeMoLong;
			}
			else if (fishType == FishType.Fish_BingLong)
			{
				prefab = ResPrefabEnum.BossLaiXi_BingLong;
			}
			else if (fishType == FishType.Fish_CaiShen)
			{
				prefab = ResPrefabEnum.BossLaiXi_CaiShen;
			}
			else if (fishType == FishType.Fish_XingYunCaiShen)
			{
				prefab = ResPrefabEnum.BossLaiXi_XingYunCaiShen;
			}
			else if (fishType == FishType.Fish_JiJiaShou || fishType == FishType.Fish_XinJiJiaShou)
			{
				prefab = ResPrefabEnum.BossLaiXi_JiXieYu;
			}
			else if (fishType == FishType.Fish_JinMeiRenYu)
			{
				prefab = ResPrefabEnum.BossLaiXi_MeiRenYu;
			}
			else if (fishType == FishType.Fish_LongXia)
			{
				prefab = ResPrefabEnum.BossLaiXi_LongXia;
			}
			else if (fishType == FishType.Fish_ChiYanLong)
			{
				prefab = ResPrefabEnum.BossLaiXi_ChiYanLong;
			}
			else if (fishType == FishType.Fish_ZhangYu)
			{
				prefab = ResPrefabEnum.BossLaiXi_ZhangYu;
			}
			else if (fishType == FishType.Fish_JuBaoPen)
			{
				prefab = ResPrefabEnum.BossLaiXi_JuBaoPen;
			}
			else if (Game.GetOne().IsPlayNewPaTa())
			{
				prefab = ResPrefabEnum.BossShanHong_effect;
			}
			else if (fishType == FishType.Fish_BiBi)
			{
				// These names are only used in BaiGuiYeXing mode. In other modes the prefab stays
				// BingLong for these fish.
				prefabName = "BossLaiXi_BiBi";
			}
			else if (fishType == FishType.Fish_FeiTouMan)
			{
				prefabName = "BossLaiXi_FeiTouMan";
			}
			else if (fishType == FishType.Fish_ZhuYin)
			{
				prefabName = "BossLaiXi_ZhuYin";
			}
			else if (fishType == FishType.Fish_BuZhiHuo)
			{
				prefabName = "BossLaiXi_BuZhiHuo";
			}
			else if (fishType == FishType.Fish_DaShaYu || fishType == FishType.Fish_DaShaYu2)
			{
				prefab = ResPrefabEnum.BossLaiXi_NuYanJuSha;
			}
			// An existing banner is reactivated rather than replaced, so it keeps the prefab
			// chosen by the earlier call.
			if (BossLaiXi.instance == null)
			{
				GameObject gameObject = Game.GetOne().isPlayBaiGuiYeXing() ? Singleton<BaiGuiYeXingController>.Instance.GetGameObject(prefabName) : ResManager.Load(prefab);
				BossLaiXi.instance = UnityEngine.Object.Instantiate<GameObject>(gameObject);
				BossLaiXi.instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water", string.Empty, true).transform;
				BossLaiXi.instance.transform.localPosition = new Vector3(960f, 540f, 0f);
				BossLaiXi.instance.transform.localScale = Vector3.one;
				BossLaiXi.instance.transform.localEulerAngles = Vector3.zero;
				BossLaiXi.instance.SetActive(true);
			}
			else
			{
				BossLaiXi.instance.SetActive(true);
			}
			// Start1 runs on every Show, and each run schedules its own lateDead.
			BossLaiXi.instance.GetComponent<BossLaiXi>().Start1(fishType);
		}

		public static bool isShowing()
		{
			return BossLaiXi.instance != null && BossLaiXi.instance.activeSelf;
		}

		public static void Come()
		{
			if (BossLaiXi.bossCome && GameObject.Find(BossLaiXi.bgPath) != null)
			{
				GameObject gameObject = GameObject.Find(BossLaiXi.bgPath);
				// UISprite takes precedence over UITexture. Setting each colour channel to 0.5
				// dims the background.
				if (gameObject.GetComponent<UISprite>())
				{
					gameObject.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
				}
				else if (gameObject.GetComponent<UITexture>())
				{
					gameObject.GetComponent<UITexture>().color = new Color(0.5f, 0.5f, 0.5f);
				}
				// The begin event is suppressed while a world boss is present or the game type is
				// NewPaTa_BossModel.
				if (!WorldBossController.mIsHasBoss && Game.GetOne().GetGameType() != GameType.NewPaTa_BossModel)
				{
					SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.BossLaixiBegin, null);
				}
			}
		}

		public static void Go(FishModel fish)
		{
			// Only boss fish restore the background. bossCome is cleared even when the background
			// object is missing.
			if (fish.config.IsBoss == 1)
			{
				if (GameObject.Find(BossLaiXi.bgPath) != null)
				{
					GameObject gameObject = GameObject.Find(BossLaiXi.bgPath);
					if (gameObject.GetComponent<UISprite>())
					{
						gameObject.GetComponent<UISprite>().color = new Color(1f, 1f, 1f);
					}
					else if (gameObject.GetComponent<UITexture>())
					{
						gameObject.GetComponent<UITexture>().color = new Color(1f, 1f, 1f);
					}
					if (!WorldBossController.mIsHasBoss && Game.GetOne().GetGameType() != GameType.NewPaTa_BossModel)
					{
						SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.BossLaixiEnd, null);
					}
				}
				BossLaiXi.bossCome = false;
			}
		}

		public static void ForceGo()
		{
			if (GameObject.Find(BossLaiXi.bgPath) != null)
			{
				GameObject gameObject = GameObject.Find(BossLaiXi.bgPath);
				if (gameObject.GetComponent<UISprite>())
				{
					gameObject.GetComponent<UISprite>().color = new Color(1f, 1f, 1f);
				}
				else if (gameObject.GetComponent<UITexture>())
				{
					gameObject.GetComponent<UITexture>().color = new Color(1f, 1f, 1f);
				}
				// Unlike Go, this posts the end event unless a world boss is present while new
				// PaTa is playing, or the game type is NewPaTa_BossModel.
				if ((!WorldBossController.mIsHasBoss || !Game.GetOne().IsPlayNewPaTa()) && Game.GetOne().GetGameType() != GameType.NewPaTa_BossModel)
				{
					SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.BossLaixiEnd, null);
				}
			}
			BossLaiXi.bossCome = false;
		}

		private static string bgPath = "UI Root/Resolution/2DUI/backgroundParent/Background";

		public static bool bossCome = false;

		public UILabel ScoreLabel;

		/// <summary>
		/// The single shared banner. It is null after Clear.
		/// </summary>
		private static GameObject instance = null;
	}
}
