/*
 * Holds the current player's id, nickname, avatar and gold in one lazily created instance, filled
 * from server user records. Gold is not stored here: it reads and writes UserInfo.Role.Gold, so
 * both models always see the same value.
 */
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.ForestBall.Network;

namespace Demo.ForestBall.Model
{
    class User
    {
        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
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

        public uint Id;
        public string Nick;
        public uint AvatarId;
        public long Gold
        {
            get
            {
                return UserInfo.Role.Gold;
            }
            set
            {
                UserInfo.Role.Gold = value;
            }
        }


        private static User _role = null;

        public User()
        {

        }

        /// <summary>
        /// Copies every field, zeros included.
        /// </summary>
        public void SetUserInfo(XYXUserInfo userInfo)
        {
            Id = userInfo.userId;
            AvatarId = userInfo.headImg;
            Gold = userInfo.gold;
            Nick = userInfo.nick;
        }

        /// <summary>
        /// Partial update: a zero id, avatar or gold, or an empty nickname, keeps the current
        /// value. So a reported gold of 0 leaves gold unchanged, while SetUserGold sets it
        /// unconditionally.
        /// </summary>
        public void SetUserInfo(UserCommonInfo userInfo)
        {
            if (userInfo.userId != 0)
            {
                Id = userInfo.userId;
            }
            if (userInfo.avatar != 0)
            {
                AvatarId = userInfo.avatar;
            }

            if (userInfo.gold != 0)
            {
                Gold = userInfo.gold;
            }
            if (userInfo.nickName.Length > 0)
            {
                Nick = userInfo.nickName;
            }
        }


        public void SetUserGold(long gold)
        {
            Gold = gold;
        }
    }
}
