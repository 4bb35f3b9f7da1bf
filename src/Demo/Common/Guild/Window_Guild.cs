/*
 * Builds and drives a guild window with three tabs: guild info, member list and warehouse, kept as
 * one static instance. Show creates the window once from a resource, parents it under the UI root
 * and gives it and its nested scroll panels depth and sorting values, then opens the info tab. The
 * info tab is filled directly from the GuildModel singleton. The member and warehouse tabs only
 * send a request, and the static ShowMember and ShowCangKu fill them once data arrives. Each list
 * keeps its clones in a list so a refresh destroys the old rows before building new ones, and
 * Close clears the static reference so the next Show rebuilds the window.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Demo.Common.Guild
{
    public class Window_Guild : Lib.Window_Abs
    {
        /// <summary>
        /// Close button; its click goes to the instance Close(GameObject), which destroys the
        /// window.
        /// </summary>
        public GameObject BtnClose;

        /// <summary>
        /// Tab buttons; each has a "Current" child that ShowDifferentContent turns on only for the
        /// selected tab.
        /// </summary>
        public GameObject BtnChooseInfo;
        public GameObject BtnChooseMember;
        public GameObject BtnChooseCangKu;

        /// <summary>
        /// Tab bodies; exactly one of these four is active after ShowDifferentContent. ContentEmpty
        /// replaces the warehouse body when the player's VIP level is too low.
        /// </summary>
        public GameObject ContentInfo;
        public GameObject ContentMember;
        public GameObject ContentCangKu;
        public GameObject ContentEmpty;

        /// <summary>
        /// Alternate halves of the info tab: the leader view is shown only when the local player is
        /// the guild leader.
        /// </summary>
        public GameObject ContentInfoMember;
        public GameObject ContentInfoLeader;

        public UILabel ContentInfoGuildName;
        public UILabel ContentInfoLeaderNick;
        public UILabel ContentInfoMemberCount;
        public UILabel ContentInfoXuanYan;
        public UIInput ContentInfoInputXuanYan;

        public GameObject ContentInfoBtnSubmitXuanYan;

        public UILabel ContentInfoApplySwitch;
        public UILabel ContentInfoCannonLimitSwitch;
        public UILabel ContentInfoVipLimitSwitch;

        /// <summary>
        /// Switch buttons on the info tab. The cannon-limit button opens the
        /// ContentInfoBtnCannonLimitSwitchMore dropdown, built from copies of
        /// ContentInfoBtnCannonLimitSwitchMoreItem.
        /// </summary>
        public GameObject ContentInfoBtnApplySwitch;
        public GameObject ContentInfoBtnCannonLimitSwitch;
        public GameObject ContentInfoBtnCannonLimitSwitchMore;
        public GameObject ContentInfoBtnCannonLimitSwitchMoreItem;
        public GameObject ContentInfoBtnVipLimitSwitch;

        public GameObject ContentInfoBtnExit;
        public GameObject ContentInfoBtnAllEnd;
        public GameObject ContentInfoBtnInvite;
        public GameObject ContentInfoBtnApplyList;
        public GameObject ContentInfoBtnGuildList;
        public GameObject ContentInfoBtnGuildList2;
        /// <summary>
        /// Template rows that are cloned for the member list, warehouse slots and bag slots. The
        /// templates are deactivated after cloning so only the copies show.
        /// </summary>
        public GameObject ContentMemberItem;
        public GameObject ContentCangKuCangKuItem;
        public GameObject ContentCangKuBagKuItem;
        public GameObject ContentCangKuBtnRefresh;

        /// <summary>
        /// Root object of the single open window; null means no window exists, and GetOne then
        /// returns null.
        /// </summary>
        private static GameObject instance = null;

        /// <summary>
        /// Fixed slot counts: the warehouse and bag grids always get this many cells, filled or
        /// empty.
        /// </summary>
        private int CangkuGridNum = 18;
        private int BagGridNum = 18;

        /// <summary>
        /// Cannon multiples offered in the limit dropdown, 28 values from 300 to 10000. Each
        /// becomes one selectable row.
        /// </summary>
        List<int> CannonMultiple = new List<int>() { 300,350,400,450,500,600,700,800,900,1000,1500,2000,2500,3000,3500,4000,4500,5000,5500,6000,6500,7000,7500,8000,8500,9000,9500,10000 };

        /// <summary>
        /// Records the tab last chosen through ShowDifferentContent.
        /// </summary>
        private int currentType = (int)eGuildType.info;

        /// <summary>
        /// Clones created for each list, kept so the next rebuild can destroy them first.
        /// </summary>
        List<GameObject> cloneGameObjectMember = new List<GameObject>();
        List<GameObject> cloneGameObjectCangku = new List<GameObject>();
        List<GameObject> cloneGameObjectBag = new List<GameObject>();
        List<GameObject> cloneGameObjectMore = new List<GameObject>();

        /// <summary>
        /// Wires the click handlers once the window object starts. The apply switch is set to the
        /// model's current allowApply value so its visual state matches the guild settings.
        /// </summary>
        void Start()
        {
            UIEventListener.Get(BtnClose).onClick = Close;

            UIEventListener.Get(BtnChooseInfo).onClick = OnBtnChooseInfo;
            UIEventListener.Get(BtnChooseMember).onClick = OnBtnChooseMember;
            UIEventListener.Get(BtnChooseCangKu).onClick = OnBtnChooseCangKu;

            UIEventListener.Get(ContentInfoBtnApplySwitch).onClick += OnBtnApplySwitch;
            UIEventListener.Get(ContentInfoBtnCannonLimitSwitch).onClick = OnBtnCannonLimitSwitch;
            UIEventListener.Get(ContentInfoBtnExit).onClick = OnBtnExit;
            UIEventListener.Get(ContentInfoBtnAllEnd).onClick = OnBtnAllEnd;
            UIEventListener.Get(ContentInfoBtnInvite).onClick = OnBtnInvite;
            UIEventListener.Get(ContentInfoBtnApplyList).onClick = OnBtnApplyList;
            UIEventListener.Get(ContentInfoBtnGuildList).onClick = OnBtnGuildList;
            UIEventListener.Get(ContentInfoBtnGuildList2).onClick = OnBtnGuildList;
            UIEventListener.Get(ContentInfoBtnSubmitXuanYan).onClick = OnSubmitXuanYan;

            UIEventListener.Get(ContentCangKuBtnRefresh).onClick = OnCangKuRefresh;

            ContentInfoBtnApplySwitch.GetComponent<SOLMEREN.Set.ControlButtonOnOff>().initSwith(DevelopEngine.MonoSingleton<GuildModel>.Instance.guildInfoRep.allowApply);
        }

        public static void Show()
        {
            // Creation and panel setup happen only on the first call. A later call while the
            // window is open skips this and only switches back to the info tab.
            if (instance == null)
            {
                instance = UnityEngine.Object.Instantiate(Lib.ResManager.getOne().Load(Lib.ResKey.Common_Window_Guild, string.Empty)) as GameObject;
                instance.transform.parent = Lib.GOManager.getOne().Get("UI Root/Resolution", "", true).transform;
                instance.transform.localPosition = new Vector3(0f, 0f, 0f);
                instance.transform.localScale = new Vector3(1f, 1f, 1f);
                instance.transform.localEulerAngles = new Vector3(0f, 0f, 0f);

                // The window and each nested scroll panel take a depth from View.PanelDepth and
                // the same sortingOrder of 400. The nested panels in the dropdown, member list,
                // warehouse, bag and drag layer are set separately so they render together with
                // the window.
                instance.GetComponent<UIPanel>().depth = View.PanelDepth.getDepth();
                instance.GetComponent<UIPanel>().sortingOrder = 400;

                GetOne().ContentInfoBtnCannonLimitSwitchMore.transform.Find("Scroll View").GetComponent<UIPanel>().depth = View.PanelDepth.getDepth();
                GetOne().ContentInfoBtnCannonLimitSwitchMore.transform.Find("Scroll View").GetComponent<UIPanel>().sortingOrder = 400;

                GetOne().ContentMember.transform.Find("Scroll View").GetComponent<UIPanel>().depth = View.PanelDepth.getDepth();
                GetOne().ContentMember.transform.Find("Scroll View").GetComponent<UIPanel>().sortingOrder = 400;

                GetOne().ContentCangKu.transform.Find("Cangku/Scroll View").GetComponent<UIPanel>().depth = View.PanelDepth.getDepth();
                GetOne().ContentCangKu.transform.Find("Cangku/Scroll View").GetComponent<UIPanel>().sortingOrder = 400;

                GetOne().ContentCangKu.transform.Find("Bag/Scroll View").GetComponent<UIPanel>().depth = View.PanelDepth.getDepth();
                GetOne().ContentCangKu.transform.Find("Bag/Scroll View").GetComponent<UIPanel>().sortingOrder = 400;

                GetOne().ContentCangKu.transform.Find("drogPanel").GetComponent<UIPanel>().depth = View.PanelDepth.getDepth();
                GetOne().ContentCangKu.transform.Find("drogPanel").GetComponent<UIPanel>().sortingOrder = 400;
            }

            // Clears the model's pending-show flag, then always opens the info tab.
            DevelopEngine.MonoSingleton<GuildModel>.Instance.needShowGuild = false;
            GetOne().ShowDifferentContent((int)eGuildType.info);
        }

        /// <summary>
        /// Entry point for member data arriving after the member tab sent its request. It does
        /// nothing if the window is already closed.
        /// </summary>
        public static void ShowMember(List<GuildMemberRep> data)
        {
            if (GetOne() == null)
            {
                return;
            }

            GetOne().SetMemberContent(data);
        }

        /// <summary>
        /// Entry point for warehouse data; it reads the items from GuildModel rather than from a
        /// parameter. It does nothing when no window is open.
        /// </summary>
        public static void ShowCangKu()
        {
            if (GetOne() == null)
            {
                return;
            }

            GetOne().SetCangKuContent();
        }

        /// <summary>
        /// Switches tabs: it first turns off every tab marker and body, then enables only the
        /// chosen one. Any value other than member or cangku falls through to the info tab.
        /// </summary>
        void ShowDifferentContent(int type)
        {
            currentType = type;
            BtnChooseInfo.transform.Find("Current").gameObject.SetActive(false);
            BtnChooseMember.transform.Find("Current").gameObject.SetActive(false);
            BtnChooseCangKu.transform.Find("Current").gameObject.SetActive(false);

            ContentInfo.SetActive(false);
            ContentMember.SetActive(false);
            ContentCangKu.SetActive(false);
            ContentEmpty.SetActive(false);

            switch (type)
            {
                case (int)eGuildType.member:
                    BtnChooseMember.transform.Find("Current").gameObject.SetActive(true);
                    ContentMember.SetActive(true);

                    // The member body is shown empty until the reply reaches ShowMember.
                    RequestSender.Send_CMD_GUILD_MEMBER_REQ();

                    break;
                case (int)eGuildType.cangku:
                    BtnChooseCangKu.transform.Find("Current").gameObject.SetActive(true);
                    // Warehouse access is gated by VIP level. For example, with cangkuVip 3 and
                    // viplv 2 the empty body is shown and no warehouse request is sent.
                    if (DevelopEngine.MonoSingleton<GuildModel>.Instance.guildConfigRep.cangkuVip > Model.UserInfo.Role.viplv)
                    {
                        ContentEmpty.SetActive(true);
                    }
                    else
                    {
                        ContentCangKu.SetActive(true);
                        RequestSender.Send_CMD_GUILD_CANGKU_REQ();
                    }

                    break;
                default:
                    BtnChooseInfo.transform.Find("Current").gameObject.SetActive(true);
                    ContentInfo.SetActive(true);
                    SetInfoContent();
                    break;
            }
        }

        /// <summary>
        /// Fills the info tab straight from GuildModel.guildInfoRep. It picks the leader or member
        /// layout by comparing leaderUserId with the local role Id.
        /// </summary>
        void SetInfoContent()
        {
            if (DevelopEngine.MonoSingleton<GuildModel>.Instance.guildInfoRep.leaderUserId == Model.UserInfo.Role.Id)
            {
                ContentInfoMember.SetActive(false);
                ContentInfoLeader.SetActive(true);
            }
            else
            {
                ContentInfoMember.SetActive(true);
                ContentInfoLeader.SetActive(false);
            }

            // The cannon-limit dropdown always starts closed when the info tab is filled.
            ContentInfoBtnCannonLimitSwitchMore.SetActive(false);

            ContentInfoGuildName.text = DevelopEngine.MonoSingleton<GuildModel>.Instance.guildInfoRep.guildName;
            ContentInfoLeaderNick.text = DevelopEngine.MonoSingleton<GuildModel>.Instance.guildInfoRep.leaderNick;
            // Shows the member count as "current/max", e.g. 12 and 30 give "12/30".
            ContentInfoMemberCount.text = DevelopEngine.MonoSingleton<GuildModel>.Instance.guildInfoRep.playerNum + "/" + DevelopEngine.MonoSingleton<GuildModel>.Instance.guildInfoRep.maxNum;
            ContentInfoXuanYan.text = DevelopEngine.MonoSingleton<GuildModel>.Instance.guildInfoRep.xuanyan;
            // The editable input is preloaded with the current text so a submit without edits
            // resends the same value.
            ContentInfoInputXuanYan.value = DevelopEngine.MonoSingleton<GuildModel>.Instance.guildInfoRep.xuanyan;
            ContentInfoApplySwitch.text = DevelopEngine.MonoSingleton<GuildModel>.Instance.guildInfoRep.allowApply ? "打开" : "关闭";
            ContentInfoCannonLimitSwitch.text = DevelopEngine.MonoSingleton<GuildModel>.Instance.guildInfoRep.applyMul + "倍";
            ContentInfoVipLimitSwitch.text = DevelopEngine.MonoSingleton<GuildModel>.Instance.guildInfoRep.applyVip.ToString();

            ContentInfoBtnCannonLimitSwitch.transform.Find("Off").GetComponent<UILabel>().text = DevelopEngine.MonoSingleton<GuildModel>.Instance.guildInfoRep.applyMul.ToString();
            ContentInfoBtnVipLimitSwitch.transform.Find("Off").GetComponent<UILabel>().text = DevelopEngine.MonoSingleton<GuildModel>.Instance.guildInfoRep.applyVip.ToString();

            // Red dot on the apply-list button follows HasNewApply; updateRedPoint repeats this
            // line for updates while the window is open.
            ContentInfoBtnApplyList.transform.Find("Tips").gameObject.SetActive(DevelopEngine.MonoSingleton<GuildModel>.Instance.HasNewApply);
        }

        /// <summary>
        /// Rebuilds the member grid from data. It destroys the previous clones, then creates one
        /// row per entry in list order.
        /// </summary>
        void SetMemberContent(List<GuildMemberRep> data)
        {
            for (int i = 0; i < GetOne().cloneGameObjectMember.Count; i++)
            {
                Destroy(GetOne().cloneGameObjectMember[i]);
            }
            cloneGameObjectMember.Clear();

            for (int i = 0; i < data.Count; i++)
            {
                GameObject go = (GameObject)GameObject.Instantiate(ContentMemberItem);
                go.transform.parent = ContentMemberItem.transform.parent;
                go.transform.localScale = Vector3.one; ;
                go.transform.localEulerAngles = Vector3.zero;
                go.SetActive(true);
                cloneGameObjectMember.Add(go);

                // The first label is chosen when honor equals the integer value of
                // eGuildType.info; every other value gets the second label.
                go.transform.Find("honor").GetComponent<UILabel>().text = data[i].honor == (int)eGuildType.info ? "会长" : "成员";
                go.transform.Find("IsOnline").GetComponent<UILabel>().text = data[i].isOnline ? "在线" : "离线";
                go.transform.Find("UserInfo/Nick").GetComponent<UILabel>().text = data[i].nick;
                go.transform.Find("UserInfo/Avtar").GetComponent<UISprite>().spriteName = data[i].headImg.ToString();
                // The VIP sprite name is built from the level, e.g. vipLevel 4 gives "vip4".
                go.transform.Find("UserInfo/Vip").GetComponent<UISprite>().spriteName = "vip" + data[i].vipLevel;

                // The kick button appears only when the viewer is the leader and the row is
                // neither the leader nor the viewer. The row's GuildMemberRep is attached to the
                // button for OnKillMember.
                if (DevelopEngine.MonoSingleton<GuildModel>.Instance.guildInfoRep.leaderUserId == Model.UserInfo.Role.Id)
                {
                    if (DevelopEngine.MonoSingleton<GuildModel>.Instance.guildInfoRep.leaderUserId != data[i].userId && Model.UserInfo.Role.Id != data[i].userId)
                    {
                        go.transform.Find("BtnRepulse").gameObject.SetActive(true);
                        Lib.GameObjectData.Get(go.transform.Find("BtnRepulse").gameObject).SetValue(data[i]);
                        UIEventListener.Get(go.transform.Find("BtnRepulse").gameObject).onClick = OnKillMember;
                    }
                    else
                    {
                        go.transform.Find("BtnRepulse").gameObject.SetActive(false);
                    }
                }
                else
                {
                    go.transform.Find("BtnRepulse").gameObject.SetActive(false);
                }
            }
            ContentMemberItem.SetActive(false);

            // Asks the UIGrid to lay out the new children.
            ContentMemberItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
        }

        /// <summary>
        /// Rebuilds both warehouse grids. The warehouse side comes from GuildModel.CangKuItems and
        /// the bag side from the player's own items, and both sides' old clones are destroyed
        /// first.
        /// </summary>
        void SetCangKuContent()
        {
            List<Network.CommonItemNum> cangkuItems = DevelopEngine.MonoSingleton<GuildModel>.Instance.CangKuItems;

            for (int i = 0; i < GetOne().cloneGameObjectCangku.Count; i++)
            {
                Destroy(GetOne().cloneGameObjectCangku[i]);
            }
            cloneGameObjectCangku.Clear();

            for (int i = 0; i < GetOne().cloneGameObjectBag.Count; i++)
            {
                Destroy(GetOne().cloneGameObjectBag[i]);
            }
            cloneGameObjectBag.Clear();

            for (int i = 0; i < CangkuGridNum; i++)
            {
                GameObject go = (GameObject)GameObject.Instantiate(ContentCangKuCangKuItem);
                go.transform.parent = ContentCangKuCangKuItem.transform.parent;
                go.transform.localScale = Vector3.one; ;
                go.transform.localEulerAngles = Vector3.zero;
                go.SetActive(true);
                cloneGameObjectCangku.Add(go);

                // Slot i shows warehouse item i when it exists, otherwise its icon and label are
                // hidden. With 5 items, slots 0 to 4 are filled and 5 to 17 are blank; items past
                // slot 18 are not shown.
                if (cangkuItems.Count > i)
                {
                    go.transform.Find("Icon").GetComponent<UISprite>().spriteName = Model.Items.getItemById
                        (
                        cangkuItems[i].itemId
                        ).ImgID.ToString();

                    go.transform.Find("Label").GetComponent<UILabel>().text = cangkuItems[i].itemNum.ToString();

                    // The item id is stored on the icon so GetCangKuItem can read it back on
                    // click.
                    Lib.GameObjectData.Get(go.transform.Find("Icon").gameObject).SetValue(cangkuItems[i].itemId);
                    UIEventListener.Get(go.transform.Find("Icon").gameObject).onClick = GetCangKuItem;
                }
                else
                {
                    go.transform.Find("Icon").gameObject.SetActive(false);
                    go.transform.Find("Label").gameObject.SetActive(false);
                }
            }
            ContentCangKuCangKuItem.SetActive(false);

            ContentCangKuCangKuItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;

            // All bag slots are first created empty; the loop below fills them in order.
            for (int i = 0; i < BagGridNum; i++)
            {
                GameObject go = (GameObject)GameObject.Instantiate(ContentCangKuBagKuItem);
                go.transform.parent = ContentCangKuBagKuItem.transform.parent;
                go.transform.localScale = Vector3.one; ;
                go.transform.localEulerAngles = Vector3.zero;
                go.SetActive(true);
                cloneGameObjectBag.Add(go);

                go.transform.Find("Icon").gameObject.SetActive(false);
                go.transform.Find("Label").gameObject.SetActive(false);
            }
            ContentCangKuBagKuItem.SetActive(false);

            ContentCangKuBagKuItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;

            // Index counts only the bag slots actually filled, so skipped items leave no gaps. The
            // loop stops once all BagGridNum slots are used.
            int index = 0;
            for (int i = 0; i < Model.UserItems.userItems.Count; i++)
            {
                if (index >= cloneGameObjectBag.Count)
                {
                    break;
                }

                if (Model.UserItems.userItems[i].Count > 0)
                {
                    Network.ItemInfo info = Demo.Common.Model.Items.getItemById(Model.UserItems.userItems[i].ID);
                    // Only items with a positive count, AllowTrade set and TradeLimitVip not above
                    // the player's VIP level are listed. For example, an item with TradeLimitVip 5
                    // is left out for a VIP 3 player.
                    if (info.AllowTrade && info.TradeLimitVip <= Model.UserInfo.Role.viplv)
                    {
                        cloneGameObjectBag[index].transform.Find("Icon").GetComponent<UISprite>().spriteName =info.ImgID.ToString();

                        cloneGameObjectBag[index].transform.Find("Label").GetComponent<UILabel>().text = Model.UserItems.userItems[i].Count.ToString();

                        cloneGameObjectBag[index].transform.Find("Icon").gameObject.SetActive(true);
                        cloneGameObjectBag[index].transform.Find("Label").gameObject.SetActive(true);

                        Lib.GameObjectData.Get(cloneGameObjectBag[index].transform.Find("Icon").gameObject).SetValue(Model.UserItems.userItems[i].ID);
                        UIEventListener.Get(cloneGameObjectBag[index].transform.Find("Icon").gameObject).onClick = SaveCangKuItem;

                        index++;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the Window_Guild component on the static root, or null when no window is open.
        /// Static callers check this before touching the UI.
        /// </summary>
        public static Window_Guild GetOne()
        {
            if (instance == null)
            {
                return null;
            }
            return instance.GetComponent<Window_Guild>();
        }

        public static void updateRedPoint()
        {
            if (GetOne() != null)
            {
                GetOne().ContentInfoBtnApplyList.transform.Find("Tips").gameObject.SetActive(DevelopEngine.MonoSingleton<GuildModel>.Instance.HasNewApply);
            }
        }

        /// <summary>
        /// Static close used from outside; it does nothing when no window is open.
        /// </summary>
        public static void Close()
        {
            if (GetOne() != null)
            {
                GetOne().Close(null);
            }
        }

        /// <summary>
        /// Clears the static reference before destroying, so Show creates a fresh window next time.
        /// It also serves as the close button's click handler.
        /// </summary>
        void Close(GameObject go)
        {
            instance = null;
            UnityEngine.Object.Destroy(this.gameObject);
        }

        /// <summary>
        /// Does not switch tabs itself; it only sends a guild-info request.
        /// </summary>
        void OnBtnChooseInfo(GameObject go)
        {
            RequestSender.Send_CMD_GUILD_INFO_REQ(true);
        }

        void OnBtnChooseMember(GameObject go)
        {
            ShowDifferentContent((int)eGuildType.member);
        }

        void OnBtnChooseCangKu(GameObject go)
        {
            ShowDifferentContent((int)eGuildType.cangku);
        }

        /// <summary>
        /// Sends the opposite of the switch's current m_bon state. The switch visual is not changed
        /// here.
        /// </summary>
        void OnBtnApplySwitch(GameObject go)
        {
            bool value = !go.GetComponent<SOLMEREN.Set.ControlButtonOnOff>().m_bon;
            RequestSender.Send_CMD_GUILD_ALLOWAPPLY_UPD_REQ(new AllowApplyUpdReq() { allowApply = value });
        }

        /// <summary>
        /// Toggles the multiple dropdown, and the arrow tween runs from -90 to 0 degrees when
        /// opening or from 0 to -90 when closing. The list is rebuilt on every click, opening or
        /// closing, with one row per CannonMultiple value.
        /// </summary>
        void OnBtnCannonLimitSwitch(GameObject go)
        {
            ContentInfoBtnCannonLimitSwitchMore.SetActive(!ContentInfoBtnCannonLimitSwitchMore.activeSelf);
            ContentInfoBtnCannonLimitSwitch.transform.Find("Sprite/Sprite").GetComponent<TweenRotation>().from = ContentInfoBtnCannonLimitSwitchMore.activeSelf ? new Vector3(0f, 0f, -90f) : new Vector3(0f, 0f, 0f);
            ContentInfoBtnCannonLimitSwitch.transform.Find("Sprite/Sprite").GetComponent<TweenRotation>().to = ContentInfoBtnCannonLimitSwitchMore.activeSelf ? new Vector3(0f, 0f, 0f) : new Vector3(0f, 0f, -90f);
            ContentInfoBtnCannonLimitSwitch.transform.Find("Sprite/Sprite").GetComponent<TweenRotation>().ResetToBeginning();
            ContentInfoBtnCannonLimitSwitch.transform.Find("Sprite/Sprite").GetComponent<TweenRotation>().PlayForward();

            for (int i = 0; i < GetOne().cloneGameObjectMore.Count; i++)
            {
                Destroy(GetOne().cloneGameObjectMore[i]);
            }
            cloneGameObjectMore.Clear();

            for (int i = 0; i < CannonMultiple.Count; i++)
            {
                GameObject go2 = (GameObject)GameObject.Instantiate(ContentInfoBtnCannonLimitSwitchMoreItem);
                go2.transform.parent = ContentInfoBtnCannonLimitSwitchMoreItem.transform.parent;
                go2.transform.localScale = Vector3.one;
                go2.transform.localEulerAngles = Vector3.zero;
                go2.SetActive(true);
                cloneGameObjectMore.Add(go2);

                go2.transform.Find("num").GetComponent<UILabel>().text = CannonMultiple[i].ToString() + "倍";

                // Each row stores its multiple, e.g. 1500, which OnSelectCannonLimit sends as
                // applyMul.
                Lib.GameObjectData.Get(go2).SetValue(CannonMultiple[i]);
                UIEventListener.Get(go2).onClick = OnSelectCannonLimit;
            }
            ContentInfoBtnCannonLimitSwitchMoreItem.SetActive(false);

            ContentInfoBtnCannonLimitSwitchMoreItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
        }

        /// <summary>
        /// Reads the member record that SetMemberContent attached to the kick button. The kick
        /// request is sent only from the confirm button of the message box.
        /// </summary>
        void OnKillMember(GameObject go)
        {
            var Data = (GuildMemberRep)Lib.GameObjectData.Get(go).Data;
            View.MessageBox.Show("提示", "确定要将" + Data.nick + "踢出公会么？", View.MessageBox.otherType.Confirm, "取消", null, null, "踢出", g2 =>
            {
                RequestSender.Send_CMD_GUILD_GO_TO_HELL_REQ(new GuildGotoHellReq() { userId = Data.userId });
            }, null);
        }

        /// <summary>
        /// Bag icons open the transfer window with mode 1 and the stored item id.
        /// </summary>
        void SaveCangKuItem(GameObject go)
        {
            int itemId = (int)Lib.GameObjectData.Get(go).Data;
            Window_GuildSeveGetItem.Show(1, itemId);
        }

        /// <summary>
        /// Warehouse icons open the same transfer window with mode 2.
        /// </summary>
        void GetCangKuItem(GameObject go)
        {
            int itemId = (int)Lib.GameObjectData.Get(go).Data;
            Window_GuildSeveGetItem.Show(2, itemId);
        }

        void OnSelectCannonLimit(GameObject go)
        {
            int applyMul = (int)Lib.GameObjectData.Get(go).Data;
            RequestSender.Send_CMD_GUILD_APPLYMUL_UPD_REQ(new ApplyMulUpdReq() { applyMul = applyMul });
        }

        /// <summary>
        /// Leaving and disbanding both send their request only after the confirm dialog's action
        /// button is pressed.
        /// </summary>
        void OnBtnExit(GameObject go)
        {
            View.MessageBox.Show("提示", "确定要退出公会么？", View.MessageBox.otherType.Confirm, "取消", null, null, "退出", g2 =>
            {
                RequestSender.Send_CMD_GUILD_EXIT_REQ();
            }, null);
        }

        void OnBtnAllEnd(GameObject go)
        {
            View.MessageBox.Show("提示", "确定要解散公会么，解散后仓库中道具会自动销毁，请三思而后行！", View.MessageBox.otherType.Confirm, "取消", null, null, "解散", g2 =>
            {
                RequestSender.Send_CMD_GUILD_ALL_END_REQ();
            }, null);
        }

        /// <summary>
        /// Sends whatever text is currently in the input field.
        /// </summary>
        void OnSubmitXuanYan(GameObject go)
        {
            RequestSender.Send_CMD_GUILD_XUANYAN_UPD_REQ(new XuanyanUpdReq() { xuanyan = ContentInfoInputXuanYan.value });
        }

        /// <summary>
        /// Requests warehouse data again; the reply is expected to reach ShowCangKu.
        /// </summary>
        void OnCangKuRefresh(GameObject go)
        {
            RequestSender.Send_CMD_GUILD_CANGKU_REQ();
        }

        void OnBtnInvite(GameObject go)
        {
            Window_GuildInvitedPlayer.Show();
        }

        void OnBtnApplyList(GameObject go)
        {
            RequestSender.Send_CMD_GUILD_APPLYLIST_REQ();
        }

        /// <summary>
        /// Both guild-list buttons share this handler.
        /// </summary>
        void OnBtnGuildList(GameObject go)
        {
            RequestSender.Send_CMD_GUILD_RANK_REQ();
        }
    }
}
