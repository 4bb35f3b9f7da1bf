/*
 * Builds and sends client requests for the game, race and DanTou rooms. Each public method fills a
 * message object or passes a bare value, then calls a private SendGameRequest overload. The
 * overload is chosen by the command's enum type; it casts the command to uint and hands it, with
 * or without a payload, to NetUtil.SendGameRequest. Only Send_USE_DANTOU_ITEM_REQUEST keeps state,
 * recording the chosen type on User.Role.
 */
using UnityEngine;
using Demo.Buyu.Model;
using Demo.Common.Model;
using Demo.Common.Network;
using System;
using Demo.Buyu.Logic;
using Demo.Lib;

namespace Demo.Buyu.Network
{
    public class RequestSender
    {
        #region 封装数据发送

        // 传入命令类型和数据对象
        static void SendGameRequest<T>(Message_BuYu_Game secCmd, T msg)
        {
            // The enum's numeric value is passed on as the command id, so renumbering an enum
            // member changes which command is sent.
            NetUtil.SendGameRequest((uint)secCmd, msg);
        }

        // 只传入命令类型
        static void SendGameRequest(Message_BuYu_Game secCmd)
        {
            // Used for commands that carry no body.
            NetUtil.SendGameRequest((uint)secCmd);
        }
        #endregion
        
        /// <summary>
        /// 发时间同步请求
        /// </summary>
        public static void Send_TIME_CHECK_REQUEST()
        {
            CMDSTimeCheck msg = new CMDSTimeCheck();
            // Stamped in DateTime ticks. ServerTime.TimeSycn takes the reply's clientTime as the
            // send moment and compares it with DateTime.Now.Ticks, so the unit must stay ticks.
            msg.clientTime = DateTime.Now.Ticks;
            SendGameRequest(Message_BuYu_Game.TIME_CHECK_REQUEST, msg);
        }
        /// <summary>
        /// 发炮弹-1请求
        /// </summary>
        public static void Send_DEC_CANNONBULLET_REQUEST()
        {
            CMDSChangeCannonBullet msg = new CMDSChangeCannonBullet();
            // The same command serves both directions: bulletType is -1 here and 1 in
            // Send_ADD_CANNONBULLET_REQUEST.
            msg.bulletType = -1;
            SendGameRequest(Message_BuYu_Game.CHANGE_CANNONBULLET_REQUEST, msg);
        }
        /// <summary>
        /// 发炮弹加1请求
        /// </summary>
        public static void Send_ADD_CANNONBULLET_REQUEST()
        {
            CMDSChangeCannonBullet msg = new CMDSChangeCannonBullet();
            msg.bulletType = 1;
            SendGameRequest(Message_BuYu_Game.CHANGE_CANNONBULLET_REQUEST, msg);
        }
        /// <summary>
        /// 发炮弹加最多请求
        /// </summary>
        public static void Send_CHANGE_CANNONBULLET_MAX_REQUEST()
        {
            DebugLog.Info("=====-去找赵明拉最新的炮了=====");
            // No body is sent; the command alone selects this variant, as with the right and min
            // requests below.
            SendGameRequest(Message_BuYu_Game.CHANGE_CANNONBULLET_MAX_REQUEST);
        }
        /// <summary>
        /// 发炮弹请求 拉最合适的炮
        /// </summary>
        public static void Send_CHANGE_CUR_RIGHT_CANNONBULLET_REQUEST()
        {
            DebugLog.Info("=====-去找赵明拉最合适的炮了=====");
            SendGameRequest(Message_BuYu_Game.CHANGE_CUR_RIGHT_CANNONBULLET_REQUEST);
        }
        /// <summary>
        /// 发炮弹请求 拉最低的炮
        /// </summary>
        public static void Send_CHANGE_CUR_MIN_CANNONBULLET_REQUEST()
        {
            DebugLog.Info("=====-去找赵明拉最低的炮了=====");
            SendGameRequest(Message_BuYu_Game.CHANGE_CUR_MIN_CANNONBULLET_REQUEST);
        }
        /// <summary>
        /// 换炮
        /// </summary>
        /// <param name="cannonId"></param>
        public static void Send_CHANGE_CANNON_REQUEST(int cannonId)
        {
            CMDSChangeCannon msg = new CMDSChangeCannon();
            // Only cannonId is set, and the local User.CurrCannonId is not changed here.
            msg.cannonId = cannonId;
            SendGameRequest(Message_BuYu_Game.CHANGE_CANNON_REQUEST, msg);
        }
        /// <summary>
        /// 换炮皮
        /// </summary>
        /// <param name="skinId"></param>
        public static void Send_CHANGE_CANNON_SKIN_REQUEST(int skinId)
        {
            UserSkin msg = new UserSkin();
            // The UserSkin body carries only skinId, and no local skin state changes here.
            msg.skinId = skinId;
            SendGameRequest(Message_BuYu_Game.CHANGE_CANNON_SKIN_REQUEST, msg);
        }
        /// <summary>
        /// 发获取个人炮弹和能量信息的请求
        /// </summary>
        public static void Send_GET_USER_COMMON_INFO_REQUEST()
        {
            SendGameRequest(Message_BuYu_Game.GET_USER_COMMON_INFO_REQUEST);
        }

        /// <summary>
        /// 发射炮弹
        /// </summary>
        /// <param name="rotation"></param>
        /// <param name="time">毫秒级</param>
        /// <param name="bulletId"></param>
        public static void Send_FIRE_REQUST(float rotation, long time, int bulletId)
        {
            CMDCFire fire = new CMDCFire();
            // The rotation passes through HuduTransform2Server and then RotationLocal2Server
            // before sending, so callers pass the local value unchanged.
            fire.rote = PositionUtil.RotationLocal2Server(PositionUtil.HuduTransform2Server(rotation));
            // The time is in milliseconds, unlike the tick values used by the time check.
            fire.time = time;
            fire.bulletId = bulletId;
            SendGameRequest(Message_BuYu_Game.FIRE_REQUST, fire);
        }

        /// <summary>
        /// 客户端发射子弹打普通鱼 
        /// </summary>
        /// <param name="fishId"></param>
        /// <param name="bulletId"></param>
        public static void Send_CLIENT_SEND_FISH_COLLISION(int fishId, int bulletId)
        {
            // Send_CLIENT_SEND_WorldBoss_COLLISION reuses the same ClientCollision body; only the
            // command differs.
            ClientCollision msg = new ClientCollision();
            msg.bulletId = bulletId;
            msg.fishId = fishId;
            SendGameRequest(Message_BuYu_Game.CLIENT_SEND_FISH_COLLISION, msg);
        }
        /// <summary>
        /// 发锁定鱼请求
        /// </summary>
        /// <param name="id">服务器id</param>
        public static void Send_LOCK_FISH_REQUEST(int id)
        {
            // The fish id is sent as a bare int payload, with no wrapper message.
            SendGameRequest(Message_BuYu_Game.LOCK_FISH_REQUEST, id);
        }
        /// <summary>
        /// 发解锁鱼请求
        /// </summary>
        public static void Send_UNLOCK_FISH_REQUEST()
        {
            DebugLog.Info("------unlockunlockunlockunlockunlockunlockunlockunlock------");
            SendGameRequest(Message_BuYu_Game.UNLOCK_FISH_REQUEST);
        }

        /// <summary>
        /// 扫射
        /// </summary>
        /// <param name="skillItemId"></param>
        public static void Send_USE_LOCK_ITEM_REQUEST(int skillItemId)
        {
            DebugLog.Info("------USE_LOCK_ITEM_REQUEST------" + skillItemId);
            // skillItemId goes out as a bare int payload.
            SendGameRequest(Message_BuYu_Game.USE_LOCK_ITEM_REQUEST, skillItemId);
        }
        public static void Send_USE_FREEZE_ITEM_REQUEST()
        {
            DebugLog.Info("------USE_FREEZE_ITEM_REQUEST------");
            SendGameRequest(Message_BuYu_Game.USE_FREEZE_ITEM_REQUEST);
        }
        public static void Send_USE_BOMB_ITEM_REQUEST()
        {
            DebugLog.Info("------USE_BOMB_ITEM_REQUEST------");
            SendGameRequest(Message_BuYu_Game.USE_BOMB_ITEM_REQUEST);
        }
        public static void Send_USE_CALLFISH_ITEM_REQUEST()
        {
            DebugLog.Info("------USE_CALLFISH_ITEM_REQUEST------");
            SendGameRequest(Message_BuYu_Game.USE_CALLFISH_ITEM_REQUEST);
        }
        public static void Send_USE_DANTOU_ITEM_REQUEST(int dantouType)
        {
            // The type is saved on User.Role before sending so that it can be read after the
            // request. User.Role must already be set by SetUserInfo, or this throws
            // NullReferenceException.
            User.Role.readyDanTouType = dantouType;

            DebugLog.Info("------USE_DANTOU_ITEM_REQUEST------ " + dantouType);
            SendGameRequest(Message_BuYu_Game.USE_DANTOU_ITEM_REQUEST, dantouType);
        }

        public static void Send_USE_DANTOU_CATCH_FISH_REQUEST(DanTouCatchFish info)
        {
            // info is passed through exactly as the caller built it.
            SendGameRequest(Message_BuYu_Game.USE_DANTOU_CATCH_FISH_REQUEST, info);
        }

        public static void Send_USE_CALLSRY_ITEM_REQUEST()
        {
            SendGameRequest(Message_BuYu_Game.USE_CALLSRY_ITEM_REQUEST);
        }
        /// <summary>
        /// 发黑洞击杀一条鱼的请求
        /// </summary>
        public static void Send_CLIENT_KILL_FISH_REQUEST()
        {
            SendGameRequest(Message_BuYu_Game.CLIENT_KILL_FISH_REQUEST);
        }
        /// <summary>
        /// 发击杀boss的请求
        /// </summary>
        public static void Send_CLIENT_KILL_BOSS_REQUEST()
        {
            SendGameRequest(Message_BuYu_Game.CLIENT_KILL_BOSS_REQUEST);
        }
        /// <summary>
        /// 发兑换龙晶
        /// </summary>
        public static void Send_EXCHANGE_LONGJING_REQUEST()
        {
            SendGameRequest(Message_BuYu_Game.EXCHANGE_LONGJING_REQUEST);
        }
        /// <summary>
        /// 发兑换淡头碎片
        /// </summary>
        public static void Send_EXCHANGE_DANTOU_FROM_LONGJING_REQUEST()
        {
            SendGameRequest(Message_BuYu_Game.EXCHANGE_DANTOU_FROM_LONGJING_REQUEST);
        }
        /// <summary>
        /// 发获取boss倒计时
        /// </summary>
        public static void Send_GET_BOSS_LEAVE_TIME_REQUEST()
        {
            SendGameRequest(Message_BuYu_Game.GET_BOSS_LEAVE_TIME_REQUEST);
        }

        /// <summary>
        /// 世界被被呼叫
        /// </summary>
        public static void Send_WorldBossComeNotifyReq()
        {
            SendGameRequest(Message_BuYu_Game.WorldBossComeNotifyReq);
        }

        /// <summary>
        /// 世界被跟我进入同一房间(大厅)。
        /// </summary>
        public static void Send_WorldBossComeReq()
        {
            SendGameRequest(Message_BuYu_Game.WorldBossComeReq);
        }

        /// <summary>
        /// 世界被被击碎
        /// </summary>
        public static void Send_CLIENT_SEND_WorldBoss_COLLISION(int fishId, int bulletId)
        {
            ClientCollision msg = new ClientCollision();
            msg.bulletId = bulletId;
            msg.fishId = fishId;
            // The body matches the normal fish collision, but it is sent under the WorldBoss
            // command.
            SendGameRequest(Message_BuYu_Game.CLIENT_SEND_WorldBoss_COLLISION, msg);
        }

        #region 比赛场数据发送

        // 传入命令类型和数据对象
        static void SendGameRequest<T>(Message_BuYu_Race secCmd, T msg)
        {
            // A Message_BuYu_Race argument resolves to this overload at compile time; the
            // forwarding is the same as in the game overloads.
            NetUtil.SendGameRequest((uint)secCmd, msg);
        }

        // 只传入命令类型
        static void SendGameRequest(Message_BuYu_Race secCmd)
        {
            NetUtil.SendGameRequest((uint)secCmd);
        }

        /// <summary>
        /// 发报名比赛请求
        /// </summary>
        public static void Send_SIGNUP_RACE_REQUEST()
        {
            SendGameRequest(Message_BuYu_Race.SIGNUP_RACE_REQUEST);
        }
        /// <summary>
        /// 发离开游戏服务器请求
        /// </summary>
        public static void Send_LEAVE_GAME_SERVER_REQUEST()
        {
            SendGameRequest(Message_BuYu_Race.LEAVE_GAME_SERVER_REQUEST);
        }
        /// <summary>
        /// 发退出比赛请求
        /// </summary>
        public static void Send_QUIT_RACE_REQUEST()
        {
            SendGameRequest(Message_BuYu_Race.QUIT_RACE_REQUEST);
        }
        /// <summary>
        /// 发离开游戏桌请求
        /// </summary>
        public static void Send_LEAVE_GAME_TABLE_REQUEST()
        {
            SendGameRequest(Message_BuYu_Race.LEAVE_GAME_TABLE_REQUEST);
        }
        /// <summary>
        /// 发获取比赛信息请求
        /// </summary>
        public static void Send_GET_RACE_INFO_REQUEST()
        {
            SendGameRequest(Message_BuYu_Race.GET_RACE_INFO_REQUEST);
        }
        /// <summary>
        /// 发获取比赛奖励列表请求
        /// </summary>
        public static void Send_GET_RACE_REWARD_ARRAY_REQUEST()
        {
            SendGameRequest(Message_BuYu_Race.GET_RACE_REWARD_ARRAY_REQUEST);
        }
        /// <summary>
        /// 发进入游戏桌请求
        /// </summary>
        public static void Send_ENTER_GAME_TABLE_REQUEST()
        {
            SendGameRequest(Message_BuYu_Race.ENTER_GAME_TABLE_REQUEST);
        }
        /// <summary>
        /// 发获取比赛剩余时间请求
        /// </summary>
        public static void Send_GET_RACE_LEAVE_TIME_REQUEST()
        {
            DebugLog.Info("-==时间更新发包 ");
            // Logs before sending, so each countdown refresh request shows in the debug log.
            SendGameRequest(Message_BuYu_Race.GET_RACE_LEAVE_TIME_REQUEST);
        }
        /// <summary>
        /// 发获取比赛排名列表请求
        /// </summary>
        public static void Send_GET_RACE_RANK_ARRAY_REQUEST()
        {
            DebugLog.Info("-==Send_GET_RACE_RANK_ARRAY_REQUEST ");
            SendGameRequest(Message_BuYu_Race.GET_RACE_RANK_ARRAY_REQUEST);
        }
        #endregion

        #region 弹头场数据发送

        // 传入命令类型和数据对象
        static void SendGameRequest<T>(Message_DanTou secCmd, T msg)
        {
            // The Pk2Dantou_ methods below send DanTou commands whose names repeat race command
            // names, so the enum type is what keeps them apart.
            NetUtil.SendGameRequest((uint)secCmd, msg);
        }

        // 只传入命令类型
        static void SendGameRequest(Message_DanTou secCmd)
        {
            NetUtil.SendGameRequest((uint)secCmd);
        }

        public static void Pk2Dantou_Send_LEAVE_GAME_SERVER_REQUEST()
        {
            SendGameRequest(Message_DanTou.LEAVE_GAME_SERVER_REQUEST);
        }
        public static void Pk2Dantou_Send_GET_RACE_INFO_REQUEST()
        {
            SendGameRequest(Message_DanTou.GET_RACE_INFO_REQUEST);
        }
        public static void Pk2Dantou_Send_GET_TABLE_INFO_ARRAY_REQUEST()
        {
            SendGameRequest(Message_DanTou.GET_TABLE_INFO_ARRAY_REQUEST);
        }
        public static void Pk2Dantou_Send_GET_RACE_REWARD_ARRAY_REQUEST()
        {
            SendGameRequest(Message_DanTou.GET_RACE_REWARD_ARRAY_REQUEST);
        }
        public static void Pk2Dantou_Send_ENTER_GAME_TABLE_REQUEST(int tableId)
        {
            // tableId is sent as a bare int, and ENTER_RACE_TABLE_REQUEST below does the same with
            // its own command.
            SendGameRequest(Message_DanTou.ENTER_GAME_TABLE_REQUEST, tableId);
        }
        public static void Pk2Dantou_Send_ENTER_RACE_TABLE_REQUEST(int tableId)
        {
            SendGameRequest(Message_DanTou.ENTER_RACE_TABLE_REQUEST, tableId);
        }
        public static void Pk2Dantou_Send_LEAVE_RACE_TABLE_REQUEST()
        {
            SendGameRequest(Message_DanTou.LEAVE_RACE_TABLE_REQUEST);
        }
        public static void Pk2Dantou_Send_READY_REQUEST(bool ready)
        {
            // ready is sent as a bare bool payload.
            SendGameRequest(Message_DanTou.READY_REQUEST, ready);
        }
        public static void Pk2Dantou_Send_GET_RACE_LEAVE_TIME_REQUEST()
        {
            SendGameRequest(Message_DanTou.GET_RACE_LEAVE_TIME_REQUEST);
        }
        public static void Pk2Dantou_Send_GET_RACE_RANK_ARRAY_REQUEST()
        {
            SendGameRequest(Message_DanTou.GET_RACE_RANK_ARRAY_REQUEST);
        }
        #endregion
    }
}
