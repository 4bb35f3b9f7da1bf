/*
 * Holds the lobby room state: the server list from the server-list reply, the current serverType,
 * a TableInfo dictionary keyed by table id, and a list of changed table ids. setServerType
 * rebuilds the default tables from the scene config's TableCount. clear empties them and drops
 * extra tables, and setTableData merges in server replies; each of these appends the ids it
 * touches to updTableIds. setServerType must run before setTableData or isMan, because tableData
 * stays null until then. updTableIds is only created when setServerType runs with reset true.
 */
using System.Collections.Generic;
using Msg;
using SOLMEREN;
using SOLMEREN.Lib;
using SOLMEREN.Common;
using UnityEngine;
using SOLMEREN.Guild;
public class RoomCreateModel : Singleton<RoomCreateModel> {
    /// <summary>
    /// 九龙争霸
    /// </summary>
    public const string JU_LONG_SERVER_NAME = "jlcx";

    /// <summary>
    /// 神秘龙域
    /// </summary>
    public const string SHEN_MI_SERVER_NAME = "smlx";

    /// <summary>
    /// ServerType-ServerName
    /// </summary>
    public List<GameSvrTypeInfo> serverList = new List<GameSvrTypeInfo>();

    /// <summary>
    /// Stays 0 until setServerType or a direct write changes it, and ClearAll sets it back to 0.
    /// </summary>
    public int serverType = 0;

    public Dictionary<int, TableInfo> tableData = null;

    public List<int> updTableIds = null;

    /// <summary>
    /// setServerType overwrites this with the scene config's TableCount, and it fixes how many
    /// default tables exist.
    /// </summary>
    public int DEFAULT_TABLE_COUNT = 50; //默认号桌子总数

    /// <summary>
    /// 选择的密码桌子号
    /// </summary>
    public int selectPwdTableId = 0;

    public void ClearAll() {
        serverType = 0;
        serverList.Clear();
        if (tableData != null) {
            tableData.Clear();
        }
        if (updTableIds != null) {
            updTableIds.Clear();
        }
        selectPwdTableId = 0;
    }

    /// <summary>
    /// Example for type 17 with GuildId 10005 and TableCount 50: the offset is (10005 - 10000) *
    /// 100 = 500, so the default ids run from 501 to 550. Any other type uses ids 1 to 50.
    /// </summary>
    public void setServerType(int sverType, bool reset = true) {
        int oldType = this.serverType;
        this.serverType = sverType;

        Cfg_Scene cfg = Singleton<CfgModel>.Instance.GetCfgScene(sverType);
        this.DEFAULT_TABLE_COUNT = cfg.TableCount;

        // On the first call the dictionary is created. When the type changes, every old id is
        // reported and the dictionary emptied. When the type is the same, clear resets the tables
        // in place.
        if (this.tableData == null) {
            this.tableData = new Dictionary<int, TableInfo>();
        } else if (oldType != sverType) {
            // A different server type uses other table ids, so every old table is dropped.
            foreach (int id in this.tableData.Keys) {
                this.updTableIds.Add(id);
            }
            this.tableData.Clear();
        } else {
            this.clear();
        }
        // Each default id gets a new TableInfo with MaxCount 4, replacing whatever entry clear
        // left under that id.
        for (int i = 1; i <= this.DEFAULT_TABLE_COUNT; i++) {
            TableInfo ti = new TableInfo();
            if (this.serverType == 17) {
                ti.TableId = i + (Singleton<SOLMEREN.Guild.GuildModel>.Instance.guildInfoRep.GuildId - 10000) * 100;
            } else {
                ti.TableId = i;
            }
            ti.MaxCount = 4;
            this.tableData[ti.TableId] = ti;
        }
        // With reset true, a new empty list replaces updTableIds, so any ids added above are
        // dropped. OnFastJuLong passes false to keep them.
        if (reset) {
            this.updTableIds = new List<int>();
        }
    }

    public void clear() {
        if (this.tableData == null) {
            return;
        }
        // Values are copied into a list first because entries are removed from tableData inside
        // the loop.
        List<TableInfo> list = new List<TableInfo>(tableData.Values);
        if (this.serverType == 17) {
            foreach (TableInfo ti in list) {
                //公会剔除馆主创建的房间
                if (ti.TableId > DEFAULT_TABLE_COUNT + (Singleton<SOLMEREN.Guild.GuildModel>.Instance.guildInfoRep.GuildId - 10000) * 100) {
                    tableData.Remove(ti.TableId);
                } else {
                    ti.TableName = string.Empty;
                    ti.PeopleCount = 0;
                    ti.MaxCount = 4;
                    ti.IsPwd = 0;
                }
                // Each visited id is reported as changed, removed ones included.
                this.updTableIds.Add(ti.TableId);
            }
        } else {
            foreach (TableInfo ti in list) {
                //剔除玩家创建的房间
                if (ti.TableId > DEFAULT_TABLE_COUNT) {
                    tableData.Remove(ti.TableId);
                } else {
                    ti.TableName = string.Empty;
                    ti.PeopleCount = 0;
                    ti.MaxCount = 4;
                    ti.IsPwd = 0;
                }
                this.updTableIds.Add(ti.TableId);
            }
        }
    }

    public void setTableData(GetTableInfoListRep _repData) {
        // For an id already known, IsPwd 1 with 0 people removes the table, and anything else
        // replaces it with the received object. An unknown id is added. If the same id appears
        // twice in one reply, the second copy takes the known-id branch. Every received id is
        // reported in updTableIds.
        foreach (TableInfo ti in _repData.TableList) {
            Debug.Log("<color=green>-----ti.TableId---" + ti.TableId + " , ti.IsPwd --> " + ti.IsPwd + " ,ti.PeopleCount" + ti.PeopleCount + "</color>");
            if (this.tableData.ContainsKey(ti.TableId)) {
                if (ti.IsPwd == 1 && ti.PeopleCount == 0) {
                    this.tableData.Remove(ti.TableId);
                } else {
                    this.tableData[ti.TableId] = ti;
                }
            } else {
                this.tableData.Add(ti.TableId, ti);
            }
            this.updTableIds.Add(ti.TableId);
        }
    }
    public bool isMan(int tableId) {
        // Returns true only for a known table whose PeopleCount has reached MaxCount; an unknown
        // id counts as not full.
        if (this.tableData.ContainsKey(tableId)) {
            TableInfo ti = this.tableData[tableId];
            if (ti.PeopleCount >= ti.MaxCount) {
                return true;
            }
        }
        return false;
    }

    public bool CanCreatRoom() {
        // Returns false only when the SDK reports CPS id 26; any other id allows room creation.
        int CpsID = SdkConnect.UNITY2SDK.instance.GetCpsID();
        if (CpsID == 26)
            return false;

        return true;
    }
}
