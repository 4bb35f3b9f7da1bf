/*
 * Handles the reply to storing an item in the guild CangKu and runs the same steps as the get
 * handler. On success it shows a message box, closes Window_GuildSeveGetItem, registers the
 * RefreshGuildCangKu callback and re-requests the bag; on failure it toasts the server's reason.
 */
using Demo.Common.Controller;
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Lib;
using System.Collections.Generic;
using UnityEngine;

namespace Demo.Common.Guild
{
    public class Handle_CMD_GUILD_CANGKU_ITEM_SAVE_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            ResultResponse rep = NetUtil.BytesToStruct<ResultResponse>(np.GetContent());
            if (rep.isSuccessed)
            {
                MessageBox.Show("提示", rep.reason, 2, "返 回", null, null, "确 认");
                Window_GuildSeveGetItem.Close();
                Singleton<DragonBall>.Instance.AddConfig("RefreshGuildCangKu", new List<int> { 5031 }, () =>
                {
                    RequestSender.Send_CMD_GUILD_CANGKU_REQ();

                });
                PackSender.Send_CMD_GET_BAGITEM_REQ();
            }
            else
            {
                MessageToast.Show(rep.reason);
            }
        }
    }
}
