/*
 * Shows the guild task page from a GuildTaskInfoRep passed to showUI. The page holds cumulative
 * contribution milestones placed along a bar, the player's and the guild's contribution, the
 * refresh cost and a rebuilt list of task rows. Milestone nodes and task rows store IDs through
 * GameObjectData, and click handlers read them back to send GuildNet requests. Claims go first
 * through ShowFcmMessageBox and a ViewUtil.canClick gate, with the Reward and Go fields carrying
 * the clicked object from each click to its confirm callback. Each SetTask recomputes isShowTips,
 * which decides whether refreshing asks for confirmation, and also rewrites
 * GuildModel.HasTaskReward.
 */
using SOLMEREN.BindingPhone;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;
using Google.Protobuf.Collections;
using Msg;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SOLMEREN.Guild
{
    public class GuildTask : BasePanel
    {
        public GameObject BtnRefresh;
        public GameObject BtnRank;
        public GameObject BtnRule;
        public GameObject GetAll;

        public GameObject Item;

        public UILabel GongXian;
        public UILabel WeekGongXian;

        public GameObject GongXianProgressBar;

        /// <summary>
        /// Clones of the Item template made by the last SetTask; each call destroys them before
        /// building new ones.
        /// </summary>
        private List<GameObject> ItemList = new List<GameObject>();

        /// <summary>
        /// Milestone nodes, used by position in the order the reward config dictionary is
        /// enumerated; there must be at least as many nodes as config entries.
        /// </summary>
        public List<GameObject> weekListReward;
        /// <summary>
        /// True when the current task list has any task whose level is not "C"; refreshing then
        /// asks for confirmation first.
        /// </summary>
        private bool isShowTips = false;

        /// <summary>
        /// Only the x values of firstPos and lastPos are used, as the ends of the span where
        /// milestone nodes are placed.
        /// </summary>
        private Vector3 firstPos = new Vector3(-480,226, 0);
        private Vector3 lastPos = new Vector3(550, 226, 0);

        public void Start()
        {
            UIEventListener.Get(BtnRefresh).onClick = OnRefresh;
            UIEventListener.Get(BtnRank).onClick = OnRank;
            // GetAll gets its click handler in SetTask, and only when some task is claimable.
            UIEventListener.Get(BtnRule).onClick = OnRule;
        }
        private void OnGetAll(GameObject go)
        {
            // Passes 0 where a single-task claim passes the task ID.
            Singleton<GuildNet>.Instance.Send_GuildTaskGetRewardReq(0);
        }
        private void OnRule(GameObject go)
        {
            GuildRule.Show(RuleType.task);
        }
        private void OnRank(GameObject go)
        {
            Singleton<GuildNet>.Instance.Send_GuildGongXianWeekRankReq();
        }
        private void OnRefresh(GameObject go)
        {
            // When no task is above level "C", the refresh request goes straight out without a
            // confirmation box.
            if (isShowTips)
            {
                MessageBox.Show(
                    "提示",
                    "您确定要刷新任务吗？",
                    MessageBox.ButtonType.Back_Confirm_Close,
                    MessageBox.Skin.Normal,
                    null, null, null, null, null, null, null,
                    (GameObject m) =>
                    {
                        Singleton<GuildNet>.Instance.Send_GuildTaskRefreshReq();
                    },
                    null
                );
            }
            else
            {
                Singleton<GuildNet>.Instance.Send_GuildTaskRefreshReq();
            }
           
        }

        public void showUI(GuildTaskInfoRep data)
        {
            GongXian.text = data.UserGongXian.ToString();
            Dictionary<int, Cfg_Guild_GXReward> guildCfg = Singleton<CfgModel>.Instance.GetCfg_Guild_GXReward();
            // LeijiRewardAlreadyGet is a '|'-separated list of milestone thresholds already
            // claimed; each entry is parsed as an int below.
            string[] alreadyGetRewardList = data.LeijiRewardAlreadyGet.Split('|');
            int jindu = 0;
            int index = 0;
            // jindu becomes the largest threshold in the config and stands for the full length of
            // the bar; with thresholds 100, 300 and 600 it is 600.
            foreach (KeyValuePair<int, Cfg_Guild_GXReward> item in guildCfg)
            {
                if (item.Value.GongXianNum > jindu)
                {
                    jindu = item.Value.GongXianNum;
                }
            }
            foreach (KeyValuePair<int, Cfg_Guild_GXReward> item in guildCfg)
            {
                UILabel txtCount = weekListReward[index].transform.Find("txtCount").GetComponent<UILabel>();
                Cfg_Guild_GXReward temp = item.Value;
                txtCount.text = temp.GongXianNum.ToString();
                // The node keeps its threshold so onGongXianConfirm can send it back.
                GameObjectData.Get(weekListReward[index].gameObject).SetValue(item.Value.GongXianNum);
                // Each node starts without the claimed mark or the highlight effect and gains them
                // only from the checks below.
                weekListReward[index].transform.Find("SpriteGeted").gameObject.SetActive(false);
                weekListReward[index].transform.Find("effect").gameObject.SetActive(false);
                // A milestone is claimable once the guild total GGongXian reaches the threshold
                // and the player's own UserGongXian reaches the config's NeedUserGongXian.
                if (data.GGongXian >= item.Value.GongXianNum)
                {
                    if (data.UserGongXian >= item.Value.NeedUserGongXian)
                    {
                        weekListReward[index].transform.Find("effect").gameObject.SetActive(true);
                        // 添加领取点击事件
                        UIEventListener.Get(weekListReward[index]).onClick = OnGetGongXianReward;
                        if (data.LeijiRewardAlreadyGet != string.Empty)
                        {
                            foreach (var getReward in alreadyGetRewardList)
                            {
                                // 累计奖励已经领取, 去掉小红点 显示已领取
                                if (int.Parse(getReward) == item.Value.GongXianNum)
                                {
                                    weekListReward[index].transform.Find("effect").gameObject.SetActive(false);
                                    UIEventListener.Get(weekListReward[index]).onClick = null;
                                    weekListReward[index].transform.Find("SpriteGeted").gameObject.SetActive(true);
                                    continue;
                                }
                            }
                        }
                    }
                }
              
                // Places the node proportionally between firstPos.x and lastPos.x: with jindu 600,
                // a threshold of 300 lands at -480 + 300 / 600 * 1030 = 35.
                weekListReward[index].transform.localPosition = new Vector3(-480 + item.Value.GongXianNum * 1f / jindu * (lastPos.x - firstPos.x), 226, 0);
                List<CommonItemNum> items = ArrayUtil.GetItemList(item.Value.RewardList);
                // The node's press tooltip lists the reward items and the personal contribution
                // needed.
                weekListReward[index].GetComponent<GuildTips>().SetTipReward(items, item.Value.NeedUserGongXian);
                index++;
            }

            WeekGongXian.text = data.GGongXian.ToString();       

            // The bar fill uses the same scale as the nodes: a guild total of 450 against jindu
            // 600 fills 0.75.
            GongXianProgressBar.GetComponent<ProgressBar>().SetProgress(data.GGongXian * 1f / jindu);

            List<CommonItemNum> items1 = ArrayUtil.GetItemList(data.RefreshCost);
            UILabel calNum = BtnRefresh.transform.Find("Num").GetComponent<UILabel>();
            // Only the first entry of RefreshCost is shown on the refresh button, as its count.
            CommonItemNum item1 = items1[0];
            calNum.text = item1.itemNum.ToString();
            SetTask(data);
        }

        void SetTask(GuildTaskInfoRep data)
        {
            // Old rows are destroyed, and the model's reward flag and isShowTips are reset so that
            // this task list alone decides them.
            for (int i = 0; i < ItemList.Count; i++)
            {
                GameObject.Destroy(ItemList[i]);
            }
            ItemList.Clear();
            RepeatedField<GuildTaskInfo> taskInfo = data.TaskList;
            var commonList = new List<GuildTaskInfo>();
            var withReward = new List<GuildTaskInfo>();
            var alreadyReward = new List<GuildTaskInfo>();
            var sortList = new List<GuildTaskInfo>();
            Singleton<GuildModel>.Instance.HasTaskReward = false;
            isShowTips = false;
            // TaskStatus 1 goes to the claimable group and sets HasTaskReward, 2 goes to the
            // claimed group, and any other value goes to the common group.
            foreach (var item in taskInfo)
            {
                if (item.TaskStatus == 1)
                {
                    withReward.Add(item);
                    Singleton<GuildModel>.Instance.HasTaskReward = true;
                }
                else if (item.TaskStatus == 2)
                {
                    alreadyReward.Add(item);
                }
                else
                {
                    commonList.Add(item);
                }             
            }
            // Each group is ordered by SortID, then the groups are joined claimable first, common
            // next and claimed last. A claimable task with SortID 9 therefore still comes before a
            // common one with SortID 1.
            commonList.Sort((p1, p2) => p1.SortID.CompareTo(p2.SortID));
            withReward.Sort((p1, p2) => p1.SortID.CompareTo(p2.SortID));
            alreadyReward.Sort((p1, p2) => p1.SortID.CompareTo(p2.SortID));

            sortList.AddRange(withReward);
            sortList.AddRange(commonList);
            sortList.AddRange(alreadyReward);
            // GetAll starts gray and turns normal, with its handler, once a claimable task is laid
            // out.
            GetAll.GetComponent<UISprite_shader>().SetGray();
            foreach (var item in sortList)
            {
                GameObject task = GameObject.Instantiate(Item);
                task.transform.parent = Item.transform.parent;
                task.transform.localScale = Vector3.one;
                // Local position is zeroed here because the UIGrid repositions all rows after the
                // loop.
                task.transform.localPosition = Vector3.zero;
                task.SetActive(true);

                Cfg_Guild_Task item_cfg = Singleton<CfgModel>.Instance.GetCfg_Guild_Task(item.TaskID);
                //设置说明
                task.transform.Find("Desc").GetComponent<UILabel>().text = item_cfg.TaskDescription.ToString();
                //等级
                task.transform.Find("TaskLevel").GetComponent<UISprite>().spriteName = "icon_" + item_cfg.TaskLevel;
                if (item_cfg.TaskLevel != "C")
                {
                    isShowTips = true;
                }
                //进度
                task.transform.Find("jindu").GetComponent<ProgressBar>().SetProgress(item.TaskProgress * 1.0f / item_cfg.TargetNum);
                task.transform.Find("jindu/count").GetComponent<UILabel>().text = item.TaskProgress + "/" + item_cfg.TargetNum;

                //按钮
                task.transform.Find("BtnGo").gameObject.SetActive(false);
                task.transform.Find("BtnGet").gameObject.SetActive(false);
                task.transform.Find("BtnAlready").gameObject.SetActive(false);
                // Status 0 makes both the row and its BtnGo carry the task ID and open onGoToTask.
                // Status 1 shows BtnGet, and any other status shows BtnAlready.
                if (item.TaskStatus == 0)
                {
                    UIEventListener.Get(task).onClick = onGoToTask;
                    UIEventListener.Get(task.transform.Find("BtnGo").gameObject).onClick = onGoToTask;
                    GameObjectData.Get(task).SetValue(item.TaskID);
                    GameObjectData.Get(task.transform.Find("BtnGo").gameObject).SetValue(item.TaskID );                   
                    task.transform.Find("BtnGo").gameObject.SetActive(true);
                }
                else if (item.TaskStatus == 1)
                {
                    GetAll.GetComponent<UISprite_shader>().SetNormal();
                    UIEventListener.Get(GetAll).onClick = OnGetAll;
                    UIEventListener.Get(task.transform.Find("BtnGet").gameObject).onClick = onGetReward;
                    GameObjectData.Get(task).SetValue(item.TaskID);
                    GameObjectData.Get(task.transform.Find("BtnGet").gameObject).SetValue(item.TaskID);
                    task.transform.Find("BtnGet").gameObject.SetActive(true);
                }
                else
                {
                    task.transform.Find("BtnAlready").gameObject.SetActive(true);
                }

                //贡献
                task.transform.Find("item1/num").GetComponent<UILabel>().text = item_cfg.RewardGongXian.ToString();
                //金币
                task.transform.Find("item2/num").GetComponent<UILabel>().text = item_cfg.RewardGCoin.ToString();
                //其他
                if (item_cfg.OtherReward == string.Empty)
                {
                    task.transform.Find("item3").gameObject.SetActive(false);
                }
                else
                {
                    task.transform.Find("item3").gameObject.SetActive(true);
                    string[] reward = item_cfg.OtherReward.Split('|');
                    //数量
                    task.transform.Find("item3/num").GetComponent<UILabel>().text = reward[1];
                    //图标
                    UISprite icon = task.transform.Find("item3/icon").GetComponent<UISprite>();
                    Cfg_Item cfg_Item = Singleton<CfgModel>.Instance.GetCfgItem(int.Parse(reward[0]));
                    icon.spriteName = cfg_Item.PicID.ToString();
                }
                task.SetActive(true);
                ItemList.Add(task);
            }
            // The template stays hidden so only clones appear, and repositionNow makes the UIGrid
            // lay them out.
            Item.SetActive(false);
            Item.transform.parent.GetComponent<UIGrid>().repositionNow = true;
        }

        IEnumerator ItemAim()
        {
            float mAimTime = 0;
            for (int i = 0; i < ItemList.Count; i++)
            {
                TweenScale targetScale = ItemList[i].GetComponent<TweenScale>();
                mAimTime = (i + 1) * 0.1f;
                targetScale.delay = mAimTime;
                targetScale.duration = 0.3f;    
            }
            yield return null;
        }

        GameObject Reward;

        void OnGetGongXianReward(GameObject go)
        {
            // Remembers the clicked milestone so the confirm callback can read its stored
            // threshold.
            Reward = go;
            Singleton<UserInfoController>.Instance.ShowFcmMessageBox(onGongXianConfirm, null);
        }
        
        void onGongXianConfirm(GameObject go)
        {       
            // A click refused by ViewUtil.canClick(1000) is dropped without sending anything.
            if (!ViewUtil.canClick(1000))
            {
                return;
            }
            int gongXian = (int)GameObjectData.Get(Reward).Data;
            Singleton<GuildNet>.Instance.Send_GuildLeijiGXRewardGetReq(gongXian);
        }

        /// <summary>
        /// 跳转到指定模式
        /// </summary>
        /// <param name="go"></param>
        void onGoToTask(GameObject go)
        {
            // Works from either the row or its BtnGo, since both carry the task ID.
            int id = (int)GameObjectData.Get(go).Data;
            int type = Singleton<CfgModel>.Instance.GetCfg_Guild_Task(id).GotoType;
            // The guild panel is closed before the task's destination opens.
            GuildPanel.GetOne().Close(null);
            // GotoType picks the destination; value 3 and any unmatched value both call
            // FastStart.StartGame.
            switch (type)
            {
                case 1:
                    Singleton<Lobby.LobbyController>.Instance.ShowSeletSmallGame();
                    Singleton<GameBuyu.GamePuTongController>.Instance.SendSelectGameSvr(7, false);
                    break;
                case 2:
                    Singleton<Lobby.LobbyController>.Instance.ShowSeletSmallGame();
                    Singleton<Lobby.LobbyController>.Instance.SeletSmallGame.OpenSmallGame(GameType.PaTa);
                    break;
                case 3:
                   GameBuyu.FastStart.StartGame();
                    break;
                case 4:
                    Singleton<Lobby.LobbyController>.Instance.ShowSeletSmallGame();
                    Singleton<Lobby.LobbyController>.Instance.SeletSmallGame.OpenSmallGame(GameType.BaoShiMiCheng);
                    break;
                case 5:
                    Singleton<Lobby.LobbyController>.Instance.ShowSeletSmallGame();
                    Singleton<Lobby.LobbyController>.Instance.SeletSmallGame.OpenSmallGame(GameType.DaNaoLongGong);
                    break;
                case 6:
                    Singleton<ZhuanPanController>.Instance.Show();
                    break;
                case 7:
                    UIManager.GetInstance.PushPanel(UIPanelTypeEnum.DaJiangSaiPanel, true, true);
                    break;
                case 8:
                    Singleton<Lobby.LobbyController>.Instance.ShowSeletSmallGame();
                    Singleton<Lobby.LobbyController>.Instance.SeletSmallGame.OpenSmallGame(GameType.ShenHaiXunBaoSaiM);
                    break;
                default:
                    GameBuyu.FastStart.StartGame();
                    break;
            }
        }
        GameObject Go;
        void onGetReward(GameObject go)
        {
            // The clicked BtnGet carries the task ID that onConfirm reads after the player
            // confirms.
            Go = go;
            Singleton<UserInfoController>.Instance.ShowFcmMessageBox(onConfirm, null);          
        }
        
        void onConfirm(GameObject go)
        {         
            // Same click gate as the milestone claim.
            if (!ViewUtil.canClick(1000))
            {
                return;
            }
             int id = (int)GameObjectData.Get(Go).Data;
             Singleton<GuildNet>.Instance.Send_GuildTaskGetRewardReq(id);
        }

    }
}
