/*
 * Routes the LongGong table's incoming server messages to handlers, and each handler turns a
 * decoded payload into UI changes, entries in the shared UserData.UserMap, and follow-up requests.
 * Init fills ProcMap from the MessageType second command, and Handle looks up each NetPackage's
 * second command there and passes it the raw content bytes. Handlers decode with
 * NetUtil.BytesToStruct or BytesToStructs and then work through User, SitePanel and the singleton
 * windows. Timed effects go through GlobalTaskQueue, so a handler can return before its
 * animations, coin flights and balance updates have run.
 */
using Demo.LongGong.View;
using Demo.LongGong.Network;
using Demo.LongGong.Model;
using System;
using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Controller;
using Demo.Common.View;
using Demo.Common.Network;

namespace Demo.LongGong.Controller
{
    /// <summary>
    /// Singleton message dispatcher; ProcMap comes from ProcSmallGame, and Handle overrides that
    /// class's entry point for this game.
    /// </summary>
    public class Proc : ProcSmallGame
    {
		public static Proc instance = null;
        public Proc()
        {

        }

        /// <summary>
        /// Creates the shared instance on the first call and returns the same one after that; Init
        /// still has to be called on it before Handle can dispatch anything.
        /// </summary>
        public static Proc GetOne()
        {
            if (instance == null)
            {
                instance = new Proc();
            }
            return instance;
        }

        /// <summary>
        /// Clearing first drops handlers registered earlier, so calling Init again rebuilds the
        /// table rather than adding to it. Registration uses indexer assignment, so a command that
        /// is registered twice keeps the last handler.
        /// </summary>
        public void Init()
        {
			//初始化处理协议 
			ProcMap.Clear();
            AddCommonProcMethods();
            AddCoreProcMethods();
		}

        /// <summary>
        /// A second command with no registered handler is ignored without any log or error.
        /// </summary>
        public override void Handle(NetPackage np)
        {
            uint cmd = np.GetSecCmd();
            if (ProcMap.ContainsKey(cmd))
            {
                ProcMap[cmd].Invoke(np.GetContent(), np.GetContentLength());
            }
        }

        private void AddCommonProcMethods()
        {
            ProcMap[(uint)MessageType.SELECT_GAME_SERVER_RESPONSE] = Proc_SELECT_GAME_SERVER_RESPONSE;
            ProcMap[(uint)MessageType.REPORT_RECOVER_GAME_SCENE] = Proc_REPORT_RECOVER_GAME_SCENE;
            ProcMap[(uint)MessageType.ENTER_GAME_TABLE_RESPONSE] = Proc_ENTER_GAME_TABLE_RESPONSE;
            ProcMap[(uint)MessageType.LEAVE_GAME_TABLE_RESPONSE] = Proc_LEAVE_GAME_TABLE_RESPONSE;
            ProcMap[(uint)MessageType.REPORT_USER_LEAVE_TABLE] = Proc_REPORT_USER_LEAVE_TABLE;
            ProcMap[(uint)MessageType.LEAVE_GAME_SERVER_RESPONSE] = Proc_LEAVE_GAME_SERVER_RESPONSE;
            ProcMap[(uint)MessageType.REPORT_USER_INFO] = Proc_REPORT_USER_INFO;
            ProcMap[(uint)MessageType.SELECT_USER_TABLE_ALLUSERS_ARRAY_RESPONSE] = Proc_SELECT_USER_TABLE_ALLUSERS_ARRAY_RESPONSE;
            ProcMap[(uint)MessageType.GM_KICK_ENTER_GAME_RESPONSE] = Proc_GM_KICK_ENTER_GAME_RESPONSE;
        }

        private void AddCoreProcMethods()
        {
            ProcMap[(uint)MessageType.REPORT_SKILL_PRICE] = Proc_REPORT_SKILL_PRICE;
            ProcMap[(uint)MessageType.REPORT_GAME_ALL_USERS_ARRAY] = Proc_REPORT_GAME_ALL_USERS_ARRAY;
            ProcMap[(uint)MessageType.REPORT_ENTER_GAME_USER] = Proc_REPORT_ENTER_GAME_USER;
            ProcMap[(uint)MessageType.USE_DAODAN_RESPONSE] = Proc_USE_DAODAN_RESPONSE;
            ProcMap[(uint)MessageType.REPORT_USER_USE_DAODAN] = Proc_REPORT_USER_USE_DAODAN;
            ProcMap[(uint)MessageType.USE_SKILL_RESPONSE] = Proc_USE_SKILL_RESPONSE;
            ProcMap[(uint)MessageType.REPORT_USER_USE_ITEM] = Proc_REPORT_USER_USE_ITEM;
            ProcMap[(uint)MessageType.REPORT_USER_COMMON_INFO] = Proc_REPORT_USER_COMMON_INFO;
			// Asset-change notifications share the common-info handler, so their payload is
			// decoded as UserRunTimeInfo as well.
			ProcMap[(uint)MessageType.USER_ASSET_CHANGE_NOTIFY] = Proc_REPORT_USER_COMMON_INFO;
		}

        /// <summary>
        /// On failure it closes the waiting and loading windows before showing the server's reason
        /// code. On success it either continues into the table or, when the GM tools window is
        /// open, asks that window for table info.
        /// </summary>
        private void Proc_SELECT_GAME_SERVER_RESPONSE(byte[] response, int length)
        {
            ResultResponse res = NetUtil.BytesToStruct<ResultResponse>(response);
            if(res.isSuccessed == false)
            {
                Window_Waiting.Close();
                Window_Loading.OnClose(0f, 75);
                MessageBox.ShowResultReasonCode(res, "进入游戏失败");
            }
            else
            {
                // When GM tools are open the client does not join a table here; it only refreshes
                // the tool's table data.
                if (Window_GMTools.GetOne () != null) {
					Window_GMTools.CheckTableInfoOfUser ();
				} else {
					RequestSender.Instance.Send_ENTER_GAME_TABLE_REQUEST();
					RequestSender.Instance.Send_GET_XYX_USER_INFO_REQUEST();
				}
            }
        }

        /// <summary>
        /// Reloads the SmallGame scene to rebuild a game already in progress, then requests the
        /// user info again.
        /// </summary>
        private void Proc_REPORT_RECOVER_GAME_SCENE(byte[] response, int length)
        {
            Window_Waiting.Close();
            SceneManager.GetOne().LoadScene("SmallGame", true);
			RequestSender.Instance.Send_GET_XYX_USER_INFO_REQUEST();
		}

        /// <summary>
        /// On success the game main view opens; on failure the reason is shown and the waiting
        /// window is closed.
        /// </summary>
        private void Proc_ENTER_GAME_TABLE_RESPONSE(byte[] response, int length)
        {
            ResultResponse res = NetUtil.BytesToStruct<ResultResponse>(response);
            if(res.isSuccessed == true)
            {
                EnterPanel.Instance.ShowGameMain();
            }
            else
            {
                MessageBox.ShowResultReasonCode(res, "进入游戏失败");
                Window_Waiting.Close();
            }
        }

        private void Proc_LEAVE_GAME_TABLE_RESPONSE(byte[] response, int length)
        {
            if (SitePanel.GetOne() != null)
            {
                SitePanel.GetOne().ClearAll();
            }
        }

        /// <summary>
        /// The payload is a bare uint player id.
        /// </summary>
        private void Proc_REPORT_USER_LEAVE_TABLE(byte[] response, int length)
        {
            uint playerId = NetUtil.BytesToStruct<uint>(response);

            // If the player leaving is the local player, the client refreshes user info, returns
            // to the enter panel and clears the game type and id. Any other player is only dropped
            // from the map before the seats are redrawn.
            if (playerId == User.Role.Id)
            {
                PackSender.GetUserInfo(true);
                EnterPanel.Instance.ShowEnterPanel();
                Game.GetOne().SetGameType(GameType.NULL);
                Game.GetOne().SetGameId(0);
            }
            else
            {
                UserData.UserMap.Remove(playerId);
                RefreshUserPitModel();
            }
        }

        private void Proc_LEAVE_GAME_SERVER_RESPONSE(byte[] response, int length)
        {
            ResultResponse res = NetUtil.BytesToStruct<ResultResponse>(response);
        }

        /// <summary>
        /// Treats the array as the full table roster, so the map is cleared first and users missing
        /// from the array disappear.
        /// </summary>
        private void Proc_REPORT_GAME_ALL_USERS_ARRAY(byte[] response, int length)
        {
            UserData.UserMap.Clear();
            List<UserGameInfo> userGameInfos = NetUtil.BytesToStructs<UserGameInfo>(response, 0, typeof(UserGameInfo));
            foreach (var useInfo in userGameInfos)
            {
                // isNew true creates any missing entry. SetUserInfo records the seat and, for the
                // local player, sets User.Role and the role seat, which is why pits are computed
                // only after the loop.
                User user = User.GetInstance(useInfo.userId, true);
                user.SetUserInfo(useInfo);
            }
            RefreshUserPitModel();
        }

        /// <summary>
        /// Redraws every seat slot from UserData.UserMap: it hides all slots first, then shows one
        /// slot for each listed user at that user's Pit index.
        /// </summary>
        private void RefreshUserPitModel()
        {
            SitePanel sitePanel = SitePanel.GetOne();
            foreach (var site in sitePanel.userInfo)
            {
                site.SetActive(false);
            }

            foreach (var user in UserData.UserMap.Values)
            {
                // Entries with id 0 or a SeatId of -1 get no slot.
                if (user.Id == 0 || user.SeatId == -1)
                {
                    continue;
                }
                // Pit converts the server seat into a screen position relative to the local
                // player's seat, so the same seat can land in different slots on different
                // clients.
                sitePanel.userInfo[user.Pit].SetActive(true);
                var userSite = sitePanel.userInfo[user.Pit].GetComponent<UserSite>();
                if (userSite != null)
                {
                    userSite.SetOwner(user);
                    userSite.UpdateUserInfo();
                }
            }
        }

        private void Proc_REPORT_ENTER_GAME_USER(byte[] response, int length)
        {
            UserGameInfo userInfo = NetUtil.BytesToStruct<UserGameInfo>(response);
            // A join report about the local player is treated as a server error and thrown, so it
            // never reaches the user map.
            if (userInfo.userId == UserInfo.Role.Id)
            {
                throw new Exception(" 服务端发错包 新来用户是自己  ");
            }
            User user = User.GetInstance(userInfo.userId, true);
            user.SetUserInfo(userInfo);
            RefreshUserPitModel();
        }

        /// <summary>
        /// Only toasts the server's reason text; the visual effect comes from the
        /// REPORT_USER_USE_DAODAN broadcast.
        /// </summary>
        private void Proc_USE_DAODAN_RESPONSE(byte[] response, int length)
        {
            ResultResponse res = NetUtil.BytesToStruct<ResultResponse>(response);
            MessageToast.Show(res.reason, MessageToast.speed.normal, "[73BDEE]");
        }

        /// <summary>
        /// Plays the shared effect sequence for one player's daodan: the boss pauses, the
        /// projectile runs from the boss to the user's seat, the boss-dead effect comes at a delay
        /// of 1, and the boss resumes and coins and the score panel appear at 2.
        /// </summary>
        private void Proc_REPORT_USER_USE_DAODAN(byte[] response, int length)
        {
            UseDaoDanMsg result = NetUtil.BytesToStruct<UseDaoDanMsg>(response);
            LongWang.GetOne().Pause();

            // The resume is queued before any effect is shown, so the boss pause always ends at
            // the delay of 2.
            GlobalTaskQueue.DelegateTask caozuodelegateTask = new GlobalTaskQueue.DelegateTask(delegate ()
            {
                LongWang.GetOne().Resume();
            });
            GlobalTaskQueue.AddTask(caozuodelegateTask, 2f);

            GlobalTaskQueue.DelegateTask BossDeadTask = new GlobalTaskQueue.DelegateTask(delegate ()
            {
                Demo.Common.View.BossDead.Show(LongWang.GetOne().GetPosition(), 1, true);
            });
            GlobalTaskQueue.AddTask(BossDeadTask, 1f);


            // Launched right away, ahead of the queued tasks.
            DanTou.Show(LongWang.GetOne().GetPosition(), SitePanel.GetOne().GetSiteByUserId(result.userId).transform.localPosition, result.itemId);

            GlobalTaskQueue.DelegateTask coinTask = new GlobalTaskQueue.DelegateTask(delegate ()
            {
                JinbiFrame.showCoin(LongWang.GetOne().GetPosition(),
                    SitePanel.GetOne().GetSiteByUserId(result.userId).GetCoinPosition(), result.itemId - 95, true, true, 0, result.gold);
                Demo.Buyu.View.ScorePanel.GetOne(result.userId, SitePanel.GetOne().GetSiteByUserId(result.userId).scorePanelPos, result.gold, "龙王", 0, 0);
            });

            GlobalTaskQueue.AddTask(coinTask, 2f);


            // For the local player the gold is added to OutsideCoin and removed again by a task at
            // a delay of 4, after the coin flight at 2. That task also refreshes the seat, and bag
            // and user info are requested from the server.
            if (result.userId == User.Role.Id)
            {
                PackSender.Send_CMD_GET_BAGITEM_REQ();
                PackSender.GetUserInfo(false);
                User.Role.OutsideCoin += result.gold;
                GlobalTaskQueue.DelegateTask task = new GlobalTaskQueue.DelegateTask(() =>
                {
                    User.Role.OutsideCoin -= result.gold;
                    SitePanel.GetOne().GetSiteByUserId(result.userId).UpdateUserInfo();
                });
                GlobalTaskQueue.AddTask(task, 4f);
            }
            else
            {
                // Other players' Gold is increased at once and their seat refreshed at once.
                User.GetInstance(result.userId).Gold += result.gold;
                SitePanel.GetOne().GetSiteByUserId(result.userId).UpdateUserInfo();
            }
        }

        private void Proc_USE_SKILL_RESPONSE(byte[] response, int length)
        {
            ResultResponse res = NetUtil.BytesToStruct<ResultResponse>(response);
            MessageToast.Show(res.reason,MessageToast.speed.normal,"[73BDEE]");
        }

        /// <summary>
        /// itemId picks the effect, the local deduction and the chest type. Items 1–4 cost 100000,
        /// 250000, 500000 and 1000000, and items 3 and 4 use chest type 1. Any other id plays no
        /// effect and deducts 0.
        /// </summary>
        private void Proc_REPORT_USER_USE_ITEM(byte[] response, int length)
        {
            UseSkillMsg result = NetUtil.BytesToStruct<UseSkillMsg>(response);

            int reduceCoin = 0;

            int baoxiangType = 0;
            // Delay for the miss or chest effect; item 1 uses 1.5 and every other item 4.
            float waitTime = 4;

            if (result.itemId == 1)
            {
                HuoJianQiang.Show(LongWang.GetOne().GetPosition());
                reduceCoin = 100000;

                waitTime = 1.5f;
            }
            else if (result.itemId == 2)
            {
                QianKunQuan.Show(LongWang.GetOne().GetPosition());
                reduceCoin = 250000;
            }
            else if (result.itemId == 3)
            {
                BaoTa.Show(LongWang.GetOne().GetPosition());
                baoxiangType = 1;
                reduceCoin = 500000;
            }
            else if (result.itemId == 4)
            {
                JinGuBang.Show(LongWang.GetOne().GetPosition());
                baoxiangType = 1;
                reduceCoin = 1000000;
            }


            // A count below 1 in the first itemInfo entry means nothing was won. Only the local
            // player sees the miss animation, at the skill button for that item (itemId - 1, so
            // itemId is expected to be at least 1).
            if (result.itemInfo[0].itemCount < 1)
            {
                if (User.Role.Id == result.userId)
                {
                    GlobalTaskQueue.DelegateTask delegateTask = new GlobalTaskQueue.DelegateTask(delegate ()
                    {
                        MissDongHua.ShowPosition(SkillButton.posList[result.itemId - 1], "闪避");
                    });
                    GlobalTaskQueue.AddTask(delegateTask, waitTime);
                }

            }else
            {
                // When something was won the chest is shown for every player, including other
                // players.
                GlobalTaskQueue.DelegateTask delegateTask = new GlobalTaskQueue.DelegateTask(delegate ()
                {
                    BaoXiang.Show(result.userId, LongWang.GetOne().GetPosition(), result.itemInfo, baoxiangType);
                });
                GlobalTaskQueue.AddTask(delegateTask, waitTime);

            }

            // The skill-in-use indicator shows immediately, whatever the outcome.
            SitePanel.GetOne().GetSiteByUserId(result.userId).ShowUsingSkill(result.itemId);

            if (result.userId == User.Role.Id)
            {
                // The item price is taken from the local Gold and shown first. The server balance
                // then replaces Gold, and the difference is held in OutsideCoin and
                // OutsideDiamond. Example: Gold 1000000 with item 2 shows 750000; if result.gold
                // is 900000, outCoin is 150000, Gold becomes 900000, and the task at waitTime + 4
                // (8) removes the 150000 and refreshes the seat.
                User.Role.Gold -= reduceCoin;
                SitePanel.GetOne().GetSiteByUserId(result.userId).UpdateUserInfo();
                long outCoin = result.gold - User.Role.Gold;
                long outDiamond = result.zuanshi - User.Role.Diamond;
                User.Role.OutsideCoin += outCoin;
                User.Role.OutsideDiamond += outDiamond;
                User.Role.Gold = result.gold;
                User.Role.Diamond = result.zuanshi;
                GlobalTaskQueue.DelegateTask task = new GlobalTaskQueue.DelegateTask(() =>
                {
                    User.Role.OutsideCoin -= outCoin;
                    User.Role.OutsideDiamond -= outDiamond;
                    SitePanel.GetOne().GetSiteByUserId(result.userId).UpdateUserInfo();
                });
                GlobalTaskQueue.AddTask(task,waitTime + 4);
            }
            else
            {
                // Other players' seats take the server gold and diamonds directly.
                SitePanel.GetOne().GetSiteByUserId(result.userId).updateUserGold(result.gold, result.zuanshi);
            }
        }



        private void Proc_REPORT_USER_COMMON_INFO(byte[] response, int length)
        {
            UserRunTimeInfo commonInfo = NetUtil.BytesToStruct<UserRunTimeInfo>(response);
            // GetInstance without isNew returns null for an id not in the map.
            User user = User.GetInstance(commonInfo.userId);
            // The seat component is looked up from the user's Pit. Balances are written and bag
            // items requested only when that slot has a UserSite.
            UserSite userSite = SitePanel.GetOne().userInfo[user.Pit].GetComponent<UserSite>();
            if (userSite != null)
            {
                user.Gold = commonInfo.gold;
                user.Diamond = commonInfo.zuanShi;
                userSite.UpdateUserInfo();
                PackSender.Send_CMD_GET_BAGITEM_REQ();
            }
        }

        private void Proc_REPORT_USER_INFO(byte[] response, int length)
        {
            UserCommonInfo commonInfo = NetUtil.BytesToStruct<UserCommonInfo>(response);
            User user = User.GetInstance(commonInfo.userId);
            UserSite userSite = SitePanel.GetOne().userInfo[user.Pit].GetComponent<UserSite>();
            if (userSite != null)
            {
                user.Gold = commonInfo.gold;
                // Writing shell is the same field the Diamond property wraps.
                user.BaseInfo.shell = commonInfo.shell;
                userSite.UpdateUserInfo();
                PackSender.Send_CMD_GET_BAGITEM_REQ();
            }
        }

        private void Proc_REPORT_SKILL_PRICE(byte[] response, int length)
        {
            SkillPrice skillPrice = NetUtil.BytesToStruct<SkillPrice>(response);
        }

        /// <summary>
        /// Hands the decoded table users to the GM tools window.
        /// </summary>
        private void Proc_SELECT_USER_TABLE_ALLUSERS_ARRAY_RESPONSE(byte[] response, int length)
        {
            List < TableUserInfo> userDatas= NetUtil.BytesToStructs<TableUserInfo>(response, 0, typeof(TableUserInfo));
            Window_GMTools.setTableInfoOfUserData(userDatas);
        }
        private void Proc_GM_KICK_ENTER_GAME_RESPONSE(byte[] response, int length)
        {
        }


    }


}
