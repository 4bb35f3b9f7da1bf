/*
 * Logs that the bank log reply arrived, then decodes its content from offset 0 into a local list
 * of BankLog structs inside Handle.
 */
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;

namespace Demo.Common.Controller
{
    public class Handle_CMD_BANK_GETLOG_REP : ProcAbs
    {
        public Handle_CMD_BANK_GETLOG_REP()
        {
        }
        public override void Handle(NetPackage np)
        {
            DebugLog.Info("银行记录的返回");
            List<BankLog> bankLogs = NetUtil.BytesToStructs<BankLog>(np.GetContent(), 0, typeof(BankLog));         
        }
    }

}
