/*
 * Handles network traffic for in-game activities. The constructor subscribes handlers to server
 * replies and to two game events. Each Send_ method builds a request and sends it through
 * SocketManager. Each handler deserializes the reply, reads ActivityID and ActivityType from its
 * JSON payload, skips ids that ActivityBaseModel does not know, and routes the raw JSON to the
 * matching per-activity model. User-info replies are counted against
 * ActivityBaseModel.needWaitNum; when the count is reached, ActivityCollect is posted, and the
 * listener registered here then redraws the activity UI. A UserEnter event starts the cycle by
 * requesting the configuration list.
 */
using UnityEngine;
using LitJson;
using Msg;
using System;
using SOLMEREN.ChangeCannon;
using SOLMEREN.MonthCard;
using SOLMEREN.Bag;
using SOLMEREN.UserInfo;

namespace SOLMEREN.Activity
{
    using SOLMEREN.Lib;
    using SOLMEREN.Common;
    using SOLMEREN.Common.View;

    public class ActivityNet : Singleton<ActivityNet>
    {
        /// <summary>
        /// The handlers below are registered only when this constructor runs, so the instance has
        /// to exist before the matching replies arrive. Several reply ids map to one handler per
        /// message type, and the handler branches on the activity type inside the JSON.
        /// </summary>
        public ActivityNet()
        {
            //服务器同步
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.ActivityAvailableListRepId, CallBack_ProtoBuff_ActivityCfgList);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.ActivityAvailableListSingleRepId, CallBack_ProtoBuff_SingleActivityCfg);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.ActivityUserInfoRepId, CallBack_ProtoBuff_ActivityUserInfo);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.ActivityUserOperationRepId, CallBack_ProtoBuff_ActivityUserOperation);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.ActivityUserProgressUpdId, CallBack_ProtoBuff_ActivityUserInfoDataChange);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.ActivityReportFinalRewardRepId, CallBack_ProtoBuff_ActivityReportFinalReward);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.UserRedeemCodeRepId, CallBack_ProtoBuff_ActivityReportCDKey);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.SuperCouponInfoRepId, CallBack_SuperCoupon);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.ActivityForNewPataAvailableListRepId, CallBack_NewPataAvailableList);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.ActivityForNewPataAvailableListSingleRepId, CallBack_NewPataAvailableListSingle);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.ActivityForNewPataUserInfoRepId, CallBack_NewPataUserInfoRep);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.ActivityForNewPataUserProgressUpdId, NewPataUserProgressUp);
            //事件监听
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserEnter, delegate(object o)
            {
                // Every UserEnter event sends a fresh configuration-list request. Its reply goes
                // to CallBack_ProtoBuff_ActivityCfgList.
                Send_Activity_Cfg_List();
            });
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.ActivityCollect, delegate(object o)
            {
                YLog.Log("集齐所有活动信息");
                // Nothing is redrawn when the activities panel has not been created. The counted
                // data still stays in the models for when it opens.
                if (null != Singleton<ActivityController>.Instance.ActivitiesPanelInstance)
                {
                    // The id of the tab the player last pressed decides which activity is shown
                    // again once all user data has been gathered.
                    int __id = Singleton<ActivityController>.Instance.ActivitiesPanelInstance.LastButtonDownActivityId;
                    //如果上一次点击的是提示窗口ID，那么判断  固有的弹窗列表Map是否有上次点击的ID
                    if (!Singleton<ActivityBaseModel>.Instance.CfgListMap.ContainsKey(__id))
                    {
                        // When the last id is not in CfgListMap, the panel for that id is looked
                        // up so that any second-level window it opened can be closed before the UI
                        // switches away from it.
                        ActivityBasePanel __tanChuangPanel = Singleton<ActivityController>.Instance.GetChildActivityPanel(__id);
                        if(null != __tanChuangPanel.CurrentSecondPanel)
                        {
                            __tanChuangPanel.CurrentSecondPanel.OnClose(null);
                        }
                        // The UI falls back to the first popup-style activity id that the model
                        // reports, instead of the id that is no longer in the configuration map.
                        Singleton<ActivityController>.Instance.SetActivityUI(Singleton<ActivityBaseModel>.Instance.GetFirstTanChuangActivityID());
                    }
                    else
                    {
                        // The last id is still configured, so the same activity is shown again
                        // with the newly collected data.
                        Singleton<ActivityController>.Instance.SetActivityUI(__id);
                    }
                }
            });
        }

    #region Get_ActivityCfgList 活动列表配置

    public void Send_Activity_Cfg_List()
    {
        UnityEngine.Debug.LogError("-----------------------PCK.ActivityAvailableListReqId------------------------");
        // The request has no body; the server works out the list from the connection alone.
        SocketManager.Instance.SendMsg(PCK.ActivityAvailableListReqId);
    }

        private void CallBack_ProtoBuff_ActivityCfgList(byte[] _msgData)
        {
            UnityEngine.Debug.LogError("-----------------------CallBack_ProtoBuff_ActivityCfgList------------------------");

            ActivityAvailableListRep _data = SocketManager.ProtoBuf_Deserialize<ActivityAvailableListRep>(_msgData);

            UnityEngine.Debug.Log("<color=red>ActivityCfgList.JsonData:</color>" + _data.JsonData);

            // The whole JSON string goes to the base model, which builds its activity maps from
            // it. Later id checks in this class depend on activityModelMap being filled this way.
            Singleton<ActivityBaseModel>.Instance.ProcActivityCfgList(_data.JsonData);
        }

        #endregion

        #region Get_SingleActivityCfg 单个活动配置

        /// <summary>
        /// Unlike Send_Activity_UserInfo, the caller supplies the type here instead of having it
        /// looked up from the model.
        /// </summary>
        public void Send_Activity_Cfg_Single(int id, int type)
        {
            ActivityAvailableListSingleReq _data = new ActivityAvailableListSingleReq();
            _data.ActivityId = id;
            _data.ActivitType = type;

            SocketManager.Instance.SendMsg(PCK.ActivityAvailableListSingleReqId, _data);
        }

        private void CallBack_ProtoBuff_SingleActivityCfg(byte[] _msgData)
        {
            ActivityAvailableListSingleRep _data = SocketManager.ProtoBuf_Deserialize<ActivityAvailableListSingleRep>(_msgData);

            UnityEngine.Debug.Log("<color=red> SingleActivityCfg.JsonData --> " + _data.JsonData + "</color>");

            // The single-activity config goes to SetCommonData, which is separate from the
            // full-list processing.
            Singleton<ActivityBaseModel>.Instance.SetCommonData(_data.JsonData);
        }

        #endregion

        #region Get_ActivityUserInfo 活动玩家信息

        public void Send_Activity_UserInfo(int id)
        {
            ActivityUserInfoReq _data = new ActivityUserInfoReq();
            _data.ActivityID = id;
            // The type comes from the model by id, so the id should already be known from the
            // configuration list before this is called.
            _data.ActivityType = (int)Singleton<ActivityBaseModel>.Instance.GetTypeById(id);

            SocketManager.Instance.SendMsg(PCK.ActivityUserInfoReqId, _data);
        }

        /// <summary>
        /// Every reply that passes both checks below adds one to currentCollectionNum. That makes
        /// this handler the only place in this class that can post ActivityCollect.
        /// </summary>
        private void CallBack_ProtoBuff_ActivityUserInfo(byte[] _msgData)
        {
            ActivityUserInfoRep _data = SocketManager.ProtoBuf_Deserialize<ActivityUserInfoRep>(_msgData);
            string str = _data.JsonData;
            JsonData jsonData = JsonMapper.ToObject(str);
            int activityId;
            ActivitiesType activityType;
            // The id and type are parsed from their string form, so a key that is missing or not
            // numeric ends up in the catch below.
            try
            {
                activityId = int.Parse(jsonData["ActivityID"].ToString());
                activityType = (ActivitiesType)int.Parse(jsonData["ActivityType"].ToString());
            }
            catch (Exception e)
            {
                // A reply that fails to parse is logged with its raw JSON and dropped before the
                // counter increments, so it does not count toward needWaitNum.
                YLog.Log("<color=red>sb server 传错误json：----ActivityUserInfoRepId</color>" + str);
                return;
            }

            // Replies for ids missing from activityModelMap also return before the counter, so
            // they do not count either.
            if (!Singleton<ActivityBaseModel>.Instance.activityModelMap.ContainsKey(activityId))//不存在的不处理
            {
                return;
            }
            // Each known type hands the full JSON string to its model's SetUserData. The UseSKill
            // type is routed to TreasureGiftModel. A type with no case reaches default and is
            // still counted below.
            switch (activityType)
            {
                case ActivitiesType.KillFish:
                    KillFishModel.GetOne(activityId).SetUserData(str);
                    break;
                case ActivitiesType.TotalRecharge:
                    TotalRechargeModel.GetOne(activityId).SetUserData(str);
                    break;
                case ActivitiesType.LoginReward:
                    LoginRewardModel.GetOne(activityId).SetUserData(str);
                    break;
                case ActivitiesType.MagicStore:
                    MagicStoreModel.GetOne(activityId).SetUserData(str);
                    break;
                case ActivitiesType.UseSKill:
                    TreasureGiftModel.GetOne(activityId).SetUserData(str);
                    break;
                case ActivitiesType.Lottery:
                    LotteryModel.GetOne(activityId).SetUserData(str);
                    break;
                case ActivitiesType.RushDaJiang:
                    RushDaJiangModel.GetOne(activityId).SetUserData(str);
                    break;
                case ActivitiesType.TimeLimitedGiftBag:
                    TimeLimitedGiftBagModel.GetOne(activityId).SetUserData(str);
                    break;
                case ActivitiesType.ZaJinDan:
                    ZaJinDanModel.GetOne(activityId).SetUserData(str);
                    break;
                case ActivitiesType.RechargeByDay:
                    RechargeByDayModel.GetOne(activityId).SetUserData(str);
                    break;
                case ActivitiesType.SuperCoupon:
                    SOLMEREN.Activity.SuperCouponModel.GetOne(activityId).SetUserData(str);
                    break;
                case ActivitiesType.PaoBeiGiftPanel:
                    PaoBeiGiftModel.GetOne(activityId).SetUserData(str);
                    break;
                case ActivitiesType.UserLevelGiftPanel:
                    UserLevelGiftModel.GetOne(activityId).SetUserData(str);
                    break;
                case ActivitiesType.BuyuRankGiftPanel:
                    BuyuRankGiftModel.GetOne(activityId).SetUserData(str);
                    break;
                case ActivitiesType.JiZi://集字活动
                    JiZiModel.GetOne(activityId).SetUserData(str);
                    break;
                case ActivitiesType.DouEBa:
                    DouEBaModel.GetOne(activityId).SetUserData(str);
                    break;
                case ActivitiesType.ActivityType_JinZhuJiangFu:
                    JinZhuJiangFuModel.GetOne(activityId).SetUserData(str);
                    break;
                case ActivitiesType.ActivityType_ShenMiBaoZang:
                    ShenMiBaoZangModel.GetOne(activityId).SetUserData(str);
                    break;
                case ActivitiesType.ActivityType_KaiXinYingDaJiang:
                    KaiXinYingDaJiangModel.GetOne(activityId).SetUserData(str);
                    break;
                case ActivitiesType.ActivityType_HuanXinQuBuYu:
                    HuanXinQuBuYuModel.GetOne(activityId).SetUserData(str);
                    break;
                case ActivitiesType.ChouDaJiang:
                    ChouDaJiangModel.GetOne(activityId).SetUserData(str);
                    break;
                case ActivitiesType.GiantShark:
                    GiantSharkModel.GetOne(activityId).SetUserData(str);
                    break;
                default:
                    break;
            }
            // This counter is compared with needWaitNum, which the model sets. For example, with
            // needWaitNum 3, the third counted reply makes 3 == 3 and ActivityCollect is posted. A
            // fourth reply makes 4, which is no longer equal, so the event is not posted a second
            // time.
            Singleton<ActivityBaseModel>.Instance.currentCollectionNum++;//获取数据的次数
            //集齐数据抛出事件
            if (Singleton<ActivityBaseModel>.Instance.needWaitNum == Singleton<ActivityBaseModel>.Instance.currentCollectionNum)
            {
                // The event has no payload; the ActivityCollect listener in the constructor reads
                // everything it needs from the controller and the model.
                SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.ActivityCollect, null);
            }
        }

        #endregion

        #region ActivityUserOperation 活动玩家行为接口【兑换 领取 请求数据 通用】

        /// <summary>
        /// actionParm defaults to an empty string and is sent as given; the server reads it as the
        /// extra JSON shown in the comment below.
        /// </summary>
        public void Send_Activity_UserOperation(int id, int actionType, string actionParm = "")
        {
            ActivityUserOperationReq _data = new ActivityUserOperationReq();
            _data.ActivityID = id;
            _data.ActivityType = (int)Singleton<ActivityBaseModel>.Instance.GetTypeById(id);
            _data.OperationType = actionType;//0 表示是请求数据，1 表示兑换活动商品，2 表示领取相关的奖励【首冲，签到】
            _data.OtherReqiur = actionParm;//{"ExchangeID":12， "ExchangeNum":2}

            // The reply arrives through CallBack_ProtoBuff_ActivityUserOperation, which routes it
            // by the activity type echoed in its JSON.
            SocketManager.Instance.SendMsg(PCK.ActivityUserOperationReqId, _data);
        }
        /// <summary>
        /// 因为服务器发送过来的RepId是一样的所以注册一个监听通知大分支
        /// 先通过json解析活动id，再分发给对应活动的模型处理
        /// </summary>
        /// <param name="_msgData"></param>
        private void CallBack_ProtoBuff_ActivityUserOperation(byte[] _msgData)
        {
            // Here the id and type are parsed inside the try. A parse failure or an exception from
            // a model is logged and then rethrown to whatever invoked the handler.
            ActivityUserOperationRep _data = SocketManager.ProtoBuf_Deserialize<ActivityUserOperationRep>(_msgData);
            string str = _data.JsonData;
            //解析响应对应活动ID
            JsonData jsonData = JsonMapper.ToObject(str);
            try
            {
                int activityId = int.Parse(jsonData["ActivityID"].ToString());
                ActivitiesType activityType = (ActivitiesType)int.Parse(jsonData["ActivityType"].ToString());

                // The early return skips the bag refresh at the end, so an unknown id triggers no
                // follow-up request.
                if (!Singleton<ActivityBaseModel>.Instance.activityModelMap.ContainsKey(activityId))//不存在的不处理
                {
                    return;
                }
                //调用各个活动内部处理
                switch (activityType)
                {
                    case ActivitiesType.KillFish:
                        KillFishModel.GetOne(activityId).UserOperationCallBack(str);
                        break;
                    case ActivitiesType.TotalRecharge:
                        TotalRechargeModel.GetOne(activityId).UserOperationCallBack(str);
                        break;
                    case ActivitiesType.LoginReward:
                        LoginRewardModel.GetOne(activityId).UserOperationCallBack(str);
                        break;
                    case ActivitiesType.MagicStore:
                        MagicStoreModel.GetOne(activityId).UserOperationCallBack(str);
                        break;
                    case ActivitiesType.UseSKill:
                        TreasureGiftModel.GetOne(activityId).UserOperationCallBack(str);
                        break;
                    case ActivitiesType.Lottery:
                        LotteryModel.GetOne(activityId).UserOperationCallBack(str);
                        break;
                    case ActivitiesType.RushDaJiang:
                        RushDaJiangModel.GetOne(activityId).UserOperationCallBack(str);
                        break;
                    case ActivitiesType.TimeLimitedGiftBag:
                        TimeLimitedGiftBagModel.GetOne(activityId).UserOperationCallBack(str);
                        break;
                    case ActivitiesType.ZaJinDan:
                        ZaJinDanModel.GetOne(activityId).UserOperationCallBack(str);
                        break;
                    case ActivitiesType.RechargeByDay:
                        RechargeByDayModel.GetOne(activityId).UserOperationCallBack(str);
                        break;
                    case ActivitiesType.SuperCoupon:
                        SOLMEREN.Activity.SuperCouponModel.GetOne(activityId).UserOperationCallBack(str);
                        break;
                    case ActivitiesType.PaoBeiGiftPanel:
                        PaoBeiGiftModel.GetOne(activityId).UserOperationCallBack(str);
                        break;
                    case ActivitiesType.UserLevelGiftPanel:
                        UserLevelGiftModel.GetOne(activityId).UserOperationCallBack(str);
                        break;
                    case ActivitiesType.BuyuRankGiftPanel:
                        BuyuRankGiftModel.GetOne(activityId).UserOperationCallBack(str);
                        break;
                    case ActivitiesType.JiZi:
                        JiZiModel.GetOne(activityId).UserOperationCallBack(str);
                        break;
                    case ActivitiesType.DouEBa:
                        DouEBaModel.GetOne(activityId).UserOperationCallBack(str);
                        break;
                    case ActivitiesType.ActivityType_JinZhuJiangFu:
                        JinZhuJiangFuModel.GetOne(activityId).UserOperationCallBack(str);
                        break;
                    case ActivitiesType.ActivityType_ShenMiBaoZang:
                        ShenMiBaoZangModel.GetOne(activityId).UserOperationCallBack(str);
                        break;
                    case ActivitiesType.ActivityType_KaiXinYingDaJiang:
                        KaiXinYingDaJiangModel.GetOne(activityId).UserOperationCallBack(str);
                        break;
                    case ActivitiesType.ActivityType_HuanXinQuBuYu:
                        break;
                    case ActivitiesType.ChouDaJiang:
                        ChouDaJiangModel.GetOne(activityId).UserOperationCallBack(str);
                        break;
                    case ActivitiesType.GiantShark:
                        (GiantSharkModel.GetOne(activityId) as GiantSharkModel).UserOperationCallBack(str);
                        break;
                    default:
                        break;
                }
                // Every operation reply for a known id, default type included, ends with a bag
                // request, because exchanges and claims can change the items the player holds.
                Singleton<BagNet>.Instance.Send_GetUserBagReq();
            }
            catch (Exception e)
            {
                YLog.Error(e);
                // A bare throw rethrows the same exception with its original stack trace after it
                // has been logged.
                throw;
            }
        }

        #endregion

        /// <summary>
        /// 服务器数据发生改变，比如玩家的《累计充值数》发生了改变，本地需要
        /// 保持同步
        /// 监听的是某个活动的数据变化
        /// </summary>
        /// <param name="_msgData"></param>
        private void CallBack_ProtoBuff_ActivityUserInfoDataChange(byte[] _msgData)
        {
            // Unlike the operation handler, the catch here only logs the raw JSON and does not
            // rethrow. A bad progress push is dropped and the handler returns normally.
            Msg.ActivityUserProgressUpd _data = SocketManager.ProtoBuf_Deserialize<Msg.ActivityUserProgressUpd>(_msgData);
            string str = _data.JsonData;

            JsonData jsonData = JsonMapper.ToObject(str);
            try
            {
                int activityId = int.Parse(jsonData["ActivityID"].ToString());
                ActivitiesType activityType = (ActivitiesType)int.Parse(jsonData["ActivityType"].ToString());

                // Progress for an activity the client has not configured is ignored, so pushes
                // that arrive before the configuration list is processed are lost.
                if (!Singleton<ActivityBaseModel>.Instance.activityModelMap.ContainsKey(activityId))//不存在的不处理
                {
                    return;
                }
                // The update method differs by type: most use SetProgressData, some reuse
                // SetUserData, and ZaJinDan, RechargeByDay and SuperCoupon use UserInfoDataChange.
                // JiZi and GiantShark have no case here, so their progress pushes reach default
                // and change nothing.
                switch (activityType)
                {
                    case ActivitiesType.KillFish:
                        KillFishModel.GetOne(activityId).SetProgressData(str);
                        break;
                    case ActivitiesType.TotalRecharge:
                        TotalRechargeModel.GetOne(activityId).SetProgressData(str);
                        break;
                    case ActivitiesType.LoginReward:
                        LoginRewardModel.GetOne(activityId).SetProgressData(str);
                        break;
                    case ActivitiesType.MagicStore:
                        MagicStoreModel.GetOne(activityId).SetUserData(str);//魔力商店有限购判定时间 所以需要改变
                        break;
                    case ActivitiesType.UseSKill:
                        TreasureGiftModel.GetOne(activityId).SetProgressData(str);
                        break;
                    case ActivitiesType.Lottery:
                        LotteryModel.GetOne(activityId).SetProgressData(str);
                        break;
                    case ActivitiesType.RushDaJiang:
                        RushDaJiangModel.GetOne(activityId).SetProgressData(str);
                        break;
                    case ActivitiesType.TimeLimitedGiftBag:
                        TimeLimitedGiftBagModel.GetOne(activityId).SetUserData(str);//有时间判定
                        break;
                    case ActivitiesType.ZaJinDan:
                        ZaJinDanModel.GetOne(activityId).UserInfoDataChange(str);
                        break;
                    case ActivitiesType.RechargeByDay:
                        RechargeByDayModel.GetOne(activityId).UserInfoDataChange(str);
                        break;
                    case ActivitiesType.SuperCoupon:
                        SOLMEREN.Activity.SuperCouponModel.GetOne(activityId).UserInfoDataChange(str);
                        break;
                    case ActivitiesType.PaoBeiGiftPanel:
                        PaoBeiGiftModel.GetOne(activityId).SetProgressData(str);
                        break;
                    case ActivitiesType.UserLevelGiftPanel:
                        UserLevelGiftModel.GetOne(activityId).SetProgressData(str);
                        break;
                    case ActivitiesType.BuyuRankGiftPanel:
                        BuyuRankGiftModel.GetOne(activityId).SetProgressData(str);
                        break;
                    case ActivitiesType.DouEBa:
                        DouEBaModel.GetOne(activityId).SetProgressData(str);
                        break;
                    case ActivitiesType.ActivityType_JinZhuJiangFu:
                        JinZhuJiangFuModel.GetOne(activityId).SetProgressData(str);
                        break;
                    case ActivitiesType.ActivityType_ShenMiBaoZang:
                        ShenMiBaoZangModel.GetOne(activityId).SetProgressData(str);
                        break;
                    case ActivitiesType.ActivityType_KaiXinYingDaJiang:
                        KaiXinYingDaJiangModel.GetOne(activityId).SetProgressData(str);
                        break;
                    case ActivitiesType.ActivityType_HuanXinQuBuYu:
                        HuanXinQuBuYuModel.GetOne(activityId).SetProgressData(str);
                        break;
                    case ActivitiesType.ChouDaJiang:
                        ChouDaJiangModel.GetOne(activityId).SetProgressData(str);
                        UnityEngine.Debug.Log("updatedajiang");
                        break;
                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                YLog.Error("sb server 传错误json：----ActivityUserProgressUpdId" + str);
            }
        }

        #region Get_Activity_Report_FinalReward 炸金蛋活动领取数据的接口

        /// <summary>
        /// 活动最终领取的时候需要告诉服务器参数【ActivityID】活动ID
        /// </summary>
        public void Send_Activity_Report_FinalReward(int ActivityID)
        {
            // Only the activity id is sent. The reward list comes back in
            // CallBack_ProtoBuff_ActivityReportFinalReward.
            FinalRewardReq _data = new FinalRewardReq();
            _data.ActivityID = ActivityID;
            SocketManager.Instance.SendMsg(PCK.ActivityReportFinalRewardReqId, _data);
        }

        private void CallBack_ProtoBuff_ActivityReportFinalReward(byte[] _msgData)
        {
            Msg.FinalRewardRep _data = SocketManager.ProtoBuf_Deserialize<Msg.FinalRewardRep>(_msgData);
            // This reply carries ActivityID as a protobuf field rather than inside a JSON string,
            // so no parsing step is needed.
            int ActivityID = _data.ActivityID;
            Google.Protobuf.Collections.RepeatedField<Msg.FinalRewardInfo> List = _data.List;
            // The reward list always goes to ZaJinDanModel, and the id is used without the
            // activityModelMap check the other handlers make.
            ZaJinDanModel.GetOne(ActivityID).SetFinalRewardData(List);
        }

        #endregion

        #region Get_Activity_Report_CDKey 兑换码接口

        /// <summary>
        /// 玩家发送兑换CDKey
        /// </summary>
        /// <param name="ActivityID"></param>
        /// <param name="CDKey"></param>
        public void Send_Activity_Report_CDKey(int ActivityID, string CDKey)
        {
            // The code string is sent as entered; the result arrives in
            // CallBack_ProtoBuff_ActivityReportCDKey.
            RedeemCodeReq _data = new RedeemCodeReq();
            _data.ActivityId = ActivityID;
            _data.Cdkey = CDKey;
            SocketManager.Instance.SendMsg(PCK.UserRedeemCodeReqId, _data);
        }

        private void CallBack_ProtoBuff_ActivityReportCDKey(byte[] _msgData)
        {
            Msg.RedeemCodeRep _data = SocketManager.ProtoBuf_Deserialize<Msg.RedeemCodeRep>(_msgData);

            // Tag tells success from failure, and MsgId picks the error text used on failure.
            int Tag = _data.Tag;
            int MsgId = _data.MsgId;

            // Only a Tag of exactly 1 counts as success; any other value takes the failure branch
            // and shows a toast.
            if (Tag == 1)
            {//领取成功
                //成功（仓库，衣橱，背包）,打开页面
                //bag
                SOLMEREN.Bag.BagNet.Instance.Send_GetUserBagReq();
                //切换皮肤
                SOLMEREN.ChangeCannon.ChangeCannonNet.Instance.SendUserCannonSkinReq();
                SOLMEREN.ChangeCannon.ChangeCannonNet.Instance.SendUserWingSkinReq();
                //用户基础数据
                SOLMEREN.UserInfo.UserInfoNet.Instance.Send();
                //月卡
                SOLMEREN.MonthCard.MonthCardNet.Instance.SendMothCardInfoReq();
                // RewardList is copied into a local so the delayed closure shows the rewards from
                // this reply.
                string switchGiftID = _data.RewardList;
                // Opening the gift view 0.3 seconds later gives the refresh requests above time to
                // be sent before it appears.
                DelayedTask.Instance.AddDelayedTask(() =>
                {
                    OpenGift.Show(switchGiftID);
                }, 0.3f);
            }
            else
            {//失败
                // CfgModel turns the server's MsgId into display text shown at normal toast speed.
                MessageToast.Show(CfgModel.Instance.GetErrMsg(MsgId), MessageToast.speed.normal);
            }
        }


        private void CallBack_SuperCoupon(byte[] _data)
        {
            //SuperCoupon
        }

        /// <summary>
        /// 活动消息的推送
        /// </summary>
        /// <param name="_data"></param>
        private void NewPataUserProgressUp(byte[] _data)
        {
            Msg.ActivityForNewPataUserProgressUpd _data1 = SocketManager.ProtoBuf_Deserialize<Msg.ActivityForNewPataUserProgressUpd>(_data);
            string jsonStr = _data1.JsonData;
            JsonData jsonData = JsonMapper.ToObject(jsonStr);

        }

        /// <summary>
        /// 玩家专属活动玩家信息
        /// </summary>
        /// <param name="_data"></param>
        private void CallBack_NewPataUserInfoRep(byte[] _data)
        {
            Msg.ActivityForNewPataUserInfoRep _data1 = SocketManager.ProtoBuf_Deserialize<Msg.ActivityForNewPataUserInfoRep>(_data);
            string jsonStr = _data1.JsonData;
            JsonData jsonData = JsonMapper.ToObject(jsonStr);

        }

        /// <summary>
        /// 玩家专属活动单个配置
        /// </summary>
        /// <param name="_data"></param>
        private void CallBack_NewPataAvailableListSingle(byte[] _data)
        {
            Msg.ActivityForNewPataAvailableListSingleRep _data1 = SocketManager.ProtoBuf_Deserialize<Msg.ActivityForNewPataAvailableListSingleRep>(_data);
            string jsonStr = _data1.JsonData;
            JsonData jsonData = JsonMapper.ToObject(jsonStr);
        }

        /// <summary>
        /// 玩家专属活动列表响应
        /// </summary>
        /// <param name="_data"></param>
        private void CallBack_NewPataAvailableList(byte[] _data)
        {
            Msg.ActivityForNewPataAvailableListRep _data1 = SocketManager.ProtoBuf_Deserialize<Msg.ActivityForNewPataAvailableListRep>(_data);
            string jsonStr = _data1.JsonData;
            JsonData jsonData = JsonMapper.ToObject(jsonStr);

        }
        #endregion

        /// <summary>
        /// 大鲨鱼请求可以不用发送参数
        /// </summary>
        /// <param name="actionType">actionType 默认为0也就是请求记录</param>
        public void GetGiantSharkData(int actionType = 0)
        {
            UnityEngine.Debug.Log("<color=red> ----GetGiantSharkData---------</color>");
            // The id registered for type 37 is looked up through ActivityBaseModel; whether any
            // activity of that type exists depends on the loaded configuration.
            int id = Singleton<ActivityBaseModel>.Instance.GetIdByType(37);
            // 内部所有的触发分支“兑换”，“请求全服记录”，"捞鱼"，“击杀奖励”
            Singleton<ActivityNet>.Instance.Send_Activity_UserOperation(id, actionType, string.Empty);
        }
    }
}
