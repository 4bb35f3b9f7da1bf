/*
 * Drives an in-game slide-out widget for unlocking the next cannon multiple with Money2.
 * ChangeMoney runs on Start and on the forge status, user info and Money2 events. It reads the
 * current multiple, its Next and the Money2 cost of that level, then either removes the widget
 * once the multiple reaches 1000 or slides it open. When open, the widget shows a progress bar if
 * the player is short and an unlock section with animation if not; when short, it slides back
 * after 3 s. Tapping Info goes through a confirm box, then sends forge type 1 or opens the unlock
 * panel.
 */
using System.Collections;
using System.Collections.Generic;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using UnityEngine;
using SOLMEREN.Lib;
using SOLMEREN.Newbie;
using SOLMEREN.Forge;
using SOLMEREN.UserInfo;
using GalveDor;

namespace SOLMEREN.GameBuyu{
	public class GameSenceUnlock : MonoBehaviour {

		/// <summary>
		/// instance holds the last widget to run Start, and DestoryThis destroys that object.
		/// </summary>
		public static GameSenceUnlock instance;
		public GameObject BtnPaoUp;
		public GameObject Info;
		public GameObject Ani;

		private bool isOpen = false;
		private TweenPosition tp;
		private bool isHide = true;
		private int type = 1;

		private bool canClick = true;
		private long userMoney2 = 0;
		/// <summary>
		/// costMoney2 keeps its previous value if the next config lists no item id 2.
		/// </summary>
		private long costMoney2 = 0;
		private int UserCurMultiple;
		private int curNext;

		public void Start(){
			instance = this;
			MessageCenter.Instance.AddEventListener(eGameLogicEventType.ForgePaoStatusChange, ChangeMoney);
			MessageCenter.Instance.AddEventListener(eGameLogicEventType.UserInfoChange, ChangeMoney);
			MessageCenter.Instance.AddEventListener(eGameLogicEventType.UserMoney2Change, ChangeMoney);

			Info.gameObject.transform.Find("NeedHide").gameObject.SetActive(false);

			UIEventListener.Get(BtnPaoUp).onClick = SlidChange;
			UIEventListener.Get(Info).onClick = OnInfo;
	
			tp = Info.GetComponent<TweenPosition>();
			tp.duration = 0.5f;
			EventDelegate.Add(tp.onFinished, InfoPlayOnFinished);
			ChangeMoney(null);
		}

		private void ChangeMoney(object o){
			UserCurMultiple = Singleton<UserInfoMoreModel>.Instance.UserMoreInfo.CurMultiple;
			curNext = Singleton<CfgModel>.Instance.GetCfgMultiple(UserCurMultiple).Next;

			userMoney2 = Singleton<UserInfoModel> .Instance.UserInfo.Money2;

			string CostDiamond = Singleton<CfgModel>.Instance.GetCfgMultiple(curNext).NeedZuanshi;
			List<CommonItemNum> CostItem = ArrayUtil.GetItemList(CostDiamond);

			foreach (CommonItemNum itemNum in CostItem) {
				if (itemNum.itemId == 2) {
					costMoney2 = itemNum.itemNum;
				} 
			}

			// At multiple 1000 or above the widget destroys itself, and OnDestroy then removes its
			// listeners.
			if (UserCurMultiple >= 1000) {
				DestoryThis ();
				return;
			}

			SlidShow();
		}

		private void DestoryThis(){
			if (instance != null) {
				Destroy (instance.gameObject);
			}
		}

		private void OnInfo(GameObject go){
            UserInfoController.Instance.ShowFcmMessageBox(OnConfirmGetGifts, null);
		}

		private void OnConfirmGetGifts(GameObject go)
		{
			// Example: userMoney2 = 300 against costMoney2 = 500 sends nothing and opens the
			// unlock panel, unless the newbie guide state is on, in which case nothing happens.
			if(userMoney2 >= costMoney2){
				ForgeNet.Instance.SendForge(1,0);
			}else{
				if(NewbieGuide.GetNewbieState()){
					return;
				}
				ForgeController.Instance.ShowunlockPanel();
			}
		}

		public void SetInfo(){
			// Example: 300 held against a cost of 500 sets the progress to 0.6 and the label to
			// "300/500".
			Info.transform.Find("NeedHide/JinDu").gameObject.GetComponent<ProgressBar>().SetProgress(userMoney2 * 1.0f / costMoney2);

			Info.transform.Find("NeedHide/JinDu/LabelProgress").gameObject.GetComponent<UILabel>().SetText(userMoney2 + "/" + costMoney2);
			Info.transform.Find("NeedHide/LabelNextBeishu").GetComponent<UILabel> ().SetText (curNext.ToString());
			UILabel glod = Info.transform.Find("NeedHide/HideUnlock/GlodNum").GetComponent<UILabel>();
			Cfg_Multiple cfgNext = Singleton<CfgModel>.Instance.GetCfgMultiple(curNext);
			glod.SetText(cfgNext.RewardGold.ToString());
		}

		public void SlidChange(GameObject go){
			if(isOpen){
				SlidHide();
			}else{
				SlidShow();
			}
		}

        private IEnumerator LaterSlidHide()
        {
            yield return new WaitForSeconds(3);
            SlidHide();
        }

		/// <summary>
		/// Stopping by name matches the string-based StartCoroutine, which cancels a pending
		/// delayed hide.
		/// </summary>
		public void SlidHide(){
		    StopCoroutine("LaterSlidHide");
			if(!isOpen){
				return;
			}
			isOpen = false;
			tp.PlayReverse();
			Ani.SetActive(false);
		}

		/// <summary>
		/// SetInfo runs even when the widget is already open, so every ChangeMoney refreshes the
		/// labels. When the player has enough, the widget stays open and posts
		/// EnoughToUnlockCannonMulti.
		/// </summary>
		public void SlidShow(){
			SetInfo();
			if(!isOpen){
				isOpen = true;
				tp.PlayForward();
				Info.gameObject.SetActive(true);
			}
			ToggleNeedHide(true);
			if (userMoney2 < costMoney2) {
				StartCoroutine("LaterSlidHide");
			} else {
				MessageCenter.Instance.PostEvent(eGameLogicEventType.EnoughToUnlockCannonMulti, null);
			}
		}

		/// <summary>
		/// The tween calls this at the end of both directions; contents are hidden only after a
		/// reverse, when isOpen is false.
		/// </summary>
		private void InfoPlayOnFinished(){
			if(!isOpen){
				ToggleNeedHide(false);
				Info.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Hiding turns every part off; showing picks JinDu when short and HideUnlock when there is
		/// enough. Ani switches 0.5 s later, the tween duration set in Start.
		/// </summary>
		private void ToggleNeedHide(bool show){
			Info.transform.Find("NeedHide").gameObject.SetActive(show);
			Info.transform.Find("NeedHide/JinDu").gameObject.SetActive(show ? (userMoney2 < costMoney2):show);
			Info.transform.Find("NeedHide/HideUnlock").gameObject.SetActive(show ? (userMoney2 >= costMoney2):show);
			GlobalTaskQueue.AddTask(() => {
					Ani.SetActive(show ? (userMoney2 >= costMoney2):show);
			}, 0.5f); 
		}

		/// <summary>
		/// Removes the three listeners added in Start.
		/// </summary>
		void OnDestroy(){
			MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.ForgePaoStatusChange, ChangeMoney);
			MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.UserInfoChange, ChangeMoney);
			MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.UserMoney2Change, ChangeMoney);
		}
	}
}
