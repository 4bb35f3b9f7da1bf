/*
 * Holds a share status reply for other code to read.
 */
using Msg;
namespace SOLMEREN.Share
{
    public class ShareModel : Singleton<ShareModel>
    {
        public Msg.ShareStatusRep ShareStatusData;
    }
}
