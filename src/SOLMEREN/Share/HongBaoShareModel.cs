/*
 * Holds a share status reply and a flag for whether it was shown.
 */
using Msg;
namespace SOLMEREN.Share
{
    public class HongBaoShareModel : Singleton<HongBaoShareModel>
    {
        public Msg.ShareStatusRep ShareStatusData;

        //是否展示了
        public bool isShow = false;
    }
}
