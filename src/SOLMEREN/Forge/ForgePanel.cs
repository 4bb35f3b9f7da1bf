/*
 * Raises the player's cannon multiple to the next configured level by one of two cost paths: gold
 * (type 3), or materials plus currency (type 2). SetInfo reads the current multiple and the next
 * level's config. It fills the cost labels and computes the Glod, Materials and Jinghua
 * affordability flags, then calls setBtnInfo. setBtnInfo switches the tab visuals and calls
 * RefreshButton, which enables or greys the forge button from the selected path's flag. OnForge
 * sends the type and the essence toggle through ForgeNet, and PlaySipne plays the success or
 * failure Spine animation for the result.
 */
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.Common;
using SOLMEREN.Common.Model;
using Spine.Unity;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.Newbie;
using ProtoBuf;
using SOLMEREN.Forge;
using GalveDor;
using SOLMEREN.UserInfo;
using SOLMEREN.Bag;
using SOLMEREN.NewPaTa;
using SOLMEREN.Activity;

namespace SOLMEREN.Forge{
	public class ForgePanel : BasePanel {
		public GameObject BtnClose;
		public GameObject CannonIcon;
		public GameObject CannonSite;
		public UILabel NextCannonNum;
		public GameObject BtnForge;
        public SkeletonAnimation SpineAni;

		public GameObject BtnGlod;
		public GameObject ContentGlod;

		public GameObject BtnMaterials;
		public GameObject ContentMaterials;

		public GameObject IsJingHua;

		/// <summary>
		/// isJingHua is the player's toggle for spending the extra item on a forge, while Jinghua
		/// records whether they hold enough of it; SetInfo sets both together.
		/// </summary>
		private bool isJingHua = false;
		/// <summary>
		/// MaxCur is set by SetInfo when the current multiple's config has Next == 0, and
		/// SetForgeStates then forces the forge button off whatever the costs.
		/// </summary>
		private bool MaxCur = false;
		private int jinghua;

		/// <summary>
		/// type is the cost path passed to SendForge: 3 for gold, 2 for materials; it starts on
		/// gold.
		/// </summary>
		private int type = 3;
		/// <summary>
		/// The affordability flags all start true, so before SetInfo runs RefreshButton treats
		/// either path as affordable.
		/// </summary>
		private bool Glod = true;
		private bool Materials = true;
		private bool Jinghua = true;

		public ForgePanel(){}

		public void Start(){
			UIEventListener.Get(BtnClose).onClick = OnClose;
			UIEventListener.Get(BtnGlod).onClick = OnGlod;
			UIEventListener.Get(BtnMaterials).onClick = OnMaterials;
			UIEventListener.Get(IsJingHua).onClick = OnIsJingHua;
		}
			
		private void OnClose(GameObject go){
			UIManager.GetInstance.CloseWin(this);
		}
		public override void OnExit()
		{
			ForgeController.Instance.CancelForgePanel();
		}

		private void OnGlod(GameObject button){
			type = 3;
			setBtnInfo(true);
		}
		private void OnMaterials(GameObject button){
			type = 2;
			setBtnInfo(false);
		}

		/// <summary>
		/// The cannon preview's parent tween is disabled before its localPosition is set to (0, 57,
		/// 0), so a running tween cannot overwrite that position on later frames; on the gold tab
		/// the tween replays from its start.
		/// </summary>
		public void setBtnInfo(bool isGlod){
			BtnMaterials.transform.Find("Choose").gameObject.SetActive(!isGlod);
			BtnGlod.transform.Find("Choose").gameObject.SetActive(isGlod);

			ContentGlod.SetActive(isGlod);
			ContentMaterials.SetActive(!isGlod);

			if(isGlod){
				CannonSite.SetActive(true);
				CannonSite.transform.parent.GetComponent<TweenPosition>().enabled = true;
				CannonSite.transform.parent.GetComponent<TweenPosition>().ResetToBeginning();
				CannonSite.transform.parent.GetComponent<TweenPosition>().PlayForward();
			}else{
				CannonSite.transform.parent.GetComponent<TweenPosition>().enabled = false;
				CannonSite.transform.parent.localPosition = new Vector3(0, 57, 0);
				CannonSite.SetActive(false);
			}

			RefreshButton();
		}
	
		/// <summary>
		/// MaxCur overrides the requested state, so at the top multiple the button is always
		/// greyed; the click handler is assigned only on the enabled branch.
		/// </summary>
		private void SetForgeStates(bool states){
			if(MaxCur){
				states = false;
			}
			if(states){
				BtnForge.GetComponent<UISprite_shader>().SetEnabled(true);
				UIEventListener.Get(BtnForge).onClick = OnForge;
			}else{
		     	BtnForge.GetComponent<UISprite_shader>().SetEnabled(false);
			}
		}

		/// <summary>
		/// Type 2 uses the Materials flag, and any other value uses Glod.
		/// </summary>
		public void RefreshButton(){
			if(type == 2){
				SetForgeStates(Materials);
			}else{
				SetForgeStates(Glod);
			}
		}

		/// <summary>
		/// The toggle flips only when the player holds enough; otherwise a toast is shown and the
		/// choice stays as it was.
		/// </summary>
		private void OnIsJingHua(GameObject go){
			if(Jinghua){
				isJingHua = !isJingHua;
				IsJingHua.transform.Find("Choose").gameObject.SetActive(isJingHua);
			}else{
				MessageToast.Show("海洋精华不足");
			}
		}

		/// <summary>
		/// The second SendForge argument is 1 when the essence toggle is on and 0 otherwise.
		/// </summary>
		private void OnForge(GameObject go){
			if(isJingHua){
				Singleton<ForgeNet>.Instance.SendForge(type,1);
			}else{
				Singleton<ForgeNet>.Instance.SendForge(type,0);
			}
		}

		public void SetInfo(){
			int curCannon = Singleton<UserInfoMoreModel>.Instance.UserMoreInfo.CurMultiple;
			Cfg_Multiple cfgCur = Singleton<CfgModel>.Instance.GetCfgMultiple(curCannon);
			int nextCannon = cfgCur.Next;

			// Next == 0 marks the top multiple: next takes the current value, so the labels and
			// costs come from the current config.
			if (nextCannon == 0) { 
				nextCannon = curCannon;
				MaxCur = true;
			}
			Cfg_Multiple cfgNext = Singleton<CfgModel>.Instance.GetCfgMultiple(nextCannon);

			CannonIcon.GetComponent<UISprite>().spriteName = "item_"+Singleton<UserInfoMoreModel>.Instance.UserMoreInfo.CurCannon;
			CannonIcon.transform.Find("NextNum").GetComponent<UILabel>().text = nextCannon.ToString();
			NextCannonNum.SetText(nextCannon.ToString());

			// Example: Money1 = 5000 against CostGold = 8000 makes Glod false and greys the gold
			// path.
			if(Singleton<UserInfoModel>.Instance.UserInfo.Money1 >= cfgNext.CostGold){
				Glod = true;
			}else{
				Glod = false;
			}
			ContentGlod.transform.Find("CostGlod/CostNum").GetComponent<UILabel>().SetText(cfgNext.CostGold.ToString());

			Materials = true;
			// i numbers the Item1 to Item4 slots; requirements after the fourth are neither shown
			// nor checked.
			int i = 1;
			List<CommonItemNum> needItemList = ArrayUtil.GetItemList(cfgNext.NeedCailiao);
			foreach(CommonItemNum itemNum in needItemList){
				if(i > 4){break;}
                GameObject obj = ContentMaterials.transform.Find("Item"+i).gameObject;
				obj.transform.Find("Icon").GetComponent<UISprite>().spriteName = itemNum.itemId.ToString();
				obj.transform.Find("Num").GetComponent<UILabel>().SetText(Singleton<UserItemsModel>.Instance.GetCountById(itemNum.itemId) + "/" + itemNum.itemNum);
				if(Singleton<UserItemsModel>.Instance.GetCountById(itemNum.itemId) < itemNum.itemNum){
					// Materials is set to false here and is reset to true before this loop on
					// each call. A short material therefore keeps the whole materials path
					// unaffordable.
					Materials = false;
					// The Guang highlight is shown only on slots whose requirement is met.
					obj.transform.Find("Guang").gameObject.SetActive(false);
				}else{
					obj.transform.Find("Guang").gameObject.SetActive(true);
				}
				i++;
			}

			ContentMaterials.transform.Find("YuanShi/Num").GetComponent<UILabel>().text = Singleton<UserItemsModel>.Instance.GetCountById(68).ToString();

            ContentMaterials.transform.Find("YuanShi").GetComponent<ItemHover>().SetDesc(Singleton<CfgModel>.Instance.GetErrMsg(17001011));

            string CostDiamond = cfgNext.NeedZuanshi;
			List<CommonItemNum> CostItem = ArrayUtil.GetItemList(CostDiamond);
            // Each entry in NeedZuanshi is ANDed into Materials: item id 2 is checked against
            // Money2, and other ids against held item counts. The cost label and icon are
            // rewritten for each entry, so only the last entry stays on screen.
            foreach (CommonItemNum itemNum in CostItem) {
				if (itemNum.itemId == 2) {
					if(Materials && Singleton<UserInfoModel>.Instance.UserInfo.Money2 >= itemNum.itemNum){
						Materials = true;
					}else{
						Materials = false;
					}
				} else {
					if(Materials && Singleton<UserItemsModel>.Instance.GetCountById(itemNum.itemId) >= itemNum.itemNum){
						Materials = true;
					}else{
						Materials = false;
					}
				}
				ContentMaterials.transform.Find("CostDiamond/CostNum").GetComponent<UILabel>().text = itemNum.itemNum.ToString ();
				ContentMaterials.transform.Find("CostDiamond/CostNum/Icon").GetComponent<UISprite>().spriteName = itemNum.itemId.ToString ();
			}

			// The essence toggle turns on by default whenever at least DefiniteSucCost of item 38
			// is held, and is forced off otherwise.
			if(Singleton<UserItemsModel>.Instance.GetCountById(38) < cfgNext.DefiniteSucCost){
				Jinghua = false;
				IsJingHua.transform.Find("Choose").gameObject.SetActive(false);
				isJingHua = false;
			}else{
				Jinghua = true;
				IsJingHua.transform.Find("Choose").gameObject.SetActive(true);
				isJingHua = true;
			}

			ContentMaterials.transform.Find("Jinghua/IconNum").GetComponent<UILabel>().SetText(Singleton<UserItemsModel>.Instance.GetCountById(38) + "/" + cfgNext.DefiniteSucCost);
			ContentMaterials.transform.Find("Jinghua/Tips").GetComponent<UILabel>().SetText(Singleton<CfgModel>.Instance.GetErrMsg(13000005,cfgNext.DefiniteSucCost.ToString()));

			// If both paths are affordable the current type is kept. If only gold is affordable,
			// the panel switches to gold; if only materials, it switches to the materials tab,
			// since Glod is false there. If neither is, the current type is kept.
			if(Glod && Materials){
				setBtnInfo(type==3?true:false);
			}else if(Glod){
				type = 3;
				setBtnInfo(Glod);
			}else if(Materials){
				type = 2;
				setBtnInfo(Glod);
			}else{
				setBtnInfo(type==3?true:false);
			}

		}

		/// <summary>
		/// On success this plays the "chenggong" animation and the success sound. On failure it
		/// plays "shibai", shows a refund toast when Jinghua &gt; 0, and stores that count in the
		/// jinghua field.
		/// </summary>
		public void PlaySipne(bool States,int Jinghua){
			if(SpineAni == null){return;}
            if (States) {
                SpineAni.state.SetAnimation(0, "chenggong", false);
				SoundCommon.PlayForgePaoSuccess();
			} else {
                SpineAni.state.SetAnimation(0, "shibai", false);
                if(Jinghua > 0){
					MessageToast.Show(YLanguage.Format("返还{0}海洋精华",Jinghua));
				}
				jinghua = Jinghua;
				SoundCommon.PlayForgePaoFail();
			}
		}

		/// <summary>
		/// ShowJingHua and ShowJingHua2 each unsubscribe themselves from the End or Complete event,
		/// so a subscription fires once; ShowJingHua2 and onComplete also clear track 0.
		/// </summary>
		private void ShowJingHua(Spine.TrackEntry trackEntry){
			if(jinghua > 0){
				MessageToast.Show(YLanguage.Format("返还{0}海洋精华",Jinghua));
			}
			SpineAni.state.End -= ShowJingHua;
		}

		private void ShowJingHua2(Spine.TrackEntry trackEntry){
			if(jinghua > 0){
				MessageToast.Show(YLanguage.Format("返还{0}海洋精华",Jinghua));
			}
			SpineAni.state.Complete -= ShowJingHua2;
			SpineAni.state.ClearTrack(0);
		}

		private void onComplete(Spine.TrackEntry trackEntry)
		{
			SpineAni.state.Complete -= onComplete;
			SpineAni.state.ClearTrack(0);
		}
	}
}
