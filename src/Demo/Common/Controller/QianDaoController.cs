/*
 * Sends CMD_SIGNUP_USERSIGN_REQ through NetUtil with no payload and returns at once.
 */
using Demo.Common.Network;
using Demo.Lib;

namespace Demo.Common.Controller
{
    public class QianDaoController
    {
        public static void Send_CMD_SIGNUP_USERSIGN_REQ()
        {
            NetUtil.SendGameRequest(Message_First_CMD.CMD_SIGNUP_USERSIGN_REQ);
        }
    }
}
