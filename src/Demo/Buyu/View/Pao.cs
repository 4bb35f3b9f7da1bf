/*
 * Drives one seat's cannon in a multiplayer fishing shooter, bound to a user through SetOwner and
 * found by user id through Director's pits. Each frame Update aims the barrel, either at the
 * owner's locked fish or at the last angle given to Fire, plays the short muzzle and barrel sprite
 * sequence after a shot, and restores the VIP effect once the seat has been idle. For the local
 * player Update also refreshes the gold label and the bankrupt overlay. SendFireCMD is the local
 * player's firing gate: it checks the bullet cap and the current mode's funds, deducts gold
 * locally, creates the bullet and sends the fire request. Sprite names are assembled from
 * cannonId, skinId and the owner's bullet type by the GetCurrent* methods.
 */
namespace Demo.Buyu.View
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using DevelopEngine;
	using Model;
	using Common.Model;
	using Common.View;
	using Lib;
	using LitJson;
	using Logic;
	using Network;
	using UnityEngine;
using AutoChangePaoPanel = SOLMEREN.GameBuyu.AutoChangePaoPanel;

	public class Pao : MonoBehaviour
	{
		public GameObject FunctionButton;
		public GameObject panelPaoMenu;
		public BigLock biglock;
		public UISprite spritePaotai;
		/// <summary>
		/// SendFireCMD refuses a shot once Bullet.bulletMap holds more than 30 entries, so at
		/// exactly 30 one more shot is still allowed.
		/// </summary>
		private const int maxBulletCount = 30;
		public UILabel labelCurrGold;
		public UILabel labelCurrZuan;
		public GameObject buttonChongZhi;
		public GameObject buttonAddCannonBullet;
		public GameObject buttonDecCannonBullet;
		public GameObject pochan;
		public UISprite huo;
		public GameObject lockPaopao;
		public GameObject lockGuang;
		public int cannonId;
		public int skinId;
		public SOLMEREN.Common.WidgetVip widgetVip;
		public UILabel labelNick;
		public UISprite SpriteQQzuan;
		public UISprite spriteAvatar;
		public UISprite spriteTitle;
		/// <summary>
		/// A static map shared by every seat; ClearUserPao empties it, while lookups in this class
		/// go through Director instead.
		/// </summary>
		public static Dictionary<uint, Pao> UserPaoMap = new Dictionary<uint, Pao>();
		public Demo.Buyu.Model.User owner;
		public int paoSeat;
		public int PitX;
		public int PitY;
		/// <summary>
		/// isFiring and time drive the shot animation in Update: Fire sets isFiring, and Update
		/// resets both when the frame index wraps back to 0.
		/// </summary>
		private bool isFiring;
		private float time;
		private int huoFramePerSec = 25;
		private int spriteNum = 2;
		private int spriteHuoNum = 5;
		/// <summary>
		/// Angle in radians, measured from the pit position; Update converts it to degrees every
		/// frame for the barrel's z rotation.
		/// </summary>
		public float RotationHudu;
		private float rz;
		public bool EnergyCannon;
		public UnityEngine.GameObject EnergyCannonFx;
		public UnityEngine.GameObject GainCoinFx;
		public UnityEngine.GameObject QiehuanFx;
		public UnityEngine.GameObject JuGuangFx;
		public UnityEngine.GameObject GainSkillFx;
		public UnityEngine.GameObject GainZuanShiFx;
		private const int MaxCannonType = 8;
		public UnityEngine.GameObject pao;
		public UnityEngine.Transform scorePanelPos;
		public UnityEngine.Transform fxPos;
		public UISprite paoSprite;
		public UISprite paoBuffSprite;
		public GameObject paoBuffBottom;
		public GameObject PaoUnlockSprite;
		public UILabel labelGainCoin;
		public GameObject[] vipTexiaos;
		public GameObject ZhanWei;
		public bool basicInfoIsShow = false;
		private GameObject basicInfo;
		public UISprite GoldIcon;
		/// <summary>
		/// Barrel sprite width, height and x offset for each shot frame, indexed by the frame
		/// number in Update, so it needs at least spriteHuoNum (5) entries. Entry 0 is the resting
		/// size, 270x320 at x 100; frames 1 to 4 start at 203x280, x 60, and grow back toward it.
		/// </summary>
		private List<paoXingBianInfo> paoInfoArray = new List<paoXingBianInfo>
		{
			new paoXingBianInfo(270, 320, 100, 0), new paoXingBianInfo(203, 280, 60, 0), new paoXingBianInfo(220, 330, 70, 0), new paoXingBianInfo(237, 328, 80, 0),
			new paoXingBianInfo(254, 324, 90, 0)
		};
		/// <summary>
		/// Same per-frame layout for the buff overlay sprite; it is indexed with the same frame
		/// number, so its length must match paoInfoArray.
		/// </summary>
		private List<paoXingBianInfo> paoBuffInfoArray = new List<paoXingBianInfo>
		{
			new paoXingBianInfo(270, 230, 126, 0), new paoXingBianInfo(202, 202, 85, 0), new paoXingBianInfo(220, 238, 95, 0), new paoXingBianInfo(237, 236, 105, 0),
			new paoXingBianInfo(254, 233, 115, 0)
		};
		private bool isPanelPaoMenuShow = false;
		private GameObject scaleGO;
		private int tmpVipLevel;
		/// <summary>
		/// One coin target per seat index 0 to 3, read by GetCoinPositon with owner.Pit; any other
		/// index falls back to Vector3.zero.
		/// </summary>
		private List<UnityEngine.Vector3> coinPosList = new List<UnityEngine.Vector3>
		{
			new UnityEngine.Vector3(1635, 40, 0),
			new UnityEngine.Vector3(1635, 1040, 0),
			new UnityEngine.Vector3(50, 1040, 0),
			new UnityEngine.Vector3(50, 40, 0)
		};
		private bool isPaopaoShow = false;
		public bool spriteIsPochan = false;
		/// <summary>
		/// Maps a bullet name from GetCurrentBulletName to an index into vipTexiaos, so vipTexiaos
		/// needs at least 11 elements. Names not listed here, such as "1_1", "Energy" or
		/// "KuangBao_1", show no VIP effect.
		/// </summary>
		private Dictionary<string, int> map = new Dictionary<string, int>
		{
			{
				"100",
				0
			},
			{
				"200",
				1
			},
			{
				"300",
				2
			},
			{
				"400",
				3
			},
			{
				"500",
				4
			},
			{
				"600",
				5
			},
			{
				"700",
				6
			},
			{
				"800",
				7
			},
			{
				"900",
				8
			},
			{
				"Skin_84",
				9
			},
			{
				"Skin_85",
				10
			}
		};
		/// <summary>
		/// Whether the VIP effect is currently on, so Update switches it only when the state
		/// changes rather than every frame.
		/// </summary>
		private bool isTexiaoShow = false;
		/// <summary>
		/// Refreshed on every frame of a shot animation; the idle time that brings the VIP effect
		/// back is measured from it.
		/// </summary>
		private long lastFireTick = 0;
		public long lastSendBulletTick;

		public static Pao GetRolePao()
		{
			return Pao.GetUserPao(Demo.Buyu.Model.User.Role.Id);
		}

		/// <summary>
		/// Returns null when Director has no pit for the user. InitAll and hideBasicInfoAll use the
		/// result directly, so they expect every user in UserData.UserMap to have a pit.
		/// </summary>
		public static Pao GetUserPao(uint userId)
		{
			if (Demo.Buyu.Controller.Director.GotUserPit(userId) != null)
			{
				return Demo.Buyu.Controller.Director.GotUserPit(userId).GetComponent<Pao>();
			}
			return null;
		}

		public static void ClearUserPao()
		{
			Pao.UserPaoMap.Clear();
		}

		/// <summary>
		/// Falls back to cannon 1 while no owner is bound.
		/// </summary>
		private int getCaonnonId()
		{
			return (this.owner != null) ? this.owner.CurrCannonId : 1;
		}

		/// <summary>
		/// Buttons are wired only when assigned in the scene. The initial sprites are set only when
		/// an owner is already bound, because the sprite names depend on the owner's bullet type.
		/// The buff overlay starts hidden, and the gold icon is swapped for the JuLong and BingJing
		/// modes.
		/// </summary>
		private void Start()
		{
			if (this.FunctionButton != null)
			{
				UIEventListener.Get(this.FunctionButton).onClick = new UIEventListener.VoidDelegate(this.TogglePaoMenu);
			}
			if (this.pochan != null)
			{
				this.pochan.SetActive(false);
			}
			if (this.owner != null)
			{
				this.ChangePaoSprite(0);
				this.ChangeHuoSprite(0);
			}
			if (this.buttonAddCannonBullet != null && this.buttonDecCannonBullet != null)
			{
				UIEventListener.Get(this.buttonAddCannonBullet).onClick = new UIEventListener.VoidDelegate(this.OnAddCannonBullet);
				UIEventListener.Get(this.buttonDecCannonBullet).onClick = new UIEventListener.VoidDelegate(this.OnDecCannonBullet);
			}
			if (this.buttonChongZhi != null)
			{
				UIEventListener.Get(this.buttonChongZhi).onClick = new UIEventListener.VoidDelegate(this.OnChongZhi);
			}
			this.ShowPaoBuff(false, 1);
			if (this.GoldIcon)
			{
				if (Game.GetOne().isPlayingJuLong())
				{
					this.GoldIcon.spriteName = "img_longjing";
				}
				else if (Game.GetOne().isPlayingBingJing())
				{
					this.GoldIcon.spriteName = "img_bingjing";
				}
			}
		}

		/// <summary>
		/// The sprite name is set even when hiding; type 1 comes from SetBigLock and type 2 from
		/// SetBigLock2.
		/// </summary>
		private void ShowPaoBuff(bool isShow = true, int type = 1)
		{
			this.paoBuffSprite.spriteName = "paoBuff" + type;
			this.paoBuffSprite.gameObject.SetActive(isShow);
			this.paoBuffBottom.SetActive(isShow);
		}

		/// <summary>
		/// Does nothing, and leaves the flag unchanged, when no menu panel is assigned. HidePaoMenu
		/// and OpenPaoMenu preset the flag to the opposite state so this toggle lands on the state
		/// they want.
		/// </summary>
		private void TogglePaoMenu(GameObject button)
		{
			if (this.panelPaoMenu != null)
			{
				this.isPanelPaoMenuShow = !this.isPanelPaoMenuShow;
				this.panelPaoMenu.SetActive(this.isPanelPaoMenuShow);
			}
		}

		public void HidePaoMenu()
		{
			this.isPanelPaoMenuShow = true;
			this.TogglePaoMenu(null);
		}

		public void OpenPaoMenu()
		{
			this.isPanelPaoMenuShow = false;
			this.TogglePaoMenu(null);
		}

		/// <summary>
		/// ZhanWei is turned on while this component is disabled and off while it is enabled, so
		/// the two alternate.
		/// </summary>
		private void OnDisable()
		{
			if (this.ZhanWei != null)
			{
				this.ZhanWei.SetActive(true);
			}
		}

		private void OnEnable()
		{
			if (this.ZhanWei != null)
			{
				this.ZhanWei.SetActive(false);
			}
		}

		public void OnChangeCannon()
		{
			SoundCommon.PlayChangeCannon();
		}

		/// <summary>
		/// Ignored while NewbieGuide.newbieTips() returns true, the same guard the bullet buttons
		/// use.
		/// </summary>
		private void OnChongZhi(GameObject go)
		{
			if (NewbieGuide.newbieTips())
			{
				return;
			}
			Window_Mall.AutoShow(2, false);
		}

		/// <summary>
		/// The local bullet type is not changed here; only the server request is sent, after the
		/// menu closes and the switch animation and sound start.
		/// </summary>
		public void OnAddCannonBullet(GameObject button)
		{
			if (NewbieGuide.newbieTips())
			{
				return;
			}
			this.HidePaoMenu();
			this.showQieHuan();
			SoundCommon.PlayChangeCannon();
			RequestSender.Send_ADD_CANNONBULLET_REQUEST();
		}

		public void OnDecCannonBullet(GameObject button)
		{
			if (NewbieGuide.newbieTips())
			{
				return;
			}
			this.HidePaoMenu();
			this.showQieHuan();
			SoundCommon.PlayChangeCannon();
			RequestSender.Send_DEC_CANNONBULLET_REQUEST();
		}

		/// <summary>
		/// Shrinks the barrel to 0.5 and enlarges the "paoTypeScore" child to 1.5 over 0.1 s. Each
		/// tween calls PaoScaleToNormal on this object when it completes, and the switch effect is
		/// hidden again after 0.5 s through GlobalTaskQueue.
		/// </summary>
		public void showQieHuan()
		{
			Hashtable hashtable = new Hashtable();
			hashtable.Add("scale", Vector3.one * 0.5f);
			hashtable.Add("time", 0.1f);
			hashtable.Add("easeType", iTween.EaseType.linear);
			hashtable.Add("oncomplete", "PaoScaleToNormal");
			hashtable.Add("oncompletetarget", base.gameObject);
			iTween.ScaleTo(this.pao, hashtable);
			hashtable["scale"] = Vector3.one * 1.5f;
			hashtable["time"] = 0.1f;
			hashtable["easeType"] = iTween.EaseType.linear;
			hashtable["oncomplete"] = "PaoScaleToNormal";
			hashtable["oncompletetarget"] = base.gameObject;
			iTween.ScaleTo(base.transform.Find("paoTypeScore").gameObject, hashtable);
			this.QiehuanFx.SetActive(true);
			GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(this.HideQiePaoFx), 0.5f);
		}

		/// <summary>
		/// Public because iTween calls it by name through "oncomplete". It runs once for each of
		/// the two tweens started by showQieHuan, and it settles the barrel at 0.8 and the label at
		/// 1.
		/// </summary>
		public void PaoScaleToNormal()
		{
			Hashtable hashtable = new Hashtable();
			hashtable.Add("scale", Vector3.one * 0.8f);
			hashtable.Add("time", 0.1f);
			hashtable.Add("easeType", iTween.EaseType.linear);
			iTween.ScaleTo(this.pao, hashtable);
			hashtable["scale"] = Vector3.one;
			iTween.ScaleTo(base.transform.Find("paoTypeScore").gameObject, hashtable);
		}

		private void HideQiePaoFx()
		{
			this.QiehuanFx.SetActive(false);
		}

		private void showGainCoinFx()
		{
			this.GainCoinFx.SetActive(true);
			base.StartCoroutine(this.hideGainCoinFx());
		}

		/// <summary>
		/// Coroutine started by showGainCoinFx; it turns the effect off again after 0.5 s.
		/// </summary>
		private IEnumerator hideGainCoinFx()
		{
			yield return new WaitForSeconds(0.5f);
			this.GainCoinFx.SetActive(false);
			yield break;
		}

		public void showGainSkillFx()
		{
		}

		/// <summary>
		/// Same 0.5 s show-then-hide pattern as the gain-coin effect, but timed through
		/// GlobalTaskQueue instead of a coroutine.
		/// </summary>
		public void showGainZuanShiFx()
		{
			this.GainZuanShiFx.SetActive(true);
			GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(delegate
			{
				this.GainZuanShiFx.SetActive(false);
			}), 0.5f);
		}

		private void Update()
		{
			// Tracks the locked fish only while it still exists in FishBase.fishMap. The angle is
			// atan(dy/dx), plus π when the fish lies left of the pit. For example, dx = -100 and
			// dy = 100 gives atan(-1) = -π/4, and adding π gives 3π/4, which is 135°. Unlike
			// getHuduByPos, this angle is not clamped.
			if (this.owner != null && this.owner.IsLocked && FishBase.fishMap.ContainsKey(this.owner.lockFishId))
			{
				Vector3 fishPos = FishBase.GetOne(this.owner.lockFishId).GetFishPos();
				Vector3 fishPos2 = FishBase.GetOne(this.owner.lockFishId).GetFishPos();
				float num = fishPos.x - (float)this.PitX;
				float num2 = fishPos.y - (float)this.PitY;
				this.RotationHudu = Mathf.Atan(num2 / num);
				if (num < 0f)
				{
					this.RotationHudu += 3.14159274f;
				}
				this.ShowPaopao(fishPos2);
			}
			else if (!NewbieGuide.isLocked)
			{
				this.HidePaopao();
			}
			this.rz = this.RotationHudu * 180f / 3.14159274f;
			this.pao.transform.localEulerAngles = new Vector3(0f, 0f, this.rz);
			if (this.isFiring)
			{
				this.time += Time.deltaTime;
				// Frame index is elapsed seconds times 25, offset by one over 5 frames. Example:
				// at 0.1s, 0.1*25 = 2, 2+1 = 3. Passing the last frame gives 0, which ends the
				// shot animation and resets the timer.
				int num3 = (int)(this.time * (float)this.huoFramePerSec);
				num3 = (num3 + 1 >= this.spriteHuoNum) ? 0 : num3 + 1;
				if (this.huo != null)
				{
					this.ChangeHuoSprite(num3);
				}
				if (num3 == 0)
				{
					this.isFiring = false;
					this.time = 0f;
				}
				// The frame index chooses the barrel and buff sizes; frame 0 puts both back to the
				// resting layout.
				this.paoSprite.width = this.paoInfoArray[num3].width;
				this.paoSprite.height = this.paoInfoArray[num3].height;
				this.paoSprite.transform.localPosition = new Vector3((float)this.paoInfoArray[num3].xPos, 0f, 0f);
				this.paoBuffSprite.width = this.paoBuffInfoArray[num3].width;
				this.paoBuffSprite.height = this.paoBuffInfoArray[num3].height;
				this.paoBuffSprite.transform.localPosition = new Vector3((float)this.paoBuffInfoArray[num3].xPos, 0f, 0f);
				// The VIP effect is hidden for the duration of a shot.
				if (this.isTexiaoShow)
				{
					this.ShowVipTexiao(false);
					this.isTexiaoShow = false;
				}
				this.lastFireTick = ServerTime.GetOne().GetLocalTimeTick();
			}
			else
			{
				// Once more than 20,000,000 local ticks have passed since the last shot frame, the
				// VIP effect and the resting barrel sprite come back, once per idle period.
				long num4 = ServerTime.GetOne().GetLocalTimeTick() - this.lastFireTick;
				if (!this.isTexiaoShow && num4 > 20000000L)
				{
					this.isTexiaoShow = true;
					this.ShowVipTexiao(true);
					this.ChangePaoSprite(0);
				}
			}
			// Only the local player's seat shows bankrupt, and only when Gold is zero outside the
			// DuiKang and Pk2DanTou modes; SetPoChan ignores repeated calls with the same state.
			if (this.owner != null && this.owner.Id == Demo.Buyu.Model.User.Role.Id)
			{
				if (Demo.Buyu.Model.User.Role.Gold == 0L && !Game.GetOne().isPlayingDuiKangType() && !Game.GetOne().isPlayingPk2DanTouType())
				{
					this.SetPoChan(true);
				}
				else
				{
					this.SetPoChan(false);
				}
				// In JuLong, BingJing and DuiKang the label shows Gold minus OutsideGold, floored
				// at 0. For example, Gold 500 and OutsideGold 800 show 0. This overwrites the
				// label every frame for the local player.
				long num5 = Demo.Buyu.Model.User.Role.BaseInfo.GetShowGold();
				if (Game.GetOne().isPlayingJuLong() || Game.GetOne().isPlayingBingJing() || Game.GetOne().isPlayingDuiKangType())
				{
					num5 = Math.Max(0L, Demo.Buyu.Model.User.Role.Gold - UserInfo.Role.OutsideGold);
				}
				this.labelCurrGold.text = num5.ToString();
				if (Game.GetOne().isPlayingJuLong() || Game.GetOne().isPlayingBingJing())
				{
					Singleton<MoJingModel>.Instance.MoJingNum = num5;
				}
			}
			// Updates only when the VIP level changes. A level of 0 matches the initial
			// tmpVipLevel, so it never triggers an update here.
			if (this.owner != null && this.tmpVipLevel != this.owner.BaseInfo.viplv && this.widgetVip != null)
			{
				this.widgetVip.setVipLv(this.owner.BaseInfo.viplv);
				this.widgetVip.gameObject.SetActive(true);
				this.tmpVipLevel = this.owner.BaseInfo.viplv;
			}
			this.FireWaitingListBullet();
		}

		/// <summary>
		/// Grows the gold label to 1.2 over 0.5 s; the label is passed through "oncompleteparams"
		/// so that ScaleToMin can return it to 1.
		/// </summary>
		public void GoldScaleAnimate()
		{
			this.scaleGO = this.labelCurrGold.gameObject;
			Hashtable hashtable = new Hashtable();
			hashtable.Add("scale", Vector3.one * 1.2f);
			hashtable.Add("time", 0.5f);
			hashtable.Add("easeType", iTween.EaseType.easeInElastic);
			hashtable.Add("oncomplete", "ScaleToMin");
			hashtable.Add("oncompletetarget", base.gameObject);
			hashtable.Add("oncompleteparams", this.scaleGO);
			iTween.ScaleTo(this.scaleGO, hashtable);
		}

		public void ScaleToMin(GameObject go)
		{
			Hashtable hashtable = new Hashtable();
			hashtable.Add("scale", Vector3.one);
			hashtable.Add("time", 0.5f);
			hashtable.Add("easeType", iTween.EaseType.easeInElastic);
			iTween.ScaleTo(go, hashtable);
		}

		/// <summary>
		/// Only records the angle and starts the animation; Update applies both on the following
		/// frames.
		/// </summary>
		public void Fire(float rotation)
		{
			this.RotationHudu = rotation;
			this.isFiring = true;
		}

		public void FireSound()
		{
			if (Demo.Buyu.Model.User.Role != null && this.owner != null && this.owner.Id == Demo.Buyu.Model.User.Role.Id)
			{
				SoundCommon.PlayPaoBase();
			}
		}

		/// <summary>
		/// A position of (0,0) means no target and keeps the current angle. Otherwise the angle is
		/// taken from the pit and clamped to 5°..175°. For example, dx = -100 and dy = -10 gives
		/// atan(0.1) ≈ 0.0997, plus π ≈ 3.24, which is above 175° (≈ 3.054), so it returns 175°.
		/// </summary>
		public float getHuduByPos(Vector3 pos)
		{
			if (pos.x == 0f && pos.y == 0f)
			{
				return this.RotationHudu;
			}
			float num = pos.x - (float)this.PitX;
			float num2 = pos.y - (float)this.PitY;
			float num3 = Mathf.Atan(num2 / num);
			if (num < 0f)
			{
				num3 += 3.14159274f;
			}
			float num4 = PositionUtil.Jiaodu2Hudu(175f);
			if (num3 > num4)
			{
				num3 = num4;
			}
			float num5 = PositionUtil.Jiaodu2Hudu(5f);
			if (num3 < num5)
			{
				num3 = num5;
			}
			return num3;
		}

		/// <summary>
		/// Returns false when the shot is refused, possibly after opening a prompt window; returns
		/// true after the bullet is created and the request is sent.
		/// </summary>
		public bool SendFireCMD(Vector3 pos)
		{
			if (Bullet.bulletMap.Count > maxBulletCount)
			{
				return false;
			}
			// While a readyDanTouType is set, normal shots are blocked.
			if (Demo.Buyu.Model.User.Role.readyDanTouType > 0)
			{
				return false;
			}
			// In JingDian modes the cost is the bullet value times 3 for isBigLocked2, times 2 for
			// isBigLocked, and times 1 otherwise. For example, a bullet worth 100 with isBigLocked
			// costs 200, so 150 gold is refused with the change-cannon panel.
			if (UserInfo.Role != null && Game.GetOne().isPlayingJingDianType())
			{
				// The relief and mall prompts open here, but the method does not return; it falls
				// through to the checks below.
				if (Demo.Buyu.Model.User.Role.Gold == 0L && Demo.Buyu.Model.User.Role.getBulletNum() < 1)
				{
					Window_JiuJiJin.LowMoney(true);
					Window_Mall.AutoShow(12, true);
				}
				// With more gold than the mode's NeedMinCannonMultiple, a bullet valued below that
				// multiple is refused and the change-cannon panel is opened.
				if (GameConfig.GameConfigMap != null && GameConfig.GameConfigMap.ContainsKey((int)Game.GetOne().GetGameType()) && Demo.Buyu.Model.User.Role.Gold > GameConfig.GameConfigMap[(int)Game.GetOne().GetGameType()].NeedMinCannonMultiple && Demo.Buyu.Model.GameCommon.BulletTypeArray[(int)Demo.Buyu.Model.User.Role.CurrBulletType] < GameConfig.GameConfigMap[(int)Game.GetOne().GetGameType()].NeedMinCannonMultiple)
				{
					AutoChangePaoPanel.Show();
					return false;
				}
				if ((Demo.Buyu.Model.User.Role.isBigLocked2 ? 3 : Demo.Buyu.Model.User.Role.isBigLocked ? 2 : 1) * Demo.Buyu.Model.GameCommon.BulletTypeArray[(int)Demo.Buyu.Model.User.Role.CurrBulletType] > Demo.Buyu.Model.User.Role.Gold)
				{
					// With zero gold the shot is refused silently, because the relief prompt above
					// already covers that case.
					if (Demo.Buyu.Model.User.Role.Gold != 0L)
					{
						AutoChangePaoPanel.Show();
					}
					return false;
				}
				// Gold is deducted locally before the fire request is sent, using the same
				// multiplier as the check above.
				if (Demo.Buyu.Model.User.Role.isBigLocked2)
				{
					Demo.Buyu.Model.User.Role.Gold -= 3L * Demo.Buyu.Model.GameCommon.BulletTypeArray[(int)Demo.Buyu.Model.User.Role.CurrBulletType];
				}
				else if (Demo.Buyu.Model.User.Role.isBigLocked)
				{
					Demo.Buyu.Model.User.Role.Gold -= 2L * Demo.Buyu.Model.GameCommon.BulletTypeArray[(int)Demo.Buyu.Model.User.Role.CurrBulletType];
				}
				else
				{
					Demo.Buyu.Model.User.Role.Gold -= Demo.Buyu.Model.GameCommon.BulletTypeArray[(int)Demo.Buyu.Model.User.Role.CurrBulletType];
				}
			}
			else if (Game.GetOne().isPlayingDuiKangType())
			{
				// DuiKang consumes one race bullet instead of gold; with none left, the finish
				// panel opens.
				if (RacePanel.GetOne().currentBulletNum > 0)
				{
					RacePanel.GetOne().DecCurrBulletNum();
				}
				else
				{
					RacePanel.GetOne().finishPanel.SetActive(true);
					return false;
				}
			}
			else if (Game.GetOne().isPlayingJuLong() || Game.GetOne().isPlayingBingJing())
			{
				// JuLong and BingJing only check affordability here and deduct nothing; a
				// shortfall opens the mode's transform window.
				long num = 0L;
				if (Demo.Buyu.Model.User.Role.isBigLocked2)
				{
					num = 3L * Demo.Buyu.Model.GameCommon.BulletTypeArray[(int)Demo.Buyu.Model.User.Role.CurrBulletType];
				}
				else if (Demo.Buyu.Model.User.Role.isBigLocked)
				{
					num = 2L * Demo.Buyu.Model.GameCommon.BulletTypeArray[(int)Demo.Buyu.Model.User.Role.CurrBulletType];
				}
				else
				{
					num = Demo.Buyu.Model.GameCommon.BulletTypeArray[(int)Demo.Buyu.Model.User.Role.CurrBulletType];
				}
				if (Demo.Buyu.Model.User.Role.Gold < num)
				{
					if (Game.GetOne().isPlayingBingJing())
					{
						Window_BingJingTransform.Show();
					}
					else
					{
						Window_MoJingTransform.Show();
					}
					return false;
				}
			}
			else
			{
				// Affordability is read from BaseInfo.Gold here, while the deduction below applies
				// to Gold.
				if ((Demo.Buyu.Model.User.Role.isBigLocked2 ? 3 : Demo.Buyu.Model.User.Role.isBigLocked ? 2 : 1) * Demo.Buyu.Model.GameCommon.BulletTypeArray[(int)Demo.Buyu.Model.User.Role.CurrBulletType] > Demo.Buyu.Model.User.Role.BaseInfo.Gold)
				{
					Window_Mall.AutoShow(12, true);
					return false;
				}
				// A shot in these modes also needs a DaJiangInGamePanel with bullets left; it is
				// refused when the panel is absent or empty.
				if (DaJiangInGamePanel.GetOne() != null && DaJiangInGamePanel.GetOne().currentBulletNum > 0)
				{
					DaJiangInGamePanel.GetOne().DecCurrBulletNum();
				}
				else
				{
					return false;
				}
				if (Demo.Buyu.Model.User.Role.isBigLocked2)
				{
					Demo.Buyu.Model.User.Role.Gold -= 3L * Demo.Buyu.Model.GameCommon.BulletTypeArray[Demo.Buyu.Model.User.Role.CurrBulletType];
				}
				else if (Demo.Buyu.Model.User.Role.isBigLocked)
				{
					Demo.Buyu.Model.User.Role.Gold -= 2L * Demo.Buyu.Model.GameCommon.BulletTypeArray[Demo.Buyu.Model.User.Role.CurrBulletType];
				}
				else
				{
					Demo.Buyu.Model.User.Role.Gold -= Demo.Buyu.Model.GameCommon.BulletTypeArray[Demo.Buyu.Model.User.Role.CurrBulletType];
				}
			}
			// The bullet is created locally first, and its returned id is sent with the same angle
			// calculation and the server tick.
			int num2 = Bullet.Create(1, Demo.Buyu.Model.User.Role.Id, this.getHuduByPos(pos), ServerTime.GetOne().GetServerTimeTick());
			RequestSender.Send_FIRE_REQUST(this.getHuduByPos(pos), ServerTime.GetOne().GetServerTimeTick(), num2);
			Window_BeginnersXuanShang.shotPao();
			return true;
		}

		/// <summary>
		/// Returns this so calls can be chained, as InitAll does with ChangePaoSprite.
		/// </summary>
		public Pao SetCannonId(int cId)
		{
			this.cannonId = cId;
			return this;
		}

		public int GetCannonId()
		{
			return this.cannonId;
		}

		public Pao SetSkinId(int sId)
		{
			this.skinId = sId;
			return this;
		}

		public int GetSkinId()
		{
			return this.skinId;
		}

		/// <summary>
		/// Checked in order: JuLong mode, skin, KuangBao_2, KuangBao_1, energy cannon, then cannon
		/// id. The result is the key that ShowVipTexiao looks up in map.
		/// </summary>
		public string GetCurrentBulletName()
		{
			if (Game.GetOne().isPlayingJuLong())
			{
				return "10000";
			}
			if (this.skinId != 0)
			{
				return "Skin_" + this.skinId;
			}
			if (this.owner != null && this.owner.isBigLocked2)
			{
				return "KuangBao_2";
			}
			if (this.owner != null && this.owner.isBigLocked)
			{
				return "KuangBao_1";
			}
			if (this.owner != null && Demo.Buyu.Controller.Director.IsEnergyCannon(this.owner.Id))
			{
				return "Energy";
			}
			if (this.cannonId <= 1)
			{
				return "1_1";
			}
			return this.cannonId.ToString();
		}

		/// <summary>
		/// ChangePaoSprite appends "_" and the frame number. For example, cannon 1 at frame 0
		/// becomes "1_0_0", cannon 3 becomes "3_0", and skin 84 becomes "skin_84_0".
		/// </summary>
		public string GetCurrentPaoSprite()
		{
			if (Game.GetOne().isPlayingJuLong())
			{
				return "lpao";
			}
			if (Demo.Buyu.Model.GameCommon.BulletTypeArray == null || this.owner == null)
			{
				return "1_0";
			}
			if (this.skinId != 0)
			{
				return "skin_" + this.skinId;
			}
			if (this.cannonId == 1)
			{
				if (Demo.Buyu.Model.GameCommon.BulletTypeArray[(int)this.owner.CurrBulletType] >= 300)
				{
					return this.cannonId + "_0";
				}
				if (Demo.Buyu.Model.GameCommon.BulletTypeArray[(int)this.owner.CurrBulletType] >= 30)
				{
					return this.cannonId + "_0";
				}
				return this.cannonId + "_0";
			}
			return this.cannonId.ToString();
		}

		/// <summary>
		/// Skins 84 and 85 have their own flash frames, and every other owned cannon uses "1".
		/// ChangeHuoSprite builds names such as "huo_1_3".
		/// </summary>
		public string GetCurrentHuoSprite()
		{
			if (Demo.Buyu.Model.GameCommon.BulletTypeArray == null || this.owner == null)
			{
				return "0";
			}
			if (this.skinId == 84 || this.skinId == 85)
			{
				return "skin_" + this.skinId;
			}
			if (this.cannonId == 1)
			{
				if (Demo.Buyu.Model.GameCommon.BulletTypeArray[(int)this.owner.CurrBulletType] >= 300)
				{
					return "1";
				}
				if (Demo.Buyu.Model.GameCommon.BulletTypeArray[(int)this.owner.CurrBulletType] >= 30)
				{
					return "1";
				}
				return "1";
			}
			return "1";
		}

		public string GetCurrentPaoBottomSprite()
		{
			if (this.skinId != 0)
			{
				return "bottom_skin_" + this.skinId;
			}
			return "bottom_" + this.cannonId;
		}

		/// <summary>
		/// The pedestal sprite is refreshed only at frame 0 and never in JuLong or BingJing.
		/// </summary>
		public void ChangeHuoSprite(int spriteIndex = 0)
		{
			string currentHuoSprite = this.GetCurrentHuoSprite();
			this.huo.spriteName = "huo_" + currentHuoSprite + "_" + spriteIndex;
			if (Game.GetOne().isPlayingJuLong() || Game.GetOne().isPlayingBingJing())
			{
				return;
			}
			if (spriteIndex == 0)
			{
				this.spritePaotai.spriteName = this.GetCurrentPaoBottomSprite();
			}
		}

		/// <summary>
		/// Does nothing in JuLong. Otherwise it also re-shows the VIP effect for the current bullet
		/// name.
		/// </summary>
		public void ChangePaoSprite(int spriteIndex = 0)
		{
			if (!Game.GetOne().isPlayingJuLong())
			{
				string currentPaoSprite = this.GetCurrentPaoSprite();
				this.paoSprite.spriteName = currentPaoSprite + "_" + spriteIndex;
				if (spriteIndex == 0)
				{
					this.spritePaotai.spriteName = this.GetCurrentPaoBottomSprite();
				}
				this.ShowVipTexiao(true);
			}
		}

		/// <summary>
		/// For the local player, Update rewrites this label every frame, so this value lasts mainly
		/// on other players' seats.
		/// </summary>
		public void UpdateScore(long currScore)
		{
			this.labelCurrGold.text = currScore.ToString();
			if (Game.GetOne().isPlayingJuLong() || Game.GetOne().isPlayingBingJing())
			{
				Singleton<MoJingModel>.Instance.MoJingNum = currScore;
			}
		}

		public void UpdateDiamond(long currDiamond)
		{
			if (this.labelCurrZuan != null)
			{
				this.labelCurrZuan.text = currDiamond.ToString();
			}
		}

		/// <summary>
		/// If the index is past the end of BulletTypeArray, it retries every second until the array
		/// is long enough; the label is found through the child named "paoTypeScore".
		/// </summary>
		public void UpdateBulletTypeScore(int bulletType)
		{
			if (bulletType > Demo.Buyu.Model.GameCommon.BulletTypeArray.Length - 1)
			{
				GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(delegate
				{
					this.UpdateBulletTypeScore(bulletType);
				}), 1f);
				return;
			}
			int num = Demo.Buyu.Model.GameCommon.BulletTypeArray[bulletType];
			base.transform.Find("paoTypeScore").GetComponent<UILabel>().text = num.ToString();
		}

		/// <summary>
		/// EnergyCannonFx is shared by the energy cannon and both lock states, so clearing any one
		/// of them hides the effect for all.
		/// </summary>
		public void SetEnergyCannon(bool isEnergy)
		{
			this.EnergyCannon = isEnergy;
			this.EnergyCannonFx.SetActive(isEnergy);
		}

		public void SetBigLock(bool isBigLock)
		{
			this.EnergyCannonFx.SetActive(isBigLock);
			this.ShowPaoBuff(isBigLock, 1);
		}

		public void SetBigLock2(bool isBigLock)
		{
			this.EnergyCannonFx.SetActive(isBigLock);
			this.ShowPaoBuff(isBigLock, 2);
		}

		public void ShowScorePanel(long score, string fishName, int level = 0)
		{
			// The score panel appears at the scorePanelPos offset added to this seat's position.
			ScorePanel.GetOne(this.owner.Id, this.scorePanelPos.localPosition + base.transform.localPosition, score, fishName, level, 0);
		}

		public void ShowItemPanel(string fishName, int itemId)
		{
			ScorePanel.GetOne(this.owner.Id, this.scorePanelPos.localPosition + base.transform.localPosition, 0L, fishName, 1, itemId);
		}

		public UnityEngine.Vector3 GetPaoPos()
		{
			return base.transform.localPosition;
		}

		public UnityEngine.Vector3 GetPaoUpPos()
		{
			return this.scorePanelPos.localPosition + base.transform.localPosition;
		}

		/// <summary>
		/// Moves 150 toward the seat vertically. For example, scorePanelPos (0,200) becomes (0,50)
		/// and scorePanelPos (0,-200) becomes (0,-50), before the seat position is added.
		/// </summary>
		public UnityEngine.Vector3 GetPaoNearUpPos()
		{
			UnityEngine.Vector3 localPosition = this.scorePanelPos.localPosition;
			UnityEngine.Vector3 a = new UnityEngine.Vector3(localPosition.x, localPosition.y, 0f);
			if (localPosition.y > 0f)
			{
				a = new UnityEngine.Vector3(localPosition.x, localPosition.y - 150f, 0f);
			}
			else
			{
				a = new UnityEngine.Vector3(localPosition.x, localPosition.y + 150f, 0f);
			}
			return a + base.transform.localPosition;
		}

		public UnityEngine.Vector3 GetFxPos()
		{
			return this.fxPos.localPosition + base.transform.localPosition;
		}

		/// <summary>
		/// Resets every seated user to cannon 0 and shows the value for bullet type 0.
		/// </summary>
		public static void InitAll()
		{
			foreach (Demo.Buyu.Model.User user in UserData.UserMap.Values)
			{
				Pao userPao = Pao.GetUserPao(user.Id);
				userPao.SetCannonId(0).ChangePaoSprite(0);
				userPao.UpdateBulletTypeScore(0);
			}
		}

		/// <summary>
		/// For another player's seat in JingDian, JuLong or BingJing, clicking the barrel toggles
		/// the info panel, which is the nick label's parent; the panel starts hidden. basicInfo is
		/// assigned only on that path, and the basic-info methods below rely on it.
		/// </summary>
		public void SetOwner(Demo.Buyu.Model.User user)
		{
			this.owner = user;
			if (user != null && this.widgetVip != null)
			{
				if (user.VipLevel > 0)
				{
					this.widgetVip.gameObject.SetActive(true);
					this.widgetVip.setVipLv(user.VipLevel);
				}
				else
				{
					this.widgetVip.gameObject.SetActive(false);
				}
				this.labelNick.text = user.BaseInfo.NickName;
				QQzuan.setSprite(user.Id, this.SpriteQQzuan);
				if (this.owner.Id != Demo.Buyu.Model.User.Role.Id && (Game.GetOne().isPlayingJingDianType() || Game.GetOne().isPlayingJuLong() || Game.GetOne().isPlayingBingJing()))
				{
					this.basicInfo = this.labelNick.gameObject.transform.parent.gameObject;
					UIEventListener.Get(this.pao).onClick = new UIEventListener.VoidDelegate(this.clickHideBasicInfo);
					this.basicInfoIsShow = false;
					this.hideBasicInfo();
				}
			}
		}

		/// <summary>
		/// Any failure while indexing, including a missing owner or a pit outside 0 to 3, yields
		/// Vector3.zero.
		/// </summary>
		public Vector3 GetCoinPositon()
		{
			Vector3 zero;
			try
			{
				zero = this.coinPosList[this.owner.Pit];
			}
			catch (Exception)
			{
				zero = Vector3.zero;
			}
			return zero;
		}

		/// <summary>
		/// The target is converted to seat-local space, and the line is placed at the midpoint
		/// between the barrel and the target. Its width is the distance rounded down to a multiple
		/// of 31; for example, 100 becomes 93. The angle needs no π correction because the line
		/// looks the same turned half a turn.
		/// </summary>
		public void ShowPaopao(Vector3 endPos)
		{
			Vector3 localPosition = this.pao.transform.localPosition;
			endPos -= base.transform.localPosition;
			this.lockPaopao.SetActive(true);
			this.lockGuang.SetActive(true);
			float num = endPos.x - localPosition.x;
			float num2 = endPos.y - localPosition.y;
			float num3 = Mathf.Sqrt(num * num + num2 * num2);
			int num4 = (int)num3 / 31 * 31;
			float x = localPosition.x + num / 2f;
			float y = localPosition.y + num2 / 2f;
			float num5 = Mathf.Atan(num2 / num) * 180f / 3.14159274f;
			this.lockPaopao.transform.localEulerAngles = new Vector3(0f, 0f, num5);
			this.lockPaopao.transform.localPosition = new Vector3(x, y);
			this.lockPaopao.GetComponent<UISprite>().width = num4;
			this.isPaopaoShow = true;
		}

		public void HidePaopao()
		{
			if (this.isPaopaoShow)
			{
				this.lockPaopao.SetActive(false);
				this.lockGuang.SetActive(false);
				this.isPaopaoShow = false;
			}
		}

		/// <summary>
		/// Acts only when the state changes, and never in JuLong or BingJing. Going bankrupt counts
		/// PoChanTimes up to 3, stores the count in PlayerPrefs under a key built from the user id,
		/// and requests fresh user info; recovering closes the low-money window.
		/// </summary>
		public void SetPoChan(bool isPochan = true)
		{
			if (this.pochan != null && this.spriteIsPochan != isPochan && !Game.GetOne().isPlayingJuLong() && !Game.GetOne().isPlayingBingJing())
			{
				if (isPochan)
				{
					if (UserInfo.Role.PoChanTimes < 3)
					{
						UserInfo.Role.PoChanTimes++;
						PlayerPrefs.SetInt("PlayerPoChanTimes" + UserInfo.Role.Id, UserInfo.Role.PoChanTimes);
					}
					Demo.Common.Network.PackSender.GetUserInfo(true);
				}
				else
				{
					Window_JiuJiJin.LowMoney(false);
				}
				this.pochan.SetActive(isPochan);
				this.spriteIsPochan = isPochan;
			}
		}

		public void SetGainCoin(long coin = 0L)
		{
			this.showGainCoinFx();
			// The coin animation always starts from the same screen point, whichever seat gained
			// the coin.
			GainCoinAnimation.GetOne(new Vector3(1780, 80), coin, true, string.Empty);
		}

		/// <summary>
		/// All VIP effects are turned off first, so at most one, the one mapped from the current
		/// bullet name, ends up visible.
		/// </summary>
		public void ShowVipTexiao(bool isShow = false)
		{
			for (int i = 0; i < this.vipTexiaos.Length; i++)
			{
				this.vipTexiaos[i].SetActive(false);
			}
			if (isShow && this.map.ContainsKey(this.GetCurrentBulletName()))
			{
				this.vipTexiaos[this.map[this.GetCurrentBulletName()]].SetActive(true);
			}
		}

		public void ShowJuGuangFx(bool isShow = true)
		{
			this.JuGuangFx.SetActive(isShow);
		}

		/// <summary>
		/// paoId 1 gives "1_2_0"; any other id gives "_0". GetSprite below returns the same values.
		/// </summary>
		public static string GetPaoSprite(int paoId)
		{
			string text = string.Empty;
			if (paoId == 1)
			{
				text = paoId + "_2";
			}
			text += "_0";
			return text;
		}

		public static string GetSprite(int paoId)
		{
			string text = string.Empty;
			if (paoId == 1)
			{
				text = paoId + "_2";
			}
			text += "_0";
			return text;
		}

		/// <summary>
		/// Bullets older than 30,000,000 server ticks, or arriving while no owner is bound, are
		/// dropped.
		/// </summary>
		public void AddWaitingBullet(CMDSSendBullet bullet)
		{
			if (ServerTime.GetOne().GetServerTimeTick() - bullet.time > 30000000L)
			{
				return;
			}
			if (this.owner == null)
			{
				return;
			}
			this.owner.WaitingBulletList.Add(bullet);
		}

		private void FireWaitingListBullet()
		{
			long num = ServerTime.GetOne().GetLocalTimeTick() - this.lastSendBulletTick;
			num += 333333L;
		}

		/// <summary>
		/// Requires an owner whenever the avatar sprite is assigned; the same holds for
		/// SetUserTitle.
		/// </summary>
		public void SetUserAvatar()
		{
			if (this.spriteAvatar != null)
			{
				this.spriteAvatar.spriteName = this.owner.BaseInfo.Avatar.ToString();
			}
		}

		public void SetUserTitle()
		{
			if (this.spriteTitle != null)
			{
				this.spriteTitle.spriteName = MonoSingleton<UserTitleData>.Instance.GetTitleImageById(this.owner.BaseInfo.TitleId);
			}
		}

		/// <summary>
		/// Remembers the current state, closes every other player's info panel (which also closes
		/// this one if it was open), then inverts the remembered state only when a GameObject
		/// triggered the call. For example, with the panel open a click yields false, so it closes.
		/// </summary>
		private void clickHideBasicInfo(GameObject go)
		{
			bool wasShown = this.basicInfoIsShow;
			hideBasicInfoAll();
			if (go)
			{
				this.basicInfoIsShow = !wasShown;
			}
			this.hideBasicInfo();
		}

		private void hideBasicInfo()
		{
			// SetActive is called only when the active state differs from the flag.
			if (this.basicInfo.activeInHierarchy != this.basicInfoIsShow)
			{
				this.basicInfo.SetActive(this.basicInfoIsShow);
			}
		}

		public static void hideBasicInfoAll()
		{
			// The local player's seat is skipped, and only panels flagged as shown are closed.
			foreach (Demo.Buyu.Model.User user in UserData.UserMap.Values)
			{
				Pao userPao = Pao.GetUserPao(user.Id);
				if (user.Id != Demo.Buyu.Model.User.Role.Id && userPao.basicInfoIsShow)
				{
					userPao.basicInfoIsShow = false;
					userPao.hideBasicInfo();
				}
			}
		}

		/// <summary>
		/// One shot-animation frame's barrel width, height and x offset, used in paoInfoArray and
		/// paoBuffInfoArray.
		/// </summary>
		private struct paoXingBianInfo
		{
			public paoXingBianInfo(int w, int h, int x, int a = 0)
			{
				this.width = w;
				this.height = h;
				this.xPos = x;
				this.alpha = a;
			}

			public int width;
			public int height;
			public int xPos;
			public float alpha;
		}
	}
}
