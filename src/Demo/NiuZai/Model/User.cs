/*
 * Holds the current player's id, nickname, avatar id and gold for this game, filled from two kinds
 * of server user records. Role is a lazily created shared instance. Gold keeps no value of its
 * own: it reads and writes UserInfo.Role.Gold, so changes made here or through UserInfo are seen
 * by both.
 */
using UnityEngine;
using Demo.NiuZai.Network;
using LitJson;
using Demo.Lib;
using Demo.Common.Network;
using Demo.NiuZai;
using Demo.Common.Model;

namespace Demo.NiuZai.Model
{
    class User
    {
        public int Id;

        private static User _role = null;
        public static User Role { 
            get {
                if (_role == null) {
                    _role = new User();
                }
                return _role;
            }
        }
        public long Gold
        {
            get {
                return UserInfo.Role.Gold;
            }

            set {
                UserInfo.Role.Gold = value;
            }
        }
        public string Nick;
        public int AvatarId;

        public void SetUserInfo(XYXUserInfo userInfo)
        {
            this.Id = userInfo.userId;
            this.AvatarId = userInfo.headImg;
            this.Gold = userInfo.gold;
            this.Nick = userInfo.nick;
        }

        /// <summary>
        /// Only id and gold come from this record; Nick and AvatarId keep whatever the other
        /// overload last set.
        /// </summary>
        public void SetUserInfo(UserCommonInfo userInfo)
        {
            this.Id = (int)userInfo.userId;
            this.Gold = userInfo.gold;
        }

        public void SetUserGold(long gold)
        {
            this.Gold = gold;
        }

    }
}
