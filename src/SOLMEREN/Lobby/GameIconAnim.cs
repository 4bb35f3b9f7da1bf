/*
 * Drives one game icon in a three-slot lobby carousel. A controller calls ShowOnLeft,
 * ShowOnCenter, ShowOnRight or Hide, and the icon tweens its position and scale into that slot.
 * Awake builds reward preview items from the scene config before passing this transform to
 * LobbyModel for its colors. CenterAnim then either lights a centered icon, drawing its line and
 * unfolding its rewards, or dims the icon and freezes its Spine animation. Drags on the icon go
 * back to the controller, and Start sets up the lock and its entry-requirement message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SOLMEREN.Common;
using SOLMEREN.UserInfo;
using SOLMEREN.Lib;
using Spine.Unity;
using UnityEngine;

namespace SOLMEREN.Lobby
{
	public class GameIconAnim : MonoBehaviour
	{
		//场景动画

		private float DuskDepth = 0.7f;

		public enum Place
		{
			Hide = 0,

			Left = 1,

			Center = 2,

			Right = 3
		}

		/// <summary>
		/// Local target position per slot. Place.Hide has no entry, so MoveToLpace must only get
		/// Left, Center or Right, or the lookup throws.
		/// </summary>
		private Dictionary<Place, Vector3> PlacePos = new Dictionary<Place, Vector3>
		{
			{ Place.Left, new Vector3(-600, 0, 0)},

			{ Place.Center, new Vector3(0, 0, 0)},

			{ Place.Right, new Vector3(600, 0, 0)}
		};

		/// <summary>
		/// Side slots shrink to 60% of full size, and only the center slot is at full scale.
		/// </summary>
		private Dictionary<Place, Vector3> PlaceScale = new Dictionary<Place, Vector3>
		{
			{ Place.Left, Vector3.one * 0.6f},

			{ Place.Center, Vector3.one},

			{ Place.Right, Vector3.one * 0.6f}
		};

		private TweenPosition tp;

		private TweenScale ts;

		/// <summary>
		/// Only an animated Hide sets this. MoveToLpace stops it so that a pending HideAnim cannot
		/// deactivate an icon that has since been shown again.
		/// </summary>
		private Coroutine hideCoroutine;

		private Dictionary<UnityEngine.Object, Color> SourceColor = new Dictionary<UnityEngine.Object, Color>();

		/// <summary>
		/// Scene config id read in Awake, so it must already be set in the serialized data when the
		/// object wakes.
		/// </summary>
		public int SceneId;

		/// <summary>
		/// Set before CenterAnim starts, so the coroutine reads the new slot. The controller and
		/// panel read it to tell whether this icon is centered.
		/// </summary>
		[HideInInspector]
		public Place CurrentPlace;

		public void Awake()
		{
			this.tp = base.gameObject.GetComponent<TweenPosition>();
			if (this.tp == null)
			{
				this.tp = base.gameObject.AddComponent<TweenPosition>();
			}
			this.tp.enabled = false;
			this.ts = base.gameObject.GetComponent<TweenScale>();
			if (this.ts == null)
			{
				this.ts = base.gameObject.AddComponent<TweenScale>();
			}
			this.ts.enabled = false;

			// Item is a template. Each valid reward entry clones it under the same parent, and the
			// template is deactivated afterwards.
			GameObject rItem = this.transform.Find("Reward/Reward/Item").gameObject;

			Cfg_Scene cfgScene = CfgModel.Instance.GetCfgScene(this.SceneId);
			// The first '|' segment only supplies the shared Desc label, taken from its text after
			// ':'. Every later segment is a reward entry.
			string[] rewards = cfgScene.RewardPreview.Split('|');
			string[] rewardDesc = rewards[0].Split(':');
			rItem.transform.parent.transform.Find(("Desc")).GetComponent<UILabel>().text = rewardDesc[1];
			for (int i = 1; i < rewards.Length; i++)
			{
				string[] iteminfo = rewards[i].Split(':');

				// An entry that does not split into exactly two parts is skipped. It still counts
				// toward allNum, so the layout follows the total number of segments after the
				// first.
				if (iteminfo.Length == 2)
				{
					GameObject go = Instantiate(rItem) as GameObject;
					go.transform.parent = rItem.transform.parent;
					// The index is i - 1 and the count is rewards.Length - 1. For example, four
					// segments give allNum 3 and indices 0, 1 and 2.
					go.transform.localPosition = PewardPreview(rItem.transform.localPosition, i - 1, rewards.Length - 1);
					go.transform.localScale = Vector3.one;
					go.transform.localEulerAngles = Vector3.zero;
					go.transform.Find("Icon").GetComponent<UISprite>().spriteName = CfgModel.Instance.GetItemPic(int.Parse(iteminfo[0]), false);
					go.transform.Find("Desc").GetComponent<UILabel>().text = iteminfo[1];
					go.SetActive(true);
				}
			}
			rItem.SetActive(false);
			// Runs after the clones are parented, so they are already under this transform when it
			// is passed here.
			LobbyModel.Instance.RSaveSourceColor(this.transform);
		}

		public void Start() {

			// Lock visibility is decided only when the JingDian panel exists. Otherwise the
			// prefab's own active state stays.
			if (LobbyController.Instance.jingDianpanel != null)
			{
				bool isShowSuolian = LobbyModel.Instance.IsShowSceneSuoLian(SceneId);
				this.transform.Find("Lock").gameObject.SetActive(isShowSuolian);
				this.transform.Find("LockandSuolian").gameObject.SetActive(isShowSuolian);
			}

			this.transform.Find("Lock/Label").GetComponent<UILabel>().text = SenceLimit();

			// Scene 1 never shows a lock, which overrides the check above.
			if (SceneId == 1)
			{
				this.transform.Find("Lock").gameObject.SetActive(false);
				this.transform.Find("LockandSuolian").gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Offsets a reward icon from the template using a spacing of 150 across and 160 down. Two
		/// items sit at x -75 and +75. With three, item 0 is centered at y +80 and items 1 and 2
		/// sit at (-75, -80) and (75, -80). Four form a 2x2 grid with indices 0 and 1 on top. Any
		/// other count returns centerPos unchanged.
		/// </summary>
		private Vector3 PewardPreview(Vector3 centerPos, int index, int allNum)
		{
			int hsplit = 150;
			int vsplit = 160;

			Vector3 iconpos = centerPos;

			switch (allNum)
			{
				case 2:
					iconpos = centerPos + new Vector3(-hsplit / 2, 0, 0) + new Vector3(hsplit, 0, 0) * index;
					break;
				case 3:
					if (index > 0)
					{
						iconpos = centerPos + new Vector3(-hsplit / 2, -vsplit / 2, 0) + new Vector3(hsplit, 0, 0) * (index - 1);
					}
					else
					{
						iconpos = centerPos + new Vector3(0, vsplit / 2, 0);
					}
					break;
				case 4:
					if (index > 1)
					{
						iconpos = centerPos + new Vector3(-hsplit / 2, -vsplit / 2, 0) + new Vector3(hsplit, 0, 0) * (index - 2);
					}
					else
					{
						iconpos = centerPos + new Vector3(-hsplit / 2, vsplit / 2, 0) + new Vector3(hsplit, 0, 0) * index;
					}
					break;
			}

			return iconpos;
		}
		//图标拖动
		protected virtual void OnDrag(Vector2 delta)
		{
			// A drag of more than 5 units in one event turns the carousel, rightward calling
			// TurnRight and leftward calling TurnLeft. Smaller movements are ignored.
			if (delta.x > 5 && GameIconAnimCtrl.instance != null)
			{
				GameIconAnimCtrl.instance.TurnRight();
			}

			if (delta.x < -5 && GameIconAnimCtrl.instance != null)
			{
				GameIconAnimCtrl.instance.TurnLeft();
			}
		}

		/// <summary>
		/// Each Show method sets the slot first and then starts CenterAnim, which lights the icon
		/// if it is now centered and dims it otherwise.
		/// </summary>
		public void ShowOnLeft(bool Anim = true)
		{
			MoveToLpace(Anim, Place.Left);
			StartCoroutine(CenterAnim());
		}

		public void ShowOnCenter(bool Anim = true)
		{
			MoveToLpace(Anim, Place.Center);
			StartCoroutine(CenterAnim());
		}

		public void ShowOnRight(bool Anim = true)
		{
			MoveToLpace(Anim, Place.Right);
			StartCoroutine(CenterAnim());
		}

		/// <summary>
		/// With Anim, position and scale tween over 0.2 s from the current transform, so a move
		/// that interrupts a tween starts from wherever the icon is.
		/// </summary>
		public void MoveToLpace(bool Anim, Place place)
		{
					CurrentPlace = place;
					if (hideCoroutine != null)
					{
						StopCoroutine(hideCoroutine);
						hideCoroutine = null;
					}
					this.gameObject.SetActive(true);

					if (Anim)
					{
						tp.from = this.transform.localPosition;
						tp.to = PlacePos[place];
						tp.duration = 0.2f;
						tp.delay = 0f;
						tp.enabled = true;
						tp.ResetToBeginning();
						tp.PlayForward();

						ts.from = this.transform.localScale;
						ts.to = PlaceScale[place];
						ts.duration = 0.2f;
						ts.delay = 0f;
						ts.enabled = true;
						ts.ResetToBeginning();
						ts.PlayForward();
					}
					else
					{
						// Without Anim, the icon jumps to the slot and pops in, with scale growing
						// from zero over 0.1 s after a 0.1 s delay.
						this.transform.localPosition = PlacePos[place];
						this.transform.localScale = Vector3.zero;

						ts.from = Vector3.zero;
						ts.to = PlaceScale[place];
						ts.duration = 0.1f;
						ts.delay = 0.1f;
						ts.enabled = true;
						ts.ResetToBeginning();
						ts.PlayForward();
					}
		}

		private IEnumerator CenterAnim()
		{
			Transform GO = transform.Find("Panel/Sprite/effect");
			if (this.CurrentPlace == Place.Center)
			{
				transform.Find("Line").gameObject.SetActive(true);
				transform.Find("Line/Sprite1").GetComponent<UISprite>().fillAmount = 0;
				transform.Find("Line/Sprite2").GetComponent<UISprite>().fillAmount = 0;
				// Drives setLine from 0 to 1.5 over 0.4 s.
				iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", 1.5f, "time", 0.4f, "onupdate", "setLine", "onupdatetarget", this.gameObject));
				
				// After 0.2 s the icon is lit, and the reward panel unfolds from zero height with
				// a further 0.2 s tween delay.
				yield return new WaitForSeconds(0.2f);

				Light();

				this.transform.Find("Reward").gameObject.SetActive(true);
				var ts = this.transform.Find("Reward/Reward").GetComponent<TweenScale>();
				this.transform.Find("Reward/Reward").localScale = new Vector3(1, 0, 1);
				ts.from = new Vector3(1, 0, 1);
				ts.to = Vector3.one;
				ts.duration = 0.2f;
				ts.delay = 0.2f;
				ts.enabled = true;
				ts.ResetToBeginning();
				ts.PlayForward();
				// Find returns null when the effect child is absent, and the Unity bool check then
				// skips it.
				if(GO == true)
				{
					GO.gameObject.SetActive(true);
				}
			}
			else
			{
				Dusk();
				this.transform.Find("Reward").gameObject.SetActive(false);
				transform.Find("Line").gameObject.SetActive(false);
				if(GO == true)
				{
					GO.gameObject.SetActive(false);
				}
			}
		} 

		/// <summary>
		/// Values from 0 to 1 fill Sprite1 and leave Sprite2 empty. Values from 1 to 1.5 keep
		/// Sprite1 full and fill Sprite2 at double rate, so 1.25 gives 0.5 and 1.5 fills it.
		/// </summary>
		void setLine(float val){
			if (val < 1) {
				transform.Find("Line/Sprite1").GetComponent<UISprite>().fillAmount = val;
				transform.Find("Line/Sprite2").GetComponent<UISprite>().fillAmount = 0;
			} else {
				transform.Find("Line/Sprite1").GetComponent<UISprite>().fillAmount = 1;
				transform.Find("Line/Sprite2").GetComponent<UISprite>().fillAmount = (val - 1) * 2;
			}
		}

		/// <summary>
		/// An animated hide shrinks the icon and deactivates it later, while a non-animated one
		/// deactivates it at once. In both cases CurrentPlace becomes Hide immediately.
		/// </summary>
		public void Hide(bool Anim = true)
		{
			if (Anim)
			{
				hideCoroutine = StartCoroutine(HideAnim());
			}
			else
			{
				this.gameObject.SetActive(false);
			}

			CurrentPlace = Place.Hide;
		}

		private IEnumerator HideAnim()
		{
			ts.from = this.transform.localScale;
			ts.to = Vector3.zero;
			ts.duration = 0.2f;
			ts.delay = 0f;
			ts.enabled = true;
			ts.ResetToBeginning();
			ts.PlayForward();
			// Waits the full 0.2 s tween before deactivating, so the shrink is visible.
			yield return new WaitForSeconds(ts.delay + ts.duration);
			this.gameObject.SetActive(false);
		}

		/// <summary>
		/// Sets the Spine time scale to 0 and passes DuskDepth to RChangeColor. Light sets the time
		/// scale back to 1 and calls RResetSourceColor.
		/// </summary>
		public void Dusk()
		{
			this.transform.Find("Spine").GetComponent<SkeletonAnimation>().state.TimeScale = 0;
			LobbyModel.Instance.RChangeColor(this.transform, DuskDepth);
		}

		public void Light()
		{
			this.transform.Find("Spine").GetComponent<SkeletonAnimation>().state.TimeScale = 1;
			LobbyModel.Instance.RResetSourceColor(this.transform);
		}

		/// <summary>
		/// Returns the message for the first requirement the player misses, checked in the order
		/// VIP level, current cannon multiple, then gold. When all are met, it returns the
		/// cannon-multiple message.
		/// </summary>
		public string SenceLimit()
		{
			var msg = string.Empty;
			var cfg = CfgModel.Instance.GetCfgScene(this.SceneId);
			Msg.UserInfoRep userRep = UserInfoModel.Instance.GetUserInfo();
			Msg.UserMoreInfoRep userMoreRep = UserInfoMoreModel.Instance.UserMoreInfo;
			if (userRep.Vip < cfg.MinVip)
			{
				msg = CfgModel.Instance.GetErrMsg(17000010, cfg.MinVip.ToString());
			}
			else if (userMoreRep.CurMultiple < cfg.EnterMinCannon)
			{
				msg = CfgModel.Instance.GetErrMsg(17000009, cfg.EnterMinCannon.ToString());
			}
			else if (userRep.Money1 < cfg.MinGold)
			{
				msg = CfgModel.Instance.GetErrMsg(17000011, cfg.MinGold.ToString());
			}
			else
			{
				msg = CfgModel.Instance.GetErrMsg(17000009, cfg.EnterMinCannon.ToString());
			}
			return msg;
		}
	}
}
