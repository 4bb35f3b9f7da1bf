/*
 * Drives the cannon forging window, which offers two ways to raise the player's top cannon
 * multiple: paying gold, or spending materials with an optional catalyst. show loads one shared
 * instance. SetContent then fills the shared header from the config whose Pre matches the player's
 * current multiple and opens the gold tab. The tab buttons swap panels through setBtnInfo, and
 * OnSubmit sends the request for whichever tab is showing. ForgePaoResult handles the server
 * reply: it re-enables submit, stores a new multiple on success and opens the result window.
 * refresh redraws an open window and does nothing when none is open.
 */
using System;
using System.Collections.Generic;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Lib;
using UnityEngine;
namespace Demo.Common.View{
	public class Window_ForgePao : MonoBehaviour {
		public static GameObject instance = null;
		
		public GameObject BtnClose;
		public GameObject BtnSubmit;
		
		public GameObject BeiShu1;
		public GameObject BeiShu2;
		public GameObject Cannon;
		public GameObject CannonSite;
		public GameObject ContentMaterials;
		public GameObject NeedZuanshiNum;
		public GameObject[] NeedCaiLiao;
		public GameObject Catalyst;
		public GameObject CatalystNumTips;
		public GameObject CatalystNumCheckBox;

		public GameObject ContentGlod;
		public GameObject NeedCoinNum;
		/// <summary>
		/// A value of 1 means the catalyst will be used, and it is sent as-is with the materials
		/// request. SetCatalystNumCheckBox refuses to set it to 1 when the player holds too few
		/// catalysts.
		/// </summary>
		private  int checkboxValue = 1;
		
		/// <summary>
		/// Follows the chosen tab, so OnSubmit sends the gold request only while the gold tab is
		/// showing.
		/// </summary>
		private  bool IsGoldShow = true;
		public GameObject BtnGold;
		public GameObject BtnMaterials;
		[HideInInspector]
		public GameObject mBtu_GuidedMissile;
		
		/// <summary>
		/// Item id and count parsed from the current config's DefiniteSucCost; shared by
		/// SetMaterialsData and the checkbox check.
		/// </summary>
		private CommonItemNum needDefiniteSucCost = new CommonItemNum();
		
		/// <summary>
		/// Config for the player's current multiple, set by SetPublic; the other Set methods read
		/// it, so SetPublic must run before them.
		/// </summary>
		private CannonMultiple1000 NextCannonMultiple;

		private GameObject Btu_Cast;
		/// <summary>
		/// Static list of forging steps; GetCurrentConfig scans it for the entry whose Pre equals
		/// the player's current multiple.
		/// </summary>
		public static List<CannonMultiple1000> ForgePaoConfig = new List<CannonMultiple1000>();
		
		private void Awake() {
			UIEventListener.Get(BtnClose).onClick = OnClose;
			UIEventListener.Get(BtnSubmit).onClick = OnSubmit;
			UIEventListener.Get(CatalystNumCheckBox).onClick = ToggleCatalystNumCheckBox;
			UIEventListener.Get(BtnGold).onClick = OnGold;
			UIEventListener.Get(BtnMaterials).onClick = OnMaterials;
		}
		
		private void OnGold(GameObject button) {
			setBtnInfo(true);
		}
		
		private void OnMaterials(GameObject button) {
			setBtnInfo(false);
		}
		
		/// <summary>
		/// isGlod selects which tab's highlight, content and cannon display are shown, and only the
		/// visible tab's data is refilled.
		/// </summary>
		public void setBtnInfo(bool isGlod) {
			IsGoldShow = isGlod;
			BtnMaterials.transform.Find("Choose").gameObject.SetActive(!isGlod);
			BtnGold.transform.Find("Choose").gameObject.SetActive(isGlod);
			ContentGlod.SetActive(isGlod);
			ContentMaterials.SetActive(!isGlod);
			if (isGlod) {
				SetGlodData();
				CannonSite.SetActive(true);
			} else {
				SetMaterialsData();
				CannonSite.SetActive(false);
			}
		}
		
		public static Window_ForgePao GetOne() {
			if (instance != null) {
				return instance.GetComponent<Window_ForgePao>();
			}
			return null;
		}
		public static void refresh(bool isGold) {
			if (instance != null) {
				GetOne().SetPublic();
				GetOne().setBtnInfo(isGold);
			}
		}
		
		/// <summary>
		/// Linear search that returns the first match. When nothing matches, including on an empty
		/// list, a fresh CannonMultiple1000 is returned instead of null, so callers can read its
		/// fields without a null check.
		/// </summary>
		public static CannonMultiple1000 GetCurrentConfig() {
			CannonMultiple1000 returnCannonMultiple = new CannonMultiple1000();
			if (ForgePaoConfig.Count > 0) {
				for (int n = 0; n < ForgePaoConfig.Count; n++) {
					if (ForgePaoConfig[n].Pre == (UserInfo.MyCurrentMaxPaoBeishu)) {
						returnCannonMultiple = ForgePaoConfig[n];
						break;
					}
				}
			}
			return returnCannonMultiple;
		}
		/// <summary>
		/// The main hall panel is hidden on every call, but content is filled only when the
		/// instance is first created, so an already-open window keeps its current tab.
		/// </summary>
		public static void show() {
			HallController.HideMainPanel(true);
			if (instance == null) {
				GameObject goOpenLogin = ResManager.getOne().Load(ResKey.Common_Window_Forge_Pao) as GameObject;
				instance =  Instantiate(goOpenLogin) as GameObject;
				instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
				instance.transform.localPosition = Vector3.zero;
				instance.transform.localEulerAngles = Vector3.zero;
				instance.transform.localScale = Vector3.one;
				instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
				instance.GetComponent<UIPanel>().sortingOrder = 400;
				GetOne().SetContent();
			}
		}
		
		public void SetContent() {
			SetPublic();
			OnGold(null);
		}
		
		public void SetPublic() {
			NextCannonMultiple = GetCurrentConfig();
			Cannon.GetComponent<UISprite>().spriteName = "base_" + (UserCannons.getMaxLevelForeverCannonId());
						BeiShu1.GetComponent<UILabel>().text = NextCannonMultiple.Multiple.ToString();
						BeiShu2.GetComponent<UILabel>().text = NextCannonMultiple.Multiple.ToString();
		}
		
		public void SetMaterialsData() {
			// A Multiple of 0 means there is no further step: submit is greyed out and four
			// material slots show placeholders, so NeedCaiLiao must hold at least four entries.
			if (NextCannonMultiple.Multiple == 0) {
				BtnSubmit.GetComponent<UISprite_shader>().SetEnabled(false);
				NeedZuanshiNum.GetComponent<UILabel>().text = "0";
				for (int m = 0; m < 4; m++) {
					NeedCaiLiao[m].transform.Find("num").GetComponent<UILabel>().text = "--/--";
				}
				return;
			}
			
			NeedZuanshiNum.GetComponent<UILabel>().text = NextCannonMultiple.NeedZuanshi.ToString();

			// DefiniteSucCost is read as "id:count"; for example "5:3" gives itemId 5 and itemNum
			// 3, and a string without a colon throws at the second index.
			needDefiniteSucCost.itemId = Convert.ToInt32(NextCannonMultiple.DefiniteSucCost.Split(':')[0]);
			needDefiniteSucCost.itemNum = Convert.ToInt64(NextCannonMultiple.DefiniteSucCost.Split(':')[1]);
			// The icon and hint are set only for ids known to the item table; an unknown id leaves
			// the previous icon and text in place.
			if(Items.itemDict.ContainsKey(needDefiniteSucCost.itemId)) {
				ItemInfo itemInfo = Items.getItemById(needDefiniteSucCost.itemId);
				Catalyst.transform.Find("icon").GetComponent<UISprite>().spriteName = itemInfo.ImgID.ToString();
				CatalystNumTips.GetComponent<UILabel>().text = "[1879ADFF]使用"+needDefiniteSucCost.itemNum+"个"+itemInfo.Name+"[-]";
			}
			
			int dingDanJianChiBangCount = UserItems.GetCountById(needDefiniteSucCost.itemId);
			// When fewer are owned than required, the count shows as plain text; when enough are
			// owned, it is highlighted with an outline colour. The checkbox is then preset from
			// the same comparison and is ticked only when enough catalysts are held.
			if (dingDanJianChiBangCount < needDefiniteSucCost.itemNum) {
				Catalyst.transform.Find("num").GetComponent<UILabel>().text = UserItems.GetCountById(needDefiniteSucCost.itemId).ToString() + "/" + needDefiniteSucCost.itemNum.ToString();
			} else {
				Catalyst.transform.Find("num").GetComponent<UILabel>().text = "[FFF272FF]" + UserItems.GetCountById(needDefiniteSucCost.itemId).ToString() + "/" + needDefiniteSucCost.itemNum.ToString() + "[-]";
				Catalyst.transform.Find("num").GetComponent<UILabel>().effectColor = ColorUtil.GetColorByString("A70908FF");
			}
			SetCatalystNumCheckBox((UserItems.GetCountById(needDefiniteSucCost.itemId) < needDefiniteSucCost.itemNum) ? 0 : 1);
			
			// Materials beyond the number of slots in NeedCaiLiao are skipped, and slots without a
			// matching material keep whatever they showed before.
			List<CommonItemNum> myList = ArrayUtil.GetItemList(NextCannonMultiple.NeedCaiLiao);
			for (int n = 0; n < myList.Count; n++) {
				if (NeedCaiLiao.Length > n) {
					if(Items.itemDict.ContainsKey(myList[n].itemId)) {
						ItemInfo itemInfo = Items.getItemById(myList[n].itemId);
						NeedCaiLiao[n].transform.Find("icon").GetComponent<UISprite>().spriteName = itemInfo.ImgID.ToString();
					}
					if (UserItems.GetCountById(myList[n].itemId) < myList[n].itemNum) {
						NeedCaiLiao[n].transform.Find("num").GetComponent<UILabel>().text = UserItems.GetCountById(myList[n].itemId).ToString() + "/" + myList[n].itemNum.ToString();
					} else {
						NeedCaiLiao[n].transform.Find("num").GetComponent<UILabel>().text = "[FFF272FF]" + UserItems.GetCountById(myList[n].itemId).ToString() + "/" + myList[n].itemNum.ToString() + "[-]";
						NeedCaiLiao[n].transform.Find("num").GetComponent<UILabel>().effectColor = ColorUtil.GetColorByString("A700908FF");
					}
				}
			}
		}
		
		public void SetGlodData() {
			NeedCoinNum.GetComponent<UILabel>().text = NumberUtil.ToWan(NextCannonMultiple.CostGold);
		}
		
		private void ToggleCatalystNumCheckBox(GameObject button) {
			// Flips between 0 and 1; a flip to 1 can be refused by SetCatalystNumCheckBox, which
			// leaves the value at 0.
			if (checkboxValue == 1) {
				SetCatalystNumCheckBox(0);
			} else {
				SetCatalystNumCheckBox(1);
			}
		}
		
		private void SetCatalystNumCheckBox(int Value) {
			if (Value == 1) {
				// Ticking is blocked with a toast naming the item, or a fallback name when the id
				// is unknown to the item table; unticking always succeeds.
				if (UserItems.GetCountById(needDefiniteSucCost.itemId) < needDefiniteSucCost.itemNum) {
					string itemNameStr = "材料";
					if(Items.itemDict.ContainsKey(needDefiniteSucCost.itemId)) {
						ItemInfo itemInfo = Items.getItemById(needDefiniteSucCost.itemId);
						itemNameStr = itemInfo.Name;
					}
					MessageToast.Show(itemNameStr + "不足", MessageToast.speed.normal, "[73BDEE]");
					return;
				}
				CatalystNumCheckBox.transform.Find("Sprite").gameObject.SetActive(true);
			} else {
				CatalystNumCheckBox.transform.Find("Sprite").gameObject.SetActive(false);
			}
			checkboxValue = Value;
		}
		
		private void OnClose(GameObject button) {
			HallController.HideMainPanel(false);
			instance = null;
			Destroy(gameObject);
		}
		
		private void OnSubmit(GameObject button) {
			// Disabling the collider stops repeated requests while one is pending; ForgePaoResult
			// turns it back on when the reply arrives.
			BtnSubmit.GetComponent<BoxCollider>().enabled = false;
			
			if(IsGoldShow) {
				PackSender.Send_CMD_MULTIPLE1000_GOLDBUY_REQ();
			} else {
				PackSender.Send_CMD_MULTIPLE1000_CAILIAOBUY_REQ(checkboxValue);
			}
		}
		
		/// <summary>
		/// A result of 0 means failure: the result window shows the unchanged multiple and the
		/// failReward rebate. Any other value is the new multiple; for example, 50 is stored in
		/// UserInfo.MyCurrentMaxPaoBeishu before the result window shows it. The result window
		/// opens even when this window is already closed.
		/// </summary>
		public static void ForgePaoResult(BuyMultiple1000Rep result) {
			if (instance != null) {
				GetOne().BtnSubmit.GetComponent<BoxCollider>().enabled = true;
				if (GetOne().Btu_Cast != null) {
					GetOne().Btu_Cast.GetComponent<BoxCollider>().enabled = true;
				}
			}
			
			if (result.result == 0) {
				Window_ForgePaoResult.show(false, UserInfo.MyCurrentMaxPaoBeishu, UserCannons.getMaxLevelForeverCannonId(), result.failReward);
			} else {
				UserInfo.MyCurrentMaxPaoBeishu = result.result;
				Window_ForgePaoResult.show(true, result.result, UserCannons.getMaxLevelForeverCannonId());
			}
		}
	}
}
