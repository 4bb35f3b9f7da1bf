/*
 * Guild reply and report handlers that override nothing. Each inherits the empty ProcAbs.Handle,
 * so a package given to any of them is not read and changes no state.
 */
using Demo.Common.Controller;

namespace Demo.Common.Guild
{
    public class Handle_CMD_GUILD_ALLOWAPPLY_UPD_REP : ProcAbs { }
    public class Handle_CMD_GUILD_ALL_END_REP : ProcAbs { }
    public class Handle_CMD_GUILD_APPLYLIST_REP : ProcAbs { }
    public class Handle_CMD_GUILD_APPLYMUL_UPD_REP : ProcAbs { }
    public class Handle_CMD_GUILD_APPLYVIP_UPD_REP : ProcAbs { }
    public class Handle_CMD_GUILD_APPLY_REP : ProcAbs { }
    public class Handle_CMD_GUILD_CREATE_REP : ProcAbs { }
    public class Handle_CMD_GUILD_GO_TO_HELL_REP : ProcAbs { }
    public class Handle_CMD_GUILD_INVITE_REP : ProcAbs { }
    public class Handle_CMD_GUILD_INVITE_REPLY_REP : ProcAbs { }
    /// <summary>
    /// The REPORT classes here are empty in exactly the same way as the REP ones around them.
    /// </summary>
    public class Handle_CMD_GUILD_INVITE_REPORT : ProcAbs { }
    public class Handle_CMD_GUILD_INVITE_RESULT_REPORT : ProcAbs { }
    public class Handle_CMD_GUILD_JOIN_REPORT : ProcAbs { }
    public class Handle_CMD_GUILD_NEWAPPLY_REPORT : ProcAbs { }
    public class Handle_CMD_GUILD_PROCESS_APPLY_REP : ProcAbs { }
    public class Handle_CMD_GUILD_RANK_REP : ProcAbs { }
    public class Handle_CMD_GUILD_SEARCH_REP : ProcAbs { }
    public class Handle_CMD_GUILD_XUANYAN_UPD_REP : ProcAbs { }
}
