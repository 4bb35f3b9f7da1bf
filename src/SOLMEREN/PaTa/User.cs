/*
 * Lazily created single User for the PaTa code. Its Gold and ZuanShi properties store nothing
 * themselves: they read and write Money1 and Money2 of the shared UserInfoModel, so setting them
 * changes the player's global user info.
 */
using UnityEngine;
using SOLMEREN;

using SOLMEREN.Common.Model;
using SOLMEREN.UserInfo;

namespace SOLMEREN.PaTa
{
    internal class User
    {
        public int Id;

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

        /// <summary>
        /// 当前持有金币
        /// </summary>
        public long Gold
        {
            get { return Singleton<UserInfo.UserInfoModel>.Instance.UserInfo.Money1; }
            set { Singleton<UserInfo.UserInfoModel>.Instance.UserInfo.Money1 = value; }
        }

        /// <summary>
        /// 当前持有钻石
        /// </summary>
        public long ZuanShi
        {
            get { return Singleton<UserInfo.UserInfoModel>.Instance.UserInfo.Money2; }
            set { Singleton<UserInfo.UserInfoModel>.Instance.UserInfo.Money2 = value; }
        }
    }
}
