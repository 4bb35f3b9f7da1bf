/*
 * Keeps one lazily created user for this game, reached through Role. Id, Nick and AvatarId are
 * stored here. Gold is not stored here: it reads and writes Demo.Common.Model.UserInfo.Role.Gold,
 * so common code sees any change. The XYXUserInfo overload of SetUserInfo fills all four values.
 * The UserCommonInfo overload sets only Id (cast to int) and Gold.
 */
namespace Demo.ShuiHuZhuan.Model
{
    class User
    {
        public int Id;
        public string Nick;
        public int AvatarId;

        private static User _role = null;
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
        public long Gold
        {
            get
            {
                return Demo.Common.Model.UserInfo.Role.Gold;
            }
            set
            {
                Demo.Common.Model.UserInfo.Role.Gold = value;
            }
        }
        public void SetUserInfo(Network.XYXUserInfo userInfo)
        {
            Id = userInfo.userId;
            AvatarId = userInfo.headImg;
            Gold = userInfo.gold;
            Nick = userInfo.nick;
        }

        public void SetUserGold(long gold)
        {
            Gold = gold;
        }
        public void SetUserInfo(Demo.Common.Network.UserCommonInfo userInfo)
        {
            Id = (int)userInfo.userId;
            Gold = userInfo.gold;
        }
    }
}
