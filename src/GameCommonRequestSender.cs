using Demo.Common.View;
using Demo.Lib;
using Demo.Common.Network;
using System.Security.Cryptography;


/// <summary>
/// Each method sends one fixed request code; the server's reply is handled elsewhere.
/// </summary>
public class GameCommonRequestSender
{
    ///<summary>
    ///离开游戏请求
    ///</summary>
    public static void SendLeaveGameRequest()
    {
        NetUtil.SendGameRequest(1);
    }
    ///<param name="uid">玩家uid</param>
    public static void SendSELECT_USER_TABLE_ALLUSERS_ARRAY(uint uid)
    {
        NetUtil.SendGameRequest<uint>(110 , uid );
    }
    ///<summary>
    ///客服踢人指令 KICK_ENTER_GAME_REQUEST
    ///</summary>
    ///<param name="data">参数</param>
    public static void SendGM_KICK_ENTER_GAME_REQUEST(KickEnterUser data)
    {
        NetUtil.SendGameRequest<KickEnterUser>(112 , data );
    }


    ///<summary>
    ///获取桌子信息 请求获取桌子信息, 只用在进入大厅时获取一次。 
    ///</summary>
    public static void Request_GET_TABLE_INFO_ARRAY_REQUEST()
    {
        NetUtil.SendGameRequest(3);
    }
    ///<summary>
    ///进入游戏桌子
    ///</summary>
    ///<param name="tableId">桌子id,从1开始,是GameTableInfo[i].table.id</param>
    public static void Request_ENTER_GAME_TABLE_REQUEST(int tableId)
    {
		GameTableRequest req = new GameTableRequest();
		req.tableId = tableId;
		// -1 means no seat is chosen yet; only the table is requested.
		req.seatId = -1;//座位id,还不知道
		NetUtil.SendGameRequest<GameTableRequest>(5,req);
        //游戏开始面板开始进入游戏转菊花
        Window_Loading.show(100, string.Empty);
    }
    ///<summary>
    ///离开桌子
    ///</summary>
    public static void Request_LEAVE_GAME_TABLE_REQUEST()
    {
        NetUtil.SendGameRequest(8);
    }
    ///<summary>
    ///离开桌子（仅用于推币机游戏）
    ///</summary>
    public static void Request_DaJiang_LEAVE_GAME_TABLE_REQUEST()
    {
        // Request code 6 differs from the normal leave code 8; use this only for the coin-pusher
        // game.
        NetUtil.SendGameRequest(6);
    }
    ///<summary>
    ///获取桌子锁定状态 请求桌子锁定状态, 只在进入大厅时获取一次。 
    ///</summary>
    public static void Request_GET_TABLE_LOCK_STATE_ARRAY_REQUEST()
    {
        NetUtil.SendGameRequest(12);
    }
    ///<summary>
    ///设置桌子锁定状态
    ///</summary>
    ///<param name="tableId">桌子序号(桌子id是从1开始的，序号是从0开始)</param>
    ///<param name="status">状态,0解锁,1锁定</param>
    public static void Request_SEND_TABLE_START_LOCK_REQUEST(int tableId, int status)
    {
       // Takes a zero-based table index, unlike the enter and password requests, which take the
       // one-based table id; passing the id here addresses the next table. The state is 0 to
       // unlock and 1 to lock.
       var req = new TableLockState();
		req.tableId = tableId;
		req.state =status;
		NetUtil.SendGameRequest<TableLockState>(15,req);
    }
    ///<summary>
    ///设置桌子密码
    ///</summary>
    ///<param name="tableId">桌子id（桌子id是从1开始的，序号是从0开始）</param>
    ///<param name="pwd">桌子密码, 最长 8 位字母数字</param>
    public static void Request_CREATE_TABLE_PASSWORD_REQUEST(int tableId, string pwd)
    {
        var req = new TableLockPassword();
		req.tableId = tableId;
		req.password =pwd;
		NetUtil.SendGameRequest<TableLockPassword>(17,req);
    }
    ///<summary>
    ///输入密码进入游戏桌子
    ///</summary>
    ///<param name="tableId">桌子id（是从1开始的，序号是从0开始）</param>
    ///<param name="pwd">桌子密码</param>
    public static void Request_ENTER_GAME_TABLE_WITH_PASS_REQUEST(int tableId, string pwd)
    {
        var req = new TableLockPassword();
		req.tableId = tableId;
		req.password =pwd;
		// Shares the TableLockPassword message with the set-password request; only request code 19
		// instead of 17 tells the server to enter rather than set.
		NetUtil.SendGameRequest<TableLockPassword>(19,req);
         //游戏开始面板开始进入游戏转菊花
        Window_Loading.show(100, string.Empty);
    } 
}
