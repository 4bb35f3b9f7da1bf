/*
 * Drives the client side of the DaNaoLongGong mini-game. It builds the main panel on first use,
 * turns a round's server skill list into a sequence of eliminations, animates skills dropping into
 * the reward list, and starts and ends rounds over DaNaoLongGongNet. Round state lives in the
 * DaNaoLongGongModel singleton, whose reply handlers fill it before calling back here, for example
 * StartRemove and then ProcStartGameBack after a begin-game reply. Coroutines are started on the
 * main panel, so the animations and list updates need daNaoLongGongMainPanelInstance to be set.
 * IsRounding lets StartGame send only one begin request until a round end or a failed reply clears
 * it.
 */
using UnityEngine;
using System.Collections;
using SOLMEREN.Lib;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.UserInfo;

namespace SOLMEREN.DaNaoLongGong
{
    public class DaNaoLongGongController : Singleton<DaNaoLongGongController>
    {
        /// <summary>
        /// Null until ShowDaNaoLongGongMainPanel loads the prefab. Most methods skip their UI work
        /// while it is null.
        /// </summary>
        DaNaoLongGongMainPanel daNaoLongGongMainPanelInstance;
        public BigRewardRecordPanel RewardPanel;
        public RuleDescriptionPanel rulePanel;
        public DNLG_ResultPanel resultPanel;
        public bool IsPlayResult;
        public DaNaoLongGongMainPanel DaNaoLongGongMainPanelInstance
        {
            get
            {
                return daNaoLongGongMainPanelInstance;
            }

            set
            {
                daNaoLongGongMainPanelInstance = value;
            }
        }

        public void ReSet()
        {
            // This only drops the reference and does not destroy the panel object, so the next
            // show loads a new prefab.
            daNaoLongGongMainPanelInstance = null;
        }

        public void ShowDaNaoLongGongMainPanel()
        {
            // The prefab is loaded and placed once. Later calls reuse the instance and only
            // refresh the bet data and call Init.
            if (null == daNaoLongGongMainPanelInstance)
            {
                GameType currGameType = Game.GetOne().GetGameType();
                ABManager abMgr = new ABManager();
                GameObject mainPanelObj = abMgr.loadResource("LongGongMainPanel");
                mainPanelObj.name = "LongGongMainPanel";
                daNaoLongGongMainPanelInstance = mainPanelObj.GetComponent<DaNaoLongGongMainPanel>();
                // The panel is parented under the resolution node, then its position, scale and
                // rotation are reset so it sits at that node's origin whatever transform the
                // prefab was saved with.
                daNaoLongGongMainPanelInstance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
                daNaoLongGongMainPanelInstance.transform.localPosition = Vector3.zero;
                daNaoLongGongMainPanelInstance.transform.localScale = Vector3.one;
                daNaoLongGongMainPanelInstance.transform.localEulerAngles = Vector3.zero;
            }
            // Bet thresholds are parsed again from config on every show, before Init runs.
            SaveDefaultBetNum();
            SetActivityUI();
        }

        public void SetActivityUI()
        {
            if (daNaoLongGongMainPanelInstance != null)
            {
                daNaoLongGongMainPanelInstance.Init();
            }
        }
        
        public void ShowRewardPanel()
        {
            RewardPanel = BigRewardRecordPanel.Show();
        }

        public void ShowRulePanel()
        {
            rulePanel = RuleDescriptionPanel.Show();
            if (rulePanel)
            {
                rulePanel.show();
            }
        }

        public void ShowResultPanel(ResultType type, int goldNum)
        {
            resultPanel = DNLG_ResultPanel.Show(type, goldNum);
        }

        //请求大脑龙宫开局信息
        public void GetGameStartInfo()
        {
            DaNaoLongGongNet.Instance.Send_DaNaoLongGongStartInfoReqId();
        }

        //移动技能，source表示初始父节点，targetMid表示目标节点，target表示技能最终要放置的父节点，speed表示移动速度，RewardItemListParent表示技能最终要从哪个节点上脱落
        public IEnumerator MoveSkillToTarget(Transform source, GameObject targetMid, GameObject target, float speed, Transform RewardItemListParent)
        {
            // The drop is a projectile: x moves at a constant speed and y at uniform acceleration
            // g, chosen so both reach targetMid at moveTotalTime.
            bool isMove = true;
            // Positive when the source lies right of targetMid, because x is later moved by
            // subtracting xS.
            float xDistance = source.localPosition.x - targetMid.transform.localPosition.x;
            #region 根据运动距离的不同调整技能运动的速度，使不同运动距离的技能可以协调的同时运动到目标位置
            // The speed is scaled down by distance band so short and long drops take similar
            // times. A distance of 560 or more keeps the full speed, and a negative distance falls
            // in the first band. Example: speed 1000 and xDistance 200 give speed 300 and
            // moveTotalTime of about 0.667 s.
            if (xDistance < 150)
            {
                speed *= 0.15f;
            }
            else if (xDistance >= 150 && xDistance < 230)
            {
                speed *= 0.3f;
            }
            else if (xDistance >= 230 && xDistance < 310)
            {
                speed *= 0.35f;
            }
            else if (xDistance >= 310 && xDistance < 390)
            {
                speed *= 0.4f;
            }
            else if (xDistance >= 390 && xDistance < 470)
            {
                speed *= 0.45f;
            }
            else if (xDistance >= 470 && xDistance < 560)
            {
                speed *= 0.5f;
            }
            #endregion
            float moveTotalTime = xDistance / speed;
            //方向向下的时候y轴向下为正
            float yDistance = targetMid.transform.localPosition.y - source.localPosition.y;
            // Solves yDistance = speed*T + 0.5*g*T*T for g, so at t = T the y offset equals
            // yDistance exactly, with an initial vertical speed equal to the horizontal one.
            // Example: T ≈ 0.667 s, speed 300 and yDistance -90 give g = 2*(-90-200)/0.444 ≈
            // -1305.
            float g = 2 * (yDistance - speed * moveTotalTime) / (moveTotalTime * moveTotalTime);
            float moveTime = 0;
            Vector3 startPos = source.localPosition;
            while (isMove)
            {
                //t时刻的速度和距离
                float xS = speed * moveTime;
                float yS = speed * moveTime + 0.5f * g * moveTime * moveTime;
                // The position is recomputed from startPos each frame rather than accumulated, so
                // uneven frame times do not make the path drift.
                source.localPosition = new Vector3(startPos.x - xS, startPos.y + yS, startPos.z);
                float currentDist = Vector3.Distance(source.localPosition, targetMid.transform.localPosition);
                // Checked after moving, so the frame that crosses the threshold still draws the
                // curve position, and the tween starts from there.
                if (moveTotalTime - moveTime <= 0.08f)
                {
                    //当小技能距离目标位置相差一个运动周期位置的时候停止匀加速运动，随后过渡到TweenPosition位置改变的组件上面，用线性匀速运动改变技能的位置到大技能上，随后根据返回的结果对技能UI做相应的更改
                    TweenPosition tweenPosition = source.GetComponent<TweenPosition>();
                    tweenPosition.from = source.localPosition;
                    // The tween ends at target, while the curve aimed at targetMid, so the last
                    // leg runs from near targetMid to target.
                    tweenPosition.to = target.transform.localPosition;
                    tweenPosition.enabled = true;
                    // Clearing isMove ends the loop after this frame's yield. The tween then
                    // carries on by itself.
                    isMove = false;
                    if (null != daNaoLongGongMainPanelInstance)
                    {
                        daNaoLongGongMainPanelInstance.StartCoroutine(AddToSkillList(source, RewardItemListParent));
                        // The count is read before AddToSkillList appends this item, because that
                        // coroutine waits 0.1 s first. So the first drop of a round does not shift
                        // the list, and every later drop shifts it one row.
                        if (Singleton<DaNaoLongGongModel>.Instance.CurrentRoundRewardItemList.Count > 0)
                        {
                            daNaoLongGongMainPanelInstance.StartCoroutine(MoveSkillList());
                        }
                    }
                }
                yield return null;
                // Time advances by the real frame time after each yield.
                moveTime += Time.deltaTime;
            }
        }

        //把移动后脱落下来的技能插入到列表中，保存脱落顺序以便于开始动画的顺序脱落
        IEnumerator AddToSkillList(Transform rewardItem, Transform parent)
        {
            // StartCoroutine runs MoveSkillList up to its first yield in the same frame, so this
            // delay lets the list shift before this item joins it.
            yield return new WaitForSeconds(0.1f);
            // Items are appended at the end and removed only from index 0, so index 0 holds the
            // oldest dropped item.
            Singleton<DaNaoLongGongModel>.Instance.CurrentRoundRewardItemList.Add(rewardItem.gameObject);
            // The item is reparented under the reward list node and its scale and rotation are
            // reset to match that node.
            rewardItem.parent = parent;
            rewardItem.localScale = Vector3.one;
            rewardItem.localEulerAngles = Vector3.zero;
        }

        //每次脱落后技能列表向下移动一格
        IEnumerator MoveSkillList()
        {
            // When four items are already listed, the oldest is destroyed and removed before the
            // pending item is appended, so a full list stays at four.
            int maxListCount = 4;
            if (Singleton<DaNaoLongGongModel>.Instance.CurrentRoundRewardItemList.Count >= maxListCount)
            {
                Object.Destroy(Singleton<DaNaoLongGongModel>.Instance.CurrentRoundRewardItemList[0]);
                Singleton<DaNaoLongGongModel>.Instance.CurrentRoundRewardItemList.RemoveAt(0);
            }
            // Needs a non-empty list, which the caller checks. The node moved is the parent the
            // items were reparented under.
            Transform rewardListParent = Singleton<DaNaoLongGongModel>.Instance.CurrentRoundRewardItemList[0].transform.parent;
            TweenPosition tp = rewardListParent.GetComponent<TweenPosition>();
            tp.from = rewardListParent.localPosition;
            // Shifts down 90 units, the same size as DaNaoLongGongModel.delatY, over 0.1 s.
            // ResetToBeginning restarts the tween from the new from value.
            tp.to = new Vector3(rewardListParent.localPosition.x, rewardListParent.localPosition.y + (-90), rewardListParent.localPosition.z);
            tp.duration = 0.1f;
            tp.ResetToBeginning();
            tp.enabled = true;
            yield return null;
        }

        //游戏开始
        public void StartGame()
        {
            // Runs before the IsRounding check: with too little gold nothing is sent and the
            // recharge prompt is shown.
            if (null != daNaoLongGongMainPanelInstance && daNaoLongGongMainPanelInstance.CurUserGold < Singleton<DaNaoLongGongModel>.Instance.UserBetNum)
            {
                daNaoLongGongMainPanelInstance.ChongZhiTiShi();
                return;
            }
            // IsRounding stays true until ProcCurrentRoundEnd or a failed begin-game reply clears
            // it, so repeated presses send one request.
            if (!Singleton<DaNaoLongGongModel>.Instance.IsRounding)
            {
                if (null != daNaoLongGongMainPanelInstance)
                {
                    daNaoLongGongMainPanelInstance.StartGameCloseBetList();
                }
                Singleton<DaNaoLongGongModel>.Instance.IsRounding = true;
                daNaoLongGongMainPanelInstance.DisableResetBtn();
                daNaoLongGongMainPanelInstance.DisableSetBet();
                Msg.DaNaoLongGongBeginGameReq starReq = new Msg.DaNaoLongGongBeginGameReq();
                starReq.BetNum = Singleton<DaNaoLongGongModel>.Instance.UserBetNum;
                DaNaoLongGongNet.Instance.Send_DaNaoLongGongBeginGameReqId(starReq);
            }
        }

        /// <summary>
        /// The model calls this after StartRemove has filled the round's elimination data.
        /// </summary>
        public void ProcStartGameBack()
        {
            if (daNaoLongGongMainPanelInstance != null)
            {
                daNaoLongGongMainPanelInstance.ProcStartGameBack();
            }
        }
        //游戏重置
        public void ResetGame()
        {
            // Does nothing without a panel. Otherwise the round counter and boss HP go back to
            // their starting values, with HP taken from config, before the UI refreshes.
            if (null != daNaoLongGongMainPanelInstance)
            {
                Singleton<DaNaoLongGongModel>.Instance.RoundID = 0;
                Singleton<DaNaoLongGongModel>.Instance.BossRemainHP = GetBossMaxHP();
                daNaoLongGongMainPanelInstance.RefreshUI();
                daNaoLongGongMainPanelInstance.ResGameSuccess();
            }
        }
        //当前轮游戏结束
        public void ProcCurrentRoundEnd(bool IsAllRoundEnd, bool IsPlayerWin = false)
        {
            // Cleared first so the StartGame call for auto play below is not blocked. The end
            // request is sent on every round end.
            Singleton<DaNaoLongGongModel>.Instance.IsRounding = false;
            DaNaoLongGongNet.Instance.Send_DaNaoLongGongEndGameReqId();
            if (IsAllRoundEnd)
            {
                // After the last round, the round and boss HP reset and the panel's
                // WaitCountDownContinue coroutine starts with IsPlayerWin.
                if (null != daNaoLongGongMainPanelInstance)
                {
                    daNaoLongGongMainPanelInstance.ShowNextWaittingPanel();
                    Singleton<DaNaoLongGongModel>.Instance.RoundID = 0;
                    Singleton<DaNaoLongGongModel>.Instance.BossRemainHP = GetBossMaxHP();
                    daNaoLongGongMainPanelInstance.RefreshUI();
                    daNaoLongGongMainPanelInstance.StartCoroutine(daNaoLongGongMainPanelInstance.WaitCountDownContinue(IsPlayerWin));
                }
            }
            else
            {
                daNaoLongGongMainPanelInstance.EnableResetBtn();
                // In auto mode the next round starts at once through StartGame. Running short of
                // gold instead leaves auto mode and resets both button sprites.
                if (Singleton<DaNaoLongGongModel>.Instance.IsAutoState)
                {
                    if (null != daNaoLongGongMainPanelInstance)
                    {
                        if (daNaoLongGongMainPanelInstance.CurUserGold < Singleton<DaNaoLongGongModel>.Instance.UserBetNum)
                        {
                            daNaoLongGongMainPanelInstance.ChongZhiTiShi();
                            Singleton<DaNaoLongGongModel>.Instance.IsAutoState = false;
                            daNaoLongGongMainPanelInstance.SetStartGameBtnSprite();
                            daNaoLongGongMainPanelInstance.SetAutoGameBtnSprite();
                        }
                        else
                        {
                            StartGame();
                        }
                    }
                }
                else
                {
                    daNaoLongGongMainPanelInstance.SetStartGameBtnSprite();
                }
            }
        }

        /// <summary>
        /// 通过技能id和数量获取使杀死雷龙增加的倍数
        /// </summary>
        /// <param name="SkillId">技能id</param>
        /// <param name="RemoveNum">消除个数</param>
        /// <returns></returns>
        public float GetRemoveMul(int SkillId, int RemoveNum)
        {
            // Config values are scaled by 10000. Example: an entry of 15000 returns 1.5, so a bet
            // of 1000 earns 1500. An id outside 1 to 6 returns 0.1/10000 = 0.00001.
            float value = 0.1f;
            switch (SkillId)
            {
                case 1:
                    // The config row is chosen by how many skills were removed, and the column by
                    // the skill id.
                    value = CfgModel.Instance.GetCfg_DNLG_Mul(RemoveNum).Skill_1;
                    break;
                case 2:
                    value = CfgModel.Instance.GetCfg_DNLG_Mul(RemoveNum).Skill_2;
                    break;
                case 3:
                    value = CfgModel.Instance.GetCfg_DNLG_Mul(RemoveNum).Skill_3;
                    break;
                case 4:
                    value = CfgModel.Instance.GetCfg_DNLG_Mul(RemoveNum).Skill_4;
                    break;
                case 5:
                    value = CfgModel.Instance.GetCfg_DNLG_Mul(RemoveNum).Skill_5;
                    break;
                case 6:
                    value = CfgModel.Instance.GetCfg_DNLG_Mul(RemoveNum).Skill_6;
                    break;
                default:
                    break;
            }
            value = value / 10000;
            return value;
        }

        /// <summary>
        /// 根据技能ID，获取减血量
        /// </summary>
        /// <param name="SkillId">技能ID</param>
        /// <returns>减血量</returns>
        public int GetDecBossHP(int SkillId)
        {
            return CfgModel.Instance.GetCfg_DNLG_Skill(SkillId).DecBossHP;
        }

        public int GetHeroID(int SkillId)
        {
            return CfgModel.Instance.GetCfg_DNLG_Skill(SkillId).HeroID;
        }

        public int GetMaxRound()
        {
            return CfgModel.Instance.GetCfg_DNLG().MaxRound;
        }

        public int GetBossMaxHP()
        {
            return CfgModel.Instance.GetCfg_DNLG().BossMaxHP;
        }

        /// <summary> 
        /// 重置消耗，这里的消耗是一个距离字符串
        /// </summary>
        /// <returns>重置消耗</returns>
        public string GetResetCost()
        {
            return CfgModel.Instance.GetCfg_DNLG().ResetCost;
        }

        public void SaveDefaultBetNum()
        {
            // The config string holds integers separated by '|', so "100|1000|10000" becomes [100,
            // 1000, 10000]. An empty or non-numeric piece makes int.Parse throw before the model
            // list is replaced.
            System.Collections.Generic.List<int> DefaultBetNumList = new System.Collections.Generic.List<int>();
            string resultStr = CfgModel.Instance.GetCfg_DNLG().DefaultBetNum;
            string[] str = resultStr.Split('|');
            for (int i = 0; i < str.Length; i++)
            {
                DefaultBetNumList.Add(int.Parse(str[i]));
            }
            Singleton<DaNaoLongGongModel>.Instance.DefaultBetNumList = DefaultBetNumList;
        }

        /// <summary> 
        /// 获得设置下注显示的最大值
        /// </summary>
        /// <returns></returns>
        public long GetUserDefaultBetNum()
        {
            // Walks DefaultBetNumList, read as ascending, to the last threshold the user's Money1
            // reaches, then uses that index into BetNumList. Example: thresholds [100, 1000,
            // 10000] and 5000 gold give index 1. Less than 100 gold still gives index 0.
            long userInitMoney = Singleton<UserInfoModel>.Instance.UserInfo.Money1;
            int result = 0;
            Google.Protobuf.Collections.RepeatedField<long> TempList = Singleton<DaNaoLongGongModel>.Instance.BetNumList;
            System.Collections.Generic.List<int> tempList = Singleton<DaNaoLongGongModel>.Instance.DefaultBetNumList;
            for (int i = 0; i < tempList.Count; i++)
            {
                if (userInitMoney >= tempList[i])
                {
                    result = i;
                }
                else
                {
                    break;
                }
            }
            return TempList[result];
        }

        public int GetMaxEnableSelectIndex()
        {
            // Uses a strict comparison and stops at the first bet not exceeded. Example: bets
            // [100, 500, 1000] and 500 gold return 0, not 1. With no bet exceeded the result is
            // still 0.
            int result = 0;
            Google.Protobuf.Collections.RepeatedField<long> TempList = Singleton<DaNaoLongGongModel>.Instance.BetNumList;
            for (int i = 0; i < TempList.Count; i++)
            {
                if (Singleton<UserInfoModel>.Instance.UserInfo.Money1 > TempList[i])
                {
                    result = i;
                }
                else
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// 用户钱是否足够进入该游戏
        /// </summary>
        /// <returns></returns>
        public bool IsMoneyEnough()
        {
            bool result = true;
            Cfg_Scene currGameScene = CfgModel.Instance.GetCfgScene(12);
            // Gold equal to MinGold counts as enough.
            if (Singleton<UserInfoModel>.Instance.UserInfo.Money1 < currGameScene.MinGold)
            {
                result = false;
            }
            return result;
        }

        public bool GetIsMusicOpen()
        {
            // The first query stores 1, so music starts switched on.
            if (!PlayerPrefs.HasKey("DaNaoLongGong_Music"))
            {
                YStorage.SetInt("DaNaoLongGong_Music", 1);
            }
            return YStorage.GetInt("DaNaoLongGong_Music") == 1 ? true : false;
        }

        //点击开始游戏之后召开启动消除
        public void StartRemove()
        {
            // Every per-round total is reset and last round's dropped reward objects are destroyed
            // before the eliminations are computed again.
            Singleton<DaNaoLongGongModel>.Instance.CurrentRoundEarnMoney = 0;
            //这里的CurrentRoundRemoveNum并不指累计消除的个数，而是指开始消除位置被推后的个数，初始为零
            Singleton<DaNaoLongGongModel>.Instance.CurrentRoundRemoveNum = 0;
            Singleton<DaNaoLongGongModel>.Instance.RemoveInfoList = new System.Collections.Generic.List<RemoveInfo>();
            Singleton<DaNaoLongGongModel>.Instance.CurrentRoundEarnMoneyList = new System.Collections.Generic.List<int>();
            if (null != Singleton<DaNaoLongGongModel>.Instance.CurrentRoundRewardItemList)
            {
                for (int i = 0; i < Singleton<DaNaoLongGongModel>.Instance.CurrentRoundRewardItemList.Count; i++)
                {
                    Object.Destroy(Singleton<DaNaoLongGongModel>.Instance.CurrentRoundRewardItemList[i]);
                }
            }
            Singleton<DaNaoLongGongModel>.Instance.CurrentRoundRewardItemList = new System.Collections.Generic.List<GameObject>();
            //把列表中的数据拷贝过来，这些数据的插入位置都是8个格子的开始位置，他们代表的不是一个反映界面显示的数据。
            int[] ShowSkillList = Singleton<DaNaoLongGongModel>.Instance.ShowSkillList;
            for (int i = 0; i < ShowSkillList.Length; i++)
            {
                ShowSkillList[i] = Singleton<DaNaoLongGongModel>.Instance.CurrentGameRoundSkillList[i];
            }
            //从0开始递归
            RemoveSameSkill(ShowSkillList, 0);
        }

        /// <summary>
        /// 从某个位置开始查找消除情况，更新技能的图标，若某个位置消除后，该位置往前检查
        /// </summary>
        /// <param name="showSkillList">技能数据列表</param>
        /// <param name="startIndex">技能格子开始消除的位置</param>
        public void RemoveSameSkill(int[] showSkillList, int startIndex)
        {
            // Index 7 is the last of the eight slots. A run of two cannot start there, so the scan
            // ends.
            if (startIndex == 7)
            {
                return;
            }
            int currentSkill = showSkillList[startIndex];
            //消除的个数默认值为1
            int removeNumber = 1;
            // Counts the run of equal skills starting at startIndex, stopping at the first skill
            // that differs.
            for (int i = startIndex + 1; i < showSkillList.Length; i++)
            {
                if (currentSkill == showSkillList[i])
                {
                    removeNumber++;
                }
                else
                {
                    break;
                }
            }
            //如果消除的个数小于2则继续
            if (removeNumber < 2)
            {
                startIndex += 1;
                RemoveSameSkill(showSkillList, startIndex);
            }
            else
            {
                //这里得到这轮消除的总用户收益
                int tempCurrentRoundEarnMoney = (int)(Singleton<DaNaoLongGongModel>.Instance.UserBetNum * GetRemoveMul(currentSkill, removeNumber));
                //这里需要加上房间的倍数
                Singleton<DaNaoLongGongModel>.Instance.CurrentRoundEarnMoney += (int)(tempCurrentRoundEarnMoney * Singleton<UserInfoModel>.Instance.FcmReward);
                // The list keeps the payout before the FcmReward factor, while
                // CurrentRoundEarnMoney adds it after that factor, so the two totals can differ.
                Singleton<DaNaoLongGongModel>.Instance.CurrentRoundEarnMoneyList.Add(tempCurrentRoundEarnMoney);
                //升级对应的累计消除数量
                Singleton<DaNaoLongGongModel>.Instance.CurrentRoundRemoveNum += removeNumber;
                //被后推的index记录为一个常数，始终是从消除开始的位置+之后消除掉的数量(原始的StartIndex数据)
                int removeLogEndIndex = startIndex + Singleton<DaNaoLongGongModel>.Instance.CurrentRoundRemoveNum;
                // Slots from startIndex to the end are refilled from the server list, shifted past
                // everything removed so far. Earlier slots stay as they are. Example: board
                // [1,2,2,3,...] matches two at index 1, so removeLogEndIndex is 3 and slot 1
                // becomes source[3]. Slot 7 reads source[7 + CurrentRoundRemoveNum].
                for (int i = 0; i < Singleton<DaNaoLongGongModel>.Instance.ShowSkillList.Length - startIndex; i++)
                {
                    showSkillList[startIndex + i] = Singleton<DaNaoLongGongModel>.Instance.CurrentGameRoundSkillList[removeLogEndIndex + i];
                }
                //插入消除记录
                RemoveInfo tempRemoveInfo = new RemoveInfo();
                // SourceSkillListStartIndex records where this refill began reading the server
                // list.
                tempRemoveInfo.SkillGridStartIndex = startIndex;
                tempRemoveInfo.SkillID = currentSkill;
                tempRemoveInfo.Num = removeNumber;
                tempRemoveInfo.SourceSkillListStartIndex = removeLogEndIndex;
                Singleton<DaNaoLongGongModel>.Instance.RemoveInfoList.Add(tempRemoveInfo);
                // Scanning resumes one slot earlier, because the refilled skill may now match its
                // left neighbour and form a new run. Index 0 resumes at 0.
                int endIndex = startIndex - 1;
                if (endIndex <= 0)
                {
                    endIndex = 0;
                }
                RemoveSameSkill(showSkillList, endIndex);
            }
        }
    }
}
