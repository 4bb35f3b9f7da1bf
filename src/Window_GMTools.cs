/*
 * Operator tool that finds a player by nickname, joins that player's game server, lists the four
 * seats at the player's table and can kick any seat. The steps run in order through static entry
 * points. These act on the open window via GetOne and do nothing when it is closed. onSubmit sends
 * the nickname query. beginEnterGameServer stores the result and requests the game id of its
 * server. CheckTableInfoOfUser requests the table users by the stored uid, so findNickData must
 * already be set. setTableInfoOfUserData then fills the seats.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;
using SOLMEREN.Lib;

/// <summary>
/// 运营工具界面
/// </summary>
public class Window_GMTools : MonoBehaviour {
    public static GameObject instance = null;

    public UIInput inputNick;

    public GameObject buttonSubmit;

    public GameObject buttonClose;
    
    public GameObject content1;
    
    public GameObject content2;

    public UILabel[] nicks;

    public UILabel[] vips;

    public GameObject button0;

    public GameObject button1;

    public GameObject button2;

    public GameObject button3;

    // 给用户查找的用户信息
    GM_find_nick_result findNickData = null;

    /// <summary>
    /// Set once the table lookup starts; onClose then sends a leave-game request before destroying
    /// the window.
    /// </summary>
    bool isEnteredServer = false;

    /// <summary>
    /// Table of the listed users, taken from the last entry in setList. Each kick button sends it
    /// with its own seat number.
    /// </summary>
    int tableId;

    void Start()
    {
        UIEventListener.Get(buttonSubmit).onClick = onSubmit;
        UIEventListener.Get(buttonClose).onClick = onClose;
       
        UIEventListener.Get(button0).onClick = onSubmit0;
        UIEventListener.Get(button1).onClick = onSubmit1;
        UIEventListener.Get(button2).onClick = onSubmit2;
        UIEventListener.Get(button3).onClick = onSubmit3;

        // The search view shows first; setList switches to the seat view.
        content1.SetActive(true);
        content2.SetActive(false);
    }

    public static Window_GMTools GetOne()
    {
        if (Window_GMTools.instance != null)
        {
            return Window_GMTools.instance.GetComponent<Window_GMTools>();
        }
        return null;
    }

    public static void show()
    {
        // Created once and reused; every call assigns a fresh panel depth and sorting order 400.
        if (Window_GMTools.instance == null)
        {
            GameObject res = ResManager.getOne().Load(ResKey.Common_Window_GMTools, string.Empty) as GameObject;
            Window_GMTools.instance = UnityEngine.Object.Instantiate<GameObject>(res);
            Window_GMTools.instance.transform.parent = Demo.Lib.GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
            Window_GMTools.instance.transform.localPosition = Vector3.zero;
            Window_GMTools.instance.transform.localEulerAngles = Vector3.zero;
            Window_GMTools.instance.transform.localScale = Vector3.one;
        }
        Window_GMTools.instance.GetComponent<UIPanel>().depth = Demo.Common.View.PanelDepth.getDepth();
        Window_GMTools.instance.GetComponent<UIPanel>().sortingOrder = 400;
    }

    public static void beginEnterGameServer(GM_find_nick_result data)
    {
        if (GetOne() != null)
        {
            GetOne().findNickData = data;
            // Only the server id is sent. The stored result later supplies the uid to
            // CheckTableInfoOfUser.
            PackSender.sendGetGameId((int)data.serverid);
        }
    }

    public static void CheckTableInfoOfUser()
    {
        if (GetOne() != null)
        {
            GetOne().isEnteredServer = true;
            GameCommonRequestSender.SendSELECT_USER_TABLE_ALLUSERS_ARRAY(GetOne().findNickData.uid);
        }
    }

    public static void setTableInfoOfUserData(List<TableUserInfo> data)
    {
        if (GetOne() != null)
        {
            GetOne().setList(data);
        }
    }

    void setList(List<TableUserInfo> data)
    {
        GetOne().content1.SetActive(false);
        GetOne().content2.SetActive(true);

        // Users are keyed by seat id, so a duplicate seat keeps the last entry and seats outside 0
        // to 3 are never shown. tableId also ends as the last entry's value, and an empty list
        // leaves it unchanged while blanking all four seats.
        Dictionary<int, TableUserInfo> users = new Dictionary<int, TableUserInfo>();
        for (int i = 0; i < data.Count; i++)
        {
            users[data[i].seatId] = data[i];
            this.tableId = data[i].tableId;
        }

        for (int i = 0; i < 4; i++)
        {
            if (users.ContainsKey(i))
            {
                nicks[i].text = users[i].nick;
                // Shows 贵族 plus the level, e.g. level 3 gives 贵族3.
                vips[i].text = "贵族" + users[i].vipLevel;
            }
            else
            {
                nicks[i].text = string.Empty;
                vips[i].text = string.Empty;
            }
        }
    }

    void onSubmit(GameObject go)
    {
        string nick = inputNick.value;
        // An empty nickname is stopped with a toast and nothing is sent.
        if (nick == String.Empty)
        {
            Demo.Common.View.MessageToast.Show("昵称不能为空", Demo.Common.View.MessageToast.speed.normal, "[73BDEE]");
            return;
        }

        PackSender.Send_CMD_GM_GOT_SERVERID_REQ(nick);
    }

    void onSubmit0(GameObject go)
    {
        // The four kick handlers differ only in seat number, 0 to 3; each sends whatever tableId
        // setList stored last.
        KickEnterUser kick = new KickEnterUser();
        kick.tableId = tableId;
        kick.seatId = 0;
        GameCommonRequestSender.SendGM_KICK_ENTER_GAME_REQUEST(kick);
    }

    void onSubmit1(GameObject go)
    {
        KickEnterUser kick = new KickEnterUser();
        kick.tableId = tableId;
        kick.seatId = 1;
        GameCommonRequestSender.SendGM_KICK_ENTER_GAME_REQUEST(kick);
    }

    void onSubmit2(GameObject go)
    {
        KickEnterUser kick = new KickEnterUser();
        kick.tableId = tableId;
        kick.seatId = 2;
        GameCommonRequestSender.SendGM_KICK_ENTER_GAME_REQUEST(kick);
    }

    void onSubmit3(GameObject go)
    {
        KickEnterUser kick = new KickEnterUser();
        kick.tableId = tableId;
        kick.seatId = 3;
        GameCommonRequestSender.SendGM_KICK_ENTER_GAME_REQUEST(kick);
    }

    void onClose(GameObject go)
    {
        if (isEnteredServer)
        {
            GameCommonRequestSender.SendLeaveGameRequest();
        }
        // Clearing the static field lets show build a new window and makes the static entry points
        // ignore later data.
        Window_GMTools.instance = null;
        UnityEngine.Object.Destroy(this.gameObject);
    }
}
