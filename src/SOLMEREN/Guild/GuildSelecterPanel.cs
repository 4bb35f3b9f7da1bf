/*
 * A guild browser with two rank tabs (type 1 and type 2), a name search, create and apply buttons,
 * and a detail pane. Show opens the singleton panel through the UI manager and redraws the current
 * tab. A tab switch calls OnUpRankSelect, which toggles the tab highlights and rebuilds the list
 * from the matching rank list in GuildModel. The rebuild reuses row objects, hides leftovers and
 * selects the first entry, whose details OnShowGiuldInfo fills in. Close clears the instance
 * before closing the window.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SOLMEREN.Guild
{
    public class GuildSelecterPanel : BasePanel
    {
        static GuildSelecterPanel instance = null;
        public GameObject BtnClose;
        public GameObject BtnSelecte;
        public UIInput InputSelecte;
        public GameObject BtnCreate;
        public GameObject BtnApply;
        public GameObject BtnTuiJian;
        public GameObject SelectTuiJian;
        public GameObject UnSelectTuiJian;
        public GameObject BtnCaiHu;
        public GameObject SelectCaiHu;
        public GameObject UnSelectCaiHu;

        public UIWidget ListItemParent;
        public GuildSelecterItem ListCloneItem;
        /// <summary>
        /// Index of the highlighted row, so the next selection can remove its highlight.
        /// </summary>
        int lastSelectItem = 0;

        public GameObject AllInfoParent;
        public UILabel RightGuildName;
        public UILabel RightGuildLeaderName;
        public UILabel RightGuildPNum;
        public UILabel RightGuildLevel;
        public UILabel RightGuildXuanYan;
        public UILabel RightGuildUid;
        /// <summary>
        /// ID of the guild in the detail pane; OnApply sends it.
        /// </summary>
        int guildId = 0;
        public int nowSelectType = 1; // 1 推荐 2 彩虹

        List<GuildSelecterItem> GuildItems = new List<GuildSelecterItem>();
        List<GameObject> CloneGameObject = new List<GameObject>();
        // Use this for initialization
        void Start()
        {
            nowSelectType = 1;
            UIEventListener.Get(BtnClose).onClick = Close;
            UIEventListener.Get(BtnSelecte).onClick = OnSelecte;
            UIEventListener.Get(BtnCreate).onClick = OnCreate;
            UIEventListener.Get(BtnApply).onClick = OnApply;
            UIEventListener.Get(BtnTuiJian).onClick = OnShowTuiJianRank;
            UIEventListener.Get(BtnCaiHu).onClick = OnShowCaiHuRank;
            ListCloneItem.gameObject.SetActive(false);
            // Players who already have a guild get no apply or create button.
            if (GuildModel.Instance.guildInfoRep.GuildId > 0)
            {
                BtnApply.SetActive(false);
                BtnCreate.SetActive(false);
            }
        }

        //转换到推荐
        public void OnShowTuiJianRank(GameObject obj)
        {
            OnUpRankSelect(1);
        }
        //转换到彩虹
        public void OnShowCaiHuRank(GameObject obj)
        {
            // The type 2 tab also sends a rank request, then redraws right away from the data the
            // model already holds.
            GuildNet.Instance.Send_CMD_GUILD_RANK_REQ(1);
            OnUpRankSelect(2);
        }
        //选择列表
        private void OnUpRankSelect(int type)
        {
            nowSelectType = type;
            SelectTuiJian.SetActive(type == 1);
            UnSelectTuiJian.SetActive(type == 2);
            SelectCaiHu.SetActive(type == 2);
            UnSelectCaiHu.SetActive(type == 1);
            SetUIContent();
        }

        private void OnApply(GameObject go)
        {
            Msg.GuildApplyReq data = new Msg.GuildApplyReq();
            data.GuildId = guildId;
            GuildNet.Instance.Send_CMD_GUILD_APPLY_REQ(data);
        }
        private void OnCreate(GameObject go)
        {
            GuildCreatePanel.Show();
		}
		private void OnSelecte(GameObject go)
		{
			string nm = InputSelecte.value;
			// The name must be 1 to 14 characters long; otherwise a toast is shown and nothing is
			// sent.
			if (nm.Length > 0 && nm.Length < 15)
			{
				Msg.GuildSearchReq data = new Msg.GuildSearchReq();
				data.GuildName = nm;
				GuildNet.Instance.Send_CMD_GUILD_SEARCH_REQ(data);
			}
			else
			{
				Common.View.MessageToast.Show("请输入正确的公会名称或ID再进行搜索", Common.View.MessageToast.speed.normal);
			}
		}


        public static void Show()
        {
            if (instance == null)
            {
                instance = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.GuildSelecter, true, true) as GuildSelecterPanel;
            }
            GuildModel.Instance.needShowGuild = false;
            // Redraws the tab last chosen on this instance; a new panel starts on type 1 through
            // the field initializer.
            GetOne().OnUpRankSelect(GetOne().nowSelectType);
        }

        private void SetUIContent()
        {
            // Uses the first rank list by default and switches to the second list for type 2.
            Google.Protobuf.Collections.RepeatedField<Msg.GuildRankInfo> rankList = GuildModel.Instance.guildRankRepList.List;
            if (nowSelectType == 2)
            {
                rankList = GuildModel.Instance.guildCaiHuRankRepList.List;
            }
            int rankListCount = 0;
            if (rankList != null)
            {
                rankListCount = rankList.Count;
                for (int i = 0; i < rankList.Count; i++)
                {
                    // A row is created only when the list is longer than any earlier one;
                    // otherwise an existing row is reused.
                    if (i == GuildItems.Count)
                    {
                        GuildSelecterItem newItem = Instantiate(ListCloneItem) as GuildSelecterItem;
                        newItem.transform.parent = ListItemParent.transform;
                        newItem.transform.localPosition = Vector3.zero;
                        newItem.transform.localEulerAngles = Vector3.zero;
                        newItem.transform.localScale = Vector3.one;
                        GuildItems.Add(newItem);
                    }
                    // Rows stack downwards one widget height apart, so row 3 sits at y =
                    // −3·height.
                    GuildItems[i].transform.localPosition = new Vector3(0, -1 * ListItemParent.height * i, 0);
                    GuildItems[i].UpItemData(rankList[i], this, i);
                    GuildItems[i].gameObject.SetActive(true);
                }
            }
            // Rows past the current list are hidden, not destroyed, so a shorter list leaves no
            // stale rows on screen.
            for (int i = rankListCount; i < GuildItems.Count; i++)
            {
                GuildItems[i].gameObject.SetActive(false);
            }
            if (rankListCount > 0)
            {
                // Selects the first entry after each rebuild, matching the highlight that
                // UpItemData gives index 0.
                OnShowGiuldInfo(0, rankList[0]);
                AllInfoParent.SetActive(true);
            }
            else
            {
                // With no data the detail pane is hidden, and the name label gets the no-data
                // text.
                RightGuildName.text = "暂无可显示数据";
                AllInfoParent.SetActive(false);
            }
        }

        public void OnShowGiuldInfo(int selectId, Msg.GuildRankInfo selectData)
        {
            // lastSelectItem must still index a row in GuildItems, because its highlight is
            // removed before the new row is highlighted.
            GuildItems[lastSelectItem].UpSeelctState(false);
            lastSelectItem = selectId;
            GuildItems[lastSelectItem].UpSeelctState(true);
            this.guildId = selectData.GuildId;
            RightGuildName.text = selectData.GuildName;
            RightGuildLeaderName.text = selectData.LeaderNick;
            RightGuildLevel.text = selectData.GuildLevel.ToString();
            RightGuildPNum.text = selectData.PlayerNum + "/" + selectData.MaxPlayerNum;
            RightGuildXuanYan.text = selectData.Xuanyan;
            RightGuildUid.text = selectData.GuildId.ToString();
            BtnApply.SetActive(false);
        }

        public static GuildSelecterPanel GetOne()
        {
            return instance;
        }
        public static void Close()
        {
            if (GetOne() != null)
            {
                GetOne().Close(null);
            }
        }
        private void Close(GameObject go)
        {
            // Clearing the instance before closing makes the next Show create a new panel.
            instance = null;
            UIManager.GetInstance.CloseWin(this);
        }
    }
}
