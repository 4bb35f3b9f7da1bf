/*
 * Runs the table picker for the boss game types, with game servers as buttons in one grid and the
 * chosen server's tables in another. Picking a server leaves the current one and, 0.1 s later,
 * requests the new game id. The table list that comes back through SetTableList builds the rows
 * and starts a 5-second poll. In password game types a row can be locked: btnOpenCreateClick asks
 * to lock it, sendTableLockResponse opens the createPwd dialog, CreatePwd sends the password and
 * CreatePwdResponse enters. The fields tableId and changeRoom carry state between these callbacks.
 * In both grids the first child is left in place and skipped, so table number i is child i.
 */
using System.Collections.Generic;
using UnityEngine;

using SOLMEREN.Lib;

using LitJson;
using DG.Tweening;
using Demo.Common.Network;
using Demo.Common.Model;
using System;
using Demo.Lib;
using Demo.Buyu.Network;
using Demo.Buyu.Controller;
using GameObjectData = Demo.Lib.GameObjectData;

namespace Demo.Common.View
{
    public class BossZhuanChangePanel : MonoBehaviour
    {
        public static List<GameServerInfo> serverInfoList = null;
        public GameObject[] ServerList;
        public GameObject prefabServer;
        public GameObject prefabTable;
        public UIGrid gridServer;
        public UIGrid gridTable;
        public GameObject buttonClose;
        public UILabel labelTitle;
        public UILabel labelTips;
        public GameObject labelTips1;
        public GameObject buttonQuickStart;
        public GameObject createPwd;
        /// <summary>
        /// One-based number of the table row last clicked, or of the row whose lock button was
        /// pressed; the password dialog handlers and SetTableListPwdOne all use it.
        /// </summary>
        private int tableId = 0;
        /// <summary>
        /// Set by serverOnClick. While it is true, SetTableList resets lock buttons and lock icons
        /// on every row. In password types, the first refresh that has at least one row clears it
        /// and requests the lock states.
        /// </summary>
        private bool changeRoom = false;
        public Dictionary<int, GameObject> tableMap = new Dictionary<int, GameObject>();
        long taskId = 0;
        /// <summary>
        /// Looks up the component on the hall controller's panel object, and returns null when
        /// there is no HallController.
        /// </summary>
        public static BossZhuanChangePanel GetOne()
        {
            if (HallController.GetOne() != null)
            {
                return HallController.GetOne().BossZhuanChangPanel.GetComponent<BossZhuanChangePanel>();
            }
            return null;
        }
        /// <summary>
        /// Quick start stays greyed and unclickable until serverOnClick enables it again. The hall
        /// main panel is hidden while this panel is shown.
        /// </summary>
        public static void Show()
        {
            BossZhuanChangePanel panel = BossZhuanChangePanel.GetOne();
            panel.gameObject.SetActive(true);
            panel.quickStartEnable(false);
            HallController.GetOne().MainPanel.SetActive(false);
        }
        /// <summary>
        /// Rebuilds the server buttons from the parameter, which hides the static field of the same
        /// name. The first matching entry is auto-selected. For example, with lastGameId 0 the
        /// first server in the list is chosen; with lastGameId 7 the first server whose gameId is 7
        /// is chosen, and no server is selected if none matches.
        /// </summary>
        public void SetServerList(List<GameServerInfo> serverInfoList)
        {
            int i = 0;
            foreach (Transform child in gridServer.transform)
            {
                i++;
                if (i == 1)
                {
                    continue;
                }
                // Unity's Destroy takes effect at the end of the frame, so these children still
                // count in the grid until then.
                GameObject.Destroy(child.gameObject);
            }
            i = 0;
            foreach (Transform child in gridTable.transform)
            {
                i++;
                if (i == 1)
                {
                    continue;
                }
                GameObject.Destroy(child.gameObject);
                tableMap.Clear();
            }


            // This stays visible until a table list arrives; SetTableList hides it.
            this.labelTips1.SetActive(true);
            // 默认首先出现上次进的游戏类型
            GameObject defaultGameTypeObj = null;
            foreach (GameServerInfo serverInfo in serverInfoList)
            {
                GameObject go = GameObject.Instantiate(prefabServer) as GameObject;
                go.transform.parent = prefabServer.transform.parent;
                go.transform.localScale = Vector3.one;
                go.transform.localEulerAngles = Vector3.zero;
                go.SetActive(true);
                go.transform.Find("Label").GetComponent<UILabel>().text = serverInfo.gameName;
                go.transform.Find("current/Label").GetComponent<UILabel>().text = serverInfo.gameName;
                // serverOnClick reads this gameId back and casts it to int.
                GameObjectData.Get(go).SetValue(serverInfo.gameId);
                UIEventListener.Get(go).onClick = serverOnClick;
                gridServer.AddChild(go.transform);

                // Only the first matching server becomes the default.
                if(defaultGameTypeObj == null)
                {
                    // 如果上次进入的游戏为空，或者就是当前的游戏
                    if (HallController.lastGameId == 0 || HallController.lastGameId == serverInfo.gameId)
                    {
                        defaultGameTypeObj = go;
                    }
                }
            }
            // Asks the UIGrid to lay out its children on its next update.
            gridServer.repositionNow = true;

            if(defaultGameTypeObj != null)
            {
                // Runs the same path as a user click, including the leave request and the delayed
                // game id request.
                serverOnClick(defaultGameTypeObj);
            }
        }

        /// <summary>
        /// The game id request is queued on GlobalTaskQueue with a 0.1 s delay, so it goes out
        /// after the leave request sent just above. The same delayed task stores the id as
        /// HallController.lastGameId, which SetServerList uses to pick the default next time.
        /// </summary>
        void serverOnClick(GameObject go)
        {
            quickStartEnable();
            RequestSender.Send_LEAVE_GAME_SERVER_REQUEST();
            Window_Waiting.Show(0.7f, string.Empty, 0.5f, true);
            changeRoom = true;
            Lib.GlobalTaskQueue.AddTask(new Lib.GlobalTaskQueue.DelegateTask(delegate()
            {
                int serverId = (int)GameObjectData.Get(go).GetValue();
                PackSender.sendGetGameId(serverId);
                HallController.lastGameId = serverId;
            }), 0.1f);

            // Clears the highlight on every child, including the first, before marking the clicked
            // one.
            foreach (Transform child in gridServer.transform)
            {
                child.Find("current").gameObject.SetActive(false);
            }
            go.transform.Find("current").gameObject.SetActive(true);
        }

        /// <summary>
        /// Called by name through InvokeRepeating and CancelInvoke, so renaming it breaks the
        /// polling.
        /// </summary>
        private void GetOnLineUserCount()
        {
            GameCommonRequestSender.Request_GET_TABLE_INFO_ARRAY_REQUEST();
        }

        /// <summary>
        /// Applies a full lock list. For each row i, counting from 1, the list is searched for an
        /// entry with tableId i, and spLock is shown only when that entry has state 1. The state is
        /// reset to 0 before each search, so rows with no entry show as unlocked. For example,
        /// [{tableId 3, state 1}] shows a lock only on row 3. A null list changes nothing.
        /// </summary>
        public void SetTableListPwd(List<TableLockState> tableLockList)
        {
            if (tableLockList != null)
            {
                int i = 0;
                TableLockState lockState = new TableLockState();
                foreach (Transform child in gridTable.transform)
                {
                    if (i == 0)
                    {
                        i++;
                        continue;
                    }
                    lockState.state = 0;
                    for (int j = 0; j < tableLockList.Count; j++)
                    {
                        //若桌子存在，则获取桌子队列中对应的状态
                        if (tableLockList[j].tableId == i)
                        {
                            lockState = tableLockList[j];
                            break;
                        }
    
                    }
                    child.transform.Find("spLock").gameObject.SetActive(lockState.state == 1 ? true : false);
                    i++;
                }
            }
        }

        /// <summary>
        /// Updates the lock icon of the single row whose number equals lockState.tableId. Ids
        /// outside the rows match nothing.
        /// </summary>
        public void SetTableListPwdOne(TableLockState lockState)
        {

            int i = 0;
            foreach (Transform child in gridTable.transform)
            {
                if (i == 0)
                {
                    i++;
                    continue;
                }
                if (i == lockState.tableId)
                {
                    child.transform.Find("spLock").gameObject.SetActive(lockState.state == 1 ? true : false);
                    break;
                }
                i++;
            }

            //当前桌子点击 可直接进入
            if (lockState.tableId == tableId && lockState.state == 0 && createPwd.activeInHierarchy)
            {
                createPwd.SetActive(false);
            }
        }

        /// <summary>
        /// tableInfoList holds one byte per table, the number of users in it, and index 0 is table
        /// 1. CancelInvoke runs before InvokeRepeating so repeated responses do not stack pollers;
        /// GetOnLineUserCount then fires every 5 s.
        /// </summary>
        public void SetTableList(List<byte> tableInfoList)
        {
            labelTips1.SetActive(false);
            int i = 0;
            CancelInvoke("GetOnLineUserCount");
            InvokeRepeating("GetOnLineUserCount", 5, 5);

            int count = tableInfoList.Count;
            // The count excludes the first child.
            int tableCount = gridTable.transform.childCount - 1;

            if (tableCount < count)
            {
                i = 0;
                // Clones the missing rows. For example, 3 rows and a list of 5 gives 2 new rows.
                for (; i < count - tableCount; i++)
                {
                    GameObject go = GameObject.Instantiate(prefabTable) as GameObject;
                    go.transform.parent = prefabServer.transform.parent;
                    go.transform.localScale = Vector3.one;
                    go.transform.localEulerAngles = Vector3.zero;
                    go.SetActive(true);
                    gridTable.AddChild(go.transform);
                }
            }
            else if (tableInfoList.Count < tableCount)
            {
                i = 0;
                foreach (Transform child in gridTable.transform)
                {
                    i++;
                    // Keeps the first child plus the first Count rows. For example, with Count 2
                    // the children at positions 1 to 3 stay and the later ones are destroyed.
                    if (i <= tableInfoList.Count + 1)
                    {
                        continue;
                    }
                    GameObject.Destroy(child.gameObject);
                }
            }

            i = 0;
            foreach (Transform child in gridTable.transform)
            {
                if (i == 0)
                {
                    i++;
                    continue;
                }
                // Rows beyond the list, including ones destroyed above that linger until the end
                // of the frame, are not filled.
                if (i > tableInfoList.Count)
                {
                    break;
                }
                int userNum = tableInfoList[i - 1];
                child.transform.Find("LabelDeskId").GetComponent<UILabel>().text = i.ToString();
                // Fewer than 4 users shows the progress bar and a count; 4 or more shows the
                // full-state marker and the count in the other label.
                if (userNum < 4)
                {
                    child.transform.Find("JinDuTiao/JinDuTiao").gameObject.SetActive(true);
                    child.transform.Find("JinDuTiao/spStateMan").gameObject.SetActive(false);
                    child.transform.Find("JinDuTiao/LabelCount").GetComponent<UILabel>().text = userNum + "/4";
                    child.transform.Find("JinDuTiao/LabelCountMan").GetComponent<UILabel>().text = string.Empty;
                    if (userNum == 0)
                    {
                        child.transform.Find("JinDuTiao/JinDuTiao").gameObject.SetActive(false);
                    }
                    else
                    {
                        YLog.Log("userNum=" + userNum + "jin=" + Mathf.Min(userNum/4*280,280));
                        // The bar width is scaled to 280 pixels, multiplying before the integer
                        // division. For example, 1 user gives 70 and 3 users give 210.
                        child.transform.Find("JinDuTiao/JinDuTiao").GetComponent<UISprite>().width = Mathf.Min(userNum*280/4, 280);
                    }
                }
                else
                {
                    child.transform.Find("JinDuTiao/JinDuTiao").gameObject.SetActive(false);
                    child.transform.Find("JinDuTiao/spStateMan").gameObject.SetActive(true);
                    child.transform.Find("JinDuTiao/LabelCount").GetComponent<UILabel>().text = string.Empty;
                    child.transform.Find("JinDuTiao/LabelCountMan").GetComponent<UILabel>().text = userNum + "/4";
                }
                // Stores the one-based table number for tableOnClick, and for btnOpenCreateClick,
                // which reads it through the row.
                GameObjectData.Get(child.gameObject).SetValue(i);
                UIEventListener.Get(child.gameObject).onClick = tableOnClick;

                // Runs only after a server change. Lock icons are cleared here and come back from
                // the lock-state request below.
                if (changeRoom)
                {
                    if (Demo.Common.Model.Game.GetOne().isGameTypePwd())
                    {
                        child.transform.Find("btnOpenCreate").gameObject.SetActive(true);
                        UIEventListener.Get(child.transform.Find("btnOpenCreate").gameObject).onClick = btnOpenCreateClick;
                    }
                    else
                    {
                        child.transform.Find("btnOpenCreate").gameObject.SetActive(false);
                    }
                    child.transform.Find("spLock").gameObject.SetActive(false);
                }
                i++;
            }

            // Lock states are requested once per server change, and only when at least one table
            // row exists besides the first child.
            if (Demo.Common.Model.Game.GetOne().isGameTypePwd() && changeRoom && gridTable.transform.childCount > 1)
            {
                changeRoom = false;
                GameCommonRequestSender.Request_GET_TABLE_LOCK_STATE_ARRAY_REQUEST();

            }




        }

        /// <summary>
        /// Quick start is hidden in password game types and shown otherwise.
        /// </summary>
        public void setQuickStartStatus()
        {
            if (Demo.Common.Model.Game.GetOne().isGameTypePwd())
            {
                buttonQuickStart.SetActive(false);
            }else
            {
                buttonQuickStart.SetActive(true);
            }
        }

        //开启创建房间
        void btnOpenCreateClick(GameObject go)
        {
            // The lock button sits under the table row, so the table number is read from its
            // parent.
            tableId = (int)GameObjectData.Get(go.transform.parent.gameObject).GetValue();
            
            //增加一个贵族等级判断限制，可以创建
            int viplv = UserInfo.Role.viplv;
            // Below noble level 6 only a message is shown and no request is sent.
            if (viplv < 6)
            {
                    MessageBox.Show("提示", "您当前不能设置加密房间，贵族6才可以设置密码噢", 1, "返 回", null, null, "确 认", null,
                 null, string.Empty, 0, 0);

            }
            else
            {
                //房间满时，提示选择其他房间
                if (go.transform.parent.Find("spStateMan") != null
               && go.transform.parent.Find("spStateMan").gameObject.activeInHierarchy)
                {
                    MessageBox.Show("提示", "房间已满，请选择其他房间加密！", 1, "返 回", null, null, "确 认", null, null, string.Empty, 0, 0);
                }
                else
                {
                    GameCommonRequestSender.Request_SEND_TABLE_START_LOCK_REQUEST(tableId, 1);
                }
            }
        }

        //开启or关闭结果
        public void sendTableLockResponse(ResultResponse result)
        {
            if (result.isSuccessed)
            {
                if (result.reasonCode == 0)
                {
                }
                else
                {
                    createPwd.transform.Find("InputPassword").GetComponent<UIInput>().value = string.Empty;
                    createPwd.transform.Find("btnCreate").gameObject.SetActive(true);
                    createPwd.transform.Find("btnEnterRoom").gameObject.SetActive(false);
                    createPwd.transform.Find("InputRoomName").gameObject.SetActive(true);
                    createPwd.transform.Find("labelRoomName").gameObject.SetActive(false);
                    createPwd.SetActive(true);
                }
            }
            else
            {
                MessageBox.Show("提示", result.reason, 1, "返 回", null, null, "确 认", null, null, string.Empty, 0, 0);
            }
          
        }


        // 创建座位密码
        void CreatePwd(GameObject go)
        {
            string password = createPwd.transform.Find("InputPassword").GetComponent<UIInput>().value;
            // The length check uses the trimmed text, but the untrimmed text is sent. For example,
            // "  ab  " is rejected as 2 characters, while " abcd" is sent with its leading space.
            if (password.Trim().Length < 4)
            {
                MessageToast.Show("密码位数不足，请重新输入", MessageToast.speed.normal, "[73BDEE]");
                return;

            }
            else
            {
                //增加密码通知请求
                GameCommonRequestSender.Request_CREATE_TABLE_PASSWORD_REQUEST(tableId, password);
            }
        }

        //创建密码结果
        public void CreatePwdResponse(ResultResponse result)
        {

            // On success the table is entered with the password still in the dialog's input field,
            // because enterRoom reads it from there.
            if (result.isSuccessed)
            {
                enterRoom(null);
            }
            else
            {
                createPwd.SetActive(false);
                MessageBox.Show("提示", result.reason, 1, "返 回", null, null, "确 认", null, null, string.Empty, 0, 0);
            }
        }

        // 关闭输入密码界面
        void closeCreatePwd(GameObject go)
        {
            // The room-name input is visible only in create mode. Closing from that mode sends
            // state 0 to undo the lock started by btnOpenCreateClick; closing from enter mode only
            // hides the dialog.
            if (createPwd.transform.Find("InputRoomName").gameObject.activeInHierarchy)
            {
                GameCommonRequestSender.Request_SEND_TABLE_START_LOCK_REQUEST(tableId, 0);

            }
            createPwd.SetActive(false);
        }

        /// <summary>
        /// In non-password types the table is entered directly. In password types, a locked row
        /// opens the dialog in enter mode, and an unlocked row is entered with an empty password.
        /// </summary>
        void tableOnClick(GameObject go)
        {
            tableId = (int)GameObjectData.Get(go).GetValue();
            if (Demo.Common.Model.Game.GetOne().isGameTypePwd())
            {
                if (go.transform.Find("spLock").gameObject.activeInHierarchy)
                {
                    createPwd.transform.Find("InputPassword").GetComponent<UIInput>().value = string.Empty;
                    createPwd.transform.Find("btnCreate").gameObject.SetActive(false);
                    createPwd.transform.Find("btnEnterRoom").gameObject.SetActive(true);
                    createPwd.transform.Find("InputRoomName").gameObject.SetActive(false);
                    createPwd.transform.Find("labelRoomName").gameObject.SetActive(true);
                    createPwd.SetActive(true);
                }
                else
                {
                    GameCommonRequestSender.Request_ENTER_GAME_TABLE_WITH_PASS_REQUEST(tableId, string.Empty);
                }
            }
            else
            {
                GameCommonRequestSender.Request_ENTER_GAME_TABLE_REQUEST(tableId);
            }
        }

        /// <summary>
        /// Bound to btnEnterRoom and also called by CreatePwdResponse with null; the argument is
        /// not used.
        /// </summary>
        void enterRoom(GameObject go)
        {
            string password = createPwd.transform.Find("InputPassword").GetComponent<UIInput>().value;
            GameCommonRequestSender.Request_ENTER_GAME_TABLE_WITH_PASS_REQUEST(tableId,password);
        }


        #region 进入房间密码通知结果
        /// <summary>
        /// A failure shows the reason and closes the loading window; success needs no action here.
        /// </summary>
        public void enterRoomResponse(ResultResponse result)
        {
            if (result.isSuccessed)
            {
            }
            else
            {
                MessageBox.Show("提示", result.reason, 1, "返 回", null, null, "确 认", null, null, string.Empty, 0, 0);
                Window_Loading.OnClose(0f, 75);
            }
        }
        #endregion
        /// <summary>
        /// The dialog's buttons are found by child name, so renaming them in the scene breaks these
        /// bindings.
        /// </summary>
        void Start()
        {
            prefabServer.SetActive(false);
            prefabTable.SetActive(false);
            createPwd.SetActive(false);
            UIEventListener.Get(buttonClose).onClick = onClose;
            UIEventListener.Get(buttonQuickStart).onClick = onQuickStart;
            UIEventListener.Get(createPwd.transform.Find("btnCreate").gameObject).onClick = CreatePwd;
            UIEventListener.Get(createPwd.transform.Find("btnEnterRoom").gameObject).onClick = enterRoom;
            UIEventListener.Get(createPwd.transform.Find("closeMe").gameObject).onClick = closeCreatePwd;
    
        }
        void OnEnable()
        {
            // Each plain game type and its Pwd variant share one title and tip. Other game types
            // leave the labels as they were.
            if (Demo.Common.Model.Game.GetOne().GetGameType() == GameType.BossZhan || Demo.Common.Model.Game.GetOne().GetGameType() == GameType.BossZhanPwd)
            {
                labelTitle.text = "首领专场";
                labelTips.text = "击败专场的首领必掉落导弹";
            }
            else if (Demo.Common.Model.Game.GetOne().GetGameType() == GameType.BossZhuanChang || Demo.Common.Model.Game.GetOne().GetGameType() == GameType.BossZhuanChangPwd)
            {
                labelTitle.text = "机甲兽专场";
                labelTips.text = "击败深渊机甲兽后必掉导弹，炮倍越高，导弹越多！";
            }
            else if (Demo.Common.Model.Game.GetOne().GetGameType() == GameType.BossBaoJi || Demo.Common.Model.Game.GetOne().GetGameType() == GameType.BossBaoJiPwd)
            {
                labelTitle.text = "暴击专场";
                labelTips.text = "击败寒冰龙必掉导弹，概率掉落5倍导弹奖励！";
            }
            else if (Demo.Common.Model.Game.GetOne().GetGameType() == GameType.JuLong || Demo.Common.Model.Game.GetOne().GetGameType() == GameType.JuLongPwd)
            {
                labelTitle.text = "巨龙巢穴";
                labelTips.text = "深渊魔龙300-3000倍随机奖励，快来试试运气吧！";
            }
            else if (Demo.Common.Model.Game.GetOne().GetGameType() == GameType.BingJing || Demo.Common.Model.Game.GetOne().GetGameType() == GameType.BingJingPwd)
            {
                labelTitle.text = "神秘龙穴";
                labelTips.text = "寒冰焰龙300-2000倍随机奖励，快来试试运气吧！";
            }
   
           
            // Adds a SpringPanel if one is missing and springs the table list's scroll panel to
            // (0, -44, 0) every time the panel is enabled.
            SpringPanel panel = gridTable.transform.parent.GetComponent<SpringPanel>();
            if (panel == null)
            {
                panel = gridTable.transform.parent.gameObject.AddComponent<SpringPanel>();
            }

            panel.target = new Vector3(0, -44, 0);
            panel.enabled = true;
        }
        /// <summary>
        /// Disabling greys the sprite and moves the BoxCollider centre to (10000, 10000), away from
        /// the button, so clicks miss it. Enabling restores white and a zero centre.
        /// </summary>
        private void quickStartEnable(bool enable = true)
        {
            if (enable)
            {
                this.buttonQuickStart.GetComponent<UISprite>().color = new Color(1, 1, 1);
                this.buttonQuickStart.GetComponent<BoxCollider>().center = Vector3.zero;
            }
            else
            {
                this.buttonQuickStart.GetComponent<UISprite>().color = new Color(0.8f, 0.8f, 0.8f);
                this.buttonQuickStart.GetComponent<BoxCollider>().center = new Vector3(10000, 10000);
            }
        }
        void onQuickStart(GameObject go)
        {
            // Sends table id -2 instead of a row number.
            GameCommonRequestSender.Request_ENTER_GAME_TABLE_REQUEST(-2);
        }
        /// <summary>
        /// Stops the online-count polling along with leaving the server. The hall main panel hidden
        /// by Show is not re-shown here.
        /// </summary>
        void onClose(GameObject go)
        {
            RequestSender.Send_LEAVE_GAME_SERVER_REQUEST();
            CancelInvoke("GetOnLineUserCount");
            HallController.GetOne().BossZhuanChangPanel.SetActive(false);
        }
    }
}
