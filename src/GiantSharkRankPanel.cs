/*
 * Shows up to three leaderboards configured in GiantSharkModel and lets the player jump to the
 * matching game scene. ShowUiView creates the panel once through UIManager and keeps it in the
 * static self. UpGiantSharkPanel then redraws the top player, the pooled list rows and the
 * player's own row from the model. Start hides the row template and wires the buttons.
 * AddEventListener also labels the tabs from the config list and records one scene state per tab
 * in btnGoStateList, in the same order. A tab click stores nowSelectState and asks ActivityNet for
 * that board's data, and the go button reads btnGoStateList at that index.
 */
using SOLMEREN;
using SOLMEREN.Activity;
using SOLMEREN.Bag;
using SOLMEREN.Common;
using SOLMEREN.Common.Model;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.Lobby;
using SOLMEREN.UserInfo;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 巨鲨排行榜
/// </summary>
public class GiantSharkRankPanel : BasePanel
{

	/// <summary>
	/// Holds the open panel. Init returns it, and ShowUiView pushes a new panel only while it is
	/// null.
	/// </summary>
	private static GiantSharkRankPanel self = null;

	public GameObject SharkView;

	public GameObject SharkActivity;

	public GameObject BtnPanelClose;

	public GameObject BtnShouLing;

	public GameObject BtnShouLingSelect;
	public UILabel BtnShouLingLabel;
	public UILabel BtnShouLingSelectLabel;

	public GameObject BtnJuLong;
	public GameObject BtnJuLongSelect;
	public UILabel BtnJuLongLabel;
	public UILabel BtnJuLongSelectLabel;

	public GameObject BtnDownBtn;
	public GameObject BtnDownBtnSelect;
	public UILabel BtnDownBtnLabel;
	public UILabel BtnDownBtnSelectLabel;

	public GameObject BtnGoView;

	public UISprite LeftHead;
	public UISprite LeftVip;
	public UILabel LeftName;
	public UILabel LeftJiFen;

	public GiantSharkRankItem LeftItem1;
	public GiantSharkRankItem LeftItem2;

	public GameObject ScrowViewTitle;
	public UILabel NullDataMsg;
	public UIWidget ListItemBox;
	/// <summary>
	/// Template row. It is hidden in Start and cloned on demand by UpGiantSharkPanel.
	/// </summary>
	public GiantSharkRankListItem CloneRankItem;

	public GiantSharkRankListItem SelfRankItem;

	/// <summary>
	/// Pool of cloned rows, reused across refreshes. Rows past the current data count are hidden,
	/// not destroyed.
	/// </summary>
	private List<GiantSharkRankListItem> rankItemList = new List<GiantSharkRankListItem>();
	/// <summary>
	/// Scene state per visible tab, in config order, so indices 0, 1 and 2 match the tab indices
	/// stored in nowSelectState.
	/// </summary>
	private List<int> btnGoStateList = new List<int>();
	/// <summary>
	/// Index of the selected tab. It starts at 0, so the go button uses the first config entry
	/// until another tab is clicked.
	/// </summary>
	private int nowSelectState;
	/// <summary>
	/// 建议使用此代码处理UI界面的静态初始化，不适用与特殊情况UI界面的初始化
	/// </summary>
	public static GiantSharkRankPanel Init
	{
		get
		{
			return self;
		}
	}
	public static void ShowUiView()
	{
		if(Init == null)
        {
			self = (GiantSharkRankPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.GiantSharkRankPanel, true, false);
		}
		// Runs on every call, so calling again while the panel is open refreshes the existing
		// panel instead of opening a second one.
		Init.UpGiantSharkPanel();
	}

	private void Start()
	{
		CloneRankItem.gameObject.SetActive(false);
		AddEventListener();
	}

	private void Update()
	{

	}

	/// <summary>
	/// 事件监听
	/// </summary>
	private void AddEventListener()
	{
		UIEventListener.Get(BtnPanelClose).onClick = OnCloseView;
		UIEventListener.Get(BtnShouLing).onClick = OnShowShouLingRank;
		UIEventListener.Get(BtnJuLong).onClick = OnShowJuLongRank;
		UIEventListener.Get(BtnGoView).onClick = OnGoNowSelectView;
		UIEventListener.Get(BtnDownBtn).onClick = OnBtnDownBtnClick;

		GiantSharkModel model = GiantSharkModel.GetModel();

		List<GiantSharkModel.GiantSharkConfig> cfgList = model.GiantSharkConfigList;

        // A tab is shown only when its config entry exists. With two entries, the third button
        // stays hidden.
        BtnShouLing.SetActive(cfgList.Count > 0);
        BtnJuLong.SetActive(cfgList.Count > 1);
        BtnDownBtn.SetActive(cfgList.Count > 2);

		btnGoStateList = new List<int>();
		if (cfgList.Count > 0)
		{ 
			BtnShouLingLabel.text = cfgList[0].Name;
			BtnShouLingSelectLabel.text = cfgList[0].Name;
			btnGoStateList.Add(GetSceneStateById(cfgList[0].SceneId));
		}
		if (cfgList.Count > 1)
		{
			BtnJuLongLabel.text = cfgList[1].Name;
			BtnJuLongSelectLabel.text = cfgList[1].Name;
			btnGoStateList.Add(GetSceneStateById(cfgList[1].SceneId));
		}
		if (cfgList.Count > 2)
		{
			BtnDownBtnLabel.text = cfgList[2].Name;
			BtnDownBtnSelectLabel.text = cfgList[2].Name;
			btnGoStateList.Add(GetSceneStateById(cfgList[2].SceneId));
		}


	}

	/// <summary>
	/// 配置差场次id
	/// </summary>
	/// <returns>0初级,1中级, 2没数据</returns>
	private int GetSceneStateById(List<int> sids)
    {

		// Checks ids in list order and returns on the first one that appears in a case; ids not
		// listed are skipped. For ids [9, 5, 6], 9 is skipped and 5 returns 0. An empty list, or
		// one with no listed id, returns 2.
		for(int i = 0; i < sids.Count; i++)
        {
			switch (sids[i])
			{
				case 1:
				case 2:
				case 3:
					return 2;
				case 4:
				case 5:
					return 0;
				case 6:
				case 7:
				case 23:
				case 24:
					return 1;
			}
		}
		return 2;
	}


	/// <summary>
	/// 更新界面数据
	/// </summary>
	public void UpGiantSharkPanel()
    {
		
		SharkActivity.SetActive(false);
		SharkView.SetActive(true);
		GiantSharkModel model = GiantSharkModel.GetModel();
		GiantSharkModel.GianSharkRankInfo selfRankInfo = null;

		int num = 0;
		// With no entries, the left view is cleared and the empty message is shown instead of
		// rows.
		if(model!=null && model.GianSharkRankInfoList.Count > 0)
        {

			NullDataMsg.gameObject.SetActive(false);
			ScrowViewTitle.SetActive(true);
			num = model.GianSharkRankInfoList.Count;
			GiantSharkModel.GianSharkRankInfo topData = model.GianSharkRankInfoList[0];
			UpLeftView(topData);
			for(int i = 0; i < num; i++)
            {
				// If the current user appears more than once, the last match is kept.
				if(model.GianSharkRankInfoList[i].UserID==UserInfoModel.Instance.Id)
                {
					selfRankInfo = model.GianSharkRankInfoList[i];
                }

				// A row is created only when the pool runs out. i equals the pool size exactly at
				// the first missing row, so the pool grows one row at a time up to the largest
				// count seen.
				if (i==rankItemList.Count)
                {
					GiantSharkRankListItem tempItem = GameObject.Instantiate<GiantSharkRankListItem>(CloneRankItem);
					tempItem.transform.parent = ListItemBox.transform;
					tempItem.transform.localPosition = Vector3.zero;
					tempItem.transform.localEulerAngles = Vector3.zero;
					tempItem.transform.localScale = Vector3.one;
					rankItemList.Add(tempItem);
				}
				// Stacks rows downward by the box height. With a height of 80, row 2 sits at y =
				// -160.
				rankItemList[i].transform.localPosition = new Vector3(0, ListItemBox.height * -i,0);
				rankItemList[i].UpRankView(model.GianSharkRankInfoList[i]);
				rankItemList[i].gameObject.SetActive(true);
			}
        }
        else
        {
			UpLeftView(null);
			ScrowViewTitle.SetActive(false);
			NullDataMsg.gameObject.SetActive(true);
        }
		
		// num stays 0 on the empty branch, so this loop hides every pooled row in that case.
		for (int i = num; i < rankItemList.Count; i++)
			rankItemList[i].gameObject.SetActive(false);


		// selfRankInfo stays null when the current user's id is not in the list. SelfScore is
		// passed separately.
		SelfRankItem.UpSelfRankView(selfRankInfo, model.SelfScore);

	}

	private void UpLeftView(GiantSharkModel.GianSharkRankInfo top)
    {
		if(top!=null)
        {
			LeftHead.spriteName = top.AvatarID.ToString();
			LeftVip.spriteName = "vip" + top.VipLevel;
			LeftName.text = top.Nick;
			LeftJiFen.text = getScoreStr(top.Score);
			// At most two rewards are shown. RewardNums is read at the same index as RewardIds.
			bool itemOne = top.RewardIds.Count > 0;
			bool itemTwo = top.RewardIds.Count > 1;

			LeftItem1.gameObject.SetActive(itemOne);
			LeftItem2.gameObject.SetActive(itemTwo);
			if (itemOne)
            {
				LeftItem1.UpItemView(top.RewardIds[0], top.RewardNums[0]);
            }
            if (itemTwo)
            {
				LeftItem2.UpItemView(top.RewardIds[1], top.RewardNums[1]);
			}

			LeftHead.gameObject.SetActive(true);
        }
        else
        {
			LeftHead.gameObject.SetActive(false);
		}

	}

	private string getScoreStr(long num)
    {
		// Values under 10000 are printed as they are. Below a million the division is done in
		// double, so 15000 gives "1.5万". From a million on it is integer division, so 1234567
		// gives "123万".
		if(num < 10000)
        {
			return num.ToString();
        }
		else if(num < 1000000)
        {
			return num / 10000D + "万";
        }
		else
        {
			return num / 10000 + "万";
		}
    }

	/// <summary>
	/// 关闭界面
	/// </summary>
	/// <param name="obj"></param>
	private void OnCloseView(GameObject obj)
	{
		Destroy(this.gameObject);
	}

	/// <summary>
	/// 显示守灵排行
	/// </summary>
	/// <param name="obj"></param>
	private void OnShowShouLingRank(GameObject obj)
	{
		nowSelectState = 0;
		OnUpNowSelectPanel();
	}

	/// <summary>
	/// 显示巨龙排行
	/// </summary>
	/// <param name="obj"></param>
	private void OnShowJuLongRank(GameObject obj)
	{
		nowSelectState = 1;
		OnUpNowSelectPanel();
	}

	/// <summary>
	/// 下面按钮点击
	/// </summary>
	/// <param name="obj"></param>
	private void OnBtnDownBtnClick(GameObject obj)
    {
		nowSelectState = 2;
		OnUpNowSelectPanel();
	}
	
	/// <summary>
	/// 对应场次
	/// </summary>
	/// <param name="obj"></param>
	private void OnGoNowSelectView(GameObject obj)
    {

		// Reads the state that AddEventListener recorded for the selected tab.
		int state = btnGoStateList[nowSelectState];

		//0初级,1中级, 2没数据
		if (state == 0)
        {
			// States 0 and 1 go through the same checks. A cpsId of 1087 goes straight to the
			// classic lobby. Otherwise, a multiple below 300 logs a point and offers
			// ShowZhiSheng300, and an active download shows a toast; both of these return without
			// closing the panel.
			if (ProductSetting.cpsId == 1087) {
				LobbyController.Instance.OnJingdian(null);
			} else {
				if (UserInfoMoreModel.Instance.UserMoreInfo.CurMultiple < 300) {
					BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.ZhiShengLiBao_ShowBox, "1");
					MessageBox.Show(CfgModel.Instance.GetErrMsg(17002015, "300"), MessageBox.ButtonType.Back_Confirm_Close, MessageBox.Skin.Normal, "关闭", null, null, "取消", null, null, "确定", ShowZhiSheng300);
					return;
				}
				if (Downloader.isDownloading) {
					MessageToast.Show("正在下载别的游戏，稍等一下吧~", MessageToast.speed.normal, "FFFFFF");
					return;
				}
				// Starts the downloader under the ShouLing lobby entry, with ShouLingCallBack as
				// its callback.
				Global.FindChild<Downloader>(LobbyController.Instance.panel.ShouLing.transform, "Loading").StartDownloader(ShouLingCallBack);
			}

		}
		else if (state == 1)
		{
			if (ProductSetting.cpsId == 1087) {
				LobbyController.Instance.OnJingdian(null);
			} else {
				if (UserInfoMoreModel.Instance.UserMoreInfo.CurMultiple < 300) {
					BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.ZhiShengLiBao_ShowBox, "1");
					MessageBox.Show(CfgModel.Instance.GetErrMsg(17002015, "300"), MessageBox.ButtonType.Back_Confirm_Close, MessageBox.Skin.Normal, "关闭", null, null, "取消", null, null, "确定", ShowZhiSheng300);
					return;
				}
				if (Downloader.isDownloading) {
					MessageToast.Show("正在下载别的游戏，稍等一下吧~", MessageToast.speed.normal, "FFFFFF");
					return;
				}
				// Same as the state 0 path, but uses the Julong lobby entry with ShenMiCallBack.
				Global.FindChild<Downloader>(LobbyController.Instance.panel.Julong.transform, "Loading").StartDownloader(ShenMiCallBack);
			}
		}
		else if (state == 2)
        {
			//显示经典
			LobbyController.Instance.OnJingdian(null);

		}
		// Reached after a download starts or after moving to the classic lobby, and closes this
		// panel.
		OnCloseView(null);
	}

	//跳转300倍
	public void ShowZhiSheng300(GameObject obj) {
		ZhiShengLiBaoCtrl.Instance.ShowZhiShengLiBaoById(382, true);
	}
	//跳转到守灵
	private void ShouLingCallBack()
    {
		// Asks GamePuTongController to select a game server, using a fixed id and flag.
		SOLMEREN.GameBuyu.GamePuTongController.Instance.SendSelectGameSvr(28, true);
	}
	//跳转到巨龙
	private void ShenMiCallBack()
	{
		SOLMEREN.GameBuyu.GamePuTongController.Instance.SendSelectGameSvr(7, false);
	}
	/// <summary>
	/// 更新选择面板
	/// </summary>
	public void OnUpNowSelectPanel()
	{
		BtnShouLingSelect.SetActive(nowSelectState == 0);
		BtnJuLongSelect.SetActive(nowSelectState == 1);
		BtnDownBtnSelect.SetActive(nowSelectState == 2);


		// Highlights only the chosen tab, then requests that board's data using the same index.
		ActivityNet.Instance.GetGiantSharkData(nowSelectState);
	}
}
