/*
 * Handles the ZHUANPAN result reply by only logging an error saying the zhuanpan has been deleted;
 * it never reads the packet's content.
 */
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;
using LitJson;
using Demo.Buyu.View;
using Demo.Common.View;

namespace Demo.Common.Controller
{    
    public  class Handle_CMD_ACTIVITY_ZHUANPAN_RESULT_REP : ProcAbs
    {
        public Handle_CMD_ACTIVITY_ZHUANPAN_RESULT_REP()
        {
        }
        public override void Handle(NetPackage np)
        {
            DebugLog.Error("转盘已经被删了 zhuanpan has been deleted");
        }
    }
}
