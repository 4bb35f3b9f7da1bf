/*
 * Board panel that lists boss stages. SetData refreshes the gold and diamond labels and wires the
 * close and rule buttons. It destroys previously created items, clones the hidden ItemGameObject
 * template into Grid once per config entry, and grays entries past
 * StoryModeModel.HitTopBossStageID. It then scrolls the clipped panel to a preset offset for that
 * stage. OnClose destroys the Grid children, closes the window and sends a leave request.
 */
using UnityEngine;
using SOLMEREN.UserInfo;
using SOLMEREN.ShoppingMall;
using System.Collections.Generic;
using SOLMEREN.Common;
using SOLMEREN.GameBuyu;
using SOLMEREN.Lib;

/// <summary>
/// 展板界面
/// </summary>
public class BossModelPanel : BasePanel {

	public UILabel UserGoldLabel;
	public UILabel UserDiamondLabel;

	public GameObject btnGlod;
	public GameObject btnDiamond;
	public GameObject CloseBtu;
	public GameObject GuiZeShuoMing;

	public GameObject ItemGameObject;	
	public GameObject RuleGameObject;
	public GameObject RuleClose;

	public Transform Grid;
	/// <summary>
	/// Tracks clones so that calling SetData again destroys the old items instead of stacking new
	/// ones.
	/// </summary>
	List<GameObject> itemList = new List<GameObject>();

	void Start () {
		UIEventListener.Get (btnGlod).onClick = OnShoppingGlod;
		UIEventListener.Get (btnDiamond).onClick = OnShoppingDiamond;
	}

	public void SetData(){
		UserDiamondLabel.text = UserInfoModel.Instance.UserInfo.Money2 + "";
		UserGoldLabel.text = UserInfoModel.Instance.UserInfo.Money1 + "";
		UIEventListener.Get (CloseBtu).onClick = OnClose;
		UIEventListener.Get (GuiZeShuoMing).onClick = OnClick_OpenRule;
		UIEventListener.Get (RuleClose).onClick = delegate(GameObject btu) {
			RuleGameObject.SetActive(false);	
		};

        List<Cfg_NPBossConfig> cfgList = CfgData.Instance.Cfg_NPBossConfigs;
		// The template stays hidden; each clone is activated explicitly.
		ItemGameObject.SetActive (false);

		for (int i=0; i<itemList.Count; i++) {
			Destroy(itemList[i]);
		}
		itemList.Clear ();

		for (int i=0; i<cfgList.Count; i++) {
			GameObject gameObj= GameObject.Instantiate(ItemGameObject) as GameObject;
			gameObj.transform.SetParent( Grid);
			gameObj.transform.localScale =Vector3.one;
			gameObj.transform.localPosition = Vector3.zero;
			gameObj.transform.localEulerAngles = Vector3.zero;
		
			
			// Ids are 1-based, so the first item never takes the unlock branch in
			// BossModelItem.SetData.
			gameObj.GetComponent<BossModelItem> ().SetData (cfgList[i],i+1);
			// Example: with HitTopBossStageID 2, indices 0 to 2 stay normal and index 3 and later
			// are grayed.
			if(i> StoryModeModel.Instance.HitTopBossStageID) gameObj.GetComponent<BossModelItem>().SetGray();
			gameObj.SetActive (true);

			itemList.Add(gameObj);
		}
		Grid.GetComponent<UIWrapContent> ().SortBasedOnScrollMovement();
		Grid.GetComponent<UIGrid>().repositionNow = true;
		int curr = 0;
		// Values 0 and 1 both give -590; any value not listed leaves curr at 0.
		switch(StoryModeModel.Instance.HitTopBossStageID)
        {
			case 0:
				curr = -590;
				break;
			case 1:
				curr = -590;
				break;
			case 2:
				curr =  223;
				break;
			case 3:
				curr =  1040;
				break;
			case 4:
				curr =  1900;
				break;
		}
		// The clip offset and the panel position move by opposite amounts, which scrolls the
		// content while the visible area stays in place.
		Grid.GetComponentInParent<UIPanel> ().clipOffset = new Vector2 (curr, 0) ;
		Grid.GetComponentInParent<UIPanel> ().transform.localPosition = new Vector3 (-curr, 0, 0);

	}
	private void OnShoppingGlod(GameObject go)
	{
		ShoppingMallController.Instance.ShowNormalMallPanel(MallType.Gold);
	}
	private void OnShoppingDiamond(GameObject go)
	{
		ShoppingMallController.Instance.ShowNormalMallPanel(MallType.ZuanShi);
	}
	private void OnClick_OpenRule(GameObject btu){
		// The rule panel and its inner scroll view both take the current maximum depth, so the
		// rules draw above other windows.
		RuleGameObject.GetComponent<UIPanel> ().sortingOrder = SOLMEREN.UIManager.GetInstance.getCurrMaxDepth ();
		Global.FindChild<UIPanel> (RuleGameObject.transform, "Scroll View").sortingOrder = SOLMEREN.UIManager.GetInstance.getCurrMaxDepth ();
		RuleGameObject.SetActive (true);
	}
	void OnClose(GameObject btu){
		// Every child of Grid is destroyed, including the items SetData created.
		for (int i=0; i<Grid.transform.childCount; i++) {
			if(Grid.transform.GetChild(i)){
				Destroy(Grid.transform.GetChild(i).gameObject);
			}
		}
		SOLMEREN.UIManager.GetInstance.CloseWin (this);
		GamePuTongController.Instance.SendLeaveServer();
	
	}
}
