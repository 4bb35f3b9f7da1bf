/*
 * Tracks per-scene stock numbers and winner records from server JSON, and keeps a second "fake"
 * set of totals that a repeating task moves randomly around the real values. SetUserData rebuilds
 * the stock and winner data and then restarts that task through PostAutoSetNum. SetProgressData
 * overwrites the total and the scene entries 2, 3, 5 and 28, then posts UpdataStockNum.
 * UserOperationCallBack applies progress data and shows JinZhuChuXianPanel when the last Send
 * asked for it. When a Fish_JinZhu fish is present, it also schedules another operation request
 * about five seconds later.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;
using SOLMEREN.Lib;
using SOLMEREN.Common;
using SOLMEREN.GameBuyu;

namespace SOLMEREN.Activity
{
    public class JinZhuJiangFuModel : ActivityBaseModel
    {
        private const ActivitiesType type = ActivitiesType.ActivityType_JinZhuJiangFu;
        /// <summary>
        /// Set from GetIdByType(28) in SetUserData; Send uses it, so a Send issued before the first
        /// SetUserData carries 0.
        /// </summary>
        public static int ID;

        public List<WinnerInfo> WinnerInfoList = new List<WinnerInfo>();
        public List<StockInfo> StockInfoList = new List<StockInfo>();
        public Dictionary<GameType, long> SceneStockNumDic = new Dictionary<GameType, long>();
        public Dictionary<GameType, long> fakeSceneStockNumDic = new Dictionary<GameType, long>();
        public long TimeNow;
        public WinnerInfo MaxWinnerInfo;
        public long TotalStockNum;
        public long fakeTotalStockNum;
        public bool IsCreated = false;

        bool isOnece = false;
        /// <summary>
        /// Set by Send and read by UserOperationCallBack to decide whether to show the panel.
        /// </summary>
        bool isJinZhuChuXian = false;

        /// <summary>
        /// Handle of the current repeating task, replaced on every PostAutoSetNum call.
        /// </summary>
        long GlobalTaskId;
        

        public JinZhuJiangFuModel()
        {

        }


        public static JinZhuJiangFuModel GetOne(int id)
        {
            // Unlike the other models' GetOne, this returns null for an unknown id.
            if (ActivityBaseModel.Instance.activityModelMap.ContainsKey(id))
            {
                return (JinZhuJiangFuModel)ActivityBaseModel.Instance.activityModelMap[id];
            }

            return null;
        }

        //解析配置
        public override void SetData()
        {
        }

        public void SetUserData(string json)
        {
            ID = SOLMEREN.Activity.ActivityBaseModel.Instance.GetIdByType(28);
            JsonData jd = JsonMapper.ToObject(json);
            TimeNow = long.Parse(jd["TimeNow"].ToString());

            JsonData stockInfo = jd["StockInfo"];
            // The real total is recomputed from scratch out of the StockInfo entries.
            TotalStockNum = 0;
            StockInfoList.Clear();
            fakeSceneStockNumDic.Clear();
            SceneStockNumDic.Clear();
            WinnerInfoList.Clear();
            for (int i = 0; i < stockInfo.Count; i++)
            {
                StockInfo info = new StockInfo();
                info.SceneID = int.Parse(stockInfo[i]["SceneID"].ToString());
                info.SceneName = stockInfo[i]["SceneName"].ToString();
                info.StockNum = long.Parse(stockInfo[i]["StockNum"].ToString());
                StockInfoList.Add(info);

                // For a repeated SceneID the real value is overwritten but the fake value keeps
                // the first one, and both values add to the total; entries of 10 then 15 give a
                // real value of 15, a fake value of 10 and a total increase of 25.
                if (!SceneStockNumDic.ContainsKey((GameType)info.SceneID))
                {
                    SceneStockNumDic.Add((GameType)info.SceneID, info.StockNum);
                    fakeSceneStockNumDic.Add((GameType)info.SceneID, info.StockNum);
                }
                else
                {
                    SceneStockNumDic[(GameType)info.SceneID] = info.StockNum;
                }
                TotalStockNum += info.StockNum;
                fakeTotalStockNum += info.StockNum;
            }
            ArrayHelperUtil.OrderBy5<StockInfo, int>(StockInfoList, t => t.SceneID);

            // The local name shadows the field, so the field is assigned through this.
            JsonData MaxWinnerInfo = jd["MaxWinnerInfo"];
            {
                WinnerInfo info = new WinnerInfo();
                info.AvartaID = int.Parse(MaxWinnerInfo["AvartaID"].ToString());
                info.VipLevel = int.Parse(MaxWinnerInfo["VipLevel"].ToString());
                info.Nick = MaxWinnerInfo["Nick"].ToString();
                info.SceneName = MaxWinnerInfo["SceneName"].ToString();
                info.WinTime = long.Parse(MaxWinnerInfo["WinTime"].ToString());
                info.GetGold = long.Parse(MaxWinnerInfo["GetGold"].ToString());
                info.Percent = float.Parse(MaxWinnerInfo["Percent"].ToString());
                this.MaxWinnerInfo = info;
            }


            JsonData OtherWinnerInfoList = jd["OtherWinnerInfo"];
            for (int i = 0; i < OtherWinnerInfoList.Count; i++)
            {
                WinnerInfo info = new WinnerInfo();
                info.AvartaID = int.Parse(OtherWinnerInfoList[i]["AvartaID"].ToString());
                info.VipLevel = int.Parse(OtherWinnerInfoList[i]["VipLevel"].ToString());
                info.Nick = OtherWinnerInfoList[i]["Nick"].ToString();
                info.SceneName = OtherWinnerInfoList[i]["SceneName"].ToString();
                info.WinTime = long.Parse(OtherWinnerInfoList[i]["WinTime"].ToString());
                info.GetGold = long.Parse(OtherWinnerInfoList[i]["GetGold"].ToString());
                info.Percent = float.Parse(OtherWinnerInfoList[i]["Percent"].ToString());
                WinnerInfoList.Add(info);
            }
            // The task indexes four GameType keys in SceneStockNumDic directly, so they must exist
            // by now or the first run throws a KeyNotFoundException.
            PostAutoSetNum();
            if (null != ActivityController.Instance.GetChildActivityPanel(id))
            {
                ActivityController.Instance.GetChildActivityPanel(id).Refresh();
            }
        }

        public void SetProgressData(string json)
        {
            JsonData jd = JsonMapper.ToObject(json);

            TotalStockNum = long.Parse(jd["TotalStockNum"].ToString());
            // The fake total is reset to the real one; the next task run varies it again.
            fakeTotalStockNum = TotalStockNum;
            // Each id is looked up as a string key under SceneStockNum, so {"2": 500} sets key
            // (GameType)2 to 500 in both dictionaries.
            SetData(2, jd);
            SetData(3, jd);
            SetData(5, jd);
            SetData(28, jd);
            MessageCenter.Instance.PostEvent(eGameLogicEventType.UpdataStockNum);
        }

        public void UserOperationCallBack(string json)
        {
            SetProgressData(json);
            if (isJinZhuChuXian)
            {
                JinZhuChuXianPanel.Show();
            }

            SendGetCurrSceneStockNum();


        }

        /// <summary>
        /// Unknown scenes report 0 rather than throwing.
        /// </summary>
        public long GetCurrSceneStockNum(GameType type)
        {
            if (SceneStockNumDic.ContainsKey(type))
            {
                return SceneStockNumDic[type];
            }
            else
            {
                return 0;
            }

        }

        /// <summary>
        /// This private overload is separate from the parameterless SetData override and writes the
        /// same value to the real and fake dictionaries.
        /// </summary>
        void SetData(int id, JsonData JsData)
        {
            if (!SceneStockNumDic.ContainsKey((GameType)id))
            {
                // Values are parsed with int.Parse, so a number outside int range throws even
                // though the dictionaries store long.
                SceneStockNumDic.Add((GameType)id, int.Parse(JsData["SceneStockNum"][id + string.Empty].ToString()));
                fakeSceneStockNumDic.Add((GameType)id, int.Parse(JsData["SceneStockNum"][id + string.Empty].ToString()));
            }
            else
            {
                SceneStockNumDic[(GameType)id] = int.Parse(JsData["SceneStockNum"][id + string.Empty].ToString());
                fakeSceneStockNumDic[(GameType)id] = int.Parse(JsData["SceneStockNum"][id + string.Empty].ToString());
            }


        }

        public void SendGetCurrSceneStockNum()
        {
            // The resend is only scheduled while a Fish_JinZhu fish exists.
            if (FishManager.Instance.ContainsFishType(FishType.Fish_JinZhu))
            {
                long PreTicks = System.DateTime.Now.Ticks;
                DelayedTask.Instance.AddDelayedTask(
                    delegate
                    {
                        Send();
                    },
                    delegate
                    {
                        // A tick is 100 ns, so 5 * 10000000 ticks is five seconds after
                        // scheduling.
                        return System.DateTime.Now.Ticks > PreTicks + 5 * 10000000;
                    });
            }

        }

        public void Send(bool isTrue = false)
        {
            isJinZhuChuXian = isTrue;
            SOLMEREN.Activity.ActivityNet.Instance.Send_Activity_UserOperation(ID, 28, string.Empty);
        }

        void PostAutoSetNum()
        {
            // The previous task is removed before a new one is added, so only one chain runs at a
            // time.
            GlobalTaskQueue.RemoveTask(GlobalTaskId);
            long Ticks_ = System.DateTime.Now.Ticks;
            GlobalTaskId = GlobalTaskQueue.AddTask((delegate
            {
                Ticks_ = System.DateTime.Now.Ticks;
                fakeTotalStockNum = TotalStockNum + AutoSetNum(TotalStockNum);
                fakeSceneStockNumDic[GameType.JingDian_30] = SceneStockNumDic[GameType.JingDian_30] + AutoSetNum(SceneStockNumDic[GameType.JingDian_30]);
                fakeSceneStockNumDic[GameType.JingDian_300] = SceneStockNumDic[GameType.JingDian_300] + AutoSetNum(SceneStockNumDic[GameType.JingDian_300]);
                fakeSceneStockNumDic[GameType.ShouLing] = SceneStockNumDic[GameType.ShouLing] + AutoSetNum(SceneStockNumDic[GameType.ShouLing]);
                fakeSceneStockNumDic[GameType.ShouLingHigh] = SceneStockNumDic[GameType.ShouLingHigh] + AutoSetNum(SceneStockNumDic[GameType.ShouLingHigh]);
                // The task queues itself again, so it repeats until RemoveTask cancels it.
                PostAutoSetNum();
            }), 0.1f);

        }


        public long AutoSetNum(long StockNum)
        {
            System.Random ran = new System.Random();
            // The upper bound of Next is exclusive, so a stock of 1000 gives 0 to 49; any stock
            // below 20 gives an upper bound of 0 and a result of 0.
            long RandKey = ran.Next(0, (int)(StockNum / 20));
            int RandValue = ran.Next(0, 2) > 0 ? 1 : -1;
            // With the random sign, 1000 yields an offset between -49 and 49.
            return RandKey * RandValue;
        }

    }
}
