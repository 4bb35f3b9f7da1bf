/*
 * Plain two-int struct in default sequential layout, eight bytes.
 */
namespace Demo.Common.Network
{
    //场次信息
    public struct GSState
    {
        public int serverid;            //场次id
        public int serversmalltype;     //服务器类型
    }
}
