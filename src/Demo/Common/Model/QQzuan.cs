/*
 * Resolves the sprite names for another user's badges, caching server replies per user id. Callers
 * are served either at once or after the reply arrives. The channel id from SdkOthers.getCpsID
 * selects the blue (0x16) or yellow (0x18) info, and any other value yields empty names straight
 * away. On a cache miss, getZuanSpriteName queues a callback or setSprite queues a UISprite, and
 * then a request is sent. setLanZuanInfo or setHuangZuanInfo stores the reply, feeds every queued
 * callback and sprite for that user, and drops the queues. Each result is a level badge name and a
 * year badge name, either of which may be empty.
 */
namespace Demo.Common.Model
{
    using Demo.Common.Network;
    using SdkConnect;
    using System.Collections.Generic;
    using UnityEngine;

    internal class QQzuan
    {
        /// <summary>
        /// Replies are cached by user id and never removed here, so later lookups for that user
        /// skip the request.
        /// </summary>
        public static Dictionary<uint, OtherUserLanZuanInfo> UserLanZuanInfo = new Dictionary<uint, OtherUserLanZuanInfo>();
        public static Dictionary<uint, OtherUserHuangZuanInfo> UserHuangZuanInfo = new Dictionary<uint, OtherUserHuangZuanInfo>();
        /// <summary>
        /// Pending callbacks and sprites wait here per user for a reply, and each list is removed
        /// by the matching set*Info call.
        /// </summary>
        public static Dictionary<uint, List<FinishGetZuanDelegate>> FinishGetZuanCallBack = new Dictionary<uint, List<FinishGetZuanDelegate>>();
        public static Dictionary<uint, List<UISprite>> FinishGetZuanUISprite = new Dictionary<uint, List<UISprite>>();

        private static void addFinishGetZuanCallBack(uint userId, FinishGetZuanDelegate func)
        {
            // A list is created on first use. The write-back matters only for that new list, since
            // an existing list is changed in place.
            List<FinishGetZuanDelegate> list = new List<FinishGetZuanDelegate>();
            if (FinishGetZuanCallBack.ContainsKey(userId))
            {
                list = FinishGetZuanCallBack[userId];
            }
            list.Add(func);
            FinishGetZuanCallBack[userId] = list;
        }

        private static void addFinishGetZuanUISprite(uint userId, UISprite us)
        {
            List<UISprite> list = new List<UISprite>();
            if (FinishGetZuanUISprite.ContainsKey(userId))
            {
                list = FinishGetZuanUISprite[userId];
            }
            list.Add(us);
            FinishGetZuanUISprite[userId] = list;
        }

        public static void getZuanSpriteName(uint userId, FinishGetZuanDelegate func)
        {
            if (SdkOthers.getCpsID() == 0x16)
            {
                if (UserLanZuanInfo.ContainsKey(userId))
                {
                    // On a cache hit, the callback runs synchronously, before this method returns.
                    func(userId, getLanZuanSpriteName(UserLanZuanInfo[userId]), getLanNianSpriteName(UserLanZuanInfo[userId]));
                }
                else
                {
                    // Each miss sends its own request, even while one for the same user is
                    // pending; the first reply flushes every queued callback.
                    addFinishGetZuanCallBack(userId, func);
                    PackSender.Send_CMD_QQ_LANZUAN_OTHER_USERINFO_REQ(userId);
                }
            }
            else if (SdkOthers.getCpsID() == 0x18)
            {
                if (UserHuangZuanInfo.ContainsKey(userId))
                {
                    func(userId, getHuangZuanSpriteName(UserHuangZuanInfo[userId]), getHuangNianSpriteName(UserHuangZuanInfo[userId]));
                }
                else
                {
                    addFinishGetZuanCallBack(userId, func);
                    PackSender.Send_CMD_QQ_HUANGZUAN_OTHER_USERINFO_REQ(userId);
                }
            }
            else
            {
                func(userId, string.Empty, string.Empty);
            }
        }

        private static string getHuangNianSpriteName(OtherUserHuangZuanInfo data)
        {
            string str = string.Empty;
            // The year badge is shown only when both the yellow flag and the year flag are 1; if
            // either is off, the name is empty.
            if ((data.is_yellow == 1) && (data.is_year_yellow == 1))
            {
                str = "nianzuanhuang";
            }
            return str;
        }

        private static string getHuangZuanSpriteName(OtherUserHuangZuanInfo data)
        {
            string str = string.Empty;
            if (data.is_yellow == 1)
            {
                // The level appears twice, so yellow_level 3 gives "zuan-3-3".
                str = "zuan-" + data.yellow_level + "-" + data.yellow_level;
            }
            return str;
        }

        private static string getLanNianSpriteName(OtherUserLanZuanInfo data)
        {
            string str = string.Empty;
            if ((data.is_blue == 1) && (data.is_year_blue == 1))
            {
                str = "nianzuan";
            }
            return str;
        }

        private static string getLanZuanSpriteName(OtherUserLanZuanInfo data)
        {
            string str = string.Empty;
            if (data.is_blue == 1)
            {
                // For example, blue_level 5 gives "zuan-5".
                str = "zuan-" + data.blue_level;
            }
            return str;
        }

        public static void setHuangZuanInfo(OtherUserHuangZuanInfo data)
        {
            // Caching before the flush means that a callback asking again for this user hits the
            // cache instead of sending another request.
            UserHuangZuanInfo[data.userId] = data;
            if (FinishGetZuanCallBack.ContainsKey(data.userId))
            {
                for (int i = 0; i < FinishGetZuanCallBack[data.userId].Count; i++)
                {
                    FinishGetZuanCallBack[data.userId][i](data.userId, getHuangZuanSpriteName(data), getHuangNianSpriteName(data));
                }
                // Removing the queue after the flush keeps these callbacks from running again on a
                // later reply.
                FinishGetZuanCallBack.Remove(data.userId);
            }
            if (FinishGetZuanUISprite.ContainsKey(data.userId))
            {
                for (int j = 0; j < FinishGetZuanUISprite[data.userId].Count; j++)
                {
                    setToSprite(FinishGetZuanUISprite[data.userId][j], getHuangZuanSpriteName(data), getHuangNianSpriteName(data));
                }
                FinishGetZuanUISprite.Remove(data.userId);
            }
        }

        public static void setLanZuanInfo(OtherUserLanZuanInfo data)
        {
            UserLanZuanInfo[data.userId] = data;
            if (FinishGetZuanCallBack.ContainsKey(data.userId))
            {
                for (int i = 0; i < FinishGetZuanCallBack[data.userId].Count; i++)
                {
                    FinishGetZuanCallBack[data.userId][i](data.userId, getLanZuanSpriteName(data), getLanNianSpriteName(data));
                }
                FinishGetZuanCallBack.Remove(data.userId);
            }
            if (FinishGetZuanUISprite.ContainsKey(data.userId))
            {
                for (int j = 0; j < FinishGetZuanUISprite[data.userId].Count; j++)
                {
                    setToSprite(FinishGetZuanUISprite[data.userId][j], getLanZuanSpriteName(data), getLanNianSpriteName(data));
                }
                FinishGetZuanUISprite.Remove(data.userId);
            }
        }

        public static void setSprite(uint userId, UISprite sprite)
        {
            if (SdkOthers.getCpsID() == 0x16)
            {
                if (UserLanZuanInfo.ContainsKey(userId))
                {
                    setToSprite(sprite, getLanZuanSpriteName(UserLanZuanInfo[userId]), getLanNianSpriteName(UserLanZuanInfo[userId]));
                }
                else
                {
                    addFinishGetZuanUISprite(userId, sprite);
                    PackSender.Send_CMD_QQ_LANZUAN_OTHER_USERINFO_REQ(userId);
                }
            }
            else if (SdkOthers.getCpsID() == 0x18)
            {
                if (UserHuangZuanInfo.ContainsKey(userId))
                {
                    setToSprite(sprite, getHuangZuanSpriteName(UserHuangZuanInfo[userId]), getHuangNianSpriteName(UserHuangZuanInfo[userId]));
                }
                else
                {
                    addFinishGetZuanUISprite(userId, sprite);
                    PackSender.Send_CMD_QQ_HUANGZUAN_OTHER_USERINFO_REQ(userId);
                }
            }
            else
            {
                setToSprite(sprite, string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// A null sprite is skipped. The year name goes to a child named "nian" only if that child
        /// exists.
        /// </summary>
        private static void setToSprite(UISprite us, string str1, string str2)
        {
            if (us != null)
            {
                us.spriteName = str1;
                if (us.transform.Find("nian") != null)
                {
                    us.transform.Find("nian").GetComponent<UISprite>().spriteName = str2;
                }
            }
        }
    }
}

/// <summary>
/// Receives the user id, the level badge sprite name and the year badge sprite name; an empty name
/// means no badge.
/// </summary>
public delegate void FinishGetZuanDelegate(uint userId, string str1, string str2);
