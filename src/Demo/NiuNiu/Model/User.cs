/*
 * Holds the NiuNiu player's id, nick and avatar in a lazily created singleton. Gold reads and
 * writes through to the common user model, so both models share one balance.
 */
using Demo.NiuNiu.Network;

namespace Demo.NiuNiu.Model
{
    class User
    {
        private static User _role = null;

        public int Id;
        public string Nick;
        public int AvatarId;
        public long Gold
        {
            get { return Demo.Common.Model.UserInfo.Role.Gold; }
            set { Demo.Common.Model.UserInfo.Role.Gold = value; }
        }

        public static User Role
        {
            get
            {
                if (_role == null)
                {
                    _role = new User();
                }
                return _role;
            }
        }

        public void SetUserInfo(XYXUserInfo userInfo)
        {
            Id = userInfo.userId;
            AvatarId = userInfo.headImg;
            Gold = userInfo.gold;
            Nick = userInfo.nick;
        }

        /// <summary>
        /// The common form carries only id and gold here, so nick and avatar keep their previous
        /// values.
        /// </summary>
        public void SetUserInfo(Common.Network.UserCommonInfo userInfo)
        {
            Id = (int)userInfo.userId;
            Gold = userInfo.gold;
        }
    }
}
