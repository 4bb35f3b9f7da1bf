/*
 * Drives a room-choosing panel. It lists the game servers that have an entry in the scene config,
 * selects one, and then shows and keeps current that server's tables. A server can be chosen by a
 * click, by initServer's default pick, or through OnFastJuLong. Each choice leaves the current
 * server if tables were already built, sets the type on RoomCreateModel, and after 0.2 s asks
 * RoomCreateNet to select that server. refreshTable then builds or patches table items from
 * RoomCreateModel.tableData and updTableIds. Items carry their identity in their GameObject names,
 * which the click handlers split on '_' to read back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;
using SOLMEREN;
using Msg;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using SOLMEREN.Lobby;
using SOLMEREN.UserInfo;
using SOLMEREN.Common.View;
using GalveDor;

public class RoomCreatePanel : BasePanel
{
    public GameObject BtnClose;
    public UILabel txtRoomName;
    public UILabel txtRoomDesc;
    public GameObject itemServerClone;
    public GameObject itemTableClone;
    public Transform contentServer;
    public Transform contentTable;
    public GameObject clone;
    public GameObject btnStart;
    public GameObject btnCreate;
    /// <summary>
    /// Server items made by initServer, kept so the next call can destroy them before rebuilding.
    /// </summary>
    List<GameObject> lstServer = new List<GameObject>();
    /// <summary>
    /// Table id to its item. It stays null until the first refreshTable, and once it is set, every
    /// server switch sends a leave-server message first.
    /// </summary>
    Dictionary<int, GameObject> dicTable;
    /// <summary>
    /// Id of the last clicked table, parsed from the item's name in tableClick.
    /// </summary>
    int tableId;
    /// <summary>
    /// Set on each server selection and read by refreshTable, so the table list scrolls back to its
    /// start once per selection. It starts true so the first refresh also resets the scroll.
    /// </summary>
    bool isChangeMenu = true;
    GameObject nowSelectServerObj;    //当前选择的对象

    void Start()
    {
        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;

        // Records the panel the hall should show, chosen by whether the current server type is
        // ShouLing. OnClose clears this back to None.
        HallController.needShowPanel = Singleton<RoomCreateModel>.Instance.serverType == (int)GameType.ShouLing ? ShowPanel.Fruit777Panel : ShowPanel.JuLongPanel;
        clone.gameObject.SetActive(false);
        UIEventListener.Get(BtnClose).onClick = OnClose;
        UIEventListener.Get(btnStart).onClick = btnStartClick;
        if (btnCreate)
        {
            UIEventListener.Get(btnCreate).onClick = btnCreateClick;
        }

        // Clears any table items already under contentTable before refreshTable fills it.
        foreach (Transform item in contentTable)
        {
            Destroy(item.gameObject);
        }
        showTitle();
        ClickMonitor.recordClick(ClickMonitorType.CreateRoom_open);
        // The create button shows only when RoomCreateModel.CanCreatRoom allows it.
        btnCreate.SetActive(Singleton<RoomCreateModel>.Instance.CanCreatRoom());
    }

    public void SetActive(bool bActive)
    {
        gameObject.SetActive(bActive);
    }

    void OnClose(GameObject go)
    {
        HallController.needShowPanel = ShowPanel.None;
        // Closing leaves the current game server and removes jingDianpanel's button callback
        // before the window closes.
        Singleton<SOLMEREN.GameBuyu.GamePuTongNet>.Instance.SendLeaveServer();

        if (Singleton<LobbyController>.Instance.jingDianpanel)
        {
            Singleton<LobbyController>.Instance.jingDianpanel.SetBtuClick(null);
        }
        UIManager.GetInstance.CloseWin(this, Singleton<RoomCreateModel>.Instance.serverType == (int)GameType.ShouLing);
        // Unload(false) releases the asset bundle but keeps objects already loaded from it. The
        // loader is then disposed and nulled, so a later close skips this block.
        if (ABManager.ResLoader != null)
        {
            ABManager.ResLoader.assetBundle.Unload(false);
            ABManager.ResLoader.Dispose();
            ABManager.ResLoader = null;
        }
    }

    /// <summary>
    /// Destroys every table item this panel made. If refreshTable never ran, dicTable is null and
    /// there is nothing to destroy.
    /// </summary>
    public override void OnExit()
    {
        base.OnExit();
        if (dicTable == null)
        {
            return;
        }
        foreach (var item in dicTable.Values)
        {
            if (item != null)
                Destroy(item);
        }
    }

    //快速进去上次游戏的那个场
    public void OnFastJuLong()
    {
        var cfgScene = Singleton<CfgModel>.Instance.GetCfgScene();
        var data = Singleton<RoomCreateModel>.Instance.serverList;
        int multiple = Singleton<UserInfoMoreModel>.Instance.UserMoreInfo.CurMultiple;
        int num = data.Count;

        if (num > 0)
        {
            GameSvrTypeInfo svrInfo = null;
            GameSvrTypeInfo firstInfo = null;
            // Every listed server is checked and the last match wins. If nothing matches, the
            // first configured server is used, as in initServer.
            for (int i = 0; i < num; i++)
            {
                if (!cfgScene.ContainsKey(data[i].GameServerType))
                {
                    continue;
                }
                else
                {
                    if (firstInfo == null)
                        firstInfo = data[i];
                    // A non-empty lastGameId takes priority. Otherwise the multiple decides which
                    // fixed server name is wanted, with 1000 as the threshold.
                    if (Game.GetOne().lastGameId != string.Empty)
                    {
                        if (data[i].ServerName == Game.GetOne().lastGameId)
                        {
                            svrInfo = data[i];
                        }
                    }
                    else if (multiple >= 1000)
                    {
                        if (data[i].ServerName == "jlcx")
                        {
                            svrInfo = data[i];
                        }
                    }
                    else
                    {
                        if (data[i].ServerName == "smlx")
                        {
                            svrInfo = data[i];
                        }
                    }
                }
            }
            if (svrInfo == null)
                svrInfo = firstInfo ?? new GameSvrTypeInfo();
            OnFastJuLong(svrInfo.GameServerType.ToString(), svrInfo.ServerName);
        }
    }
    /// <summary>
    /// Rebuilds the server list from RoomCreateModel.serverList, then selects an item, which starts
    /// the table flow.
    /// </summary>
    public void initServer()
    {
        for (int i = 0; i < lstServer.Count; i++)
        {
            GameObject.Destroy(lstServer[i]);
        }
        lstServer.Clear();

        var data = Singleton<RoomCreateModel>.Instance.serverList;
        var cfgScene = Singleton<CfgModel>.Instance.GetCfgScene();

        GameObject goFirst = null;
        //取得当前玩家倍率
        int multiple = Singleton<UserInfoMoreModel>.Instance.UserMoreInfo.CurMultiple;
        int num = data.Count;
        for (int i = 0; i < num; i++)
        {
            // Servers whose GameServerType has no scene-config entry get no item.
            if (!cfgScene.ContainsKey(data[i].GameServerType))
            {
                continue;
            }
            else
            {
                GameObject go = GameObject.Instantiate(itemServerClone) as GameObject;
                go.transform.SetParent(contentServer);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                go.transform.localEulerAngles = Vector3.zero;
                go.SetActive(true);
                lstServer.Add(go);

                go.transform.Find("menu/txtName").GetComponent<UILabel>().SetText(data[i].ClientName);
                go.transform.Find("menuSelect/txtName").GetComponent<UILabel>().SetText(data[i].ClientName);

                UIEventListener.Get(go).onClick = serverOnClick;
                // The name is "type_name". serverOnClick splits it on '_' and takes only the first
                // two parts.
                go.name = data[i].GameServerType + "_" + data[i].ServerName;
                //新手直接选择所属的游戏类型
                if (Game.GetOne().lastGameId != string.Empty)
                {
                    if (data[i].ServerName == Game.GetOne().lastGameId)
                    {
                        goFirst = go;
                    }
                }
                else if (multiple >= 1000)
                {
                    if (data[i].ServerName == "jlcx")
                    {
                        goFirst = go;
                    }
                }
                else
                {
                    if (data[i].ServerName == "smlx")
                    {
                        goFirst = go;
                    }
                }
            }
        }

        // Selects the preferred item, or else the first one created. With no items, nothing is
        // selected and no tables are requested.
        if (goFirst != null)
            serverOnClick(goFirst);
        else if (lstServer.Count > 0)
            serverOnClick(lstServer[0]);

        // Asks the UIGrid to lay out its children again, which covers the items just added.
        contentServer.GetComponent<UIGrid>().repositionNow = true;

    }
    // 刷新当前的服务
    public void OnUpNowServerSelect()
    {
        if (nowSelectServerObj != null)
        {
            serverOnClick(nowSelectServerObj);
        }
    }
    /// <summary>
    /// Handles a server-item click. It highlights the item, leaves the previous server once tables
    /// exist, and re-selects after a delay.
    /// </summary>
    void serverOnClick(GameObject go)
    {
        nowSelectServerObj = go;
        if (dicTable != null)
        {
            Singleton<SOLMEREN.GameBuyu.GamePuTongNet>.Instance.SendLeaveServer();
        }
        // Every other server item is shown in its plain "menu" state, and only the clicked one in
        // "menuSelect".
        foreach (Transform item in contentServer)
        {
            if (item.gameObject == go)
            {
                item.Find("menuSelect").gameObject.SetActive(true);
                item.Find("menu").gameObject.SetActive(false);
            }
            else
            {
                item.Find("menuSelect").gameObject.SetActive(false);
                item.Find("menu").gameObject.SetActive(true);
            }
        }
        string[] arr = go.name.Split('_');
        string serverType = arr[0];
        string serverName = arr[1];

        // setServerType runs at once. The serverType field is assigned again inside the delayed
        // task, along with the title, the scroll-reset flag and the select request.
        Singleton<RoomCreateModel>.Instance.setServerType(int.Parse(serverType));
        //等待上面的网络处理完
        DelayedTask.Instance.AddDelayedTask(delegate
        {
            Singleton<RoomCreateModel>.Instance.serverType = int.Parse(serverType);
            // The title uses the item's own label, which replaces the name text chosen by server
            // type.
            showTitle(go.transform.Find("menu/txtName").GetComponent<UILabel>().text);
            isChangeMenu = true;
            Singleton<SOLMEREN.GameBuyu.RoomCreateNet>.Instance.SelectGameSvrReq(serverName);
        }, 0.2f);
        ClickMonitor.recordClick(ClickMonitorType.CreateRoom_server_click);
    }

    /// <summary>
    /// Does the same network steps as serverOnClick, but changes no highlight, title or scroll
    /// flag, and records no click.
    /// </summary>
    void OnFastJuLong(string serverType, string serverName)
    {
        if (dicTable != null)
        {
            Singleton<SOLMEREN.GameBuyu.GamePuTongNet>.Instance.SendLeaveServer();
        }
        Singleton<RoomCreateModel>.Instance.setServerType(int.Parse(serverType));
        //等待上面的网络处理完
        DelayedTask.Instance.AddDelayedTask(delegate
        {
            Singleton<RoomCreateModel>.Instance.serverType = int.Parse(serverType);
            Singleton<SOLMEREN.GameBuyu.RoomCreateNet>.Instance.SelectGameSvrReq(serverName);
        }, 0.2f);
    }

    /// <summary>
    /// Creates one table item and registers it. dicTable must already exist, and the id must not be
    /// in it yet, because Dictionary.Add throws on a duplicate key.
    /// </summary>
    void addTable(int tableId)
    {
        GameObject go = GameObject.Instantiate(itemTableClone) as GameObject;
        go.transform.SetParent(contentTable);

        // Ids above DEFAULT_TABLE_COUNT get the "table1_" prefix and the rest get "table2_", both
        // padded to four digits: 7 becomes "table2_0007". tableClick reads only the part after
        // '_', so the prefix never changes the parsed id.
        go.name = tableId > Singleton<RoomCreateModel>.Instance.DEFAULT_TABLE_COUNT ?
                  "table1_" + tableId.ToString("0000") : "table2_" + tableId.ToString("0000");

        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.transform.localEulerAngles = Vector3.zero;
        UIEventListener.Get(go).onClick = tableClick;
        dicTable.Add(tableId, go);
        setTable(tableId);
    }

    /// <summary>
    /// Fills an existing item from tableData. The id must be present both there and in dicTable.
    /// </summary>
    void setTable(int tableId)
    {
        var tableInfo = Singleton<RoomCreateModel>.Instance.tableData[tableId];
        GameObject go = dicTable[tableInfo.TableId];
        go.transform.SetParent(contentTable);
        go.SetActive(true);

        go.transform.Find("txtIndex").GetComponent<UILabel>().SetText(tableInfo.TableId + string.Empty);
        ViewUtil.setJinDuTiao(go.transform.Find("jindu").gameObject, tableInfo.PeopleCount, tableInfo.MaxCount);
        // Shows the full marker once PeopleCount reaches MaxCount, for example 4 of 4.
        go.transform.Find("jindu/spStateMan").gameObject.SetActive(tableInfo.PeopleCount >= tableInfo.MaxCount ? true : false);

        if (go.transform.Find("txtNameVip"))
            go.transform.Find("txtNameVip").GetComponent<UILabel>().SetText(tableInfo.TableName);

        // Password tables (IsPwd 1) switch to the VIP look and lock icon. Any other value shows
        // the plain look, and each child is toggled only if it exists.
        if (tableInfo.IsPwd == 1)
        {
            go.transform.Find("txtNameVip").gameObject.SetActive(true);     //房间号
            go.transform.Find("txtName").gameObject.SetActive(false);        //倍数
            go.transform.Find("lock").gameObject.SetActive(true);          //密码某
            go.transform.Find("bgVip").gameObject.SetActive(true);         //VIPbg
            go.transform.Find("bg").gameObject.SetActive(false);            //正常bg
        }
        else
        {
            if (go.transform.Find("txtNameVip"))
                go.transform.Find("txtNameVip").gameObject.SetActive(false);    //房间号
            if (go.transform.Find("txtName"))
                go.transform.Find("txtName").gameObject.SetActive(true);        //倍数
            if (go.transform.Find("lock"))
                go.transform.Find("lock").gameObject.SetActive(false);          //密码某
            if (go.transform.Find("bgVip"))
                go.transform.Find("bgVip").gameObject.SetActive(false);         //VIPbg
            if (go.transform.Find("bg"))
                go.transform.Find("bg").gameObject.SetActive(true);            //正常bg
        }
    }

    /// <summary>
    /// The first call, while dicTable is null, creates items for all tables. Every call then
    /// applies the ids listed in updTableIds.
    /// </summary>
    public void refreshTable()
    {
        if (dicTable == null)
        {
            dicTable = new Dictionary<int, GameObject>();

            //===================================
            //排序
            Dictionary<int, TableInfo> tableData = new Dictionary<int, TableInfo>();
            List<int> sortedIds = new List<int>();
            foreach (TableInfo item in Singleton<RoomCreateModel>.Instance.tableData.Values)
            {
                sortedIds.Add(item.TableId);
            }
            sortedIds.Sort();
            for (int i = 0; i < sortedIds.Count; i++)
            {
                foreach (TableInfo item in Singleton<RoomCreateModel>.Instance.tableData.Values)
                {
                    if (item.TableId == sortedIds[i])
                    {
                        tableData.Add(item.TableId, item);
                    }
                }
            }
            Singleton<RoomCreateModel>.Instance.tableData = tableData;
            //===================================

            foreach (var item in Singleton<RoomCreateModel>.Instance.tableData.Values)
            {
                addTable(item.TableId);
            }
        }

        // For each changed id: if it is still in tableData, an existing item is refreshed or a
        // missing one is added. If it is gone from tableData, its item is destroyed and removed.
        foreach (var item in Singleton<RoomCreateModel>.Instance.updTableIds)
        {
            bool isHas = Singleton<RoomCreateModel>.Instance.tableData.ContainsKey(item);
            if (isHas)
            {
                if (dicTable.ContainsKey(item))
                {
                    setTable(item);
                }
                else
                {
                    addTable(item);
                }
            }
            else
            {
                if (dicTable.ContainsKey(item))
                {
                    GameObject destroyGo = dicTable[item];
                    Destroy(destroyGo);
                    dicTable.Remove(item);
                }
            }
        }

        // Clearing the ids keeps the next call from applying the same changes again.
        Singleton<RoomCreateModel>.Instance.updTableIds.Clear();
        contentTable.GetComponent<UIGrid>().repositionNow = true;

        if (isChangeMenu)
        {
            isChangeMenu = false;
            // Scrolls the table list back to its start, only on the first refresh after a server
            // selection.
            contentTable.parent.GetComponent<UIScrollView>().SetDragAmount(0, 0, false);
        }
    }
    /// <summary>
    /// Sends a table selection with -1 in place of a table id and an empty password.
    /// </summary>
    void btnStartClick(GameObject go)
    {
        Singleton<SOLMEREN.GameBuyu.GamePuTongNet>.Instance.SendSelectTable(-1, string.Empty);
    }
    void btnCreateClick(GameObject go)
    {
        // Players with VIP below 6 get error message 15000008 as a toast. Otherwise the password
        // prompt opens with table id 0.
        if (Singleton<UserInfoModel>.Instance.GetUserInfo().Vip < 6)
        {
            MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(15000008), MessageToast.speed.normal);
            return;
        }
        Singleton<RoomCreateController>.Instance.ShowPwd(0);
    }
    /// <summary>
    /// Reads the table id back from the item name. A password table opens the password prompt. Any
    /// other table is either refused with a toast when isMan reports it, or selected with an empty
    /// password.
    /// </summary>
    void tableClick(GameObject go)
    {
        string[] tableArr;
        tableArr = go.name.Split('_');
        tableId = int.Parse(tableArr[1]);

        if (Singleton<RoomCreateModel>.Instance.tableData[tableId].IsPwd == 1)  //需要密码
        {
            Singleton<RoomCreateController>.Instance.ShowPwd(tableId);
            ClickMonitor.recordClick(ClickMonitorType.CreateRoom_create_pwd);
        }
        else
        {
            if (Singleton<RoomCreateModel>.Instance.isMan(tableId))
            {
                MessageToast.Show(Singleton<CfgModel>.Instance.GetErrMsg(15000009), MessageToast.speed.normal);
            }
            else
            {
                Singleton<SOLMEREN.GameBuyu.GamePuTongNet>.Instance.SendSelectTable(tableId, string.Empty);
                ClickMonitor.recordClick(ClickMonitorType.CreateRoom_table_click);
            }
        }
    }

    /// <summary>
    /// Sets the header from the current server type. The branches are checked in order and only the
    /// first match applies, so type 5 is checked before the JuLong test. If no branch matches, the
    /// labels keep their text. A non-null s then replaces the name label only.
    /// </summary>
    private void showTitle(string s = null)
    {
        // Panels without these two labels skip titling entirely.
        if (txtRoomName == null || txtRoomDesc == null)
        {
            return;
        }

        if (Game.GetOne().isPlayingShouLing((GameType)Enum.ToObject(typeof(GameType), Singleton<RoomCreateModel>.Instance.serverType)))
        {
            txtRoomName.text = Singleton<CfgModel>.Instance.GetErrMsg(15000022);
            txtRoomDesc.text = Singleton<CfgModel>.Instance.GetErrMsg(15000023);
        }
        else if (Game.GetOne().isPlayingJiJiaShou((GameType)Enum.ToObject(typeof(GameType), Singleton<RoomCreateModel>.Instance.serverType)))
        {
            txtRoomName.text = Singleton<CfgModel>.Instance.GetErrMsg(15000024);
            txtRoomDesc.text = Singleton<CfgModel>.Instance.GetErrMsg(15000025);
        }
        else if (Singleton<RoomCreateModel>.Instance.serverType == 5)
        {
            txtRoomName.text = Singleton<CfgModel>.Instance.GetErrMsg(15000026);
            txtRoomDesc.text = Singleton<CfgModel>.Instance.GetErrMsg(15000027);
        }
        else if (Game.GetOne().isPlayingJuLong((GameType)Enum.ToObject(typeof(GameType), Singleton<RoomCreateModel>.Instance.serverType)))  //如果为双龙抢珠，要显示双龙抢珠的活动介绍
        {
            txtRoomName.text = Singleton<CfgModel>.Instance.GetErrMsg(15000028);
            txtRoomDesc.text = Singleton<CfgModel>.Instance.GetErrMsg(15000029);
        }
        else if (Game.GetOne().isPlayingShenMi((GameType)Enum.ToObject(typeof(GameType), Singleton<RoomCreateModel>.Instance.serverType)))
        {
            txtRoomName.text = Singleton<CfgModel>.Instance.GetErrMsg(15000030);
            txtRoomDesc.text = Singleton<CfgModel>.Instance.GetErrMsg(15000031);
        }

        if (s != null)
        {
            txtRoomName.text = s;
        }
    }
}
