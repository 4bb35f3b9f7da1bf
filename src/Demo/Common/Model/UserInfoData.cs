/*
 * Keeps a static map from player id to UserInfo, shared by all callers; Remove drops one entry and
 * does nothing when the id is absent.
 */
using System.Collections.Generic;
using Demo.Common.View;

namespace Demo.Common.Model
{
    /// <summary>
    /// 用户数据
    /// </summary> 
    class UserInfoData
    {
        public static Dictionary<uint, UserInfo> UserMap = new Dictionary<uint, UserInfo>();
        public static void Remove(uint playerId)
        {
            if (UserMap.ContainsKey(playerId))
            {
                UserMap.Remove(playerId);
            }
        }
    }
}
