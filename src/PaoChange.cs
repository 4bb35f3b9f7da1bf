/*
 * Builds the cannon-change window as one panel held in a static reference, with tabs that refill
 * one grid from either the player's VIP cannon list or the skin list. Show creates and initialises
 * the panel on first use, then hands the requested type to selectMenu, which destroys earlier
 * clones and fills the grid from an inactive template. Each row is a PaoChangeItem; clicking one
 * stores it in selectItem, so the panel's buy button acts on the last clicked row. The star tab is
 * hidden on every tab change.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.View;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Buyu.Model;
using Demo.Buyu.Network;
using Demo.Buyu.View;

public class PaoChange : MonoBehaviour
{
	public GameObject buttonClose;              //关闭按钮
	public GameObject buttonVipPao;             //VIP炮标签按钮
	public GameObject buttonSkinPao;              //皮肤炮标签按钮
	public GameObject buttonStarPao;             //星座炮标签按钮
	public GameObject Grid;                     //ScrollView对象

	public UIScrollView scrollview;
	public GameObject itemVIP;
	public GameObject itemSkin;
	public GameObject itemMore;
	public GameObject btnBuy;

	/// <summary>
	/// Ownership state of a row; needMoney marks a skin the player holds whose limit time has
	/// passed.
	/// </summary>
	public enum StatusType
	{
		no = 0,
		have = 1,
		used = 2,
		needMoney = 3		//需要续费
	}

	public enum PaoType
	{
		vipPao = 0,
		skinPao = 1,
		starPao = 2
	}

	/// <summary>
	/// Set by PaoChangeItem.clickItem and read when the shared buy button is pressed.
	/// </summary>
	public PaoChangeItem selectItem;

	/// <summary>
	/// Row data handed to PaoChangeItem.SetInfo; overTime is display text, either a date, the
	/// permanent label or the not-obtained label.
	/// </summary>
	public class paoItemInfo
	{
		public PaoType type;
		public int id;
		public StatusType status;
		public string overTime;
		public int itemId;
		public string itemName;
		public string desc;
		public int color;
	}


	//###################################################################################//
	static GameObject instance = null;
	void Start ()
	{
		UIEventListener.Get (buttonClose).onClick = OnClose;
		UIEventListener.Get (buttonVipPao).onClick = showVipPao;
		UIEventListener.Get (buttonSkinPao).onClick = showSkinpao;
		UIEventListener.Get (buttonStarPao).onClick = showStarpao;
		UIEventListener.Get (btnBuy).onClick = btnBuyHandler;
	}

	/// <summary>
	/// 响应BtmBuy的事件
	/// 实际上是当前PaoChangeItem的B按钮的响应
	/// </summary>
	/// <param name="go">Go.</param>
	private void btnBuyHandler (GameObject go)
	{
		// With no row clicked yet the press is ignored; otherwise the row's own handler chooses
		// between equipping, buying and renewing.
		if (selectItem) {
			selectItem.btnBuyHandler (null);
		}
	}

	public void OnClose (GameObject go)
	{
		Destroy (gameObject);
		// Clearing the static reference makes the next Show build a fresh panel instead of only
		// switching tabs.
		instance = null;
	}

	private void showVipPao (GameObject go)
	{
		Show (PaoType.vipPao);
	}
	private void showSkinpao (GameObject go)
	{
		Show (PaoType.skinPao);
	}
	private void showStarpao (GameObject go)
	{
		Show (PaoType.starPao);
	}

	//###################################################################################//
	public static void Show (PaoType type)
	{
		// Only the first call loads, places and initialises the prefab; later calls while it is
		// open just switch tabs.
		if (instance == null) {
			GameObject pf = (GameObject)ResManager.getOne ().Load (ResKey.Common_Window_PaoChangePanel, string.Empty);
			Transform parent = GOManager.getOne ().Get ("UI Root/Resolution", string.Empty).transform;
			instance = (GameObject)UnityEngine.Object.Instantiate (pf);
			instance.transform.parent = parent;
			instance.transform.localPosition = Vector3.zero;
			instance.transform.localEulerAngles = Vector3.zero;
			instance.transform.localScale = Vector3.one;
			// The window and its scroll view each take a depth from PanelDepth.getDepth and share
			// a sorting order of 400.
			instance.GetComponent <UIPanel> ().depth = PanelDepth.getDepth ();
			instance.GetComponent <UIPanel> ().sortingOrder = 400;
			instance.GetComponent <PaoChange> ().scrollview.GetComponent <UIPanel> ().depth = PanelDepth.getDepth ();
			instance.GetComponent <PaoChange> ().scrollview.GetComponent <UIPanel> ().sortingOrder = 400;
			instance.SetActive (true);

			GetOne ().init ();
		}
		GetOne ().selectMenu (type);
	}

	private void init ()
	{
		// The three templates stay hidden, and with hideInactive set the grid leaves them out of
		// its layout.
		itemVIP.SetActive (false);
		itemSkin.SetActive (false);
		itemMore.SetActive (false);

		UIGrid grid = Grid.GetComponent <UIGrid> ();
		grid.hideInactive = true;
	}


	/// <summary>
	/// 选择菜单
	/// </summary>
	/// <param name="type">Type.</param>
	private void selectMenu (PaoType type)
	{
		//清除所有的Prefab已经生产的物体
		foreach (Transform child in Grid.transform) {
			// Every grid child except the three templates is a clone from an earlier tab and is
			// destroyed before new rows are added.
			if (child.gameObject != itemVIP && child.gameObject != itemSkin && child.gameObject != itemMore) {
				Destroy (child.gameObject);
			}
		}

		//设置菜单样式
		if (type == PaoType.vipPao) {
			// The chosen tab shows its spSelect marker and one label colour; the other tabs hide
			// the marker and use the other colour.
			buttonVipPao.transform.Find ("spSelect").gameObject.SetActive (true);
			buttonVipPao.transform.Find ("Label").GetComponent <UILabel> ().color = ColorUtil.GetColorByString ("20519DFF");
			buttonSkinPao.transform.Find ("spSelect").gameObject.SetActive (false);
			buttonSkinPao.transform.Find ("Label").GetComponent <UILabel> ().color = ColorUtil.GetColorByString ("70F8FDFF");
			buttonStarPao.transform.Find ("spSelect").gameObject.SetActive (false);
			buttonStarPao.transform.Find ("Label").GetComponent <UILabel> ().color = ColorUtil.GetColorByString ("70F8FDFF");

			instance.GetComponent <PaoChange> ().setVipPaoContent ();
		} else if (type == PaoType.skinPao) {
			buttonVipPao.transform.Find ("spSelect").gameObject.SetActive (false);
			buttonVipPao.transform.Find ("Label").GetComponent <UILabel> ().color = ColorUtil.GetColorByString ("70F8FDFF");
			buttonSkinPao.transform.Find ("spSelect").gameObject.SetActive (true);
			buttonSkinPao.transform.Find ("Label").GetComponent <UILabel> ().color = ColorUtil.GetColorByString ("20519DFF");
			buttonStarPao.transform.Find ("spSelect").gameObject.SetActive (false);
			buttonStarPao.transform.Find ("Label").GetComponent <UILabel> ().color = ColorUtil.GetColorByString ("70F8FDFF");

			instance.GetComponent <PaoChange> ().setSkinPaoContent ();
		} else {
			// The star branch restyles the tabs but adds no rows, so the grid is left without
			// clones.
			buttonVipPao.transform.Find ("spSelect").gameObject.SetActive (false);
			buttonVipPao.transform.Find ("Label").GetComponent <UILabel> ().color = ColorUtil.GetColorByString ("70F8FDFF");
			buttonSkinPao.transform.Find ("spSelect").gameObject.SetActive (false);
			buttonSkinPao.transform.Find ("Label").GetComponent <UILabel> ().color = ColorUtil.GetColorByString ("70F8FDFF");
			buttonStarPao.transform.Find ("spSelect").gameObject.SetActive (true);
			buttonStarPao.transform.Find ("Label").GetComponent <UILabel> ().color = ColorUtil.GetColorByString ("20519DFF");
		}

		//隐藏星座炮标签，只保留两个标签
		buttonStarPao.SetActive (false);
		// Since the star tab is hidden after every selection, the bar is set to 720 wide and the
		// two remaining tabs are placed at x = -175 and 175.
		buttonStarPao.transform.parent.GetComponent <UISprite> ().width = 720;
		buttonVipPao.transform.localPosition = new Vector3 (-175f, buttonVipPao.transform.localPosition.y, 0f);
		buttonSkinPao.transform.localPosition = new Vector3 (175f, buttonSkinPao.transform.localPosition.y, 0f);
	}

	private void setVipPaoContent ()
	{
		int itemIndex = 0;
		paoItemInfo st;

		// Rows are counted from 0, so a VIP level of 2 highlights the third row; a level at or
		// above the number of cannons highlights none.
		int currentVipLevel = User.Role.VipLevel;

		foreach (CannonBaseConfig config in UserCannons.GetUserCannonMap().Values) {
			GameObject item = (GameObject)GameObject.Instantiate (itemVIP);
			st = new paoItemInfo ();
			item.SetActive (true);
			// An id above the highest permanently unlocked id counts as not owned; at or below it,
			// the equipped id is used and the rest owned. Example: highest 5, equipped 3 gives ids
			// 6 and up no, 3 used, others have.
			if (config.cannonId > UserCannons.getMaxLevelForeverCannonId ()) {
				st.status = StatusType.no;
			} else if (config.cannonId == User.Role.CurrCannonId) {
				st.status = StatusType.used;
			} else {
				st.status = StatusType.have;
			}
			Grid.GetComponent <UIGrid> ().AddChild (item.transform);
			item.transform.localPosition = Vector3.zero;
			item.transform.localEulerAngles = Vector3.zero;
			item.transform.localScale = Vector3.one;

			st.id = config.cannonId;
			st.itemName = config.name;
			st.type = PaoType.vipPao;
			st.overTime = "永久";
			st.desc = Items.getItemById (config.itemId).Description;
			st.color = Items.getItemById (config.itemId).FrameLevel;
			item.GetComponent <PaoChangeItem> ().SetInfo (itemIndex, st);

			//默认高亮的行
			if (itemIndex == currentVipLevel) {
				item.GetComponent <PaoChangeItem>().clickItem (item);
			}

			itemIndex++;
		}
		itemVIP.SetActive (false);
		Grid.GetComponent <UIGrid> ().repositionNow = true;
	}


	private void setSkinPaoContent ()
	{
		int itemIndex = 1;
		paoItemInfo st;

		// Starts as the first row and is replaced by the equipped skin's row, so the equipped skin
		// is highlighted when there is one and the first row otherwise.
		GameObject itemDefault = null;

		foreach (CannonSkinConfig config in Cannons.getSkinList().Values) {
			GameObject item = (GameObject)GameObject.Instantiate (itemSkin);

			if (itemDefault == null) {
				itemDefault = item;
			}

			item.SetActive (true);
			st = new paoItemInfo ();

			// The expiry test runs before the equipped test, so an expired equipped skin shows
			// needMoney and does not become the default row.
			if (!UserCannons.SkinMap.ContainsKey (config.skinId)) {
				st.status = StatusType.no;
				st.overTime = "暂未获得";
			} else if (TimeUtil.GetTimeStamp () > UserCannons.SkinMap [config.skinId].limitTime) {
				st.status = StatusType.needMoney;
			} else if (config.skinId == Pao.GetRolePao ().GetSkinId ()) {
				st.status = StatusType.used;
				itemDefault = item;
			} else {
				st.status = StatusType.have;
			}
			
			string limitTimeString = string.Empty;
			if (UserCannons.SkinMap.ContainsKey (config.skinId)) {
				System.DateTime limitTimeDatetime = TimeUtil.Timestamp2Datetime (UserCannons.SkinMap [config.skinId].limitTime);
				// Limit times in 2049 or later show the permanent label, earlier ones a yyyy-MM-dd
				// date; skins not in SkinMap keep the not-obtained text.
				if (limitTimeDatetime.Year >= 2049) {
					st.overTime = "永久";
				} else {
					limitTimeString = limitTimeDatetime.ToString ("yyyy-MM-dd");
					st.overTime = limitTimeString;
				}
			}
			st.id = config.skinId;
			st.itemName = config.name;
			st.type = PaoType.skinPao;
			st.itemId = config.goodsId;
			// Description and frame level are looked up by skinId, while the shop goods id goes
			// into itemId for buying and renewing.
			st.desc = Items.getItemById (config.skinId).Description;
			st.color = Items.getItemById (config.skinId).FrameLevel;

			Grid.GetComponent <UIGrid> ().AddChild (item.transform);
			item.transform.localPosition = Vector3.zero;
			item.transform.localEulerAngles = Vector3.zero;
			item.transform.localScale = Vector3.one;
			item.GetComponent <PaoChangeItem> ().SetInfo (0, st);
			itemIndex++;
		}

		//高亮当前的炮台
		itemDefault.GetComponent <PaoChangeItem> ().clickItem (itemDefault);

		itemSkin.SetActive (false);
		Grid.GetComponent <UIGrid> ().repositionNow = true;
	}

	public static PaoChange GetOne ()
	{
		// Returns null once the panel has been closed, so callers need the panel to be open.
		if (instance == null) {
			return null;
		}

		return instance.GetComponent <PaoChange> ();
	}
}
