/*
 * Holds a client message's id, text and module, and derives Name from the id, e.g. id 12 gives
 * "ClientMsg_12".
 */
using SOLMEREN.Common;

namespace SOLMEREN.Common
{
    public struct MessageStruct
    {
        public int Id;
        public string MSG;
        public string Module;
        public string Name;

        public MessageStruct(int id, string msg, string module)
        {
            this.Id = id;
            this.MSG = msg;
            this.Module = module;
            this.Name = "ClientMsg_" + id;
        }
    }
}
