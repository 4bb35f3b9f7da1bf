/*
 * Holds the DaNaoLongGong round state shared with DaNaoLongGongController and handles the server
 * replies that fill it. A start-info reply stores the round, boss HP, bet options, current bet and
 * default skills, then opens the main panel. A successful begin-game reply stores the round's
 * skill list, may ask for the final result, and then has the controller compute eliminations
 * before notifying the panel. A failed reply stops the round and auto play and shows the server's
 * message. Remove-log and game-finish replies store their data and open the reward or result
 * panel.
 */
using UnityEngine;
using SOLMEREN.Lib;
using System.Collections.Generic;
using Msg;
using Google.Protobuf.Collections;
using SOLMEREN.Common;
using SOLMEREN.Common.View;

namespace SOLMEREN.DaNaoLongGong
{
    public class DaNaoLongGongModel : Singleton<DaNaoLongGongModel>
    {
        #region 客户端字段

        /// <summary>
        /// StartRemove rebuilds this list for each round, and RemoveSameSkill adds one entry per
        /// elimination, in the order they happen.
        /// </summary>
        List<RemoveInfo> removeInfoList;
        public AudioSource bgmAudio;

        //技能排列的个数
        public const int SkillShowNum = 8;
        List<AudioSource> soundAudioSourceList = new List<AudioSource>();
        //技能每次下落时跳出的距离
        public const float delatX = -157;
        /// <summary>
        /// Matches the 90-unit downward shift that the controller's MoveSkillList applies.
        /// </summary>
        public const float delatY = -90;
        //技能显示列表
        int[] showSkillList = new int[SkillShowNum];
        //当前轮消除的数目
        int currentRoundRemoveNum;
        //当前是否更轮中
        bool isRounding;
        //是否是连续模式
        bool isAutoState;
        //当前用户下注赢的修改记录表
        List<int> currentRoundEarnMoneyList;

        /// <summary>
        /// Null until the first StartRemove. It holds the dropped reward objects, oldest first, and
        /// the controller destroys them when the next round starts.
        /// </summary>
        List<GameObject> currentRoundRewardItemList;
        //当前轮消除获得的数量
        int currentRoundEarnMoney;
        //默认下注列表
        List<int> defaultBetNumList;
        /// <summary>
        /// Used as the bet until a start-info reply overwrites it with CurBetNum.
        /// </summary>
        long userBetNum = 1000;
        #endregion

        int roundID;
        /// <summary>
        /// Set by start info and reset to the config maximum by the controller. Begin-game replies
        /// write gameRoundEndBossRemainHP instead.
        /// </summary>
        int bossRemainHP;
        /// <summary>
        /// Bet options from the server. The controller's bet helpers index into it and read it as
        /// ascending.
        /// </summary>
        RepeatedField<long> betNumList;
        RepeatedField<int> defaultShowSkillList; ///长度8
        DaNaoLongGongStartInfoRep mDaNaoLongGongStartInfoRep;

        int gameRoundEndBossRemainHP;
        RepeatedField<int> currentGameRoundSkillList; ///长度为9，第9个代表最后的进阶技能
        DaNaoLongGongBeginGameRep mDaNaoLongGongBeginGameRep;

        RepeatedField<DaNaoLongGongRemoveLogInfo> daNaoLongGongRemoveLogList;

        /// <summary>
        /// Set to 1 by the final-result reply when the boss died, which is the only case that
        /// changes earnings.
        /// </summary>
        int bossIsDead;
        int bossMul;
        long rewardNum;

        #region MVC规范

        public List<RemoveInfo> RemoveInfoList
        {
            get
            {
                return removeInfoList;
            }

            set
            {
                removeInfoList = value;
            }
        }

        public List<AudioSource> SoundAudioSourceList
        {
            get
            {
                return soundAudioSourceList;
            }

            set
            {
                soundAudioSourceList = value;
            }
        }

        public int CurrentRoundRemoveNum
        {
            get
            {
                return currentRoundRemoveNum;
            }

            set
            {
                currentRoundRemoveNum = value;
            }
        }

        /// <summary>
        /// Get-only and returns the array itself, so StartRemove and RemoveSameSkill change the
        /// board in place.
        /// </summary>
        public int[] ShowSkillList
        {
            get
            {
                return showSkillList;
            }
        }

        public bool IsRounding
        {
            get
            {
                return isRounding;
            }

            set
            {
                isRounding = value;
            }
        }

        public bool IsAutoState
        {
            get
            {
                return isAutoState;
            }

            set
            {
                isAutoState = value;
            }
        }

        public long UserBetNum
        {
            get
            {
                return userBetNum;
            }

            set
            {
                userBetNum = value;
            }
        }

        #endregion

        #region MVC规范

        //记录每次消除技能的赢得数量
        public List<int> CurrentRoundEarnMoneyList
        {
            get
            {
                return currentRoundEarnMoneyList;
            }

            set
            {
                currentRoundEarnMoneyList = value;
            }
        }

        #endregion
        

        #region MVC规范

        /// <summary>
        /// 记录每轮技能脱落的顺序
        /// </summary>
        public List<GameObject> CurrentRoundRewardItemList
        {
            get
            {
                return currentRoundRewardItemList;
            }

            set
            {
                currentRoundRewardItemList = value;
            }
        }

        /// <summary>
        /// 记录每轮的累计收益
        /// </summary>
        public int CurrentRoundEarnMoney
        {
            get
            {
                return currentRoundEarnMoney;
            }

            set
            {
                currentRoundEarnMoney = value;
            }
        }

        #endregion

        #region MVC规范

        /// <summary>
        /// 下注数目选择列表
        /// </summary>
        public List<int> DefaultBetNumList
        {
            get
            {
                return defaultBetNumList;
            }

            set
            {
                defaultBetNumList = value;
            }
        }

        /// <summary>
        /// 游戏开始返回本局ID
        /// </summary>
        public int RoundID
        {
            get
            {
                return roundID;
            }

            set
            {
                roundID = value;
            }
        }

        /// <summary>
        /// 游戏开始获得当前BOSS的HP量
        /// </summary>
        public int BossRemainHP
        {
            get
            {
                return bossRemainHP;
            }

            set
            {
                bossRemainHP = value;
            }
        }

        /// <summary>
        /// 玩家下注列表
        /// </summary>
        public RepeatedField<long> BetNumList
        {
            get
            {
                return betNumList;
            }

            set
            {
                betNumList = value;
            }
        }

        /// <summary>
        /// 游戏开始获取的默认展示的技能列表，长度为8，与客户端有初始化的默认的列表，看业务需求以何为准
        /// </summary>
        public RepeatedField<int> DefaultShowSkillList
        {
            get
            {
                return defaultShowSkillList;
            }

            set
            {
                defaultShowSkillList = value;
            }
        }

        /// <summary>
        /// 游戏开始协议的返回内容
        /// </summary>
        public DaNaoLongGongStartInfoRep DaNaoLongGongStartInfoRep
        {
            get
            {
                return mDaNaoLongGongStartInfoRep;
            }

            set
            {
                mDaNaoLongGongStartInfoRep = value;
            }
        }

        #endregion

        //对局回复，并且在此的对局回复中控制ui的实现
        public void ProcDaNaoLongGongStartInfoRepId(DaNaoLongGongStartInfoRep temp)
        {
            // The server's values are stored first, and only then is the main panel shown, so its
            // setup reads this round's data.
            roundID = temp.RoundID;
            bossRemainHP = temp.BossRemainHP;
            betNumList = temp.BetNumList;
            userBetNum = temp.CurBetNum;
            defaultShowSkillList = temp.SkillList;
            mDaNaoLongGongStartInfoRep = temp;
            Singleton<DaNaoLongGongController>.Instance.ShowDaNaoLongGongMainPanel();
        }

        #region MVC规范

        /// <summary>
        /// 游戏对局回复，本局对局结束后剩余BOSSHP
        /// </summary>
        public int GameRoundEndBossRemainHP
        {
            get
            {
                return gameRoundEndBossRemainHP;
            }

            set
            {
                gameRoundEndBossRemainHP = value;
            }
        }

        /// <summary>
        /// 游戏对局回复，本局技能列表
        /// </summary>
        public RepeatedField<int> CurrentGameRoundSkillList
        {
            get
            {
                return currentGameRoundSkillList;
            }

            set
            {
                currentGameRoundSkillList = value;
            }
        }

        /// <summary>
        /// 游戏开始时的游戏回复
        /// </summary>
        public DaNaoLongGongBeginGameRep DaNaoLongGongBeginGameRep
        {
            get
            {
                return mDaNaoLongGongBeginGameRep;
            }

            set
            {
                mDaNaoLongGongBeginGameRep = value;
            }
        }

        #endregion

        public void ProcDaNaoLongGongBeginGameRepId(DaNaoLongGongBeginGameRep temp)
        {
            
            // Tag 1 marks success. Any other value is a failure that carries an error message id
            // and parameters.
            if (temp.Tag == 1)
            {
                roundID = temp.RoundID;
                gameRoundEndBossRemainHP = temp.BossRemainHP;
                currentGameRoundSkillList = temp.SkillList;
                mDaNaoLongGongBeginGameRep = temp;
                // When this reply is for the last configured round and the boss still has HP, the
                // final-result request is sent before the eliminations are computed.
                if (roundID == Singleton<DaNaoLongGongController>.Instance.GetMaxRound() && gameRoundEndBossRemainHP > 0)
                {
                    DaNaoLongGongNet.Instance.Send_DaNaoLongGongGameFinishReqId();
                }
                // StartRemove runs first so that RemoveInfoList, the board and the earnings are
                // filled before the panel is called back.
                Singleton<DaNaoLongGongController>.Instance.StartRemove();
                Singleton<DaNaoLongGongController>.Instance.ProcStartGameBack();
            }
            else
            {
                // Clearing both flags lets the player start again and stops auto play from sending
                // another request.
                IsRounding = false;
                IsAutoState = false;
                DaNaoLongGongMainPanel temp1 = Singleton<DaNaoLongGongController>.Instance.DaNaoLongGongMainPanelInstance;
                if (null != temp1)
                {
                    temp1.SetStartGameBtnSprite();
                    temp1.SetAutoGameBtnSprite();
                }
                MessageToast.Show(CfgModel.Instance.GetErrMsg(temp.MsgID, temp.MsgParam), MessageToast.speed.normal);
            }
        }

        #region MVC规范

        /// <summary>
        /// 存放每轮的消除记录
        /// </summary>
        public RepeatedField<DaNaoLongGongRemoveLogInfo> DaNaoLongGongRemoveLogList
        {
            get
            {
                return daNaoLongGongRemoveLogList;
            }

            set
            {
                daNaoLongGongRemoveLogList = value;
            }
        }

        #endregion
        public void ProcDaNaoLongGongRemoveLogRepId(DaNaoLongGongRemoveLogRep tempRep)
        {
            // The whole log is replaced, then the reward record panel opens.
            daNaoLongGongRemoveLogList = tempRep.LogList;
            Singleton<DaNaoLongGongController>.Instance.ShowRewardPanel();
        }

        #region MVC规范

        public int BossIsDead
        {
            get
            {
                return bossIsDead;
            }

            set
            {
                bossIsDead = value;
            }
        }

        public int BossMul
        {
            get
            {
                return bossMul;
            }

            set
            {
                bossMul = value;
            }
        }

        public long RewardNum
        {
            get
            {
                return rewardNum;
            }

            set
            {
                rewardNum = value;
            }
        }

        #endregion

        //游戏最终完结协议回复
        public void ProcDaNaoLongGongGameFinishRepId(DaNaoLongGongGameFinishRep tempRep)
        {
            if (tempRep.Tag == 1)
            {
                bossIsDead = tempRep.BossIsDead;
                bossMul = tempRep.BossMul;
                rewardNum = tempRep.RewardGold;
                // A dead boss overwrites the earnings rather than adding to them, with bet times
                // BossMul. Example: a bet of 1000 and BossMul 20 give 20000, which is also shown
                // as a BeiLv result.
                if (bossIsDead == 1)
                {
                    currentRoundEarnMoney = (int)(UserBetNum * bossMul);
                    Singleton<DaNaoLongGongController>.Instance.ShowResultPanel(ResultType.BeiLv, (int)(UserBetNum * bossMul));
                }
            }
            else
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg(tempRep.MsgID, tempRep.MsgParam), MessageToast.speed.normal);
            }
        }
    }
}
