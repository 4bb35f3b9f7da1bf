/*
 * Decodes the item info reply into ItemInfo structs and stores them with Items.setItemList, then
 * asks the server for the bag items.
 */
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;
using LitJson;
using Demo.Buyu.View;
using Demo.Common.View;

namespace Demo.Common.Controller
{
    public class Handle_CMD_GET_ITEMINFO_REP : ProcAbs
    {
        public Handle_CMD_GET_ITEMINFO_REP()
        {
        }
        public override void Handle(NetPackage np)
        {      
            DebugLog.Info("接受物品信息");
            List<ItemInfo> itemInfos = NetUtil.BytesToStructs<ItemInfo>(np.GetContent(), 0, typeof(ItemInfo));
            Items.setItemList(itemInfos);
            // This request is sent only after the item list has been stored.
            PackSender.Send_CMD_GET_BAGITEM_REQ();

       
                // The comparison is an exact, case-sensitive string match, so only that getsdkSP
                // value also sends Send_CMD_QQ_LANZUAN_USERINFO_REQ.
                if (SdkConnect.SdkOthers.getsdkSP()=="tencentPC")
                {
                     PackSender.Send_CMD_QQ_LANZUAN_USERINFO_REQ();
                }
        }
    }
}
