/*
 * One row of the cannon-change grid: SetInfo stores the row data and draws the tile, clickItem
 * highlights the row, registers it as the panel's selection and fills the shared info area, and
 * btnBuyHandler acts on the stored type and status. SetInfo must run before the row is clicked,
 * since both later methods read the stored data.
 */
using UnityEngine;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Buyu.View;
using Demo.Buyu.Network;

public class PaoChangeItem : MonoBehaviour
{
	public UISprite spritePao;                      //炮台图片
	public GameObject stateAlready;                     //状态为已使用
	public GameObject itemSelectBg;                     //选中格子的背景

	/// <summary>
	/// Assigned by SetInfo and null until then.
	/// </summary>
	private PaoChange.paoItemInfo itemInfo;

	void Start ()
	{
		UIEventListener.Get (gameObject).onClick = clickItem;
	}

	private void OpenVipWindow (GameObject go)
	{
		Window_VipDescription.show ();
	}

	private void ChangePao (GameObject go)
	{
		RequestSender.Send_CHANGE_CANNON_REQUEST (itemInfo.id);
		PaoChange.GetOne ().OnClose (null);
	}

	/// <summary>
	/// 设置Item的内容
	/// </summary>
	/// <param name="itemIndex">Item index.</param>
	/// <param name="st">St.</param>
	public void SetInfo (int itemIndex, PaoChange.paoItemInfo st)
	{
		itemInfo = st;
		// The marker and tint are reset first so each call draws only the current status.
		stateAlready.SetActive (false);
		spritePao.color = ColorUtil.GetColorByString ("FFFFFF");
		switch (itemInfo.type) {
		case PaoChange.PaoType.vipPao:
			// Sprite names are built from the id, e.g. id 7 gives base_7 for a VIP cannon and
			// base_skin_7 for a skin; the frame name uses the color value.
			spritePao.spriteName = "base_" + itemInfo.id;
			gameObject.GetComponent <UISprite> ().spriteName = "wupindikuang-" + itemInfo.color;
			if (itemInfo.status == PaoChange.StatusType.have) {

			} else if (itemInfo.status == PaoChange.StatusType.used) {
				stateAlready.SetActive (true);
			} else if (itemInfo.status == PaoChange.StatusType.no) {
				// Not-owned cannons get a dark tint; used ones show the already marker.
				spritePao.color = ColorUtil.GetColorByString ("544545FF");
			}
			break;
		
		default:
			spritePao.spriteName = "base_skin_" + itemInfo.id;
			gameObject.GetComponent <UISprite> ().spriteName = "wupindikuang-" + itemInfo.color;
			if (itemInfo.status == PaoChange.StatusType.no) {
				spritePao.color = ColorUtil.GetColorByString ("544545FF");
			} else if (itemInfo.status == PaoChange.StatusType.have) {

			} else if (itemInfo.status == PaoChange.StatusType.used) {
				stateAlready.SetActive (true);
			} else if (itemInfo.status == PaoChange.StatusType.needMoney) {
			}
			break;
		}
	}

	/// <summary>
	/// 选中Item的时候 高亮Item， 并且设置右侧信息
	/// </summary>
	/// <param name="go">Go.</param>
	public void clickItem (GameObject go)
	{
		PaoChange.GetOne ().selectItem = this;
		// Callers pass the row's own object, as PaoChange does, so the highlighted background and
		// the shown data belong to the same row.
		go.GetComponent <PaoChangeItem> ().itemSelectBg.SetActive (true);

		//设置其他的Item 为不选中状态
		int i = 0;
		// Siblings are reached by index, and each must have a child named itemSelectBg.
		for (i = 0; i < go.transform.parent.childCount; i++) {
			Transform child = go.transform.parent.GetChild (i);
			if (child && child.gameObject != go) {
				child.Find ("itemSelectBg").gameObject.SetActive (false);
			}
		}

		// The info area is found four parents above the row, so the row's place in the prefab
		// hierarchy must not change.
		GameObject ownerInfo = transform.parent.parent.parent.parent.Find ("info").gameObject;
		GameObject spPao = ownerInfo.transform.Find ("spPao").gameObject;
		UISprite spPaoSprite = spPao.GetComponent <UISprite> ();
		GameObject lblName = ownerInfo.transform.Find ("lblName").gameObject;
		UILabel lblNameLabel = lblName.GetComponent <UILabel> ();
		lblNameLabel.text = itemInfo.itemName;
		GameObject lblDesc = ownerInfo.transform.Find ("lblDesc").gameObject;
		UILabel lblDescLabel = lblDesc.GetComponent <UILabel> ();
		lblDescLabel.text = itemInfo.desc;
		GameObject lblUsedDate = ownerInfo.transform.Find ("lblUsedDate").gameObject;
		UILabel lblUsedDateLabel = lblUsedDate.GetComponent <UILabel> ();
		lblUsedDateLabel.text = itemInfo.overTime;
		GameObject btnBuy = ownerInfo.transform.Find ("btnBuy").gameObject;
		// Shown by default and hidden only for an equipped VIP cannon or an unowned skin.
		btnBuy.SetActive (true);
		GameObject btnBuy_Label = ownerInfo.transform.Find ("btnBuy/Label").gameObject;
		UILabel btnBuyLabel = btnBuy_Label.GetComponent <UILabel> ();

		switch (itemInfo.type) {
		case PaoChange.PaoType.vipPao:
			spPaoSprite.spriteName = "base_" + itemInfo.id;
			if (itemInfo.status == PaoChange.StatusType.have) {
				btnBuyLabel.text = "可装备";
			} else if (itemInfo.status == PaoChange.StatusType.used) {
				btnBuy.SetActive (false);
				btnBuyLabel.text = "已装备";
			} else if (itemInfo.status == PaoChange.StatusType.no) {
				btnBuyLabel.text = "立即获得";
			}
			break;

		case PaoChange.PaoType.skinPao:
			spPaoSprite.spriteName = "base_skin_" + itemInfo.id;
			if (itemInfo.status == PaoChange.StatusType.no) {
				btnBuyLabel.text = "暂未获得";
				btnBuy.SetActive (false);
			} else if (itemInfo.status == PaoChange.StatusType.have) {
				btnBuyLabel.text = "装备";
			} else if (itemInfo.status == PaoChange.StatusType.used) {
				// An equipped skin offers to take it off, which btnBuyHandler sends as skin id 0.
				btnBuyLabel.text = "卸下";
			} else if (itemInfo.status == PaoChange.StatusType.needMoney) {
				btnBuyLabel.text = "立即续费";
			}
			break;

		default: 
			// This clears the row's own tile sprite, not the info sprite.
			spritePao.spriteName = string.Empty;
			break;
		}
	}

	public void btnBuyHandler (GameObject go)
	{
		switch (itemInfo.type) {
		case PaoChange.PaoType.vipPao:
			// Equipping closes the panel right after sending the request; a used VIP cannon does
			// nothing.
			if (itemInfo.status == PaoChange.StatusType.have) {
				RequestSender.Send_CHANGE_CANNON_REQUEST (itemInfo.id);
				PaoChange.GetOne ().OnClose (null);
			} else if (itemInfo.status == PaoChange.StatusType.used) {
				
			} else if (itemInfo.status == PaoChange.StatusType.no) {
				Window_VipDescription.show ();
			}
			break;
		
		case PaoChange.PaoType.skinPao:
			if (itemInfo.status == PaoChange.StatusType.no) {
				// Buys one unit of the stored goods id through the mall.
				Window_Mall.OnBuy (itemInfo.itemId, 1);
			} else if (itemInfo.status == PaoChange.StatusType.have) {
				RequestSender.Send_CHANGE_CANNON_SKIN_REQUEST (itemInfo.id);
				PaoChange.GetOne ().OnClose (null);
			} else if (itemInfo.status == PaoChange.StatusType.used) {
				RequestSender.Send_CHANGE_CANNON_SKIN_REQUEST (0);
				PaoChange.GetOne ().OnClose (null);
			} else if (itemInfo.status == PaoChange.StatusType.needMoney) {
				MallConfig mconfig = MallGoods.getMallGoodsById (itemInfo.itemId);
				// The renewal length in days is itemNum divided by 24 and truncated, e.g. 168
				// gives 7 and 50 gives 2; confirming runs onBuy.
				MessageBox.Show ("续费", string.Format ("续费{0}天需花费{1}钻石，是否续费？", (int)(mconfig.itemNum / 24), mconfig.costNum), 4, "取消", null, null, "续费", onBuy); 	
			}
			break;

		default:
			break;
		}
	}

	private void onBuy (GameObject go)
	{
		Window_Mall.OnBuy (itemInfo.itemId, 1);
	}
}
