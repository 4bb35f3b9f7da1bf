/*
 * Runs the two-player race lobby: a grid of table tiles, a detail view for one table, and
 * switching between four levels. The static maps TableUserMap (user id to record) and Site2UserMap
 * (seat to user id) are filled by SetTableUserMap, UpdateTableUserMap and RemoveTableUserMap. The
 * view methods read those maps, so a map must be updated before the matching view call. Table n
 * owns seats 2n and 2n+1, and its tile sits at index n-1 in TableGameObject. Level buttons start
 * the changeChang coroutine, which leaves the current game server, waits, then sends the new game
 * type. Quick start and tile clicks only send an enter request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SOLMEREN.Lib;
using Demo.Buyu.Logic;
using Demo.Buyu.Model;
using UnityEngine;
using Demo.Buyu.Network;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Lib;
using PackSender = Demo.Common.Network.PackSender;

namespace Demo.Common.View
{
    public class Pk2DanTouPanel : MonoBehaviour
    {
        public GameObject ButtonBack;
        public GameObject ButtonRaceRule;
        public GameObject TableList;
        public GameObject TableInfo;
        public GameObject tablePrefab;
        public GameObject ScrollBar;
        public GameObject buttonQuickStart;
        public GameObject BeishuLimit1;
        public GameObject BeishuLimit2;
        public GameObject BeishuLimit3;
        public GameObject BeishuLimit4;
        public GameObject TableInfoTableNum;
        public GameObject TableInfoButtonBack;
        public GameObject TableInfoSubmit;
        public GameObject TableInfoTitleXinshou;
        public GameObject TableInfoTitleChuji;
        public GameObject TableInfoTitleGaoji;
        public GameObject TableInfoTitleDaShi;
        public UILabel TableInfoSignupPrice;
        public UILabel TableInfoRewardNum;
        public UISprite TableInfoRewardIcon;
        
        public GameObject buttonXinshou;
        public GameObject buttonChuji;
        public GameObject buttonGaoji;
        public GameObject buttonDashi;

        public UILabel labelOpeningTime;
        public UISprite rewardImg;
        public UILabel rewardNum;
        
        public GameObject leftUserReady;
        public UISprite leftUserAvatar;
        public UILabel leftUserNick;
        
        public GameObject rightUserReady;
        public UISprite rightUserAvatar;
        public UILabel rightUserNick;

        /// <summary>
        /// Clones of tablePrefab in creation order; index i holds table number i+1.
        /// </summary>
        private List<GameObject> TableGameObject = new List<GameObject>();
        
        /// <summary>
        /// Keyed by user id; holds the latest record for each user seated at a table of the current
        /// level, the local player included.
        /// </summary>
        public static Dictionary<uint, InTableUser> TableUserMap = new Dictionary<uint, InTableUser>();
        // site -> userId
        public static Dictionary<int, uint> Site2UserMap  = new Dictionary<int, uint>();

        public static List<RaceReward> RewardList = new List<RaceReward>();
        
        /// <summary>
        /// True when the next press of the submit button sends a ready request; OnTableInfoSubmit
        /// flips it and OnTableInfoButtonBack resets it.
        /// </summary>
        private bool stateReady = true;
        
        /// <summary>
        /// Picks which level title setFieldTitle shows; each level button handler sets it before
        /// switching.
        /// </summary>
        public Pk2DanTouType currentRaceType = Pk2DanTouType.chuji;

        public void Show()
        {
            gameObject.SetActive(true);
            TableList.SetActive(true);
            TableInfo.SetActive(false);
            
            // Opening always switches to the first level, which also leaves the current game
            // server and resends the game type.
            OnXinshou(buttonXinshou);
        }

        /// <summary>
        /// Returns null when there is no hall controller; otherwise reads the component from the
        /// hall's panel reference.
        /// </summary>
        public static Pk2DanTouPanel GetOne()
        {
            if (HallController.GetOne() == null)
            {
                return null;
            }

            return HallController.GetOne().Pk2DanTouPanel.GetComponent<Pk2DanTouPanel>();
        }


        private void Start()
        {
            // 快速开始
            UIEventListener.Get(buttonQuickStart).onClick = OnQuickStart;
            
            UIEventListener.Get(ButtonBack).onClick = onBack;
            UIEventListener.Get(ButtonRaceRule).onClick = OnRaceRule;
            UIEventListener.Get(TableInfoButtonBack).onClick = OnTableInfoButtonBack;
            UIEventListener.Get(TableInfoSubmit).onClick = OnTableInfoSubmit;


            
            // Each level button carries a GameInfo component whose gameType is sent by changeChang
            // when that button is pressed.
            UIEventListener.Get(buttonXinshou).onClick = OnXinshou;
            UIEventListener.Get(buttonChuji).onClick = OnChuji;
            UIEventListener.Get(buttonGaoji).onClick = OnGaoji;
            UIEventListener.Get(buttonDashi).onClick = OnDashi;
            // 基本信息 倍数限制
            SetBaseInfo();
            
            // 必须放在最后
            tablePrefab.SetActive(false);
        }

        // 规则
        private void OnRaceRule(GameObject button)
        {
        }
        
        // 初始化桌子的状态（通常情况下都是空的）
        public void SetEmptyTable(int tableCount)
        {
            // 先把所有的桌子删除掉
            for (int i = 0; i < GetOne().TableGameObject.Count; i++)
            {
                // Every clone from the previous build is destroyed and the list emptied, so the
                // grid is rebuilt from scratch on each call.
                Destroy(GetOne().TableGameObject[i]);
            }

            TableGameObject.Clear();
            
            // 创建新的桌子
            for (int i = 0; i < tableCount; i++)
            {
                var go = Instantiate(tablePrefab);
                // Clones share the template's parent, so they land in the same scrolled container
                // as the template.
                go.transform.parent = tablePrefab.transform.parent;
                go.transform.localScale = Vector3.one;
                go.transform.localEulerAngles = Vector3.zero;
                // 位置
                float x = tablePrefab.transform.localPosition.x + (i % 4) * 240;
                // Four tables per row, 240 apart across and 270 apart down; for i = 5 the clone
                // sits one column right of and one row below the template.
                float y = tablePrefab.transform.localPosition.y - (i / 4) * 270;
                go.transform.localPosition = new Vector3(x, y, 0);

                // The template itself is hidden in Start, so each clone is switched on here.
                go.SetActive(true);

                TableGameObject.Add(go);
                
                // Table numbers start at 1, which is why the other methods index the list with
                // tableId - 1.
                go.GetComponent<Pk2DanTouPanelTableItem>().SetBaseInfo(i+1);
            }

            // Refreshes the scroll bar after the grid size has changed.
            ScrollBar.GetComponent<UIScrollBar>().ForceUpdate();
        }
        
        /// <summary>
        /// Redraws every seated user from TableUserMap onto the grid; the grid must already hold
        /// each user's table.
        /// </summary>
        public void UpdateTableUserList()
        {
            foreach (var tableUser in TableUserMap.Values)
            {
                SetTableUser(tableUser);
            }
        }
        
        // 玩家侧上桌子
        public void SetTableUser(InTableUser tableUser)
        {
            // tableId 1 maps to index 0; a tableId of 0 or beyond the grid throws.
            TableGameObject[tableUser.tableId - 1].GetComponent<Pk2DanTouPanelTableItem>().SetTableUser(tableUser);
        }
        
        // 设置真正的用户上桌子的时候
        public void EmptyTableUser(InTableUser tableUser)
        {
            // The tile clears only the seat whose stored user id matches this user.
            TableGameObject[tableUser.tableId - 1].GetComponent<Pk2DanTouPanelTableItem>().EmptyTableUser(tableUser);
        }

        // 玩家侧桌子的信息更新
        public void UpdateTableUser(InTableUser tableUser)
        {
            TableGameObject[tableUser.tableId - 1].GetComponent<Pk2DanTouPanelTableItem>().UpdateTable(tableUser);
        }
        
        // 真正的用户侧的信息更新了
        public void UpdateInTableUser(InTableUser tableUser)
        {
            // 更新别人
            if (tableUser.userId != UserInfo.Role.Id)
            {
                // The other user is drawn only if the local player is seated at that same table.
                // The values come from TableUserMap, not from the argument, so the map must be
                // updated first.
                if (TableUserMap.ContainsKey(UserInfo.Role.Id))
                {
                    if (tableUser.tableId == TableUserMap[UserInfo.Role.Id].tableId)
                    {
                        rightUserReady.SetActive(TableUserMap[tableUser.userId].status == 1);
                        rightUserNick.text = TableUserMap[tableUser.userId].nick;
                        rightUserAvatar.spriteName = (TableUserMap[tableUser.userId].headImg).ToString();
                    }
                }
            }
            // 自己更新了
            else
            {
                // Throws if the local player has no entry in TableUserMap.
                leftUserReady.SetActive(TableUserMap[UserInfo.Role.Id].status == 1);
            }
        }
        
        // 时间
        public void SetOpeningTime(long startTimeTick, long endTimeTick)
        {
            // Both values are DateTime ticks. A closing time of midnight prints as 24:00, so the
            // label reads e.g. 10:00 - 24:00.
            DateTime startTime = new DateTime(startTimeTick);
            DateTime endTime = new DateTime(endTimeTick);
            string endTimeStr = endTime.ToString("HH:mm");
            endTimeStr = endTimeStr == "00:00" ? "24:00" : endTimeStr;
            labelOpeningTime.text = "开放时间 "+startTime.ToString("HH:mm") + " - " + endTimeStr;
        }

        // 结算分
        public void SetReward(List<RaceReward> awardList)
        {
            // Only the first reward is shown, in both the list view and the table view; the list
            // must hold at least one entry.
            rewardImg.spriteName = (awardList[0].itemId).ToString();
            rewardNum.text = "x " + awardList[0].number;
            
            TableInfoRewardIcon.spriteName = awardList[0].itemId.ToString();
            TableInfoRewardNum.text = "x " + awardList[0].number;
        }

        // 返回大厅
        private void onBack(GameObject go)
        {
            // Leaves the game server before the hall swaps to its other panel.
            RequestSender.Send_LEAVE_GAME_SERVER_REQUEST();
            HallController.GetOne().ShowJingJiChangPanel();
        }

        // 离开桌子
        public void LeaveTable()
        {
            TableList.SetActive(true);
            TableInfo.SetActive(false);
        }
        
        // 进入某个桌子的info
        public void ShowTableInfo(int tableId)
        {
            // Activates the whole panel as well, in case it is hidden when a table is entered.
            gameObject.SetActive(true);
            
            
            TableList.SetActive(false);
            TableInfo.SetActive(true);
            setFieldTitle();
            TableInfoTableNum.GetComponent<UILabel>().text = tableId + "号房间";
            
            // 报名费
            TableInfoSignupPrice.text = GameConfig.GameConfigMap[(int)Game.GetOne().GetGameType()].SignupGold.ToString();
            
            // The local player is always drawn on the left and must already be in TableUserMap.
            leftUserReady.SetActive(TableUserMap[UserInfo.Role.Id].status == 1);
            leftUserNick.text = TableUserMap[UserInfo.Role.Id].nick;
            leftUserAvatar.spriteName = (TableUserMap[UserInfo.Role.Id].headImg).ToString();

            // The right side defaults to a waiting placeholder and is replaced only if one of this
            // table's two seats holds someone else.
            rightUserReady.SetActive(false);
            rightUserNick.text = "等待用户进入...";
            rightUserAvatar.spriteName = "1";
            // Table 4 checks seats 8 and 9; whichever holds another user fills the right side, and
            // seat 9 is checked last, so it wins if both do.
            int site = tableId * 2;
            if (Site2UserMap.ContainsKey(site))
            {
                if (Site2UserMap[site] != UserInfo.Role.Id)
                {
                    uint userId = Site2UserMap[site];
                    rightUserReady.SetActive(TableUserMap[userId].status == 1);
                    rightUserNick.text = TableUserMap[userId].nick;
                    rightUserAvatar.spriteName = (TableUserMap[userId].headImg).ToString();
                }
            }
            site = tableId * 2 + 1;
            if (Site2UserMap.ContainsKey(site))
            {
                if (Site2UserMap[site] != UserInfo.Role.Id)
                {
                    uint userId = Site2UserMap[site];
                    rightUserReady.SetActive(TableUserMap[userId].status == 1);
                    rightUserNick.text = TableUserMap[userId].nick;
                    rightUserAvatar.spriteName = (TableUserMap[userId].headImg).ToString();
                }
            }
            
            
            
        }

        /// <summary>
        /// Hides all four titles, then shows the one for currentRaceType; any other value leaves
        /// none visible.
        /// </summary>
        private void setFieldTitle()
        {
            TableInfoTitleXinshou.SetActive(false);
            TableInfoTitleChuji.SetActive(false);
            TableInfoTitleGaoji.SetActive(false);
            TableInfoTitleDaShi.SetActive(false);

            if (currentRaceType == Pk2DanTouType.xinshou)
            {
                TableInfoTitleXinshou.SetActive(true);
            }
            else if (currentRaceType == Pk2DanTouType.chuji)
            {
                TableInfoTitleChuji.SetActive(true);
            }
            else if (currentRaceType == Pk2DanTouType.gaoji)
            {
                TableInfoTitleGaoji.SetActive(true);
            }
            else if (currentRaceType == Pk2DanTouType.dashi)
            {
                TableInfoTitleDaShi.SetActive(true);
            }
        }

        // 快速开始
        private void OnQuickStart(GameObject go)
        {
            
            // Picks a table in this order: a one-user table whose user is ready, any one-user
            // table, then the lowest table from 1 to 50 with nobody on it. It then sends an enter
            // request for that table.
            Dictionary<int, InTableUser> map = new Dictionary<int, InTableUser>();
            Dictionary<int, bool> used = new Dictionary<int, bool>();
            
            // 搜索只有一个人的桌子
            map.Clear();
            used.Clear();
            // Each user toggles its table in map: the first sighting adds it and a second removes
            // it, so with two seats per table only tables holding one user remain. used marks
            // every table that has anyone.
            foreach (var inTableUser in TableUserMap.Values)
            {
                bool bDel = false;
                int delK = 0;
                foreach (var K in map.Keys)
                {
                    if (inTableUser.tableId == K)
                    {
                        delK = K;
                        bDel = true;
                        break;
                    }
                }

                if (bDel)
                {
                    map.Remove(delK);
                }
                else
                {
                    map[inTableUser.tableId] = inTableUser;
                }

                used[inTableUser.tableId] = true;
                
            }
            
            // 是否有准备游戏的桌子
            int tableId = 0;
            // Any status above zero counts as ready here, and the first such table in enumeration
            // order wins.
            foreach (var inTableUser in map.Values)
            {
                // 准备游戏状态
                if (inTableUser.status > 0)
                {
                    tableId = inTableUser.tableId;
                    break;
                }
            }

            // 是否有一个人的桌子： 但是没有准备的
            if (tableId == 0)
            {
                // There is no break, so this keeps the last one-user table the loop visits.
                foreach (var inTableUser in map.Values)
                {
                    tableId = inTableUser.tableId;
                }
            }
            
            
            // 找一个空桌子 1-50
            if (tableId == 0)
            {
                // Skips tables with anyone on them; if all fifty are occupied, tableId stays 0 and
                // 0 is sent.
                for (int i = 1; i <= 50; i++)
                {
                    if (used.ContainsKey(i) && used[i])
                    {
                        continue;
                    }

                    tableId = i;
                    break;
                }
                
            }
            
            
            
            RequestSender.Pk2Dantou_Send_ENTER_RACE_TABLE_REQUEST(tableId);
            
           
            
        }

        // 进入房间的 离开房间 按钮
        private void OnTableInfoButtonBack(GameObject go)
        {
            // Returns to the not-ready state, so the next table starts with a Ready label and a
            // ready request.
            stateReady = true;
            TableInfoSubmit.transform.Find("Label").GetComponent<UILabel>().text = "准备";
            RequestSender.Pk2Dantou_Send_LEAVE_RACE_TABLE_REQUEST();
        }
        // 进入房间后 准备 按钮
        private void OnTableInfoSubmit(GameObject go)
        {
            // Sends the current flag, then shows the opposite action. After sending true the label
            // offers cancel, and the next press sends false.
            RequestSender.Pk2Dantou_Send_READY_REQUEST(stateReady);

            go.transform.Find("Label").GetComponent<UILabel>().text = stateReady ? "取消准备" : "准备";
            stateReady = !stateReady;
        }

        /// <summary>
        /// Started by each level button after currentRaceType is set; the steps run in this order
        /// because the wait sits between leaving the old server and sending the new game type.
        /// </summary>
        private IEnumerator changeChang( GameObject button)
        {
            // 先断开当前的场
                RequestSender.Send_LEAVE_GAME_SERVER_REQUEST();
                // 等待消息处理完成 不然会出现 刚刚换完场 上次场的离开广播就发来了
                Window_Waiting.Show(0.7f, string.Empty , 0.5f, true);
                yield return new WaitForSeconds(0.5f);
                // 修改当前显示的的场
                PackSender.sendGameType(button.GetComponent<GameInfo>().gameType);
                // Highlights the chosen level before the table list is shown again.
                SetButtonHightlight(button); 
                
                TableList.SetActive(true);
                TableInfo.SetActive(false);
        }
        // 新手场
        private void OnXinshou(GameObject button)
        {
            currentRaceType = Pk2DanTouType.xinshou;
            StartCoroutine(changeChang(button));
        }
        // 初级场
        private void OnChuji(GameObject button)
        {
            currentRaceType = Pk2DanTouType.chuji;
            StartCoroutine(changeChang(button));
        }
        // 高级场
        private void OnGaoji(GameObject button)
        {
            currentRaceType = Pk2DanTouType.gaoji;
            StartCoroutine(changeChang(button));
        }
        // 大师场
        private void OnDashi(GameObject button)
        {
            currentRaceType = Pk2DanTouType.dashi;
            StartCoroutine(changeChang(button));
        }


        /// <summary>
        /// Leaves exactly one level button with its current marker visible; each button needs a
        /// child named current.
        /// </summary>
        private void SetButtonHightlight(GameObject button)
        {
            buttonXinshou.transform.Find("current").gameObject.SetActive(false);
            buttonChuji.transform.Find("current").gameObject.SetActive(false);
            buttonGaoji.transform.Find("current").gameObject.SetActive(false);
            buttonDashi.transform.Find("current").gameObject.SetActive(false);
            button.transform.Find("current").gameObject.SetActive(true);
        }       
        
        // 设置Button的信息 倍数限制
        private void SetBaseInfo()
        {
            // Each limit label shows the level's minimum cannon multiple and SignupGold divided by
            // 10000 with integer division, so 25000 gives 2. A level missing from GameConfigMap
            // keeps its label as it is.
            var gameType = buttonXinshou.GetComponent<GameInfo>().gameType;
            if (GameConfig.GameConfigMap.ContainsKey(gameType))
            {
                BeishuLimit1.transform.Find("Label").GetComponent<UILabel>().text = string.Format("    {0}              {1}",GameConfig.GameConfigMap[gameType].NeedMinCannonMultiple,GameConfig.GameConfigMap[gameType].SignupGold / 10000);
            }
            gameType = buttonChuji.GetComponent<GameInfo>().gameType;
            if (GameConfig.GameConfigMap.ContainsKey(gameType))
            {
                BeishuLimit2.transform.Find("Label").GetComponent<UILabel>().text = string.Format("    {0}              {1}",GameConfig.GameConfigMap[gameType].NeedMinCannonMultiple,GameConfig.GameConfigMap[gameType].SignupGold / 10000);
            }
            gameType = buttonGaoji.GetComponent<GameInfo>().gameType;
            if (GameConfig.GameConfigMap.ContainsKey(gameType))
            {
                BeishuLimit3.transform.Find("Label").GetComponent<UILabel>().text = string.Format("    {0}              {1}",GameConfig.GameConfigMap[gameType].NeedMinCannonMultiple,GameConfig.GameConfigMap[gameType].SignupGold/ 10000);
            }
            gameType = buttonDashi.GetComponent<GameInfo>().gameType;
            if (GameConfig.GameConfigMap.ContainsKey(gameType))
            {
                BeishuLimit4.transform.Find("Label").GetComponent<UILabel>().text = string.Format("    {0}              {1}",GameConfig.GameConfigMap[gameType].NeedMinCannonMultiple,GameConfig.GameConfigMap[gameType].SignupGold / 10000);
            }
        }

        public static void SetTableUserMap(List<InTableUser> tableUserList)
        {
            // Both maps are cleared; a user already holding site tableId*2 pushes the next one to
            // tableId*2+1.
            TableUserMap.Clear();
            Site2UserMap.Clear();
            foreach (var user in tableUserList)
            {
                // A user listed twice overwrites its record but takes a second seat; a third user
                // on one table overwrites seat tableId*2+1.
                TableUserMap[user.userId] = user;
                if (Site2UserMap.ContainsKey(user.tableId * 2) == false)
                {
                    Site2UserMap[user.tableId * 2] = user.userId;
                }
                else
                {
                    Site2UserMap[user.tableId * 2 + 1] = user.userId;
                }
            }
        }
        
        public static void UpdateTableUserMap(InTableUser tableUser)
        {
            // Fills the table's first free seat. When both seats are taken it only logs, and the
            // record still stays in TableUserMap.
            TableUserMap[tableUser.userId] = tableUser;
            if (Site2UserMap.ContainsKey(tableUser.tableId * 2) == false)
            {
                Site2UserMap[tableUser.tableId * 2 ] = tableUser.userId;
            }
            else if(Site2UserMap.ContainsKey(tableUser.tableId * 2 + 1) == false)
            {
                Site2UserMap[tableUser.tableId * 2 + 1] = tableUser.userId;
            }
            else
            {
                YLog.Error("error !!!! UpdateTableUserMap ");
            }
        }
        /// <summary>
        /// Users not in TableUserMap are ignored.
        /// </summary>
        public static void RemoveTableUserMap(InTableUser user)
        {
            if (TableUserMap.ContainsKey(user.userId))
            {
                // 从这里面找而不是从广播面找
                user = TableUserMap[user.userId];
                // The stored tableId is the one the seat was keyed under, so the seat is found
                // even if the incoming record names another table.
                if (Site2UserMap.ContainsKey(user.tableId * 2) && Site2UserMap[user.tableId * 2] == user.userId)
                {
                    Site2UserMap.Remove(user.tableId * 2);
                }
                else if (Site2UserMap.ContainsKey(user.tableId * 2 + 1) && Site2UserMap[user.tableId * 2 + 1] == user.userId)
                {
                    Site2UserMap.Remove(user.tableId * 2 + 1);
                }
                else
                {
                    YLog.Error("error !!!! RemoveTableUserMap ");        
                }

                // The record is removed even when no seat matched.
                TableUserMap.Remove(user.userId);
            }
        }
    }
}
