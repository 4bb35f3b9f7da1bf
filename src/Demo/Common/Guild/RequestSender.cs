/*
 * Static senders for guild commands. Each passes a Message_First_CMD id to
 * NetUtil.SendGameRequest, adding a payload struct when the command takes one. The methods keep no
 * state of their own, except the guild info request, which first records needShowGuild on
 * GuildModel.
 */
using Demo.Common.Network;
using Demo.Lib;

namespace Demo.Common.Guild
{
    public class RequestSender
    {
        public static void Send_CMD_GUILD_INFO_REQ(bool needShow)
        {
            // The flag is stored before the request goes out, so it is already in place before any
            // reply can arrive. A later call overwrites it.
            GuildModel.Instance.needShowGuild = needShow;
            NetUtil.SendGameRequest(Message_First_CMD.CMD_GUILD_INFO_REQ);
        }

        public static void Send_CMD_GUILD_ALL_END_REQ()
        {
            NetUtil.SendGameRequest(Message_First_CMD.CMD_GUILD_ALL_END_REQ);
        }

        public static void Send_CMD_GUILD_ALLOWAPPLY_UPD_REQ(AllowApplyUpdReq req)
        {
            NetUtil.SendGameRequest(Message_First_CMD.CMD_GUILD_ALLOWAPPLY_UPD_REQ, req);
        }

        public static void Send_CMD_GUILD_APPLY_REQ(GuildApplyReq req)
        {
            NetUtil.SendGameRequest(Message_First_CMD.CMD_GUILD_APPLY_REQ, req);
        }

        public static void Send_CMD_GUILD_APPLYLIST_REQ()
        {
            NetUtil.SendGameRequest(Message_First_CMD.CMD_GUILD_APPLYLIST_REQ);
        }

        public static void Send_CMD_GUILD_APPLYMUL_UPD_REQ(ApplyMulUpdReq req)
        {
            NetUtil.SendGameRequest(Message_First_CMD.CMD_GUILD_APPLYMUL_UPD_REQ, req);
        }

        /// <summary>
        /// Get and save send the same CommonItemNum payload; only the command id differs between
        /// the two.
        /// </summary>
        public static void Send_CMD_GUILD_CANGKU_ITEM_GET_REQ(CommonItemNum req)
        {
            NetUtil.SendGameRequest(Message_First_CMD.CMD_GUILD_CANGKU_ITEM_GET_REQ, req);
        }

        public static void Send_CMD_GUILD_CANGKU_ITEM_SAVE_REQ(CommonItemNum req)
        {
            NetUtil.SendGameRequest(Message_First_CMD.CMD_GUILD_CANGKU_ITEM_SAVE_REQ, req);
        }

        public static void Send_CMD_GUILD_CANGKU_REQ()
        {
            NetUtil.SendGameRequest(Message_First_CMD.CMD_GUILD_CANGKU_REQ);
        }

        /// <summary>
        /// Exit, member list, rank and the other argument-free senders send the command id alone.
        /// </summary>
        public static void Send_CMD_GUILD_EXIT_REQ()
        {
            NetUtil.SendGameRequest(Message_First_CMD.CMD_GUILD_EXIT_REQ);
        }

        public static void Send_CMD_GUILD_GO_TO_HELL_REQ(GuildGotoHellReq req)
        {
            NetUtil.SendGameRequest(Message_First_CMD.CMD_GUILD_GO_TO_HELL_REQ, req);
        }

        public static void Send_CMD_GUILD_INVITE_REQ(GuildInviteReq req)
        {
            NetUtil.SendGameRequest(Message_First_CMD.CMD_GUILD_INVITE_REQ, req);
        }

        public static void Send_CMD_GUILD_MEMBER_REQ()
        {
            NetUtil.SendGameRequest(Message_First_CMD.CMD_GUILD_MEMBER_REQ);
        }

        public static void Send_CMD_GUILD_PROCESS_APPLY_REQ(GuildProcApplyReq req)
        {
            NetUtil.SendGameRequest(Message_First_CMD.CMD_GUILD_PROCESS_APPLY_REQ, req);
        }

        public static void Send_CMD_GUILD_RANK_REQ()
        {
            NetUtil.SendGameRequest(Message_First_CMD.CMD_GUILD_RANK_REQ);
        }

        /// <summary>
        /// The search name and the xuanyan text each travel in a 30-character buffer, so at most 29
        /// characters of them survive marshalling.
        /// </summary>
        public static void Send_CMD_GUILD_SEARCH_REQ(GuildSearchReq req)
        {
            NetUtil.SendGameRequest(Message_First_CMD.CMD_GUILD_SEARCH_REQ, req);
        }

        public static void Send_CMD_GUILD_XUANYAN_UPD_REQ(XuanyanUpdReq req)
        {
            NetUtil.SendGameRequest(Message_First_CMD.CMD_GUILD_XUANYAN_UPD_REQ, req);
        }
    }
}
