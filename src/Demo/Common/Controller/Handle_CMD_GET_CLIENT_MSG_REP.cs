/*
 * Caches server-sent client messages in a static table. Handle stores the text of each decoded
 * ClientMsg under its id, and getMSG reads an entry back, optionally formatted.
 */
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Network;

namespace Demo.Common.Controller
{    
    public class Handle_CMD_GET_CLIENT_MSG_REP : ProcAbs
    {
		// 消息防止重复，统一为字典记录
		private static Dictionary<int, string> msg = new Dictionary<int, string>();

        public Handle_CMD_GET_CLIENT_MSG_REP() { }

        public override void Handle(NetPackage np)
        {
            List<ClientMsg> _list = NetUtil.BytesToStructs<ClientMsg>(np.GetContent(), 0, typeof(ClientMsg));
			for (int i = 0; i < _list.Count; i++)
			{
				// A repeated id overwrites the earlier text, where Add would throw.
				msg[_list[i].id] = _list[i].msg;
			}
        }
		// 读取服务器对应ID的消息
		public static string getMSG(int id, string[] replace = null)
		{
			string s = string.Empty;
			// An id with no entry yields an empty string.
			if (msg.ContainsKey(id))
			{
				s = msg[id];
			}
			if (replace != null)
			{
				// For example, "{0} coins" with ["5"] gives "5 coins".
				s = string.Format(s, replace);
			}

			return s;
		}
	}
}
