/*
 * Opens the room-creation screen in one of three ways, chosen by RoomCreateModel.serverType, or
 * skips the screen entirely for a quick path that re-selects the lobby's current server. It keeps
 * references to the open room panel and the password panel so that network replies can ask them to
 * refresh. Those references are set by Show and ShowPwd and reset by the matching Cancel calls.
 * Every refresh method checks for null first, so a call after CancelPanel does nothing. The quick
 * path leaves the current server, updates the model, and sends the select request after a short
 * delay.
 */
using UnityEngine;
using SOLMEREN;
using SOLMEREN.Lib;
using SOLMEREN.Common;
using SOLMEREN.GameBuyu;
using SOLMEREN.Common.View;
using Msg;
using SOLMEREN.Lobby;

public class RoomCreateController : Singleton<RoomCreateController> {
    private RoomCreatePanel pnl = null;
    private RoomCreatePwdPanel pnlPwd = null;

    public void Show() {
        // When the lobby's FastJULong flag is set, no panel opens: the quick path runs and the
        // method returns before refreshServer.
        if (Singleton<LobbyController>.Instance.FastJULong) {
            OnFastJuLong();
            return;
        }
        // For type 65 the panel is an existing child of the NewPaTa panel, which is activated and
        // pushed as a base panel. For type 17 no panel is opened here and the first listed server
        // is selected at once. Any other type pushes the room panel through UIManager.
        if (Singleton<RoomCreateModel>.Instance.serverType == 65) {
            pnl = Global.FindChild<RoomCreatePanel>(Singleton<SOLMEREN.NewPaTa.NewPaTaController>.Instance.mNewPaTaPanel.transform, "DuoRenModel"); ;
            pnl.gameObject.SetActive(true);
            UIManager.GetInstance.OnlyPushBasePanel(pnl);
        } else if (Singleton<RoomCreateModel>.Instance.serverType == 17) {
            // For this branch, serverList must hold at least one entry, since its first entry is
            // the server that gets selected.
            var sname = Singleton<RoomCreateModel>.Instance.serverList;
            SelectGameSvrReq r = new SelectGameSvrReq();
            r.GameServerType = sname[0].GameServerType;
            r.ServerName = sname[0].ServerName;
            SocketManager.Instance.SendMsg(PCK.SelectGameSvrReqId, r);
        } else {
            pnl = (RoomCreatePanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.RoomPanel, true, true);
        }
        // Runs after each non-quick branch and does nothing while pnl is null.
        refreshServer();
    }

    public void CancelPanel() {
        pnl = null;
    }

    public void refreshServer() {
        if (pnl != null) {
            pnl.initServer();
        }
    }
    /// <summary>
    /// 快捷菜单
    /// </summary>
    /// <param name="serverType"></param>
    /// <param name="serverName"></param>
    private void OnFastJuLong(string serverType, string serverName) {
        // Leaves the current server first. It then sets the type with reset false, so updTableIds
        // keeps its current list.
        Singleton<GamePuTongNet>.Instance.SendLeaveServer();
        Singleton<RoomCreateModel>.Instance.setServerType(int.Parse(serverType), false);
        // The select request is sent 0.2 seconds later. SelectGameSvrReq reads serverType from the
        // model, so the task writes it again just before the call.
        SOLMEREN.Lib.DelayedTask.Instance.AddDelayedTask(delegate () {
            Singleton<RoomCreateModel>.Instance.serverType = int.Parse(serverType);
            Singleton<RoomCreateNet>.Instance.SelectGameSvrReq(serverName);// 选择渔场，进入
        }, 0.2f);
    }

    /// <summary>
    /// Searches for the server whose ServerName equals the lobby's ServerName, skipping any type
    /// with no scene config; if several match, the last one wins. With an empty list or no match,
    /// nothing is sent and FastJULong stays set.
    /// </summary>
    public void OnFastJuLong() {
        var curCost = Singleton<CfgModel>.Instance.GetCfgScene();
        var serverList = Singleton<RoomCreateModel>.Instance.serverList;
        int lv = Singleton<SOLMEREN.UserInfo.UserInfoMoreModel>.Instance.UserMoreInfo.CurMultiple;
        var dataNum = serverList.Count;
        if (dataNum > 0) {
            GameSvrTypeInfo gameSvr = null;
            for (int i = 0; i < dataNum; i++) {
                if (!curCost.ContainsKey(serverList[i].GameServerType)) {
                    continue;
                }
                if (serverList[i].ServerName == Singleton<LobbyController>.Instance.ServerName) {
                    gameSvr = serverList[i];
                }
            }
            if (gameSvr != null) {
                OnFastJuLong(gameSvr.GameServerType.ToString(), gameSvr.ServerName);
            }
        }
    }

    public void refreshTable() {
        if (pnl != null) {
            pnl.refreshTable();
        }
    }

    public void ShowPwd(int tableId = 0) {
        // The table id is stored in the model's selectPwdTableId rather than passed to the panel;
        // it defaults to 0.
        Singleton<RoomCreateModel>.Instance.selectPwdTableId = tableId;
        pnlPwd = (RoomCreatePwdPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.RoomCreatePwdPanel);
    }

    public void CancelPanelPwd() {
        pnlPwd = null;
    }

    public void OnUpRoomNowSelectServer() {
        if (pnl != null) {
            pnl.OnUpNowServerSelect();
        }
    }
}
