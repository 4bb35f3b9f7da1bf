/*
 * Drives a ten-slot prize wheel panel. The close button and the spin button are wired at start. A
 * spin click leads to a server request or, in test mode, to a local prize. The spin comes back in
 * through xuanZhuan, which rotates the content, plays a timed sound sequence and, 2 seconds after
 * the rotation ends, shows the reward popup whose callback closes the panel. isZhuan blocks
 * closing and re-spinning for the whole sequence. showItem and showZhuanPan fill the slots and
 * pick the free or VIP look from ZhuanPanModel.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using SOLMEREN.Lib;
using SOLMEREN.Common.Model;
using System.Collections.Generic;
using SOLMEREN.Bag;
using SOLMEREN.Common;
using SOLMEREN.UserInfo;
using GalveDor;

namespace SOLMEREN
{

	public class ZhuanPanPanel : BasePanel {

		public GameObject BtnClose;
		
		public Transform btnZhuanFree;
		public Transform bottom;

		public Transform content;

		public Transform up;

		TweenRotation tween;

		bool isFree;

		/// <summary>
		/// Last target angle in degrees; it is the start of the next spin. It begins at -18.
		/// </summary>
		int LastDu;

		/// <summary>
		/// Set by xuanZhuan and cleared only in the reward popup's callback.
		/// </summary>
		bool isZhuan = false;

		List<AudioClip> lstClip;
		AudioSource sound;
		AudioSource sound2;
		AudioSource sound3;

		public static bool test = false;

		// Use this for initialization
		public void Start()
		{
			UIEventListener.Get(BtnClose).onClick = OnClose;
			UIEventListener.Get(btnZhuanFree.gameObject).onClick = btnZhuanFreeClick;

			tween = content.GetComponent<TweenRotation>();

			foreach (Transform t in content) {
				if (t.Find("name") != null) {
					t.Find("name").GetComponent<UILabel>().SetText(string.Empty);
				}
			}

			LastDu = -18;


		}
		
		void OnClose(GameObject go)
		{
			// Closing is ignored while a spin or reward is in progress. The coroutines are stopped
			// by name, which matches how they were started.
			if (isZhuan)
				return;
			StopCoroutine("playSound");
			stopSound();
			StopCoroutine("showPrize");
			MessageCenter.Instance.PostEvent(eGameLogicEventType.QueueWindowEvent, null);
			UIManager.GetInstance.CloseWin(this, false);
			Common.View.ClickMonitor.recordClick (Common.View.ClickMonitorType.Sign_close);
		}
		
		public override void OnExit()
		{
			Singleton<ZhuanPanController>.Instance.CancelPanel();
		}
		void OnDestroy(){
			SceneManager.UIUnusedAssets ();
		}
		
		void btnZhuanFreeClick(GameObject go)
		{
			if (isZhuan)
				return;
			// No free spin left and VIP 0 shows an error toast and sends nothing.
			if (Singleton<ZhuanPanModel>.Instance.isFree == 0 && Singleton<UserInfoModel>.Instance.GetUserInfo().Vip == 0) {
				Common.View.MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(15000037), Common.View.MessageToast.speed.normal, "FFFFFF");
				return;
			}
			// Test mode skips the server: the first slot's prize is stored and the spin starts
			// through the controller.
			if (test) {
				int id = Singleton<ZhuanPanModel>.Instance.lstData[0];
				Cfg_Turntable a = Singleton<ZhuanPanModel>.Instance.getCfgById(id);
				
				Singleton<ZhuanPanModel>.Instance.setPrize(id,a.ItemId + ":" + a.ItemNum);
				
				Singleton<ZhuanPanController>.Instance.xuanZhuan();
			}else{
				Singleton<UserInfoController>.Instance.ShowFcmMessageBox(onConfirm, null);
			}
		}

		void onConfirm(GameObject go)
		{
			Singleton<ZhuanPanNet>.Instance.GetTurntableReq ();
		}

		public void xuanZhuan()
		{
			if (isZhuan)
				return;
			isZhuan = true;
			StartCoroutine("playSound");
			up.Find("free/select").gameObject.SetActive(false);
			up.Find("vip/select").gameObject.SetActive(false);
			up.Find("eft").gameObject.SetActive(false);
			int index = Singleton<ZhuanPanModel>.Instance.getPrizeIndex();
			// C# remainder keeps the sign. With LastDu -1548, the start is -108, so the wheel
			// continues from where it stopped instead of unwinding.
			tween.from = new Vector3(0, 0, LastDu % 360);
			
			// Four full turns backwards plus 36 degrees per slot. For example, index 3 gives -1440
			// - 108 = -1548.
			LastDu = -1440 - 36 * index;
			
			tween.to = new Vector3(0, 0, LastDu);
			
			tween.ResetToBeginning();
			
			tween.duration = 5f;
			tween.PlayForward();
			EventDelegate.Add(tween.onFinished,xuanZhuanFinish);
		}

		void xuanZhuanFinish()
		{
			// isFree chooses which selection highlight is lit on the winning slot.
			if (isFree) {
				up.Find("free/select").gameObject.SetActive(true);
			}
			else {
				up.Find("vip/select").gameObject.SetActive(true);
			}			
			up.Find("eft").gameObject.SetActive(true);
			StartCoroutine("showPrize");
		}

		IEnumerator showPrize()
		{

			yield return new WaitForSeconds(2f);
			OpenGift.isPlaySound = false;
			string prize = Singleton<ZhuanPanModel>.Instance.prizeRewardList;
			OpenGift.Show(prize, OpenGift.EndPosBag, OpenGift.TitleType.normol, Singleton<CfgModel>.Instance.GetErrMsg(15000014), 0, delegate {
				up.Find("free/select").gameObject.SetActive(false);
				up.Find("vip/select").gameObject.SetActive(false);			
				foreach (Transform t in content) {
					if (t.Find("icon") != null) {
						t.Find("icon").transform.DOLocalJump(t.Find("icon").transform.localPosition, -290, 1, 0.3f);
						t.Find("icon").transform.localScale = Vector3.zero;
						t.Find("icon").transform.DOScale(Vector3.one, 0.3f);
					}
				}
				// Cleared before OnClose, because OnClose returns early while isZhuan is set.
				isZhuan = false;
				OnClose(null);
			}, "领 取", false, 0, true, false);
		}

		public void showItem()
		{
			List<int> lst = Singleton<ZhuanPanModel>.Instance.lstData;
			int i = 1;
			foreach (int id in lst) {
				// Slot objects are named item1, item2 and so on, in lstData order.
				Cfg_Turntable a = Singleton<ZhuanPanModel>.Instance.getCfgById(Singleton<ZhuanPanModel>.Instance.lstData[i - 1]);
				Transform b = content.transform.Find("item" + i);
				b.Find("icon").GetComponent<UISprite>().spriteName = Singleton<CfgModel>.Instance.GetItemPic(a.ItemId,true);
				UILabel label = b.Find("num").GetComponent<UILabel>();
				label.SetText(NumberUtil.ToWan(a.ItemNum));
				if (isFree) {
					label.color = new Color(1f, 1f, 1f, 1f);
					label.effectColor = new Color(166 / 255f, 68 / 255f, 29 / 255f);
				}else{
					label.color = new Color(1f, 1f, 1f, 1f);
					label.effectColor = new Color(124 / 255f, 32 / 255f, 131 / 255f);
				}				
				// Items of this kind have their icon turned 45 degrees in the slot.
				if (ItemID.isDaoDan(a.ItemId)) {
					b.Find("icon").localRotation = Quaternion.Euler(0, 0, 45);
				}
				b.Find("name").GetComponent<UILabel>().SetText(string.Empty);
				i++;
			}
		}
		
		public void showZhuanPan()
		{
			// When the free view is showing but the model no longer has a free spin, nothing
			// changes.
			if (isFree && Singleton<ZhuanPanModel>.Instance.isFree == 0)
				return;
			if (Singleton<ZhuanPanModel>.Instance.isFree > 0) {
				bottom.Find("free").gameObject.SetActive(true);
				content.Find("free").gameObject.SetActive(true);
				up.Find("free").gameObject.SetActive(true);
				
				bottom.Find("vip").gameObject.SetActive(false);
				content.Find("vip").gameObject.SetActive(false);
				up.Find("vip").gameObject.SetActive(false);
				// In free mode the close button is hidden.
				BtnClose.SetActive(false);
				isFree = true;
			}
		}

		void freeLeave()
		{
			isFree = false;
			// Slides the body up 1000 units over 0.4s. After 0.6s showZhuanPan re-evaluates the
			// mode and the body slides back.
			transform.Find("body").DOLocalMoveY(1000, 0.4f);
			DelayedTask.Instance.AddDelayedTask(delegate {
				showZhuanPan();
				transform.Find("body").DOLocalMoveY(0, 0.4f);
			}, 0.6f);
		}

		IEnumerator playSound()
		{
			
			
			// The three sources and the clips zp_01 to zp_05 are created only on the first spin.
			// Later spins reuse them.
			if (gameObject.GetComponent<AudioSource>() == null) {
				sound = gameObject.AddComponent<AudioSource>();
				sound2 = gameObject.AddComponent<AudioSource>();
				sound3 = gameObject.AddComponent<AudioSource>();
				lstClip = new List<AudioClip>();
				
				for(int i = 1; i <= 5; i++)
				{
					lstClip.Add(Resources.Load(SoundCommon.basePath + "zp_0" + i) as AudioClip);
				}
			}
			
			
			Sound.setSound(sound, 0.0f, 0.8f, true);
			Sound.setSound(sound2, 0.0f, 0.8f, true);
			Sound.setSound(sound3, 0.0f, 0.8f, true);
			
			float speed = 0.0f;
			
			yield return new WaitForSeconds(0.1f);
			
			sound.clip = lstClip[0];
			sound2.clip = lstClip[1];
			sound3.clip = lstClip[2];
			speed = 0.25f;
			// Twelve rounds of three clips at 0.07s each last 2.52s. Three more plays 0.45s apart
			// add 1.35s, so the final clip starts about 4s in, near the end of the 5s rotation.
			for(int i = 0; i < 12; i++)
			{
				sound.Play();
				yield return new WaitForSeconds(0.07f);
				sound2.Play();
				yield return new WaitForSeconds(0.07f);
				sound3.Play();
				yield return new WaitForSeconds(0.07f);
			}
			sound2.Stop();
			sound3.Stop();
			sound.clip = lstClip[3];
			speed = 0.45f;
			for(int i = 0; i < 3; i++)
			{
				sound.Play();
				yield return new WaitForSeconds(speed);
			}
			sound.Stop();
			sound.clip = lstClip[4];
			sound.loop = false;
			sound.Play();
		}
		
		void stopSound()
		{
			if (sound != null) {
				sound.Stop();
			}
			if (sound2 != null) {
				sound2.Stop();
			}
			if (sound3 != null) {
				sound3.Stop();
			}
		}
	}
}
