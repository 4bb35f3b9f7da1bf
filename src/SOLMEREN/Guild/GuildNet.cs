/*
 * Client-side request and reply handling for guild features: configuration, guild info, members,
 * warehouse, safe, membership management, ranking, mall, tasks and contribution rewards. Each
 * feature pairs a public Send method, which posts a protobuf request through SocketManager, with a
 * private handler registered in the constructor that deserializes the reply. The handler then
 * updates GuildModel, opens or closes panels, or shows a toast or message box. In most handlers a
 * Tag of 1 is taken as success, and success often triggers follow-up requests such as guild info,
 * bag or user info so that other views pick up the change. A few replies rely on state stored in
 * fields by the matching Send call: the safe item being stored, the safe being opened, and the
 * rank type requested.
 */
using System;
using System.Collections.Generic;
using SOLMEREN.Bag;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;
using UnityEngine;
using Msg;
namespace SOLMEREN.Guild
{
    /// <summary>
    /// Subscribes to every guild reply and report id when constructed, so replies reach the
    /// handlers only after an instance exists; obtained through Singleton, so GuildNet.Instance is
    /// the object these handlers belong to.
    /// </summary>
    public class GuildNet : Singleton<GuildNet>{
		/// <summary>
		/// Item id and count from the latest Send_Safe_ItemSave, kept so that the save reply can
		/// take the item out of the local bag without the reply carrying them.
		/// </summary>
		private int SaveItemId;
        private int SaveItemNum;

        /// <summary>
        /// Each addObsever call maps a reply id to one handler; a reply id with no registration
        /// here is not handled by this class.
        /// </summary>
        public GuildNet()
        {
            MessageCenter.Instance.addObsever(PCK.GuildConfigRepId, this.Handle_CMD_GUILD_CONFIG_REP);
		    MessageCenter.Instance.addObsever(PCK.GuildInfoRepId, this.Handle_CMD_GUILD_INFO_REP);
            MessageCenter.Instance.addObsever(PCK.GuildMemberRepId, this.Handle_CMD_GUILD_MEMBER_REP);
            MessageCenter.Instance.addObsever(PCK.GuildCangkuRepId, this.Handle_CMD_GUILD_CANGKU_REP);
            MessageCenter.Instance.addObsever(PCK.GuildCangkuItemSaveRepId, this.Handle_CMD_GUILD_CANGKU_ITEM_SAVE_REP);
            MessageCenter.Instance.addObsever(PCK.GuildCangkuItemGetRepId, this.Handle_CMD_GUILD_CANGKU_ITEM_GET_REP);
            MessageCenter.Instance.addObsever(PCK.GuildExitRepId, this.Handle_CMD_GUILD_EXIT_REP);
            MessageCenter.Instance.addObsever(PCK.GuildXuanyanUpdRepId, this.Handle_CMD_GUILD_XUANYAN_UPD_REP);
            MessageCenter.Instance.addObsever(PCK.GuildAllowApplyUpdRepId, this.Handle_CMD_GUILD_ALLOWAPPLY_UPD_REP);
            MessageCenter.Instance.addObsever(PCK.GuildApplyMulUpdRepId, this.Handle_CMD_GUILD_APPLYMUL_UPD_REP);
            MessageCenter.Instance.addObsever(PCK.GuildApplyVipUpdRepId, this.Handle_CMD_GUILD_APPLYVIP_UPD_REP);
            MessageCenter.Instance.addObsever(PCK.GuildInviteRepId, this.Handle_CMD_GUILD_INVITE_REP);
            MessageCenter.Instance.addObsever(PCK.GuildInviteResultReportId, this.Handle_CMD_GUILD_INVITE_RESULT_REPORT);
            MessageCenter.Instance.addObsever(PCK.GuildApplyListRepId, this.Handle_CMD_GUILD_APPLYLIST_REP);
            MessageCenter.Instance.addObsever(PCK.GuildProcessApplyRepId, this.Handle_CMD_GUILD_PROCESS_APPLY_REP);
            MessageCenter.Instance.addObsever(PCK.GuildGoToHellRepId, this.Handle_CMD_GUILD_GO_TO_HELL_REP);
            MessageCenter.Instance.addObsever(PCK.GuildAllEndRepId, this.Handle_CMD_GUILD_ALL_END_REP);
            MessageCenter.Instance.addObsever(PCK.GuildNewApplyReportId, this.Handle_CMD_GUILD_NEWAPPLY_REPORT);
            MessageCenter.Instance.addObsever(PCK.GuildRankRepId, this.Handle_CMD_GUILD_RANK_REP);
            MessageCenter.Instance.addObsever(PCK.GuildCreateRepId, this.Handle_CMD_GUILD_CREATE_REP);
            MessageCenter.Instance.addObsever(PCK.GuildSearchRepId, this.Handle_CMD_GUILD_SEARCH_REP);
            MessageCenter.Instance.addObsever(PCK.GuildApplyRepId, this.Handle_CMD_GUILD_APPLY_REP);
            MessageCenter.Instance.addObsever(PCK.GuildJoinReportId, this.Handle_CMD_GUILD_JOIN_REPORT);
            MessageCenter.Instance.addObsever(PCK.GuildInviteReportId, this.Handle_CMD_GUILD_INVITE_REPORT);
            MessageCenter.Instance.addObsever(PCK.GuildInviteReplyRepId, this.Handle_CMD_GUILD_INVITE_REPLY_REP);
            #region 保险柜
            // Safe replies use handlers named OnGet... rather than Handle_..., but they are wired
            // the same way as the handlers above.
            MessageCenter.Instance.addObsever(PCK.GuildSafeRepId, this.OnGetSafeItemList);
            MessageCenter.Instance.addObsever(PCK.GuildSafeItemSaveRepId, this.OnGetSafeSaveItemReq);
            MessageCenter.Instance.addObsever(PCK.GuildSafeItemGetRepId, this.OnGetSafeGetItemReq);
            MessageCenter.Instance.addObsever(PCK.GuildSafeSearchRepId, this.OnGetSafeSearchItemReq);
            MessageCenter.Instance.addObsever(PCK.GuildSafeRecordRepId, this.OnGetSafeRecordItemReq);
            #endregion
            
            MessageCenter.Instance.addObsever(PCK.GuildUpdLevelInfoRepId, this.Handle_GuildUpdLevelInfoRepId);
            MessageCenter.Instance.addObsever(PCK.GuildUpdLevelRepId, this.Handle_GuildUpdLevelRepId);
            MessageCenter.Instance.addObsever(PCK.GuildMallGoodsListRepId, this.Handle_GuildMallGoodsListRepId);
            MessageCenter.Instance.addObsever(PCK.GuildMallBuyGoodsRepId, this.Handle_GuildMallBuyGoodsRepId);
            MessageCenter.Instance.addObsever(PCK.GuildMallRefreshRepId, this.Handle_GuildMallRefreshRepId);
            MessageCenter.Instance.addObsever(PCK.GuildMallBuyCellRepId, this.Handle_GuildMallBuyCellRepId);
            MessageCenter.Instance.addObsever(PCK.GuildTaskInfoRepId, this.Handle_GuildTaskInfoRepId);
            MessageCenter.Instance.addObsever(PCK.GuildTaskRefreshRepId, this.Handle_GuildTaskRefreshRepId);
            MessageCenter.Instance.addObsever(PCK.GuildTaskGetRewardRepId, this.Handle_GuildTaskGetRewardRepId);
            MessageCenter.Instance.addObsever(PCK.GuildLeijiGxrewardGetRepId, this.Handle_GuildLeijiGxrewardGetRepId);
            MessageCenter.Instance.addObsever(PCK.GuildLevelUpdReadyReportId, this.Handle_GuildLevelUpdReadyReportId);
            MessageCenter.Instance.addObsever(PCK.GuildGongXianWeekRankRepId, this.Handle_GuildGongXianWeekRankRepId);
            // Guild configuration is fetched on UserEnter with IsLogInSend true, and again with
            // false after a cannon unlock or a mall purchase reply, since those may change what
            // the guild config reports.
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.UserEnter, delegate(object o) {
                this.Send_CMD_GUILD_CONFIG_REQ(true);
            }); 
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.UnlockCannonSuccess, delegate (object o) {
                this.Send_CMD_GUILD_CONFIG_REQ(false);
            });
            // A second listener on BuyMallGoodsRepId; it ignores the payload and only re-requests
            // guild configuration.
            MessageCenter.Instance.addObsever(PCK.BuyMallGoodsRepId, (byte[] _msgData) => {
                 this.Send_CMD_GUILD_CONFIG_REQ(false);
            });
        }
        #region 公会配置
        /// <summary>
        /// IsLogInSend is passed to the server unchanged, so it can tell a login-time request apart
        /// from the later refreshes triggered in the constructor.
        /// </summary>
        public void Send_CMD_GUILD_CONFIG_REQ(bool IsLogInSend)
        {
            GuildConfigReq req = new GuildConfigReq();
            req.IsLogInSend = IsLogInSend;
            SocketManager.Instance.SendMsg(PCK.GuildConfigReqId, req);
        }
        /// <summary>
        /// Replaces the cached config in GuildModel, then posts GuildStatusChange with no payload
        /// so listeners read the new config from the model.
        /// </summary>
        private void Handle_CMD_GUILD_CONFIG_REP(byte[] _msgData)
        {
            GuildConfigRep guildConfigRep = SocketManager.ProtoBuf_Deserialize<GuildConfigRep>(_msgData);
            Singleton<GuildModel>.Instance.guildConfigRep = guildConfigRep;
            MessageCenter.Instance.PostEvent(eGameLogicEventType.GuildStatusChange, null);

        }
        #endregion

        #region 公会信息
        /// <summary>
        /// needShowGuild is stored on the model before sending because the info reply uses it to
        /// decide whether to open the guild panel; true opens it, while false only refreshes it if
        /// it is already open.
        /// </summary>
        public void Send_CMD_GUILD_INFO_REQ(bool needShowGuild)
        {
            Singleton<GuildModel>.Instance.needShowGuild = needShowGuild;
            SocketManager.Instance.SendMsg(PCK.GuildInfoReqId);
        }
        /// <summary>
        /// Chooses the UI from GuildId: above 0 means the player is in a guild, and 0 or below
        /// means no guild.
        /// </summary>
        private void Handle_CMD_GUILD_INFO_REP(byte[] _msgData)
        {
            GuildInfoRep guildInfoRep = SocketManager.ProtoBuf_Deserialize<GuildInfoRep>(_msgData);
            YLog.Error("公会ID:"+guildInfoRep.GuildId);
            Singleton<GuildModel>.Instance.guildInfoRep = guildInfoRep;
            // In a guild: close the guild selector if it is open, then show GuildPanel when it is
            // already open or the request asked for it.
            if (Singleton<GuildModel>.Instance.guildInfoRep.GuildId > 0)//有公会
            {
                if (GuildSelecterPanel.GetOne() != null)
                {
                    GuildSelecterPanel.Close();
                }
                if (GuildPanel.GetOne() != null || Singleton<GuildModel>.Instance.needShowGuild)
                {
                    GuildPanel.Show();
                }
            }
            else//无公会
            {
                // Without a guild, the new-application, task-reward and upgrade flags are cleared
                // so no red dots remain from a former guild.
                Singleton<GuildModel>.Instance.HasNewApply = false;
                Singleton<GuildModel>.Instance.HasTaskReward = false;
                Singleton<GuildModel>.Instance.CanUpLevel = false;
                if (GuildPanel.GetOne() != null)
                {
                    GuildPanel.Close();
                }
                // The guild ranking of type 2 is requested here; its reply opens
                // GuildSelecterPanel, which lets a player without a guild pick one.
                if (GuildPanel.GetOne() != null || Singleton<GuildModel>.Instance.needShowGuild)
                {
                    Send_CMD_GUILD_RANK_REQ(2);
                }
            }
        }
        #endregion

        #region 会员名单
        /// <summary>
        /// The reply is handled in Handle_CMD_GUILD_MEMBER_REP, which sends the reordered list to
        /// GuildPanel.
        /// </summary>
        public void Send_CMD_GUILD_MEMBER_REQ()
        {
            SocketManager.Instance.SendMsg(PCK.GuildMemberReqId);
        }
        /// <summary>
        /// Builds the list shown to the user with the member whose Honor is 1 on top. If several
        /// have Honor 1, only the last is kept as first and the others are dropped.
        /// </summary>
        private void Handle_CMD_GUILD_MEMBER_REP(byte[] _msgData)
        {
            GuildMemberRep guildMemberRep = SocketManager.ProtoBuf_Deserialize<GuildMemberRep>(_msgData);
            GuildMemberInfo first = new GuildMemberInfo();
            List<GuildMemberInfo> list = new List<GuildMemberInfo>();
            // Example: server order A(Honor 0), B(Honor 1), C(Honor 0) gives list [A, C].
            // Appending B gives [A, C, B], and Reverse gives [B, C, A], so the Honor 1 member
            // leads and the rest appear in reverse server order.
            for (int i = 0; i < guildMemberRep.GuildMemberList.Count; i++)
            {
                if (guildMemberRep.GuildMemberList[i].Honor == 1)
                {
                    first = guildMemberRep.GuildMemberList[i];

                }
                else
                {
                    list.Add(guildMemberRep.GuildMemberList[i]);
                }

            }
            list.Add(first);
            list.Reverse();
            GuildPanel.ShowMember(list);
        }
        #endregion

        #region 公会仓库
        /// <summary>
        /// Reply goes to Handle_CMD_GUILD_CANGKU_REP, which stores the items in GuildModel and then
        /// shows the warehouse view.
        /// </summary>
        public void Send_CMD_GUILD_CANGKU_REQ()
        {
            SocketManager.Instance.SendMsg(PCK.GuildCangkuReqId);
        }

        /// <summary>
        /// The model is updated before ShowCangKu so the view reads the new item list.
        /// </summary>
        private void Handle_CMD_GUILD_CANGKU_REP(byte[] _msgData)
        {
            GuildCangkuRep guildCangkuRep = SocketManager.ProtoBuf_Deserialize<GuildCangkuRep>(_msgData);
            Singleton<GuildModel>.Instance.SetCangKuItems(guildCangkuRep);
            GuildPanel.ShowCangKu();
        }

        /// <summary>
        /// The caller builds the whole request; the save and get paths share the same refresh logic
        /// in their handlers.
        /// </summary>
        public void Send_CMD_GUILD_CANGKU_ITEM_SAVE_REQ(GuildCangkuItemSaveReq data)
        {
            SocketManager.Instance.SendMsg(PCK.GuildCangkuItemSaveReqId, data);
        }
        /// <summary>
        /// On success the result is shown in a modal box, the save/get panel is closed, and the
        /// warehouse is refreshed by chaining a warehouse request after the bag request.
        /// </summary>
        private void Handle_CMD_GUILD_CANGKU_ITEM_SAVE_REP(byte[] _msgData)
        {
            GuildCangkuItemSaveRep guildCangkuItemSaveRep = SocketManager.ProtoBuf_Deserialize<GuildCangkuItemSaveRep>(_msgData);
            if (guildCangkuItemSaveRep.Tag == 1)
            {
                MessageBox.Show(Singleton<CfgModel>.Instance.GetErrMsg(guildCangkuItemSaveRep.MsgId, guildCangkuItemSaveRep.MsgParam));
                GuildSeveGetItemPanel.Close();
                // Registers a callback under the key RefreshGuildCangKu tied to GetUserBagRepId
                // before the bag request is sent, so it is in place first; the callback
                // re-requests the warehouse list.
                DragonBall.Instance.AddConfig("RefreshGuildCangKu", new List<PCK>
				    {
					    PCK.GetUserBagRepId
				    }, delegate
				    {
                        this.Send_CMD_GUILD_CANGKU_REQ();
					    return;
				    });
			    BagNet.Instance.Send_GetUserBagReq();
            }
            else
            {
                // On failure only a toast is shown and the panel stays open, so the user can
                // retry.
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(guildCangkuItemSaveRep.MsgId, guildCangkuItemSaveRep.MsgParam), MessageToast.speed.normal, "FFFFFF");
            }
        }

        /// <summary>
        /// Same request/reply pattern as the save request, with the item moving from the warehouse
        /// to the bag instead.
        /// </summary>
        public void Send_CMD_GUILD_CANGKU_ITEM_GET_REQ(GuildCangkuItemGetReq data)
        {
            SocketManager.Instance.SendMsg(PCK.GuildCangkuItemGetReqId, data);
        }
        /// <summary>
        /// Mirrors the save reply: modal message, close the panel, register the warehouse refresh
        /// against the bag reply, then request the bag.
        /// </summary>
        private void Handle_CMD_GUILD_CANGKU_ITEM_GET_REP(byte[] _msgData)
        {
            GuildCangkuItemGetRep guildCangkuItemGetRep = SocketManager.ProtoBuf_Deserialize<GuildCangkuItemGetRep>(_msgData);
            if (guildCangkuItemGetRep.Tag == 1)
            {
                MessageBox.Show(Singleton<CfgModel>.Instance.GetErrMsg(guildCangkuItemGetRep.MsgId, guildCangkuItemGetRep.MsgParam));
                GuildSeveGetItemPanel.Close();
                DragonBall.Instance.AddConfig("RefreshGuildCangKu", new List<PCK>
				{
					PCK.GetUserBagRepId
				}, delegate
				{
					this.Send_CMD_GUILD_CANGKU_REQ();
					return;
				});
				BagNet.Instance.Send_GetUserBagReq();
            }
            else
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(guildCangkuItemGetRep.MsgId, guildCangkuItemGetRep.MsgParam), MessageToast.speed.normal, "FFFFFF");
            }
        }
        #endregion

         #region 保险柜
        
        /// <summary>
		/// 保险柜列表
		/// </summary>
        public void Send_CMD_GUILD_Safe_REQ()
        {
            // An empty GuildSafeReq is sent; the reply lists the safes and is stored by
            // OnGetSafeItemList.
            var resq = new Msg.GuildSafeReq();
            SocketManager.Instance.SendMsg(PCK.GuildSafeReqId, resq);
        }


        /// <summary>
		/// 保险柜列表  回复
		/// </summary>
		private void OnGetSafeItemList(byte[] _msgData)
        {
            // The model is updated before ShowBaoXianGui so the safe view draws from the new list.
            var guildSafeReq = SocketManager.ProtoBuf_Deserialize<Msg.GuildSafeRep>(_msgData);
            Singleton<GuildModel>.Instance.SetGuildSafeItems(guildSafeReq);
            GuildPanel.ShowBaoXianGui();
        }

        /// <summary>
		/// 保险柜 存储 请求
		/// </summary>
        public void Send_Safe_ItemSave(int id, int num, string pas)
        {
			UnityEngine.Debug.Log("---------------------Send_Safe_ItemSave-------------" + id + ",num --> " + num);
            // Id and count are kept in fields because the save reply does not hand them back, yet
            // the local bag must be reduced by exactly this amount on success.
            SaveItemId = id;
            SaveItemNum = num;
            var resq = new Msg.GuildSafeItemSaveReq();
            // The password and the user's avatar id, as a string, go with the item; the avatar
            // lets safe lookups show the creator's head image.
            resq.ItemId = (int)id;
            resq.ItemNum = num;
            resq.Password = pas;
            resq.HeadImg = Singleton<UserInfoModel>.Instance.UserInfo.AvatarId.ToString();
            SocketManager.Instance.SendMsg(PCK.GuildSafeItemSaveReqId, resq);
        }

        /// <summary>
		/// 保险柜 存储 回复
		/// </summary>
		private void OnGetSafeSaveItemReq(byte[] _msgData)
        {
            // On success the reply's OtherCode is shown as the safe number and MsgParam as its
            // password, inside GuildSafeMessagePanel.
            UnityEngine.Debug.Log("---------------------OnGetSafeSaveItemReq------------------------------");
            var guildSafeReq = SocketManager.ProtoBuf_Deserialize<Msg.GuildSafeItemSaveRep>(_msgData);
            if (guildSafeReq.Tag == 1)
            {
                var str1 = "存储成功";
                var str2 = "您的保险柜(编号:"+guildSafeReq.OtherCode+")密码为:"+guildSafeReq.MsgParam+"";
                // After the message, the safe list is re-requested and the item is removed from
                // the client bag by SaveItemId/SaveItemNum. Then the safe view's bag grid is
                // redrawn so the stored item disappears at once.
                GuildSafeMessagePanel.ShowUiView(3, str1, str2);

                //这里刷新保险柜信息;
                Send_CMD_GUILD_Safe_REQ();

                //前端删除物品;
                Singleton<UserItemsModel>.Instance.ClientUpItemInfo((int)SaveItemId,SaveItemNum);
                // Reads BaoXianGuiView through GuildPanel.GetOne(), so this step needs the guild
                // panel open when the save reply arrives.
                GuildPanel.GetOne().BaoXianGuiView.OnUpBagViewItems();
            }
            else
            {
                MessageToast.Show(Singleton<SOLMEREN.Common.CfgModel>.Instance.GetErrMsg(guildSafeReq.MsgId, guildSafeReq.MsgParam), MessageToast.speed.normal, "FFFFFF");
            }
        }


        /// <summary>
        /// Safe id from the latest Send_Safe_ItemGet, used by the failure path of the get reply to
        /// mark that safe and look it up again.
        /// </summary>
        private int SafeItemGetId;
        /// <summary>
        /// Set only when a get attempt fails; it tells the next safe search reply to show the safe
        /// details without the locked-status check, then it is cleared.
        /// </summary>
        private bool IsGetSafeGetItemUp;
        /// <summary>
		/// 保险柜 领取 请求
		/// </summary>
        public void Send_Safe_ItemGet(int id, string pas)
        {
            // The flag is reset on every new get so a stale failure from an earlier attempt does
            // not change how a later search reply is handled.
            IsGetSafeGetItemUp = false;
            SafeItemGetId = (int)id;
            var resq = new Msg.GuildSafeItemGetReq();
            resq.SafeId = (int)id;
            resq.Password = pas;
            SocketManager.Instance.SendMsg(PCK.GuildSafeItemGetReqId, resq);
        }

        /// <summary>
		/// 保险柜 领取 回复
		/// </summary>
		private void OnGetSafeGetItemReq(byte[] _msgData)
        {
            // Success shows the received items in OpenGift, then refreshes both the safe list and
            // the bag, since items moved from safe to bag.
            var guildSafeReq = SocketManager.ProtoBuf_Deserialize<Msg.GuildSafeItemGetRep>(_msgData);
            if (guildSafeReq.Tag == 1)
            {
                OpenGift.Show(guildSafeReq.GetItemString, new Vector3(),
                    OpenGift.TitleType.normol, string.Empty, 0, null, "领 取");


                //这里刷新保险柜信息;
                Send_CMD_GUILD_Safe_REQ();
                //刷新背包
                Singleton<SOLMEREN.Bag.BagNet>.Instance.Send_GetUserBagReq();
            }
            else
            {
                // On failure the view marks that safe as failed, the flag is raised, and a search
                // for the same safe is sent so its current status and owner can be shown.
                MessageToast.Show(Singleton<SOLMEREN.Common.CfgModel>.Instance.GetErrMsg(guildSafeReq.MsgId, guildSafeReq.MsgParam), MessageToast.speed.normal, "FFFFFF");
                GuildPanel.GetOne().BaoXianGuiView.UpLingQuShiBai((int)SafeItemGetId);
                IsGetSafeGetItemUp = true;
                Send_Safe_ItemFind(SafeItemGetId);
            }
        }


        /// <summary>
		/// 保险柜 查询 请求
		/// </summary>
        public void Send_Safe_ItemFind(int id)
        {
            // Shared by manual lookups and the retry after a failed get; the reply handler tells
            // them apart by IsGetSafeGetItemUp.
            var resq = new Msg.GuildSafeSearchReq();
            resq.SafeId = (int)id;
            SocketManager.Instance.SendMsg(PCK.GuildSafeSearchReqId, resq);
        }

        /// <summary>
		/// 保险柜 查询 回复
		/// </summary>
		private void OnGetSafeSearchItemReq(byte[] _msgData)
        {
            // Three outcomes when Tag is 1: after a failed get, the details are always shown and
            // the flag cleared. Otherwise, Status 2 or 3 produces a locked-safe toast instead of
            // details, and any other status shows the details.
            UnityEngine.Debug.Log("---------------------OnGetSafeSearchItemReq------------------------------");
            var guildSafeReq = SocketManager.ProtoBuf_Deserialize<Msg.GuildSafeSearchRep>(_msgData);
            if (guildSafeReq.Tag == 1)
            {
                // Returning here skips the status check, so a safe found locked after a failed get
                // still has its details displayed.
                if (IsGetSafeGetItemUp)
                {
                    IsGetSafeGetItemUp = false;
                    GuildPanel.GetOne().BaoXianGuiView.ShowFindItem((int)(guildSafeReq.SafeId), guildSafeReq.HeadImg, guildSafeReq.Nick, guildSafeReq.Status);
                    return;
                }
                //判断状态
                if (guildSafeReq.Status == 2 || guildSafeReq.Status == 3)
                {
                    MessageToast.Show("保险柜已锁定无法领取,请联系创建人", MessageToast.speed.normal, "FFFFFF");
                }
                else
                {
                    GuildPanel.GetOne().BaoXianGuiView.ShowFindItem((int)(guildSafeReq.SafeId), guildSafeReq.HeadImg, guildSafeReq.Nick, guildSafeReq.Status);
                }
            }
            else
            {
                MessageToast.Show(Singleton<SOLMEREN.Common.CfgModel>.Instance.GetErrMsg(guildSafeReq.MsgId, guildSafeReq.MsgParam), MessageToast.speed.normal, "FFFFFF");
            }
        }

        /// <summary>
		/// 保险柜 记录 请求
		/// </summary>
        public void Send_Safe_ItemRecord()
        {
            // Requests the safe transaction records; an empty request body is sent.
            var resq = new Msg.GuildSafeRecordReq();
            SocketManager.Instance.SendMsg(PCK.GuildSafeRecordReqId, resq);
        }

        /// <summary>
		/// 保险柜 记录 回复
		/// </summary>
		private void OnGetSafeRecordItemReq(byte[] _msgData)
        {
            // The whole reply goes to GuildPanel.ShowSafeRecordMsg on success; the list is not
            // stored in GuildModel.
            var guildSafeReq = SocketManager.ProtoBuf_Deserialize<Msg.GuildSafeRecordRep>(_msgData);
            if (guildSafeReq.Tag == 1)
            {
                UnityEngine.Debug.Log("OnGetSafeRecordItemReq" + "  count--> "+guildSafeReq.GuildSafeRecordList.Count);
                GuildPanel.ShowSafeRecordMsg(guildSafeReq);
            }
            else
            {
                MessageToast.Show(Singleton<SOLMEREN.Common.CfgModel>.Instance.GetErrMsg(guildSafeReq.MsgId, guildSafeReq.MsgParam), MessageToast.speed.normal, "FFFFFF");
            }
        }
        #endregion
        #region 退出公会
        /// <summary>
        /// The reply handler closes GuildPanel when the exit succeeds.
        /// </summary>
        public void Send_CMD_GUILD_EXIT_REQ()
        {
            SocketManager.Instance.SendMsg(PCK.GuildExitReqId);
        }
        /// <summary>
        /// The server message is shown whether or not the exit succeeded; only success closes the
        /// panel.
        /// </summary>
        private void Handle_CMD_GUILD_EXIT_REP(byte[] _msgData)
        {
            GuildExitRep guildExitRep = SocketManager.ProtoBuf_Deserialize<GuildExitRep>(_msgData);
            if(guildExitRep.Tag == 1)
            {
                GuildPanel.Close();
            }
            MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(guildExitRep.MsgId, guildExitRep.MsgParam), MessageToast.speed.normal, "FFFFFF");
        }
        #endregion

        #region 修改公会宣言
        /// <summary>
        /// Same pattern as the allow-apply, cannon-multiple and VIP setting updates: send the
        /// caller's request, show the server message, and refresh guild info on success.
        /// </summary>
        public void Send_CMD_GUILD_XUANYAN_UPD_REQ(GuildXuanyanUpdReq data)
        {
            SocketManager.Instance.SendMsg(PCK.GuildXuanyanUpdReqId, data);
        }

        /// <summary>
        /// Guild info is re-requested with false, so GuildPanel refreshes if open but is not forced
        /// open.
        /// </summary>
        private void Handle_CMD_GUILD_XUANYAN_UPD_REP(byte[] _msgData)
        {
            GuildXuanyanUpdRep guildXuanyanUpdRep = SocketManager.ProtoBuf_Deserialize<GuildXuanyanUpdRep>(_msgData);
            MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(guildXuanyanUpdRep.MsgId, guildXuanyanUpdRep.MsgParam), MessageToast.speed.normal, "FFFFFF");
            if (guildXuanyanUpdRep.Tag == 1)
            {
                this.Send_CMD_GUILD_INFO_REQ(false);
            }
        }
        #endregion

        #region 修改公会自由枪手是否可申请
        /// <summary>
        /// Caller supplies the new allow-apply setting inside the request object.
        /// </summary>
        public void Send_CMD_GUILD_ALLOWAPPLY_UPD_REQ(GuildAllowApplyUpdReq data)
        {
            SocketManager.Instance.SendMsg(PCK.GuildAllowApplyUpdReqId, data);
        }

        /// <summary>
        /// Shows the server message, then refreshes guild info on success with needShowGuild false.
        /// </summary>
        private void Handle_CMD_GUILD_ALLOWAPPLY_UPD_REP(byte[] _msgData)
        {
            GuildAllowApplyUpdRep guildAllowApplyUpdRep = SocketManager.ProtoBuf_Deserialize<GuildAllowApplyUpdRep>(_msgData);
            MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(guildAllowApplyUpdRep.MsgId, guildAllowApplyUpdRep.MsgParam), MessageToast.speed.normal, "FFFFFF");
            if (guildAllowApplyUpdRep.Tag == 1)
            {
                this.Send_CMD_GUILD_INFO_REQ(false);
            }
        }
        #endregion

        #region 修改公会炮倍可申请
        /// <summary>
        /// Caller supplies the new cannon-multiple requirement inside the request object.
        /// </summary>
        public void Send_CMD_GUILD_APPLYMUL_UPD_REQ(GuildApplyMulUpdReq data)
        {
            SocketManager.Instance.SendMsg(PCK.GuildApplyMulUpdReqId, data);
        }
        /// <summary>
        /// Shows the server message, then refreshes guild info on success with needShowGuild false.
        /// </summary>
        private void Handle_CMD_GUILD_APPLYMUL_UPD_REP(byte[] _msgData)
        {
            GuildApplyMulUpdRep guildApplyMulUpdRep = SocketManager.ProtoBuf_Deserialize<GuildApplyMulUpdRep>(_msgData);
            MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(guildApplyMulUpdRep.MsgId, guildApplyMulUpdRep.MsgParam), MessageToast.speed.normal, "FFFFFF");
            if (guildApplyMulUpdRep.Tag == 1)
            {
                this.Send_CMD_GUILD_INFO_REQ(false);
            }
        }
        #endregion

        #region 修改公会VIP可申请
        /// <summary>
        /// Caller supplies the new VIP requirement inside the request object.
        /// </summary>
        public void Send_CMD_GUILD_APPLYVIP_UPD_REQ(GuildApplyVipUpdReq data)
        {
            SocketManager.Instance.SendMsg(PCK.GuildApplyVipUpdReqId, data);
        }
        /// <summary>
        /// Shows the server message, then refreshes guild info on success with needShowGuild false.
        /// </summary>
        private void Handle_CMD_GUILD_APPLYVIP_UPD_REP(byte[] _msgData)
        {
            GuildApplyVipUpdRep guildApplyVipUpdRep = SocketManager.ProtoBuf_Deserialize<GuildApplyVipUpdRep>(_msgData);
            MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(guildApplyVipUpdRep.MsgId, guildApplyVipUpdRep.MsgParam), MessageToast.speed.normal, "FFFFFF");
            if (guildApplyVipUpdRep.Tag == 1)
            {
                this.Send_CMD_GUILD_INFO_REQ(false);
            }
        }
        #endregion

        #region 邀请玩家加入公会
        /// <summary>
        /// Caller supplies the target player inside the request object.
        /// </summary>
        public void Send_CMD_GUILD_INVITE_REQ(GuildInviteReq data)
        {
            SocketManager.Instance.SendMsg(PCK.GuildInviteReqId, data);
        }

        /// <summary>
        /// The invite panel closes only on success; after a failure it stays open for another
        /// attempt.
        /// </summary>
        private void Handle_CMD_GUILD_INVITE_REP(byte[] _msgData)
        {
            GuildInviteRep guildInviteRep = SocketManager.ProtoBuf_Deserialize<GuildInviteRep>(_msgData);
            MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(guildInviteRep.MsgId, guildInviteRep.MsgParam), MessageToast.speed.normal, "FFFFFF");
            if (guildInviteRep.Tag == 1)
            {
                GuildInvitedPlayerPanel.Close();
            }
        }
        #endregion

        #region 邀请结果上报
        /// <summary>
        /// Server-pushed result of an invite sent earlier; guild info is refreshed regardless of
        /// the result, without forcing the panel open.
        /// </summary>
        private void Handle_CMD_GUILD_INVITE_RESULT_REPORT(byte[] _msgData)
        {
            GuildInviteResultReport guildInviteResultReport = SocketManager.ProtoBuf_Deserialize<GuildInviteResultReport>(_msgData);
            MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(guildInviteResultReport.MsgId, guildInviteResultReport.MsgParam), MessageToast.speed.normal, "FFFFFF");
            Send_CMD_GUILD_INFO_REQ(false);
        }
        #endregion

        #region 申请列表
        /// <summary>
        /// The reply opens GuildApplyListPanel with the pending applications.
        /// </summary>
        public void Send_CMD_GUILD_APPLYLIST_REQ()
        {
            SocketManager.Instance.SendMsg(PCK.GuildApplyListReqId);
        }

        /// <summary>
        /// An empty list clears the new-application flag; a non-empty list leaves the flag as it
        /// was. The panel is shown in both cases.
        /// </summary>
        private void Handle_CMD_GUILD_APPLYLIST_REP(byte[] _msgData)
        {
            GuildApplyListRep guildApplyListRep = SocketManager.ProtoBuf_Deserialize<GuildApplyListRep>(_msgData);
            if (guildApplyListRep.List.Count == 0)
            {
                Singleton<GuildModel>.Instance.HasNewApply = false;

            }
            GuildApplyListPanel.Show(guildApplyListRep);
        }
        #endregion

        #region 处理申请
        /// <summary>
        /// Caller's request carries the application being handled and the decision.
        /// </summary>
        public void Send_CMD_GUILD_PROCESS_APPLY_REQ(GuildProcessApplyReq data)
        {
            SocketManager.Instance.SendMsg(PCK.GuildProcessApplyReqId, data);
        }
        /// <summary>
        /// The application list is re-requested even on failure, so the panel reflects the server's
        /// current list; guild info is refreshed only on success.
        /// </summary>
        private void Handle_CMD_GUILD_PROCESS_APPLY_REP(byte[] _msgData)
        {
            GuildProcessApplyRep guildProcessApplyRep = SocketManager.ProtoBuf_Deserialize<GuildProcessApplyRep>(_msgData);
            MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(guildProcessApplyRep.MsgId, guildProcessApplyRep.MsgParam), MessageToast.speed.normal, "FFFFFF");
            if (guildProcessApplyRep.Tag == 1)
            {
                this.Send_CMD_GUILD_INFO_REQ(false);
            }
            this.Send_CMD_GUILD_APPLYLIST_REQ();
        }
        #endregion

        #region 逐出成员
        /// <summary>
        /// Caller's request names the member to remove.
        /// </summary>
        public void Send_CMD_GUILD_GO_TO_HELL_REQ(GuildGoToHellReq data)
        {
            SocketManager.Instance.SendMsg(PCK.GuildGoToHellReqId, data);
        }
        /// <summary>
        /// On success both the member list and guild info are re-requested, since removing a member
        /// changes both.
        /// </summary>
        private void Handle_CMD_GUILD_GO_TO_HELL_REP(byte[] _msgData)
        {
            GuildGoToHellRep guildGoToHellRep = SocketManager.ProtoBuf_Deserialize<GuildGoToHellRep>(_msgData);
            MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(guildGoToHellRep.MsgId, guildGoToHellRep.MsgParam), MessageToast.speed.normal, "FFFFFF");
            if (guildGoToHellRep.Tag == 1)
            {
                this.Send_CMD_GUILD_MEMBER_REQ();
                this.Send_CMD_GUILD_INFO_REQ(false);
            }
        }
        #endregion

        #region 公会解散
        /// <summary>
        /// The request has no body; the reply is handled in Handle_CMD_GUILD_ALL_END_REP.
        /// </summary>
        public void Send_CMD_GUILD_ALL_END_REQ()
        {
            SocketManager.Instance.SendMsg(PCK.GuildAllEndReqId);
        }
        /// <summary>
        /// On success every guild-related panel is closed before guild info is re-requested; with
        /// no guild left, that reply clears the red-dot flags.
        /// </summary>
        private void Handle_CMD_GUILD_ALL_END_REP(byte[] _msgData)
        {
            GuildGoToHellRep guildGoToHellRep = SocketManager.ProtoBuf_Deserialize<GuildGoToHellRep>(_msgData);
            MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(guildGoToHellRep.MsgId, guildGoToHellRep.MsgParam), MessageToast.speed.normal, "FFFFFF");
            if (guildGoToHellRep.Tag == 1)
            {
                GuildPanel.Close();
                GuildInvitedPlayerPanel.Close();
                GuildApplyListPanel.Close();
                this.Send_CMD_GUILD_INFO_REQ(false);
            }
        }
        #endregion

        #region 申请上报
        /// <summary>
        /// The report body is not read; any new-application report just sets the red-dot flag,
        /// which the application list reply clears when it comes back empty.
        /// </summary>
        private void Handle_CMD_GUILD_NEWAPPLY_REPORT(byte[] _msgData)
        {
            Singleton<GuildModel>.Instance.HasNewApply = true;
        }
        #endregion

        #region 公会排行榜
        /// <summary>
        /// Rank type of the most recent rank request, used to decide which GuildModel field
        /// receives the next rank reply; it starts at 1.
        /// </summary>
        int getGuildType = 1;
        /// <summary>
        /// Example: Send_CMD_GUILD_RANK_REQ() uses the default 2, so the reply is stored in
        /// guildRankRepList; passing 1 stores it in guildCaiHuRankRepList instead.
        /// </summary>
        public void Send_CMD_GUILD_RANK_REQ(int rankType = 2)
        {
            getGuildType = rankType;
            GuildRankReq guildRankReq = new GuildRankReq();
            guildRankReq.RankType = rankType;
            SocketManager.Instance.SendMsg(PCK.GuildRankReqId, guildRankReq);
        }
        /// <summary>
        /// If two rank requests of different types overlap, both replies are filed under the later
        /// type, because only the last requested type is kept.
        /// </summary>
        private void Handle_CMD_GUILD_RANK_REP(byte[] _msgData)
        {
            GuildRankRep guildRankRep = SocketManager.ProtoBuf_Deserialize<GuildRankRep>(_msgData);
            // Types other than 1 or 2 store nothing, but GuildSelecterPanel is still shown.
            if (getGuildType == 1)
            {
                Singleton<GuildModel>.Instance.guildCaiHuRankRepList = guildRankRep;
            }
            else if (getGuildType == 2)
            {
                Singleton<GuildModel>.Instance.guildRankRepList = guildRankRep;
            }
            
            GuildSelecterPanel.Show();
        }
        #endregion

        #region 创建公会
        /// <summary>
        /// Caller's request carries the new guild's settings.
        /// </summary>
        public void Send_CMD_GUILD_CREATE_REQ(GuildCreateReq data)
        {
            SocketManager.Instance.SendMsg(PCK.GuildCreateReqId, data);
        }
        /// <summary>
        /// On success guild info is requested with true so GuildPanel opens for the new guild. User
        /// info is refreshed as well, and the create panel is closed; failures only show a toast.
        /// </summary>
        private void Handle_CMD_GUILD_CREATE_REP(byte[] _msgData)
        {
            GuildCreateRep guildCreateRep = SocketManager.ProtoBuf_Deserialize<GuildCreateRep>(_msgData);
            if (guildCreateRep.Tag == 1)
            {
                this.Send_CMD_GUILD_INFO_REQ(true);
                UserInfoNet.Instance.Send();
                GuildCreatePanel.Close();
            }
            else
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(guildCreateRep.MsgId, guildCreateRep.MsgParam), MessageToast.speed.normal, "FFFFFF");
            }
        }
        #endregion

        #region 查询公会信息
        /// <summary>
        /// Caller's request carries the name being searched.
        /// </summary>
        public void Send_CMD_GUILD_SEARCH_REQ(GuildSearchReq data)
        {
            SocketManager.Instance.SendMsg(PCK.GuildSearchReqId, data);
        }
        /// <summary>
        /// A GuildId of 0 or below means no match and produces a fixed not-found toast; otherwise
        /// GuildInfoPanel shows the result.
        /// </summary>
        private void Handle_CMD_GUILD_SEARCH_REP(byte[] _msgData)
        {
            GuildSearchRep guildSearchRep = SocketManager.ProtoBuf_Deserialize<GuildSearchRep>(_msgData);
            if (guildSearchRep.GuildId <= 0)
            {
                MessageToast.Show("未查找到该公会,请确认公会名称是否输入正确", MessageToast.speed.normal, "FFFFFF");
            }
            else
            {
                GuildInfoPanel.Show(guildSearchRep);
            }
        }
        #endregion

        #region 申请入会
        /// <summary>
        /// Caller's request names the guild being applied to.
        /// </summary>
        public void Send_CMD_GUILD_APPLY_REQ(GuildApplyReq data)
        {
            SocketManager.Instance.SendMsg(PCK.GuildApplyReqId, data);
        }
        /// <summary>
        /// The outcome is shown as a toast only; no model or panel state changes here.
        /// </summary>
        private void Handle_CMD_GUILD_APPLY_REP(byte[] _msgData)
        {
            GuildApplyRep guildApplyRep = SocketManager.ProtoBuf_Deserialize<GuildApplyRep>(_msgData);
            MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(guildApplyRep.MsgId, guildApplyRep.MsgParam), MessageToast.speed.normal, "FFFFFF");
        }
        #endregion

        #region 公会新玩家上报
        /// <summary>
        /// Join notice pushed by the server, shown as a toast only.
        /// </summary>
        private void Handle_CMD_GUILD_JOIN_REPORT(byte[] _msgData)
        {
            GuildJoinReport guildJoinReport = SocketManager.ProtoBuf_Deserialize<GuildJoinReport>(_msgData);
            MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(guildJoinReport.MsgId, guildJoinReport.MsgParam), MessageToast.speed.normal, "FFFFFF");
        }
        #endregion

        #region 会长邀请上报
        /// <summary>
        /// Shows a confirm box naming the inviting guild leader and the guild. The two buttons send
        /// the invite reply with Agree false or true, both using the InviteId from this report.
        /// </summary>
        private void Handle_CMD_GUILD_INVITE_REPORT(byte[] _msgData)
        {
            GuildInviteReport guildInviteReport = SocketManager.ProtoBuf_Deserialize<GuildInviteReport>(_msgData);

            // The report object is captured by both button delegates, so the reply uses the
            // InviteId of the invite being answered even if another report arrives meanwhile.
            MessageBox.Show(YLanguage.Format("会长[2aff00ff]{0}[-]邀请您加入[e4ff00]{1}[-]公会,是否加入？",
             new object[]{  guildInviteReport.InviteUserNick,
                                                        guildInviteReport.GuildName }),
                                                        MessageBox.ButtonType.Back_Confirm,
                                                        MessageBox.Skin.Normal,
                                                        null,
                                                        null,
                                                        null,
                                                        "拒绝",
                                                        delegate (GameObject g2)
                                                        {
                                                            GuildInviteReplyReq guildInviteReplyReq = new GuildInviteReplyReq();
                                                            guildInviteReplyReq.Agree = false;
                                                            guildInviteReplyReq.InviteId = guildInviteReport.InviteId;
                                                            this.Send_CMD_GUILD_INVITE_REPLY_REQ(guildInviteReplyReq);
                                                        },
                                                        null,
                                                        "同意",
                                                        delegate (GameObject g2)
                                                        {
                                                            GuildInviteReplyReq guildInviteReplyReq = new GuildInviteReplyReq();
                                                            guildInviteReplyReq.Agree = true;
                                                            guildInviteReplyReq.InviteId = guildInviteReport.InviteId;
                                                            this.Send_CMD_GUILD_INVITE_REPLY_REQ(guildInviteReplyReq);
                                                        },
                                                        null);
        }
        /// <summary>
        /// Sends the decision built by the buttons in Handle_CMD_GUILD_INVITE_REPORT.
        /// </summary>
        public void Send_CMD_GUILD_INVITE_REPLY_REQ(GuildInviteReplyReq data)
        {
            SocketManager.Instance.SendMsg(PCK.GuildInviteReplyReqId, data);
        }
        /// <summary>
        /// On success guild info is requested, opening GuildPanel only when the player is in the
        /// lobby; elsewhere the panel is not forced open.
        /// </summary>
        private void Handle_CMD_GUILD_INVITE_REPLY_REP(byte[] _msgData)
        {
            GuildInviteReplyRep guildInviteReplyRep = SocketManager.ProtoBuf_Deserialize<GuildInviteReplyRep>(_msgData);
            MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(guildInviteReplyRep.MsgId, guildInviteReplyRep.MsgParam), MessageToast.speed.normal, "FFFFFF");
            if (guildInviteReplyRep.Tag == 1)
            {
                this.Send_CMD_GUILD_INFO_REQ(ManagerRoot.Instance.whereAmI == WhereAmI.Lobby);
            }
        }
        #endregion
        #region 公会升级
        /// <summary>
        /// The request is sent by id alone; the local req object is not passed to SendMsg.
        /// </summary>
        public void Send_GuildUpdLevelInfoReq()
        {
            GuildUpdLevelInfoReq req = new GuildUpdLevelInfoReq();
            SocketManager.Instance.SendMsg(PCK.GuildUpdLevelInfoReqId);
        }
        /// <summary>
        /// The reply goes straight to GuildUpLevel.Show without being cached in GuildModel.
        /// </summary>
        private void Handle_GuildUpdLevelInfoRepId(byte[] _data)
        {
            GuildUpdLevelInfoRep rep = SocketManager.ProtoBuf_Deserialize<GuildUpdLevelInfoRep>(_data);
            GuildUpLevel.Show(rep);
        }
        #endregion

        #region 公会升级
        /// <summary>
        /// The upgrade request is sent by id alone; the local req object is not passed to SendMsg.
        /// </summary>
        public void Send_GuildUpdLevelReq()
        {
            GuildUpdLevelReq req = new GuildUpdLevelReq();
            SocketManager.Instance.SendMsg(PCK.GuildUpdLevelReqId);
        }
        /// <summary>
        /// Success re-requests the upgrade info and the guild info so both the upgrade view and
        /// GuildPanel show the new level; this reply uses MsgID rather than MsgId.
        /// </summary>
        private void Handle_GuildUpdLevelRepId(byte[] _data)
        {
            GuildUpdLevelRep rep = SocketManager.ProtoBuf_Deserialize<GuildUpdLevelRep>(_data);
            if (rep.Tag == 1)
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(rep.MsgID, rep.MsgParam), MessageToast.speed.normal, "FFFFFF");
                Send_GuildUpdLevelInfoReq();
                this.Send_CMD_GUILD_INFO_REQ(false);
            }
            else
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(rep.MsgID, rep.MsgParam), MessageToast.speed.normal, "FFFFFF");
            }
        }
        #endregion

        #region 请求公会商城列表
        /// <summary>
        /// The reply is handed to GuildPanel.ShowMall.
        /// </summary>
        public void Send_GuildMallGoodsListReq()
        {
            GuildMallGoodsListReq req = new GuildMallGoodsListReq();
            SocketManager.Instance.SendMsg(PCK.GuildMallGoodsListReqId, req);
        }
        /// <summary>
        /// The mall list is passed to the panel without being stored in GuildModel.
        /// </summary>
        private void Handle_GuildMallGoodsListRepId(byte[] _data)
        {
            GuildMallGoodsListRep rep = SocketManager.ProtoBuf_Deserialize<GuildMallGoodsListRep>(_data);
            GuildPanel.ShowMall(rep);
        }
        #endregion

        #region 请购买
        /// <summary>
        /// cellID picks the mall cell to buy from.
        /// </summary>
        public void Send_GuildMallBuyGoodsReq(int cellID)
        {
            GuildMallBuyGoodsReq req = new GuildMallBuyGoodsReq();
            req.CellID = cellID;
            SocketManager.Instance.SendMsg(PCK.GuildMallBuyGoodsReqId, req);
        }
        /// <summary>
        /// A purchase success refreshes the mall, guild info, bag and user info, since it can
        /// change goods, guild values, items and currency.
        /// </summary>
        private void Handle_GuildMallBuyGoodsRepId(byte[] _data)
        {
            GuildMallBuyGoodsRep rep = SocketManager.ProtoBuf_Deserialize<GuildMallBuyGoodsRep>(_data);
            if (rep.Tag == 1)
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(rep.MsgID, rep.MsgParam), MessageToast.speed.normal, "FFFFFF");
                Send_GuildMallGoodsListReq();
                this.Send_CMD_GUILD_INFO_REQ(false);
                BagNet.Instance.Send_GetUserBagReq();
                UserInfoNet.Instance.Send();
            }
            else
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(rep.MsgID, rep.MsgParam), MessageToast.speed.normal, "FFFFFF");
            }

        }
        #endregion

        #region 公会商城刷新
        /// <summary>
        /// refreshType is passed to the server unchanged.
        /// </summary>
        public void Send_GuildMallRefreshReq(int refreshType)
        {
            GuildMallRefreshReq req = new GuildMallRefreshReq();
            req.RefreshType = refreshType;
            SocketManager.Instance.SendMsg(PCK.GuildMallRefreshReqId, req);
        }
        /// <summary>
        /// Same follow-up requests as a purchase on success; on failure only the server message is
        /// shown.
        /// </summary>
        private void Handle_GuildMallRefreshRepId(byte[] _data)
        {
            GuildMallRefreshRep rep = SocketManager.ProtoBuf_Deserialize<GuildMallRefreshRep>(_data);
            if (rep.Tag == 1)
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(rep.MsgID, rep.MsgParam), MessageToast.speed.normal, "FFFFFF");
                Send_GuildMallGoodsListReq();
                this.Send_CMD_GUILD_INFO_REQ(false);
                BagNet.Instance.Send_GetUserBagReq();
                UserInfoNet.Instance.Send();
            }
            else
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(rep.MsgID, rep.MsgParam), MessageToast.speed.normal, "FFFFFF");
            }
        }
        #endregion

        #region 购买格子
        /// <summary>
        /// cellIndex picks the mall cell to unlock.
        /// </summary>
        public void Send_GuildMallBuyCellReq(int cellIndex)
        {
            GuildMallBuyCellReq req = new GuildMallBuyCellReq();
            req.CellIndex = cellIndex;
            SocketManager.Instance.SendMsg(PCK.GuildMallBuyCellReqId, req);
        }
        /// <summary>
        /// Buying a cell refreshes the same four sources as a purchase on success.
        /// </summary>
        private void Handle_GuildMallBuyCellRepId(byte[] _data)
        {
            GuildMallBuyCellRep rep = SocketManager.ProtoBuf_Deserialize<GuildMallBuyCellRep>(_data);
            if (rep.Tag == 1)
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(rep.MsgID, rep.MsgParam), MessageToast.speed.normal, "FFFFFF");
                Send_GuildMallGoodsListReq();
                this.Send_CMD_GUILD_INFO_REQ(false);
                BagNet.Instance.Send_GetUserBagReq();
                UserInfoNet.Instance.Send();
            }
            else
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(rep.MsgID, rep.MsgParam), MessageToast.speed.normal, "FFFFFF");
            }
        }
        #endregion

        #region 请求公会任务列表
        /// <summary>
        /// The request is sent by id alone; the reply opens the task view inside GuildPanel.
        /// </summary>
        public void Send_GuildTaskInfoReq()
        {
            GuildTaskInfoReq req = new GuildTaskInfoReq();
            SocketManager.Instance.SendMsg(PCK.GuildTaskInfoReqId);
        }
        /// <summary>
        /// The task list is passed to GuildPanel.ShowTask without being cached.
        /// </summary>
        private void Handle_GuildTaskInfoRepId(byte[] _data)
        {
            GuildTaskInfoRep rep = SocketManager.ProtoBuf_Deserialize<GuildTaskInfoRep>(_data);
            GuildPanel.ShowTask(rep);
        }
        #endregion

        #region 刷新任务
        /// <summary>
        /// The request is sent by id alone, without the local req object.
        /// </summary>
        public void Send_GuildTaskRefreshReq()
        {
            GuildTaskRefreshReq req = new GuildTaskRefreshReq();
            SocketManager.Instance.SendMsg(PCK.GuildTaskRefreshReqId);
        }
        /// <summary>
        /// Success reloads the task list along with guild info, bag and user info, since the
        /// refresh may have cost currency.
        /// </summary>
        private void Handle_GuildTaskRefreshRepId(byte[] _data)
        {
            GuildTaskRefreshRep rep = SocketManager.ProtoBuf_Deserialize<GuildTaskRefreshRep>(_data);
            if (rep.Tag == 1)
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(rep.MsgID, rep.MsgParam), MessageToast.speed.normal, "FFFFFF");
                Send_GuildTaskInfoReq();
                this.Send_CMD_GUILD_INFO_REQ(false);
                BagNet.Instance.Send_GetUserBagReq();
                UserInfoNet.Instance.Send();
            }
            else
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(rep.MsgID, rep.MsgParam), MessageToast.speed.normal, "FFFFFF");
            }
        }
        #endregion

        #region 请求领取任务奖励
        /// <summary>
        /// taskID names the task whose reward is claimed.
        /// </summary>
        public void Send_GuildTaskGetRewardReq(int taskID)
        {
            GuildTaskGetRewardReq req = new GuildTaskGetRewardReq();
            req.TaskID = taskID;
            SocketManager.Instance.SendMsg(PCK.GuildTaskGetRewardReqId, req);
        }
        /// <summary>
        /// Success shows the reward list in OpenGift, then refreshes tasks, guild info, bag and
        /// user info so the new items and the cleared reward appear.
        /// </summary>
        private void Handle_GuildTaskGetRewardRepId(byte[] _data)
        {
            GuildTaskGetRewardRep rep = SocketManager.ProtoBuf_Deserialize<GuildTaskGetRewardRep>(_data);
            if (rep.Tag == 1)
            {
                OpenGift.Show(rep.RewardList, new Vector3(), OpenGift.TitleType.normol, string.Empty, 0, null, "领 取");
                Send_GuildTaskInfoReq();
                this.Send_CMD_GUILD_INFO_REQ(false);
                BagNet.Instance.Send_GetUserBagReq();
                UserInfoNet.Instance.Send();
            }
            else
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(rep.MsgID, rep.MsgParam), MessageToast.speed.normal, "FFFFFF");
            }
        }
        #endregion

        #region 领取累计贡献奖励
        /// <summary>
        /// gongXian is passed as GongXianNum, the accumulated contribution tier being claimed.
        /// </summary>
        public void Send_GuildLeijiGXRewardGetReq(int gongXian)
        {
            GuildLeijiGXRewardGetReq req = new GuildLeijiGXRewardGetReq();
            req.GongXianNum = gongXian;
            SocketManager.Instance.SendMsg(PCK.GuildLeijiGxrewardGetReqId, req);
        }
        /// <summary>
        /// Same refresh chain as a task reward on success, but a failure is shown in a modal
        /// MessageBox rather than a toast.
        /// </summary>
        private void Handle_GuildLeijiGxrewardGetRepId(byte[] _data)
        {
            GuildLeijiGXRewardGetRep rep = SocketManager.ProtoBuf_Deserialize<GuildLeijiGXRewardGetRep>(_data);
            if (rep.Tag == 1)
            {
                OpenGift.Show(rep.RewardList, new Vector3(), OpenGift.TitleType.normol, string.Empty, 0, null, "领 取");
                Send_GuildTaskInfoReq();
                this.Send_CMD_GUILD_INFO_REQ(false);
                BagNet.Instance.Send_GetUserBagReq();
                UserInfoNet.Instance.Send();
            }
            else
            {
                MessageBox.Show(Singleton<CfgModel>.Instance.GetErrMsg(rep.MsgID, rep.MsgParam));
            }
        }
        #endregion

        #region 本周公会贡献排行榜 
        /// <summary>
        /// The request is sent by id alone, without the local req object.
        /// </summary>
        public void Send_GuildGongXianWeekRankReq()
        {
            GuildGongXianWeekRankReq req = new GuildGongXianWeekRankReq();
            SocketManager.Instance.SendMsg(PCK.GuildGongXianWeekRankReqId);
        }
        /// <summary>
        /// Copies the reply's Lst into a new List before passing it to GuildGongXian.Show, so the
        /// view receives a plain List rather than the reply's collection.
        /// </summary>
        private void Handle_GuildGongXianWeekRankRepId(byte[] _data)
        {
            GuildGongXianWeekRankRep rep = SocketManager.ProtoBuf_Deserialize<GuildGongXianWeekRankRep>(_data);
            List<GuildGongXianWeekRankInfo> list = new List<GuildGongXianWeekRankInfo>();
            for (int i = 0; i < rep.Lst.Count; i++)
            {
                list.Add(rep.Lst[i]);
            }
            GuildGongXian.Show(list);
        }
        #endregion
        #region 公会升级可升级、奖励可领取 上报
        /// <summary>
        /// Type 1 sets the can-upgrade flag and type 2 the task-reward flag; other types set
        /// neither. The red-dot change event is posted with 1 in every case, so listeners re-read
        /// both flags from GuildModel.
        /// </summary>
        private void Handle_GuildLevelUpdReadyReportId(byte[] _data)
        {
            GuildLevelUpdReadyReport rep = SocketManager.ProtoBuf_Deserialize<GuildLevelUpdReadyReport>(_data);
            if (rep.Type == 1)
            {
                Singleton<GuildModel>.Instance.CanUpLevel = true;
            }
            else if (rep.Type == 2)
            {
                Singleton<GuildModel>.Instance.HasTaskReward = true;
            }
            MessageCenter.Instance.PostEvent(eGameLogicEventType.GuildRedDotStatusChange, 1);
        }
        #endregion
    }
}
