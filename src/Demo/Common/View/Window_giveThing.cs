/*
 * Runs the item gifting window: the player picks a tradeable item from their bag, chooses how many
 * groups to send and enters a recipient nickname, and a send request then goes to the server. show
 * creates or reuses a single shared instance, sets its panel depths, and can pre-fill the item and
 * nickname. Start asks the server for the bag contents. The amount sent is always the number of
 * groups times the item's TradeCount. OnSongBack handles the reply, refreshing user info and the
 * bag and closing the window on success.
 */
using System;
using System.Collections.Generic;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Lib;
using UnityEngine;
namespace Demo.Common.View{
	public class Window_giveThing : MonoBehaviour {
		public static GameObject instance = null;
		
		public GameObject BtnClose;
		
		public GameObject ThingIcon;
		public GameObject ThingName;
		public GameObject ThingInput;
		public GameObject ThingNum;
		public GameObject Btn1;
		public GameObject Btn2;
		public GameObject BtnMax;
		public GameObject BtnSubmit;
		
		public GameObject BtnSelectThing;
		public GameObject BtnSelectFriend;
		public GameObject SelectThing;
		public GameObject SelectThingItem;
		public GameObject SelectFriend;
		public GameObject SelectFriendItem;
		
		/// <summary>
		/// Number of groups to send, not items; the label and the request multiply it by
		/// SelectedItem.TradeCount.
		/// </summary>
		private int SongNum = 1;
		/// <summary>
		/// Starts as an empty ItemInfo; setSongNum changes nothing until an item with a positive ID
		/// is selected.
		/// </summary>
		private ItemInfo SelectedItem = new ItemInfo();
		
		void Start () {
			UIEventListener.Get(BtnClose).onClick = OnClose;
			UIEventListener.Get(Btn1).onClick = OnBtn1;
			UIEventListener.Get(Btn2).onClick = OnBtn2;
			UIEventListener.Get(BtnMax).onClick = OnSongConformBtnMax;
			UIEventListener.Get(BtnSubmit).onClick = OnButtonSong;
			UIEventListener.Get(BtnSelectThing).onClick = OnSelectThing;
			UIEventListener.Get(BtnSelectFriend).onClick = OnSelectFriend;
			PackSender.Send_CMD_GET_BAGITEM_REQ();
			SelectThing.SetActive(false);
		}

		public static Window_giveThing GetOne() {
			if (instance == null) {
				return null;
			} else {
				return instance.GetComponent<Window_giveThing>();
			}
		}
		
		
		public static void show(int thingsId, string nick) {
			if (instance == null) {
				GameObject goOpenGiveThing = ResManager.getOne().Load(ResKey.Common_Window_giveThing) as GameObject;
				instance =  Instantiate(goOpenGiveThing) as GameObject;
				instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
				instance.transform.localPosition = Vector3.zero;
				instance.transform.localScale = Vector3.one;
				instance.transform.localEulerAngles = Vector3.zero;
			}
			instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
			instance.GetComponent<UIPanel>().sortingOrder = 400;
			
			// Each picker scroll view is a separate panel and is given its own depth from
			// PanelDepth.
			GetOne().SelectThing.transform.Find("Scroll View").GetComponent<UIPanel>().depth = PanelDepth.getDepth();
			GetOne().SelectThing.transform.Find("Scroll View").GetComponent<UIPanel>().sortingOrder = 400;
			GetOne().SelectFriend.transform.Find("Scroll View").GetComponent<UIPanel>().depth = PanelDepth.getDepth();
			GetOne().SelectFriend.transform.Find("Scroll View").GetComponent<UIPanel>().sortingOrder = 400;
			GetOne().SetThingsContent(thingsId);
			GetOne().SetNickContent(nick);
		}
		
		/// <summary>
		/// These overloads pass 0 for no item and null for no nickname, and SetThingsContent and
		/// SetNickContent ignore those values.
		/// </summary>
		public static void show(int thingsId) {
			show(thingsId, null);
		}
		
		public static void show(string nick) {
			show(0, nick);
		}
		
		public static void show() {
			show(0, null);
		}
		
		private void SetThingsContent(int thingsId) {
			if (thingsId > 0) {
				SelectedItem = Items.getItemById(thingsId);
				ThingIcon.GetComponent<UISprite>().spriteName = SelectedItem.ImgID.ToString();
				ThingIcon.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "wupindikuang-" + SelectedItem.FrameLevel;
				ThingName.GetComponent<UILabel>().text = SelectedItem.Name;
				setSongNum();
			}
		}
		
		private void SetNickContent(string nick) {
			if (nick != null) {
				ThingInput.GetComponent<UIInput>().value = nick;
			}
		}
		
		private List<GameObject> cloneGameObject = new List<GameObject>();
		private void SetSelectThingContent() {
			// Clones from the previous opening are destroyed first, so the list never holds
			// duplicates.
			for (int i = 0; i < GetOne().cloneGameObject.Count; i++) {
				Destroy(GetOne().cloneGameObject[i]);
			}
			cloneGameObject.Clear();
			foreach(ItemInfo item in Items.itemList) {
				int number = UserItems.GetCountById(item.ID);
				// Only items the player holds that also allow trading are listed. Each clone
				// stores its item ID for OnSelectThingBack, and its count turns red when the
				// player holds less than one TradeCount group.
				if (number > 0 && item.AllowTrade) {
					GameObject nerItem = Instantiate(SelectThingItem) as GameObject;
					nerItem.transform.parent = SelectThingItem.transform.parent;
					// Clones start far off-screen and are placed by the grid reposition at the
					// end.
					nerItem.transform.localPosition = new Vector3(4000, 2000, 0);
					nerItem.transform.localEulerAngles = Vector3.zero;
					nerItem.transform.localScale = Vector3.one;
					nerItem.SetActive(true);
					cloneGameObject.Add(nerItem);
					nerItem.GetComponent<UISprite>().spriteName = item.ImgID.ToString();
					nerItem.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "wupindikuang-" + item.FrameLevel;
					nerItem.transform.Find("num").GetComponent<UILabel>().text = "" + number;
					if (item.TradeCount > UserItems.GetCountById(item.ID)) {
						nerItem.transform.Find("num").GetComponent<UILabel>().color = ColorUtil.GetColorByString("FF0E00");
					}
					GameObjectData.Get(nerItem).SetValue(item.ID);
					UIEventListener.Get(nerItem).onClick = OnSelectThingBack;
				}
			}
			// The template is hidden only after cloning; each clone was activated on its own, so
			// the clones stay visible.
			SelectThingItem.SetActive(false);
			SelectThingItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
		}
		
		private List<GameObject> cloneGameObject2 = new List<GameObject>();
		private void SetSelectFriendContent() {
			for (int i = 0; i < GetOne().cloneGameObject2.Count; i++) {
				Destroy(GetOne().cloneGameObject2[i]);
			}
			cloneGameObject2.Clear();
			
			SelectFriendItem.SetActive(false);
			SelectFriendItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
		}
		
		private void OnClose(GameObject button) {
			instance = null;
			Destroy (gameObject);
		}
		
		private void OnBtn1(GameObject button) {
			if (SongNum > 1) {
				setSongNum(SongNum - 1);
			}
		}
		
		private void OnBtn2(GameObject button) {
			// A sendItemLimit of 1 in the VIP config blocks any increase, which leaves the count
			// at one group.
			if (UserInfo.GetVipLevelConfig()[UserInfo.Role.viplv].sendItemLimit == 1) {
				MessageToast.Show("贵族" + UserInfo.Role.viplv + "每天只可以赠送1组！", MessageToast.speed.normal, "[73BDEE]");
			} else {
				// The upper bound is the number of whole groups held: with 25 owned and TradeCount
				// 10, 25 / 10 = 2, so SongNum stops at 2. The TradeCount check avoids a division
				// by zero.
				if (SelectedItem.TradeCount > 0 && SongNum < UserItems.GetCountById(SelectedItem.ID) / SelectedItem.TradeCount) {
					setSongNum(SongNum + 1);
				}
			}
		}
		
		private void OnSongConformBtnMax(GameObject button) {
			if (SelectedItem.TradeCount > 0) {
				// Jumps to the same whole-group maximum; when fewer items are held than one group,
				// this sets 0.
				setSongNum(UserItems.GetCountById(SelectedItem.ID) / SelectedItem.TradeCount);
			}
		}
		
		private void setSongNum(int data = 1) {
			if (SelectedItem.ID > 0) {
				SongNum = data;
				DebugLog.Info(SongNum * SelectedItem.TradeCount);
				ThingNum.GetComponent<UILabel>().text = (SongNum * SelectedItem.TradeCount).ToString();
			}
		}
		
		private void OnButtonSong(GameObject button) {
			// Checks run in order: VIP level, then holding at least one group, then phone binding.
			// The send happens only when all pass, and an unbound phone opens the binding window
			// instead.
			if (SelectedItem.TradeLimitVip > UserInfo.Role.viplv) {
				MessageToast.Show("需要贵族" + SelectedItem.TradeLimitVip + "才能赠送", MessageToast.speed.normal, "[73BDEE]");
			} else if (SelectedItem.TradeCount > UserItems.GetCountById(SelectedItem.ID)) {
				MessageToast.Show("赠送数量不足" + SelectedItem.TradeCount + "个", MessageToast.speed.normal, "[73BDEE]");
			} else {
				if (UserInfo.Role.isBindPhone == false) {
					Window_BindPhone.show();
				} else {
					OnButtonSongConform(null);
				}
			}
		}
		
		private void OnSelectThing(GameObject button) {
			SetSelectThingContent();
			SelectThing.SetActive(true);
		}
		
		private void OnSelectFriend(GameObject button) {
			if (SelectFriend.activeSelf == true) {
				SelectFriend.SetActive(false);
			} else {
				SetSelectFriendContent();
				SelectFriend.SetActive(true);
			}
		}
		
		private void OnSelectThingBack(GameObject button) {
			// The ID was stored on the clone by SetSelectThingContent, and the holding is checked
			// again here against the current count.
			int idd = Convert.ToInt32(GameObjectData.Get(button).Data);
			ItemInfo item = Items.getItemById(idd);
			if (item.TradeCount > UserItems.GetCountById(idd)) {
				MessageToast.Show("赠送数量不足" + item.TradeCount + "个", MessageToast.speed.normal, "[73BDEE]");
			} else {
				SetThingsContent(idd);
				SelectThing.SetActive(false);
			}
		}
		
		private void OnSelectFriendBack(GameObject button) {
			string nick = (string)GameObjectData.Get(button).Data;
			SetNickContent(nick);
			SelectFriend.SetActive(false);
		}
		
		private void OnButtonSongConform(GameObject button) {
			itemUserSend data = new itemUserSend();
			data.itemId = SelectedItem.ID;
			// For SongNum 2 and TradeCount 10, the request carries 20 items.
			data.itemNum = SongNum * SelectedItem.TradeCount;
			data.userNick = ThingInput.GetComponent<UIInput>().value;
			PackSender.Send_CMD_ITEM_USERSEND_REQ(data);
		}

		/// <summary>
		/// The server's reason is shown whatever the outcome; the refresh and close happen only on
		/// success and only while the window exists.
		/// </summary>
		public static void OnSongBack(ResultResponse data) {
			MessageBox.Show("提示", data.reason, 1, "返 回", null, null, "确 认", null, null);
			if (data.isSuccessed) {
				if (instance != null) {
					PackSender.GetUserInfo(true);
					PackSender.Send_CMD_GET_BAGITEM_REQ();
					GetOne().OnClose(null);
				}
			}
		}
	}
}
