/*
 * Holds the tower-mode player's id, lock-on state and bullet type in a lazily created shared
 * instance. Gold and ZuanShi store nothing here: they read and write the common UserInfo.Role, so
 * changes show up in both places.
 */
using Demo.Common.Network;

namespace Demo.PaTa.Model
{
	class User
	{
		public int Id;

		public bool IsLocked;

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
			set
			{
                Demo.Common.Model.UserInfo.Role.Gold = value;
			}

			get
			{
                return Demo.Common.Model.UserInfo.Role.Gold;
			}
		}

		public long ZuanShi
		{
			set
			{
                Demo.Common.Model.UserInfo.Role.shell = value;
			}
			get
			{
                return Demo.Common.Model.UserInfo.Role.shell;
			}
		}

        public int readyDanTouType;

		public int lockFishId = 0;
		public int cacheLockFishId = -1;

		public void SetUserInfo(Demo.PaTa.Network.UserInfo userInfo)
		{
			Id = userInfo.userId;
			Gold = userInfo.gold;
			ZuanShi = userInfo.zuanshi;
		}

		public void SetUserInfo(Demo.Common.Network.UserCommonInfo userInfo)
		{
			// Casts the id to int, and this overload leaves ZuanShi unchanged.
			Id = (int)(userInfo.userId);
			Gold = userInfo.gold;
		}

		public void SetUserGold(long gold)
		{
			Gold = gold;
		}
    }
}
