/*
 * Holds the client-side friend, request, blacklist and chat state that the controller and panels
 * share, plus static red-dot flags. Lists from the server replace their dictionaries wholesale.
 * Chat entries are appended up to MAX_CHAT_COUNT, dropping the oldest first. Each private
 * conversation's read state lives in dicIsRead, and NewPrivateChatTisp recomputes
 * hasNewPrivateChat from it after every change. Red-dot changes are broadcast as MessageCenter
 * events. CloseAllData clears the instance collections and curChatId but leaves the static flags
 * as they are.
 */
namespace SOLMEREN.Friend
{
    using SOLMEREN.Common;
    using Msg;
    using SOLMEREN.UserInfo;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class FriendAndChatModel : Singleton<FriendAndChatModel>
    {
        /// <summary>
        /// Id of the peer whose conversation is open; 0 after CloseAllData. SortPrivateFriendsLst
        /// compares incoming messages against it to decide read state.
        /// </summary>
        public int curChatId;
        /// <summary>
        /// Highest VIP level scanned by getLimitNext.
        /// </summary>
        public readonly int VIP_MAX_LEVEL = 10;
        /// <summary>
        /// Cap shared by the global, room and service chat lists.
        /// </summary>
        public readonly int MAX_CHAT_COUNT = 50;
        public Dictionary<int, FriendsCommon> dicFriend = new Dictionary<int, FriendsCommon>();
        public Dictionary<int, FriendsCommon> dicRequest = new Dictionary<int, FriendsCommon>();
        public Dictionary<int, FriendsCommon> dicBlack = new Dictionary<int, FriendsCommon>();
        public List<ReportGroupMsg> lstGlobalChat = new List<ReportGroupMsg>();
        public List<ReportRoomMsg> lstRoomChat = new List<ReportRoomMsg>();
        /// <summary>
        /// Message history per peer, keyed by the other user's id; lstFriendChatID keeps the order
        /// in which peers first appeared.
        /// </summary>
        public Dictionary<int, List<ChatPersonalRep>> dicFriendChat = new Dictionary<int, List<ChatPersonalRep>>();
        /// <summary>
        /// false means unread; isReadByFriendId treats a missing key as read.
        /// </summary>
        public Dictionary<int, bool> dicIsRead = new Dictionary<int, bool>();
        public List<int> lstFriendChatID = new List<int>();
        public List<CustomerServiceChat> lstServiceChat = new List<CustomerServiceChat>();
        public static bool hasNewFriendRequest;
        public static bool hasNewPrivateChat;
        public static bool hasNewServiceChat;
        public static string KeFuPhone;
        public static string NewKeFuUrl = null;

        /// <summary>
        /// Stores only Type 0 messages from senders not on the blacklist and forwards them to the
        /// global chat window. With 50 entries held, index 0 is removed first, so the count stays
        /// 50.
        /// </summary>
        public void AddItemToChattingLst(ReportGroupMsg sc)
        {
            if (!this.dicBlack.ContainsKey(sc.StartUserID) && (sc.Type == 0))
            {
                if (this.lstGlobalChat.Count >= this.MAX_CHAT_COUNT)
                {
                    this.lstGlobalChat.RemoveAt(0);
                }
                this.lstGlobalChat.Add(sc);
                Window_GlobalChat.AddNotice(sc);
            }
        }

        /// <summary>
        /// Same cap and blacklist rule as the global list, but only Type 1 messages are kept, and
        /// nothing is forwarded to a window.
        /// </summary>
        public void AddItemToRoomChattingLst(ReportRoomMsg sc)
        {
            if (!this.dicBlack.ContainsKey(sc.StartUserID) && (sc.Type == 1))
            {
                if (this.lstRoomChat.Count >= this.MAX_CHAT_COUNT)
                {
                    this.lstRoomChat.RemoveAt(0);
                }
                this.lstRoomChat.Add(sc);
            }
        }

        /// <summary>
        /// A null entry is not stored, but the flag is still recomputed and both events are posted.
        /// hasNewServiceChat is true unless the service tab is current, and it is sent as 1 or 0.
        /// </summary>
        public void AddWithServiceChatLst(CustomerServiceChat temp)
        {
            if (temp != null)
            {
                if (this.lstServiceChat.Count >= this.MAX_CHAT_COUNT)
                {
                    this.lstServiceChat.RemoveAt(0);
                }
                this.lstServiceChat.Add(temp);
            }
            if (ChatPanel.curType != ChatType.service)
            {
                hasNewServiceChat = true;
            }
            else
            {
                hasNewServiceChat = false;
            }
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.ChatRedDotStatusChange, !hasNewServiceChat ? 0 : 1);
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.ChatService, null);
        }

        /// <summary>
        /// Makes sure the peer has a history list and an ordering slot, then sets its read flag and
        /// recomputes the red dot. It also overwrites curChatId.
        /// </summary>
        public void changeChatFriend(int friendId, bool isRead)
        {
            this.curChatId = friendId;
            if (!this.dicFriendChat.ContainsKey(friendId))
            {
                this.dicFriendChat[friendId] = new List<ChatPersonalRep>();
            }
            if (this.lstFriendChatID.IndexOf(friendId) == -1)
            {
                this.lstFriendChatID.Add(friendId);
            }
            this.dicIsRead[friendId] = isRead;
            NewPrivateChatTisp();
        }

        public void CloseAllData()
        {
            this.dicFriend.Clear();
            this.dicRequest.Clear();
            this.dicBlack.Clear();
            this.lstGlobalChat.Clear();
            this.lstServiceChat.Clear();
            this.lstRoomChat.Clear();
            this.dicFriendChat.Clear();
            this.dicIsRead.Clear();
            this.lstFriendChatID.Clear();
            this.curChatId = 0;
        }

        /// <summary>
        /// Removes every trace of a peer's conversation. An unknown id changes nothing but still
        /// triggers the red-dot recompute.
        /// </summary>
        public void deletChatFriend(int id)
        {
            if (this.dicFriendChat.ContainsKey(id))
            {
                this.dicFriendChat.Remove(id);
            }
            if (this.dicIsRead.ContainsKey(id))
            {
                this.dicIsRead.Remove(id);
            }
            if (this.lstFriendChatID.IndexOf(id) >= 0)
            {
                this.lstFriendChatID.Remove(id);
            }
            NewPrivateChatTisp();
        }

        /// <summary>
        /// Acts only on existing friends, and drops their chat history too.
        /// </summary>
        public void DelFriendById(int itemId)
        {
            if (this.dicFriend.ContainsKey(itemId))
            {
                this.dicFriend.Remove(itemId);
                this.deletChatFriend(itemId);
            }
        }

        /// <summary>
        /// Never returns null; an unknown id yields a freshly created FriendsCommon.
        /// </summary>
        public FriendsCommon GetFriendById(int itemId)
        {
            FriendsCommon friendsCommon = new FriendsCommon();
            if (this.dicFriend.ContainsKey(itemId))
            {
                friendsCommon = this.dicFriend[itemId];
            }
            return friendsCommon;
        }

        /// <summary>
        /// The request limit is fixed at 10; friend and black limits come from the VIP config. Any
        /// other FriendType gives 0.
        /// </summary>
        public int getLimit(FriendType ft, int vip)
        {
            int num = 0;
            Cfg_Vip cfgVip = Singleton<CfgModel>.Instance.GetCfgVip(vip);
            if (ft == FriendType.friend)
            {
                num = cfgVip.FriendLimit;
            }
            else if (ft == FriendType.request)
            {
                num = 10;
            }
            else if (ft == FriendType.black)
            {
                num = cfgVip.BlackLimit;
            }
            return num;
        }

        /// <summary>
        /// Returns [level, limit] for the first VIP level above vip whose limit is higher, or [0,
        /// 0] when none exists up to VIP_MAX_LEVEL. For example, with friend limits 20, 20 and 30
        /// at VIP 2, 3 and 4, vip 2 gives [4, 30].
        /// </summary>
        public int[] getLimitNext(FriendType ft, int vip)
        {
            int[] numArray = new int[2];
            int limit = Singleton<FriendAndChatModel>.Instance.getLimit(ft, vip);
            int num2 = 0;
            for (int i = vip + 1; i <= Singleton<FriendAndChatModel>.Instance.VIP_MAX_LEVEL; i++)
            {
                num2 = Singleton<FriendAndChatModel>.Instance.getLimit(ft, i);
                if (num2 > limit)
                {
                    numArray[0] = i;
                    numArray[1] = num2;
                    break;
                }
            }
            return numArray;
        }

        public bool isReadByFriendId(int friendId)
        {
            if (this.dicIsRead.ContainsKey(friendId))
            {
                return this.dicIsRead[friendId];
            }
            return true;
        }

        /// <summary>
        /// Any false entry in dicIsRead sets the flag. The event it posts is also posted by
        /// AddWithServiceChatLst with its own flag, so the latest post decides the red dot.
        /// </summary>
        public static void NewPrivateChatTisp()
        {
            hasNewPrivateChat = false;
            using (Dictionary<int, bool>.ValueCollection.Enumerator enumerator = Singleton<FriendAndChatModel>.Instance.dicIsRead.Values.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    if (!enumerator.Current)
                    {
                        hasNewPrivateChat = true;
                    }
                }
            }
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.ChatRedDotStatusChange, !hasNewPrivateChat ? 0 : 1);
        }

        /// <summary>
        /// Replaces the blacklist and drops the chat history of each listed user.
        /// </summary>
        public void SetFriendBlacklistDic(List<FriendsCommon> configList)
        {
            this.dicBlack.Clear();
            using (List<FriendsCommon>.Enumerator enumerator = configList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    FriendsCommon current = enumerator.Current;
                    this.dicBlack[current.UserID] = current;
                    this.deletChatFriend(current.UserID);
                }
            }
        }

        public void SetFriendsDicByStatus(List<FriendsCommon> configList)
        {
            this.dicFriend.Clear();
            // Sorts the caller's list in place by Vip, highest first. List.Sort is not stable, so
            // friends with equal Vip may come out in any order.
            configList.Sort((Comparison<FriendsCommon>) ((f1, f2) => -f1.Vip.CompareTo(f2.Vip)));
            List<FriendsCommon> list = new List<FriendsCommon>();
            List<FriendsCommon> collection = new List<FriendsCommon>();
            using (List<FriendsCommon>.Enumerator enumerator = configList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    FriendsCommon current = enumerator.Current;
                    // Online friends go first and offline ones after; each group keeps the Vip
                    // order from the sort.
                    if (current.OnlineStatus > 0)
                    {
                        list.Add(current);
                    }
                    else
                    {
                        collection.Add(current);
                    }
                }
            }
            list.AddRange(collection);
            using (List<FriendsCommon>.Enumerator enumerator2 = list.GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    FriendsCommon current2 = enumerator2.Current;
                    this.dicFriend[current2.UserID] = current2;
                }
            }
        }

        /// <summary>
        /// Replaces the request dictionary; the red dot is on whenever at least one request
        /// remains.
        /// </summary>
        public void SetFriendsRequestDic(List<FriendsCommon> configList)
        {
            this.dicRequest.Clear();
            using (List<FriendsCommon>.Enumerator enumerator = configList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    FriendsCommon current = enumerator.Current;
                    this.dicRequest[current.UserID] = current;
                }
            }
            hasNewFriendRequest = false;
            if (this.dicRequest.Count > 0)
            {
                hasNewFriendRequest = true;
            }
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.FriendRedDotStatusChange, !hasNewFriendRequest ? 0 : 1);
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.FriendRequest, null);
        }

        /// <summary>
        /// The peer id is whichever side is not the local player. With local id 100, a message
        /// 100→205 and a message 205→100 are both filed under 205.
        /// </summary>
        public void SortPrivateFriendsLst(ChatPersonalRep temp)
        {
            int num;
            if (temp.StartUserID == Singleton<UserInfoModel>.Instance.Id)
            {
                num = temp.TargetUserID;
            }
            else
            {
                num = temp.StartUserID;
            }
            if (!this.dicFriendChat.ContainsKey(num))
            {
                this.dicFriendChat[num] = new List<ChatPersonalRep>();
            }
            if (this.lstFriendChatID.IndexOf(num) == -1)
            {
                this.lstFriendChatID.Add(num);
            }
            this.dicFriendChat[num].Add(temp);
            // A message counts as read only if its peer is the open conversation, the chat panel
            // exists and the friend tab is current.
            if ((num == this.curChatId) && ((Singleton<FriendAndChatController>.Instance.chatPanel != null) && (ChatPanel.curType == ChatType.friend)))
            {
                this.dicIsRead[num] = true;
            }
            else
            {
                this.dicIsRead[num] = false;
                // changeChatFriend overwrites curChatId, so the previous value is saved and put
                // back; otherwise the incoming message would switch the open conversation.
                int prevChatId = this.curChatId;
                this.changeChatFriend(num, false);
                this.curChatId = prevChatId;
            }
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.ChatPrivate, num);
            NewPrivateChatTisp();
        }
    }
}
