/*
 * Keeps the gem city game's panels and the shared BaoShiMiChengModel in step with server replies.
 * Each Show method opens a panel and keeps a reference to it, and each Cancel method only drops
 * that reference, so later UI work checks for null and skips closed panels. A round runs in this
 * order: CallBackStartInfoRep fills the model and opens the main panel, StartGame sends the bet,
 * CallBackBeginGameRep loads the gem grid and starts the drop animation, and PlayingBomb and
 * PlayingReset drive removal and refill through coroutines on the main panel. The flags flag,
 * isAuto, isPlay, isPlayBomb and isPlayResult live on the model singleton and are set here and
 * read elsewhere.
 */
using UnityEngine;
using SOLMEREN.BaoShiMiCheng;
using Msg;
using SOLMEREN.UserInfo;
using SOLMEREN.Common.View;
using SOLMEREN.Common;
using System.Collections.Generic;
using SOLMEREN.Lib;


namespace SOLMEREN.BaoShiMiCheng
{
    //维护宝石迷城的操作逻辑、界面的显示逻辑等功能
    public class BaoShiMiChengController : Singleton<BaoShiMiChengController>
    {
        /// <summary>
        /// 宝石迷城
        /// </summary>
        public GemCityMainPanel baoshiPanel;

        /// <summary>
        /// 宝石记录
        /// </summary>
        public GemRecordPanel mGemRecordPanel;
        /// <summary>
        /// 大奖得主
        /// </summary>
        public UpgradeLoadingPanel mUpgradeLoadingPanel;
        /// <summary>
        /// 大奖信息
        /// </summary>
        public BigRewardRecordPanel RewardPanel;


        //宝石迷城加载界面
        private GemCityLoadingPanel loadingPanel;
        //游戏规则界面
        public RuleDescriptionPanel rulePanel;
        //成功界面
        public GemCityResultPanel resultPanel;
        //抽奖界面
        public GemCityChouJiangPanel chouJiangPanel;

        private long id;
		
        //展示宝石迷城界面
        public void ShowBaoShiPanel()
        {
            // The static Show result is stored first, because SetBaoShiUI reads the field and does
            // nothing if it is null.
            baoshiPanel = GemCityMainPanel.Show();
            SetBaoShiUI();
            // Unity's bool check is also false for a destroyed component, so the record panel is
            // looked up again as the "GemRecord" child of the new main panel whenever the old one
            // is gone.
            if (!mGemRecordPanel)
            {
                mGemRecordPanel = Global.FindChild<GemRecordPanel>(baoshiPanel.transform, "GemRecord");
            }
            
        }
        //展示大奖得主界面
        public void ShowUpgradeLoadingPanel()
        {
            // This needs baoshiPanel from ShowBaoShiPanel; if it is null, this line throws a
            // NullReferenceException.
            mUpgradeLoadingPanel = baoshiPanel.mUpgradeLoadingPanel.GetComponent<UpgradeLoadingPanel>();
            mUpgradeLoadingPanel.SetInfo();
        }

        //取消宝石迷城界面
        public void CancelBaoShiPanel()
        {
            // The panel object is not closed here; only the reference is dropped, so the later
            // null checks skip UI calls while the model is still updated.
            baoshiPanel = null;
        }

        //设置宝石迷城界面的ui布局
        private void SetBaoShiUI()
        {
            if (baoshiPanel != null)
            {
                baoshiPanel.show();
            }
        }

        public void RefreshBaoShiUI()
        {
            if (baoshiPanel != null)
            {
                // FuWei is called only while a main panel reference is held; otherwise the refresh
                // does nothing.
                baoshiPanel.FuWei();
            }
        }
        //展示大奖记录界面
        public void ShowRewardPanel()
        {
            RewardPanel = BigRewardRecordPanel.Show();
            SetRewardPanelUI();
        }

        //取消大奖记录界面
        public void CancelRewardPanel()
        {
            RewardPanel = null;
        }

        //设置大奖记录界面的ui布局
        private void SetRewardPanelUI()
        {
            if(RewardPanel != null)
            {
                RewardPanel.show();
            }
        }

        //展示宝石迷城加载界面
        public void ShowLoadingPanel()
        {
            // Unlike the other panels, this one is opened through UIManager.PushPanel, and the
            // cast requires that call to return a GemCityLoadingPanel.
            loadingPanel = (GemCityLoadingPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.GemCityLoadingPanel, true, true);
            SetLoadingPanelUI();
        }

        //取消宝石迷城加载界面
        public void CancelLoadingPanel()
        {
            loadingPanel = null;
        }

        //设置宝石迷城加载界面的ui布局
        private void SetLoadingPanelUI()
        {
            if(loadingPanel != null)
            {

            }
        }

        //展示游戏规则界面
        public void ShowRulePanel()
        {
            rulePanel = RuleDescriptionPanel.Show();
            SetRulePanelUI();
        }

        //取消游戏规则界面
        public void CancelRulePanel()
        {
            rulePanel = null;
        }

        //设置游戏规则界面的ui布局
        private void SetRulePanelUI()
        {
            if(rulePanel != null)
            {
                rulePanel.show();
            }
        }

        //展示成功界面
        public void ShowResultPanel(ResultType type,int goldNum = 0)
        {
            // goldNum defaults to 0, so callers without a gold amount get a zero value on the
            // result panel.
            SetResultPanelUI(type,goldNum);
        }

        //取消成功界面
        public void CancelResultPanel()
        {
            resultPanel = null;
        }

        //设置成功界面的ui布局
        private void SetResultPanelUI(ResultType type,int goldNum)
        {
            // isPlayResult is set to true before the result panel is created.
            DeleteResultDelayedTask();
            resultPanel = GemCityResultPanel.Show(type ,goldNum);
        }

        //展示抽奖界面
        public void ShowChouJiangPanel()
        {
            chouJiangPanel = GemCityChouJiangPanel.Show();
            SetChouJiangPanelUI();
        }

        //取消抽奖界面
        public void CancelChouJiangPanel()
        {
            chouJiangPanel = null;
        }

        //设置抽奖界面的ui布局
        private void SetChouJiangPanelUI()
        {
            if(chouJiangPanel != null)
            {
                chouJiangPanel.show();
            }
        }

        //开始游戏
        public void CallBackStartInfoRep(BaoShiMiChengStartInfoRep data)
        {
            // The repeated BetNum field is copied into a plain List<long> before it is stored on
            // the model.
            List<long> list = new List<long>();
            foreach (var item in data.BetNum)
            {
                list.Add(item);
            }
            BaoShiMiChengModel.Instance.ButNums = list;
            BaoShiMiChengModel.Instance.MissionID = data.MissionID;
            BaoShiMiChengModel.Instance.RemainBrickNum = data.RemainBrickNum;
            // All three play flags are cleared so the new session starts with nothing shown as
            // playing.
            BaoShiMiChengModel.Instance.isPlayResult = false;
            BaoShiMiChengModel.Instance.isPlayBomb = false;
            BaoShiMiChengModel.Instance.isPlay = false;
            //开始游戏按钮可用
            BaoShiMiChengModel.Instance.flag = true;

            // The main panel opens only after every model field for this session has been written.
            ShowBaoShiPanel();
        }

        //发送开始游戏的网络请求
        public void StartGame()
        {
            BaoShiMiChengBeginGameReq req = new BaoShiMiChengBeginGameReq();
            req.BetNum = BaoShiMiChengModel.Instance.userButNum;
            // The request carries the bet the player chose (userButNum), not the list of allowed
            // bets.
            BaoShiMiChengNet.Instance.Send_BaoShiMiChengBeginGameReqId(req);

            //发送开始游戏的网络请求后 开始游戏的按钮不可用
            BaoShiMiChengModel.Instance.flag = false;
        }
        //开始游戏返回
        public void CallBackBeginGameRep(BaoShiMiChengBeginGameRep data)
        {
            // Tag 1 is treated as success here and in the other reply handlers; any other value
            // takes the error path.
            if (data.Tag == 1)
            {
                BaoShiMiChengModel.Instance.MissionID = data.MissionID;
                BaoShiMiChengModel.Instance.RoundID = data.RoundID;
                List<int> list = new List<int>();
                foreach (var item in data.GewList)
                {
                    list.Add(item);
                }
                BaoShiMiChengModel.Instance.GewList = list;

                // FixGewList runs before SetPlayGewList, so the drop layout is built from the
                // adjusted list.
                BaoShiMiChengModel.Instance.FixGewList();

                //设置宝石下落前的位置关系
                BaoShiMiChengModel.Instance.SetPlayGewList();

                // If the main panel was cancelled, the grid is still stored but isPlay stays false
                // and no animation starts.
                if (baoshiPanel != null)
                {
                    BaoShiMiChengModel.Instance.isPlay = true;
                    // The coroutine runs on the panel's MonoBehaviour, so Unity stops it if that
                    // panel's GameObject is destroyed or made inactive.
                    baoshiPanel.StartCoroutine(baoshiPanel.showGewList());

                }

            }
            else
            {
                // On failure, the bet, start and auto controls are put back so the player can try
                // again.
                if (baoshiPanel != null)
                {
                    //开始按钮显示
                    baoshiPanel.SetBtnButNumColor(true);
                    //押注按钮显示
                    baoshiPanel.SetBtnStartColor(true);
                    //设置自动按钮的文字状态
                    baoshiPanel.PlayAutoTexiao(false);
                    //开始按钮读取状态
                    baoshiPanel.NextWaitting.SetActive(false);
                }

                //设置开始按钮为非自动状态
                BaoShiMiChengModel.Instance.isAuto = false;
                //开始游戏按钮可用
                BaoShiMiChengModel.Instance.flag = true;

                // The error text comes from the config table using the reply's MsgID and MsgParam.
                GemMessageToast.Show(CfgModel.Instance.GetErrMsg(data.MsgID, data.MsgParam), GemMessageToast.speed.normal);
            }

        }

        //播放爆炸
        public void PlayingBomb()
        {
            // ClacBombList gives the positions to blow up this step; an empty list means nothing
            // matched.
            List<BaoShiPos> list = BaoShiMiChengModel.Instance.ClacBombList();

            if (list.Count > 0)
            {
                if (baoshiPanel != null)
                {
                    // If the main panel is gone, a non-empty list starts no animation and
                    // PlayingReset is not called from here.
                    baoshiPanel.StartCoroutine(baoshiPanel.BombBang(list));
                }
            }
            else
            {
                // An empty list is wrapped in a one-item outer list, so PlayingReset sees
                // data.Count == 1 and calls MoveGewList(true). MoveGewList(false) happens only
                // when a caller passes an empty outer list.
                PlayingReset(new List<List<BaoShiPos>> { list });
            }

        }

        //播放挤压
        public void PlayingReset(List<List<BaoShiPos>> data)
        {
            // Killed gems are removed before SetPlayGewList rebuilds the layout, and only after
            // that does the move animation start.
            BaoShiMiChengModel.Instance.ClearKilledGewList(data);
            BaoShiMiChengModel.Instance.SetPlayGewList();
            if (baoshiPanel != null)
            {
                baoshiPanel.StartCoroutine(baoshiPanel.MoveGewList((data.Count > 0)));
            }
        }

        //发送记录信息请求
        public void SendRemoveLogReq()
        {
            BaoShiMiChengRemoveLogReq req = new BaoShiMiChengRemoveLogReq();
            BaoShiMiChengNet.Instance.Send_BaoShiMiChengRemoveLogRepId(req);
        }

        //发送记录信息的返回
        public void CallBackRemoveLogRep(BaoShiMiChengRemoveLogRep data)
        {
            List<BaoShiMiChengRemoveLogInfo> list = new List<BaoShiMiChengRemoveLogInfo>();
            // The dictionary is cleared first so rounds missing from this reply do not stay; a
            // repeated RoundID keeps the last log.
            BaoShiMiChengModel.Instance.DicLogList.Clear();
            foreach (var item in data.Logs)
            {
                list.Add(item);

                //保持key一直插入 value更新替换
                BaoShiMiChengModel.Instance.DicLogList[item.RoundID] = item;

            }
            // The reward record panel opens only after DicLogList has been filled.
            ShowRewardPanel();
        }

        //请求大奖信息
        public void SendFinalRewardListReq()
        {
            BaoShiMiChengNet.Instance.Send_BaoShiMiChengFinalRewardListReqId();
        }

        //大奖信息的返回
        public void CallBackFinalRewardListRep(BaoShiMiChengFinalRewardListRep data)
        {
            if (data.Tag == 1)
            {
                // The whole reply is kept on the model as well as the prize list and dictionary
                // built below.
                BaoShiMiChengModel.Instance.FinalRewarRep = data;

                // Prizes from an earlier reply are cleared; a repeated PrizeID keeps the last
                // entry.
                BaoShiMiChengModel.Instance.DicPrizeList.Clear();

                List<BaoShiMiChengFinalPrizeInfo> list = new List<BaoShiMiChengFinalPrizeInfo>();
                foreach (var item in data.FinalPrizeList)
                {
                    list.Add(item);

                    //保持key一直插入 value更新替换
                    BaoShiMiChengModel.Instance.DicPrizeList[item.PrizeID] = item;
                }
                BaoShiMiChengModel.Instance.FinalPrizeList = list;
                // The congratulation result opens with 0 gold, and through SetResultPanelUI this
                // also sets isPlayResult to true.
                ShowResultPanel(ResultType.Gongxitongguan, 0);
            }
            else
            {
                GemMessageToast.Show(CfgModel.Instance.GetErrMsg(data.MsgID, data.MsgParam), GemMessageToast.speed.normal);
            }
        }

        //请求大奖奖励
        public void SendFinalRewardGetReq()
        {
            BaoShiMiChengNet.Instance.Send_BaoShiMiChengFinalRewardGetReqId();
        }

        //大奖奖励的返回
        public void CallBackFinalRewardGetRep(BaoShiMiChengFinalRewardGetRep data)
        {
            if (data.Tag == 1)
            {
                // The reply is stored before OnTrun, so the draw panel can read FinalReward when
                // it starts turning.
                BaoShiMiChengModel.Instance.FinalReward = data;
                if (chouJiangPanel != null)
                {
                    chouJiangPanel.OnTrun();
                }
            }
            else
            {
                GemMessageToast.Show(CfgModel.Instance.GetErrMsg(data.MsgID, data.MsgParam), GemMessageToast.speed.normal);
                // The draw panel is told about the failure only if it is still referenced; the
                // toast shows either way.
                if (chouJiangPanel != null)
                {
                    chouJiangPanel.OnTrunFailed();
                }
            }
        }

        //设置播放延迟任务
        public void SetDelayedTask()
        {
            // No timer is set up here: the "set" call only clears isPlayBomb, and
            // DeleteDelayedTask sets it back to true.
            BaoShiMiChengModel.Instance.isPlayBomb = false;
        }

        //删除播放延迟任务
        public void DeleteDelayedTask()
        {
            BaoShiMiChengModel.Instance.isPlayBomb = true;
        }

        //设置结果播放延迟任务
        public void SetResultDelayedTask()
        {
            // Works the same way for isPlayResult: set clears it and delete sets it to true.
            BaoShiMiChengModel.Instance.isPlayResult = false;
        }

        //删除结果播放延迟任务
        public void DeleteResultDelayedTask()
        {
             BaoShiMiChengModel.Instance.isPlayResult = true;
        }

    }

    /// <summary>
    /// A grid cell given as column and row. As a struct, it is copied when passed or stored in the
    /// bomb lists.
    /// </summary>
    public struct BaoShiPos
    {
        public int Column;
        public int Row;

        public BaoShiPos(int column, int row)
        {
            Column = column;
            Row = row;
        }
    }
}
