/*
 * Holds the player's extra-info reply and updates its current cannon, posting UserCurrentCannon
 * when it changes.
 */
using Msg;
using SOLMEREN;
namespace SOLMEREN.UserInfo
{
    public class UserInfoMoreModel : Singleton<UserInfoMoreModel>
    {
        public UserMoreInfoRep UserMoreInfo = null;

        public void ChangeCurCannon(int cannonId)
        {
            UserMoreInfo.CurCannon = cannonId;
            MessageCenter.Instance.PostEvent(eGameLogicEventType.UserCurrentCannon);
        }
    }
}
