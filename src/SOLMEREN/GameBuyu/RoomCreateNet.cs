/*
 * Handles the room lobby's network traffic: the constructor registers six reply handlers with
 * MessageCenter, and the public methods send requests through SocketManager. The usual flow starts
 * with GetGameSvrReq; GetGameSvrRep fills serverList and calls RoomCreateController.Show.
 * SelectGameSvrReq follows, and SelectGameSvrRep resets the tables and requests them.
 * GetTableInfoListRep then merges the tables into RoomCreateModel and picks the next view. Replies
 * signal success with Tag 1, and failures show a configured error text looked up by message id.
 * CreatePwdTableReq may start loading an asset bundle into the shared ABManager.ResLoader, which
 * GetGameSvrRep releases when the server list comes back empty.
 */
using UnityEngine;
using SOLMEREN.Lib;
using Msg;
using SOLMEREN;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using Google.Protobuf;
using SOLMEREN.GameBuyu;
using SOLMEREN.Guild;
using SOLMEREN.Lobby;
using System;
using System.Collections.Generic;

namespace SOLMEREN.GameBuyu
{
    public class RoomCreateNet : Singleton<RoomCreateNet>
    {
        public RoomCreateNet()
        {
            // Handlers are registered only here, so the singleton must exist before these replies
            // arrive for this class to see them.
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.GetGameSvrRepId, GetGameSvrRep);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.SelectGameSvrRepId, SelectGameSvrRep);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.GetTableInfoListRepId, GetTableInfoListRep);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.CreatePwdTableRepId, CreatePwdTableRep);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.EnterTableRepId, EnterTableRep);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.LeaveTableRepId, LeaveTableRep);
        }

        private void LeaveTableRep(byte[] _msgData)
        {
            LeaveTableRep rep = SocketManager.ProtoBuf_Deserialize<LeaveTableRep>(_msgData);
            // A successful leave clears both the skill state and the chat room state.
            if (rep.Tag == 1 )
            {
                Singleton<SkillModel>.Instance.clear();
                Friend.ChatRoomPanel.clear();
            }
        }

        private void EnterTableRep(byte[] _data)
        {
            EnterTableRep rep = SocketManager.ProtoBuf_Deserialize<EnterTableRep>(_data);
            if (rep.Tag == 1)
            {
                // If a buyu game is playing after a successful table entry, the chat room opens 3
                // seconds later.
                if (Game.GetOne().isPlayingBuyu())
                {
                    DelayedTask.Instance.AddDelayedTask(() =>
                    {
                        Friend.ChatRoomPanel.Show(0, string.Empty);
                    }, 3f);
                }
            }
        }

        /// <summary>
        /// 获取服务器信息
        /// </summary>
        /// <param name="serverType"> 为0则获取服务器列表   -不为0获取服务类型与type的服务器列表</param>
        public void GetGameSvrReq(int serverType, bool isClear = true)
        {
            // With isClear false the existing entries are kept, and the reply's servers are
            // appended after them.
            if (Singleton<RoomCreateModel>.Instance.serverList != null && isClear)
            {
                Singleton<RoomCreateModel>.Instance.serverList.Clear();
            }
            GetGameSvrReq req = new GetGameSvrReq();
            req.GameServerType = serverType;
            SocketManager.Instance.SendMsg(PCK.GetGameSvrReqId, req);
        }
        private static DelayedTask.DelayedTaskDelegate ayd;
        private void GetGameSvrRep(byte[] _msgData)
        {
            GetGameSvrRep rep = SocketManager.ProtoBuf_Deserialize<GetGameSvrRep>(_msgData);
            // An empty list means no server is available. The cached bundle is unloaded with
            // Unload(false), which keeps assets already loaded, and is then disposed. The lobby
            // panel's button handler is cleared and error 15000033 is shown.
            if (rep.List.Count <= 0)
            {
                if (ABManager.ResLoader != null)
                {
                    ABManager.ResLoader.assetBundle.Unload(false);
                    ABManager.ResLoader.Dispose();
                    ABManager.ResLoader = null;
                }
                if (Singleton<LobbyController>.Instance.jingDianpanel)
                {
                    Singleton<LobbyController>.Instance.jingDianpanel.SetBtuClick(null);
                }
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(15000033), MessageToast.speed.normal);
            }
            else
            {
                // Servers are appended, so repeated replies accumulate unless the request cleared
                // the list; Show then reads the list.
                foreach (GameSvrTypeInfo info in rep.List)
                {
                    Singleton<RoomCreateModel>.Instance.serverList.Add(info);
                }
                Singleton<RoomCreateController>.Instance.Show();
            }
        }

        /// <summary>
        /// 进入服务器请求
        /// </summary>
        /// <param name="serverName">  GameSvrTypeInfo的名字:ServerName</param>
        public void SelectGameSvrReq(string serverName)
        {
            SelectGameSvrReq req = new SelectGameSvrReq();
            // The type is read from the model, so callers must set serverType before calling.
            req.GameServerType = Singleton<RoomCreateModel>.Instance.serverType;
            req.ServerName = serverName;
            YLog.Log(new object[] { "SelectGameSvr ：serverType=" + req.GameServerType + " serverName=" + serverName });
            SocketManager.Instance.SendMsg(PCK.SelectGameSvrReqId, req);
        }

        private void SelectGameSvrRep(byte[] _msgData)
        {
            var rep = SocketManager.ProtoBuf_Deserialize<SelectGameSvrRep>(_msgData);
            // Skill state is cleared before the isNeedEnterRoom check, so even an ignored reply
            // clears it.
            Singleton<SkillModel>.Instance.clear();
            if (!Game.GetOne().isNeedEnterRoom(rep.GameServerType))
            {
                return;
            }
            if (rep.Tag == 1)
            {
                // On success the type and server name are stored as the last game, the tables are
                // reset, and the table list is requested; GetTableInfoListRep handles the answer.
                Game.GetOne().lastGameType = rep.GameServerType;
                Game.GetOne().lastGameId = rep.ServerName;
                Game.GetOne().SetGameType((GameType)rep.GameServerType);
                Singleton<RoomCreateModel>.Instance.clear();
                GetTableInfoListReq();
            }
            else
            {
                // On failure the tables are reset and the open panel is redrawn before the error
                // is reported.
                Singleton<RoomCreateModel>.Instance.clear();
                Singleton<RoomCreateController>.Instance.refreshTable();
                if (rep.MsgId == 20)
                {
                    Singleton<GamePuTongNet>.Instance.SendLeaveServer();
                }
                // MsgId 82 chooses by CurMultiple: below 2000 a box whose confirm calls
                // ShowZhiSheng2000, below 3000 one calling ShowZhiSheng3000, otherwise a toast.
                // Example: 2500 fails the first test and passes the second, so the 3000 box
                // appears with tracking value "3".
                if (rep.MsgId == 82)
                {
                    UnityEngine.Debug.Log("data.MsgParam --> " + rep.MsgParam);
                    if (Singleton<SOLMEREN.UserInfo.UserInfoMoreModel>.Instance.UserMoreInfo.CurMultiple < 2000)
                    {
                        BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.ZhiShengLiBao_ShowBox,"2");
                        MessageBox.Show(Singleton<CfgModel>.Instance.GetErrMsg(17002015, "2000"), MessageBox.ButtonType.Back_Confirm_Close, MessageBox.Skin.Normal, "关闭", null, null, "取消", null, null, "确定", ShowZhiSheng2000, null);
                    }
                    else if (Singleton<SOLMEREN.UserInfo.UserInfoMoreModel>.Instance.UserMoreInfo.CurMultiple < 3000)
                    {
                        BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.ZhiShengLiBao_ShowBox, "3");
                        MessageBox.Show(Singleton<CfgModel>.Instance.GetErrMsg(17002015, "3000"), MessageBox.ButtonType.Back_Confirm_Close, MessageBox.Skin.Normal, "关闭", null, null, "取消", null, null, "确定", ShowZhiSheng3000, null);
                    }
                    else
                    {
                        MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(rep.MsgId, rep.MsgParam), MessageToast.speed.normal);
                    }

                }
                else
                {
                    MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(rep.MsgId, rep.MsgParam), MessageToast.speed.normal);
                }
            }

        }

        public void ShowZhiSheng2000(GameObject obj)
        {
            // The GameObject argument is unused; only the fixed id is passed on, and
            // ShowZhiSheng3000 does the same with 393.
            Singleton<ZhiShengLiBaoCtrl>.Instance.ShowZhiShengLiBaoById(392, true);

        }

        public void ShowZhiSheng3000(GameObject obj)
        {
            Singleton<ZhiShengLiBaoCtrl>.Instance.ShowZhiShengLiBaoById(393, true);
        }

        /// <summary>
        /// 获取桌子信息
        /// </summary>
        public void GetTableInfoListReq()
        {
            // The request is sent with no fields set.
            GetTableInfoListReq req = new GetTableInfoListReq();
            SocketManager.Instance.SendMsg(PCK.GetTableInfoListReqId, req);
        }
        private void GetTableInfoListRep(byte[] _msgData)
        {
            GetTableInfoListRep rep = SocketManager.ProtoBuf_Deserialize<GetTableInfoListRep>(_msgData);
            // Merges the tables first, then runs exactly one follow-up. Type 17 shows the guild
            // room view. The FastJULong path records RoomCreate as the hall panel to show, sends a
            // select for table -1 and clears the flag. Any other case refreshes the room panel.
            Singleton<RoomCreateModel>.Instance.setTableData(rep);
            if (Singleton<RoomCreateModel>.Instance.serverType == 17)
            {
                GuildPanel.ShowRoom();
            }
            else if (Singleton<LobbyController>.Instance.FastJULong)
            {
                HallController.needShowPanel = ShowPanel.RoomCreate;
                Singleton<GamePuTongNet>.Instance.SendSelectTable(-1, string.Empty);
                Singleton<LobbyController>.Instance.FastJULong = false;
            }
            else
            {
                Singleton<RoomCreateController>.Instance.refreshTable();
            }
        }

        public void CreatePwdTableReq(string name, string pwd)
        {
            // Picks the bundle to preload from the game being played: JiJiaShouH for JiJiaShou,
            // JuLongH for JuLong or ShenMi, and otherwise NULL, which loads nothing.
            ResLoader(Game.GetOne().isPlayingJiJiaShou() ? GameType.JiJiaShouH :
                (Game.GetOne().isPlayingJuLong() || Game.GetOne().isPlayingShenMi()) ? GameType.JuLongH : GameType.NULL);

            CreatePwdTableReq req = new CreatePwdTableReq();
            req.TableName = name;
            req.Pwd = pwd;
            SocketManager.Instance.SendMsg(PCK.CreatePwdTableReqId, req);
            YLog.Log(new object[] {"创建桌子客户端已发包===="});
        }

        private void ResLoader(GameType type)
        {
            // Loads only when no bundle is cached, so a single ResLoader is shared until
            // GetGameSvrRep disposes of it. The URL and version come from Define.ABInfo, keyed by
            // the game's name, and the version string must parse as an int for
            // LoadFromCacheOrDownload.
            if (ABManager.ResLoader == null)
            {
                if (type != GameType.NULL)
                {
                    string dataPath = Define.ABInfo[Game.GameName[type]].downloadUrl;
                    ABManager.ResLoader = WWW.LoadFromCacheOrDownload(dataPath, int.Parse(Define.ABInfo[Game.GameName[type]].version));
                }
            }
        }

        private void CreatePwdTableRep(byte[] _msgData)
        {
            CreatePwdTableRep rep = SocketManager.ProtoBuf_Deserialize<CreatePwdTableRep>(_msgData);
            // On success the room panel closes and RoomCreate is recorded as the next hall panel.
            // On failure the error for MsgID is shown.
            if (rep.Tag == 1)
            {
                UIManager.GetInstance.CloseWin(UIPanelTypeEnum.RoomPanel);
                HallController.needShowPanel = ShowPanel.RoomCreate;
            }
            else
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(rep.MsgID, rep.MsgParam), MessageToast.speed.normal);
            }
        }
    }
}
