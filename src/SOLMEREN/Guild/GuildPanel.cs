/*
 * Holds the guild window as one static instance that tab buttons and static Show methods both
 * reach: a tab button only sends a request, and a static Show method later switches to that tab
 * and fills it. ShowContent hides the other tabs and destroys the rows Clone made for the previous
 * one, so each fill starts from the hidden template rows. Every static Show method except Show
 * itself does nothing while the panel is closed.
 */
using System.Collections.Generic;
using Msg;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using UnityEngine;

namespace SOLMEREN.Guild
{
    /// <summary>
    /// The guild window: one live instance, with tabs for info, members, store room, safe, mall,
    /// rooms and tasks. A tab sends its request and GuildNet's reply fills it.
    /// </summary>
    public class GuildPanel : BasePanel
    {
        private static GuildPanel instance;

        public GameObject BtnClose;
        public GameObject BtnChooseInfo;
        public GameObject BtnChooseMember;
        public GameObject BtnChooseCangKu;
        public GameObject BtnChooseBaoXianGui;
        public GameObject BtnChooseMall;
        public GameObject BtnChooseRoom;
        public GameObject BtnChooseTask;

        public GameObject ContentInfo;
        public GameObject ContentMember;
        public GameObject ContentCangKu;
        public GameObject ContentBaoXianGui;
        public GameObject ContentMall;
        public GameObject ContentRoom;
        public GameObject ContentTask;

        public GameObject ContentMemberItem;
        public GameObject ContentMallItem;
        public GameObject ContentMallBtnRefresh;
        public GameObject ContentSafeRecordItem;
        public GuildBaoXianGui BaoXianGuiView;

        /// <summary>
        /// Rows cloned for the current tab; ShowContent destroys and empties them on every tab
        /// switch.
        /// </summary>
        private readonly List<GameObject> clones = new List<GameObject>();

        void Start()
        {
            UIEventListener.Get(BtnClose).onClick = Close;
            UIEventListener.Get(BtnChooseInfo).onClick = OnBtnChooseInfo;
            UIEventListener.Get(BtnChooseMember).onClick = OnBtnChooseMember;
            UIEventListener.Get(BtnChooseCangKu).onClick = OnBtnChooseCangKu;
            UIEventListener.Get(BtnChooseBaoXianGui).onClick = OnBtnChooseBaoXianGui;
            UIEventListener.Get(BtnChooseMall).onClick = OnBtnChooseMall;
            UIEventListener.Get(BtnChooseRoom).onClick = OnBtnChooseRoom;
            UIEventListener.Get(BtnChooseTask).onClick = OnBtnChooseTask;
            UIEventListener.Get(ContentMallBtnRefresh).onClick = go => GuildNet.Instance.Send_GuildMallRefreshReq(1);
        }

        public static GuildPanel GetOne()
        {
            return instance;
        }

        /// <summary>Opens on the info tab (or goes to it when asked, needShowGuild); a later info refresh keeps the open tab.</summary>
        public static void Show()
        {
            // Past this block instance is always set, so the lines below can use it; needShowGuild
            // is cleared either way, so it forces the info tab only once.
            if (instance == null || GuildModel.Instance.needShowGuild)
            {
                if (instance == null)
                {
                    instance = (GuildPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.GuildPanel, true, false);
                }
                instance.ShowContent(instance.ContentInfo);
            }
            GuildModel.Instance.needShowGuild = false;
            instance.ContentInfo.GetComponent<GuildInfo>().SetInfoContent();
        }

        public static void Close()
        {
            if (instance != null)
            {
                instance.Close(null);
            }
        }

        public void Close(GameObject go)
        {
            // instance is cleared before CloseWin so Show can push a new panel straight away.
            instance = null;
            UIManager.GetInstance.CloseWin(this);
        }

        public override void OnExit()
        {
            // Clears instance only while it still points here, so an older panel exiting late does
            // not drop a newer one.
            if (instance == this)
            {
                instance = null;
            }
        }

        public static void ShowMember(List<GuildMemberInfo> members)
        {
            if (instance == null) return;
            instance.ShowContent(instance.ContentMember);
            foreach (GuildMemberInfo member in members)
            {
                GameObject go = instance.Clone(instance.ContentMemberItem);
                // Honor 1 is labelled as guild leader, any other value as member.
                go.transform.Find("honor").GetComponent<UILabel>().text = member.Honor == 1 ? "会长" : "成员";
                go.transform.Find("UserInfo/Nick").GetComponent<UILabel>().text = member.Nick;
                // Sprite names come straight from the data: avatar 12 gives sprite "12", VIP level
                // 3 gives "vip3".
                go.transform.Find("UserInfo/Avtar").GetComponent<UISprite>().spriteName = member.AvatarId.ToString();
                go.transform.Find("UserInfo/Vip").GetComponent<UISprite>().spriteName = "vip" + member.VipLevel;
            }
        }

        public static void ShowCangKu()
        {
            if (instance == null) return;
            instance.ShowContent(instance.ContentCangKu);
            // These tabs leave filling to the component on their content object, while member,
            // safe record and mall rows are built here.
            instance.ContentCangKu.GetComponent<GuildCangKu>().SetCangKuContent();
        }

        public static void ShowBaoXianGui()
        {
            if (instance == null) return;
            instance.ShowContent(instance.ContentBaoXianGui);
            instance.BaoXianGuiView.ShowUiView();
        }

        public static void ShowSafeRecordMsg(GuildSafeRecordRep rep)
        {
            if (instance == null) return;
            // Records share the safe tab with ShowBaoXianGui; switching to it again clears rows
            // cloned before, so only this reply's records show.
            instance.ShowContent(instance.ContentBaoXianGui);
            foreach (string record in rep.GuildSafeRecordList)
            {
                instance.Clone(instance.ContentSafeRecordItem).GetComponentInChildren<UILabel>().text = record;
            }
        }

        public static void ShowMall(GuildMallGoodsListRep rep)
        {
            if (instance == null) return;
            instance.ShowContent(instance.ContentMall);
            foreach (GuildMallGoodsInfo goods in rep.GoodsList)
            {
                GameObject go = instance.Clone(instance.ContentMallItem);
                Cfg_Item cfg = CfgModel.Instance.GetCfgItem(goods.ItemId);
                go.transform.Find("Icon").GetComponent<UISprite>().spriteName = cfg.PicID.ToString();
                go.transform.Find("Name").GetComponent<UILabel>().text = cfg.ItemName + "x" + goods.ItemNum;
                go.transform.Find("Price").GetComponent<UILabel>().text = goods.Price.ToString();
                // Copied into a local for each goods entry so each buy button's lambda sends its
                // own cell id.
                int cellID = goods.CellID;
                UIEventListener.Get(go.transform.Find("BtnBuy").gameObject).onClick = b => GuildNet.Instance.Send_GuildMallBuyGoodsReq(cellID);
            }
        }

        public static void ShowRoom()
        {
            if (instance == null) return;
            instance.ShowContent(instance.ContentRoom);
            instance.ContentRoom.GetComponent<GuildRoom>().showUI();
        }

        public static void ShowTask(GuildTaskInfoRep rep)
        {
            if (instance == null) return;
            instance.ShowContent(instance.ContentTask);
            instance.ContentTask.GetComponent<GuildTask>().showUI(rep);
        }

        void OnBtnChooseInfo(GameObject go)
        {
            GuildNet.Instance.Send_CMD_GUILD_INFO_REQ(true);
        }

        void OnBtnChooseMember(GameObject go)
        {
            GuildNet.Instance.Send_CMD_GUILD_MEMBER_REQ();
        }

        void OnBtnChooseCangKu(GameObject go)
        {
            GuildNet.Instance.Send_CMD_GUILD_CANGKU_REQ();
        }

        void OnBtnChooseBaoXianGui(GameObject go)
        {
            GuildNet.Instance.Send_CMD_GUILD_Safe_REQ();
        }

        void OnBtnChooseMall(GameObject go)
        {
            GuildNet.Instance.Send_GuildMallGoodsListReq();
        }

        /// <summary>Asks for the guild room's servers; the table list that follows shows here (ShowRoom).</summary>
        public void OnBtnChooseRoom(GameObject go)
        {
            // Goes through RoomCreateNet instead of GuildNet, passing the guild room game type.
            Singleton<SOLMEREN.GameBuyu.RoomCreateNet>.Instance.GetGameSvrReq((int)GameType.GuildRoom);
        }

        void OnBtnChooseTask(GameObject go)
        {
            GuildNet.Instance.Send_GuildTaskInfoReq();
        }

        /// <summary>Shows one content tab and clears the rows cloned for the previous one.</summary>
        private void ShowContent(GameObject content)
        {
            // Destroy removes the rows at the end of the frame, while Clear empties the list at
            // once so new clones are tracked apart from them.
            foreach (GameObject clone in clones)
            {
                Destroy(clone);
            }
            clones.Clear();
            // Only the content passed stays active; an object not in this array leaves every tab
            // hidden.
            GameObject[] contents = { ContentInfo, ContentMember, ContentCangKu, ContentBaoXianGui, ContentMall, ContentRoom, ContentTask };
            foreach (GameObject c in contents)
            {
                c.SetActive(c == content);
            }
        }

        private GameObject Clone(GameObject template)
        {
            GameObject go = Instantiate(template) as GameObject;
            // The copy sits beside its template under the same parent, with scale 1 and no
            // rotation, so it lays out like the template.
            go.transform.parent = template.transform.parent;
            go.transform.localScale = Vector3.one;
            go.transform.localEulerAngles = Vector3.zero;
            go.SetActive(true);
            // The template is hidden after cloning and never destroyed, so it stays available for
            // later fills.
            template.SetActive(false);
            clones.Add(go);
            return go;
        }
    }
}
