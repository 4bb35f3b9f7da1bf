/*
 * These handlers form the rest of the set of ProcAbs reply handlers. Each decodes a NetPackage's
 * content with NetUtil and then does one of two things. Some store the result in a static field
 * that other code reads, such as UserSession, the JiangJinYuConfig lists,
 * Window_ForgePao.ForgePaoConfig, UserInfo.PCyuanbao or FunctionMenu.showActiveAlert. Others call
 * a static window method. Some replies start further requests. The caijin config reply asks for
 * caijin details, and the draw result asks again for caijin user info, user info and bag items.
 * Each new packet overwrites whatever the previous one stored.
 */
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Network;
using UnityEngine;
using Demo.Common.View;
using Demo.Common.Model;
using Demo.Buyu;

namespace Demo.Common.Controller
{
    /// <summary>
    /// Keeps the latest session payload and schedules the activity-info check once it arrives.
    /// </summary>
    public class Handle_CMD_USER_SESSION_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            userSession config = NetUtil.BytesToStruct<userSession>(np.GetContent());
            // Replaces the stored session as a whole instead of merging fields.
            UserSession = config;
            //拿到活动信息则开始检测相关任务 可能存在任务的显示和完成情况
            GlobalTaskQueue.AddTask(Window_ActivitiesBoardPanel.GetActivyInfo,1);
        }

        /// <summary>
        /// Starts as a new empty userSession, so readers never see null before the first reply.
        /// </summary>
        public  static userSession UserSession = new userSession();
    }

    /// <summary>
    /// 昵称数据循环
    /// </summary>
    public class Handle_CMD_MODIFY_NICK_CACHE : ProcAbs
    {
        /// <summary>
        /// Handle only ever sets this to true; nothing in this file sets it back to false.
        /// </summary>
        public static bool needASynUserName = false;
        public override void Handle(NetPackage np)
        {
            needASynUserName = true;
        }
    }


    //彩金功能开关配置(返回值为CaijinConfig的列表)
    public class Handle_CMD_CAIJIN_CONFIG_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            DebugLog.Info("========Handle_CMD_CAIJIN_CONFIG_REP=========");
            List<CaijinConfig> result = NetUtil.BytesToStructs<CaijinConfig>(np.GetContent(), 0, typeof(CaijinConfig));
            // The config list is stored before the detail request goes out, so it is already in
            // place when the detail reply fills JiangJinYuDetailList.
            JiangJinYuConfig.JiangJinYuConfigList = result;
            PackSender.Send_CMD_CAIJIN_DETAIL_REQ();
        }
    }

    //彩金相关(返回值为CaijinDetail的列表)
    public class Handle_CMD_CAIJIN_DETAIL_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            DebugLog.Info("========Handle_CMD_CAIJIN_DETAIL_REP=========");
            List<CaijinDetail> result = NetUtil.BytesToStructs<CaijinDetail>(np.GetContent(), 0, typeof(CaijinDetail));
            // The previous detail list is replaced, not merged.
            JiangJinYuConfig.JiangJinYuDetailList = result;
        }
    }

    //返回指定用户的彩金信息(返回值为CaijinUserInfo)
    public class Handle_CMD_CAIJIN_USERINFO_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            CaijinUserInfo result = NetUtil.BytesToStruct<CaijinUserInfo>(np.GetContent());
            JiangJinYuConfig.JiangJinYuUserInfo = result;
            // OpenDetail runs only when a button instance exists, while ShowFirstTips is static
            // and runs in either case.
            if (JiangJinYuButton.GetOne() != null)
            {
                JiangJinYuButton.GetOne().OpenDetail();
            }
            JiangJinYuButton.ShowFirstTips();
        }
    }

    //抽奖结果返回(中奖)(返回值为CaijinResult)
    public class Handle_CMD_CAIJIN_CHOUJIANG_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            CaijinResult result = NetUtil.BytesToStruct<CaijinResult>(np.GetContent());
            // On failure the server's reason text is shown; on success the prize animation is
            // played for result.prizeId.
            if (!result.result)
            {
                MessageToast.Show(result.reason, MessageToast.speed.slow, "[73BDEE]");
            }
            else
            {
                Window_JiangJinYuPanel.CallResultDonghua(result.prizeId);
            }
            // These refreshes run after every draw, won or lost, because a draw can change caijin
            // state, user info and bag contents.
            PackSender.Send_CMD_CAIJIN_USERINFO_REQ();
            PackSender.GetUserInfo(true);
            PackSender.Send_CMD_GET_BAGITEM_REQ();
        }
    }

    /// <summary>
    /// 获取gameTips数据
    /// </summary>
    public class Handle_CMD_TIPS_SHOW : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            TipsPosition result = NetUtil.BytesToStruct<TipsPosition>(np.GetContent());
            TipsWidget.setTipsPositions(result);
        }
    }


    /// <summary>
    /// 获取WEB活动时返回的字符串
    /// </summary>
    public class Handle_CMD_ACTIVITY_URL : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            // The URL is written to the log, and the activities board is opened with
            // ActivityType.none.
            ActUrl result = NetUtil.BytesToStruct<ActUrl>(np.GetContent());
            DebugLog.Info("web活动推送字符串:" + result.url);
            Window_ActivitiesBoardPanel.Show(ActivityType.none);
        }
    }
   
    /// <summary>
    /// 超级炮 1000倍 - 系列同道
    /// 获取炮的配置
    /// </summary>
    public class Handle_CMD_MULTIPLE1000_CONFIG_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            // The list is stored first, so the loop below logs the stored entries; each reply
            // replaces the whole list.
            Window_ForgePao.ForgePaoConfig = NetUtil.BytesToStructs<CannonMultiple1000>(np.GetContent(), 0, typeof(CannonMultiple1000));
            foreach (var tmp in Window_ForgePao.ForgePaoConfig)
            {
                DebugLog.Info("锻造炮配置返回: Multiple->" + tmp.Multiple + ",NeedZuanshi->" + tmp.NeedZuanshi + ",Pre->" + tmp.Pre + ",Next->" + tmp.Next + ",CostGold->" + tmp.CostGold + ",NeedCaiLiao->" + tmp.NeedCaiLiao+ ",DefiniteSucCost->"+tmp.DefiniteSucCost);
            }
            DebugLog.Info("锻造炮配置返回");
        }
    }

    /// <summary>
    /// 返回was 购买了  材料 的结果
    /// </summary>
    public class Handle_CMD_MULTIPLE1000_CAILIAOBUY_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            BuyMultiple1000Rep result = NetUtil.BytesToStruct<BuyMultiple1000Rep>(np.GetContent());
            DebugLog.Info("锻造炮结果返回: result->" + result.result + ",rewardGold->" + result.rewardGold + ",failReward->" + result.failReward + ",reason->" + result.reason);
            // Both the material purchase and the gold purchase decode BuyMultiple1000Rep and end
            // in the same ForgePaoResult call.
            Window_ForgePao.ForgePaoResult(result);
        }
    }

    /// <summary>
    /// 返回was 购买了  金币 的结果
    /// </summary>
    public class Handle_CMD_MULTIPLE1000_GOLDBUY_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            BuyMultiple1000Rep result = NetUtil.BytesToStruct<BuyMultiple1000Rep>(np.GetContent());
            Window_ForgePao.ForgePaoResult(result);
        }
    }

    /// <summary>
    /// 玩家开始悬赏,如果悬赏完成,会有相应的定时公告
    /// 全服
    /// </summary>
    public class Handle_CMD_XUANSHANG_MULTI_START : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            // The MULTI start, update and end handlers send their data to Window_TaskXuanShang.
            XuanshangConfigStart info = NetUtil.BytesToStruct<XuanshangConfigStart>(np.GetContent());
            Window_TaskXuanShang.show(info);
        }
    }

    /// <summary>
    /// 玩家开始悬赏,如果悬赏完成,会有相应的定时公告
    /// 单发
    /// </summary>
    public class Handle_CMD_XUANSHANG_MULTI_UPDATE : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            XuanshangUpdate info = NetUtil.BytesToStruct<XuanshangUpdate>(np.GetContent());
            Window_TaskXuanShang.setTaskInfo(info);
        }
    }

    /// <summary>
    /// 玩家开始悬赏,如果悬赏完成,会有相应的定时公告
    /// 全服
    /// </summary>
    public class Handle_CMD_XUANSHANG_MULTI_END : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            XuanshangEnd info = NetUtil.BytesToStruct<XuanshangEnd>(np.GetContent());
            Window_TaskXuanShang.someoneDone(info);
        }
    }
    //=================================================

    /// <summary>
    /// 玩家开始悬赏,如果悬赏完成,会有相应的定时公告
    /// </summary>
    public class Handle_CMD_XUANSHANG_SINGLE_START : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            // The SINGLE handlers decode the same XuanshangConfigStart, XuanshangUpdate and
            // XuanshangEnd types but send them to Window_DaJiangXuanShang.
            XuanshangConfigStart info = NetUtil.BytesToStruct<XuanshangConfigStart>(np.GetContent());
            Window_DaJiangXuanShang.show(info);
        }
    }

    /// <summary>
    /// 玩家开始悬赏,如果悬赏完成,会有相应的定时公告
    /// </summary>
    public class Handle_CMD_XUANSHANG_SINGLE_UPDATE : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            XuanshangUpdate info = NetUtil.BytesToStruct<XuanshangUpdate>(np.GetContent());
            Window_DaJiangXuanShang.setTaskInfo(info);
        }
    }

    /// <summary>
    /// 玩家开始悬赏,如果悬赏完成,会有相应的定时公告
    /// </summary>
    public class Handle_CMD_XUANSHANG_SINGLE_END : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            XuanshangEnd info = NetUtil.BytesToStruct<XuanshangEnd>(np.GetContent());
            Window_DaJiangXuanShang.someoneDone(info);
        }
    }


    //赠送道具
    public class Handle_CMD_ITEM_USERSEND_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            ResultResponse reason = NetUtil.BytesToStruct<ResultResponse>(np.GetContent());

            if (!reason.isSuccessed)
            {
                // reasonCode 1 gets a fixed phone-binding message, and any other failure shows the
                // server's reason text.
                if (reason.reasonCode == 1)
                {
                    MessageToast.Show("赠送失败，请先绑定手机", MessageToast.speed.normal, "[73BDEE]"); 
                }
                else
                {
                    MessageToast.Show(reason.reason, MessageToast.speed.normal, "[73BDEE]");
                }
                // Returning here means Window_Bag.OnSongBack only ever receives successful
                // results.
                return;
               
            }
            Window_Bag.OnSongBack(reason);
        }
    }

    //////大奖赛返回////////////////////////////////////////////////////////

    /// <summary>
    /// 领取前三天赠送钻石返回
    /// </summary>
    public class Handle_CMD_BIGRACE_FIRSTDAYREWARD_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            DebugLog.Info("返回大奖赛钻石奖励");
            // This guards against a missing in-game panel when the reward reply arrives.
            if (DaJiangInGamePanel.GetOne() != null)
            {
                DaJiangInGamePanel.GetOne().JiangLiZuanshi();
            }
        }
    }

    //改版大奖赛的数据1
    public class Handle_CMD_BIGRACE_BASEINFONew_REP1 : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            DebugLog.Info("返回大奖赛的配置数据1");
            BigRaceBaseInfoNew result = NetUtil.BytesToStruct<BigRaceBaseInfoNew>(np.GetContent());
            // Info1 is a single struct, while info2 in the next handler is a list; the two replies
            // fill DaJiangPanel separately.
            DaJiangPanel.setInfo1(result);

        }
    }

    //改版大奖赛的数据2
    public class Handle_CMD_BIGRACE_BASEINFONew_REP2 : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            DebugLog.Info("返回大奖赛的配置数据2");
            List<BigRaceBaseInfo2> result = NetUtil.BytesToStructs<BigRaceBaseInfo2>(np.GetContent(), 0, typeof(BigRaceBaseInfo2));
            DaJiangPanel.setInfo2(result);

        }
    }

    //大奖赛的比赛结果
    public class Handle_CMD_BIGRACE_FINISHINFO_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            DebugLog.Info("返回大奖赛的比赛结果");
            BigRaceFinishInfo result = NetUtil.BytesToStruct<BigRaceFinishInfo>(np.GetContent());
            DaJiangInGamePanel.SetResultInfo(result);

        }
    }

    //////////聊天功能==================================================================================
    /// <summary>
    /// 聊天发送结果
    /// </summary>
    public class Handle_CMD_CHAT_MSG_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            DebugLog.Info("返回聊天发送结果");
            ResultResponse result = NetUtil.BytesToStruct<ResultResponse>(np.GetContent());
            Window_Chat.chatSendResult(result);

        }
    }

    //=====================PC端元宝

    /// <summary>
    /// 请求返回自己的元宝数
    /// </summary>
    public class Handle_CMD_YUANBAO_PC_GETNUM_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            // The payload is read as a bare 64-bit long rather than a struct, and it overwrites
            // the stored PCyuanbao count.
            long result = NetUtil.BytesToStruct<long>(np.GetContent());
            DebugLog.Info("获取自己的元宝数" + result);

            UserInfo.PCyuanbao = result;
        }
    }

    /// <summary>
    /// 请求返回元宝列表
    /// </summary>
    public class Handle_CMD_PCYUANBAO_LIST_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            // The content is read as a packed list of 32-bit ints.
            List<int> list = NetUtil.BytesToStructs<int>(np.GetContent(), 0, typeof(int)); 
        }
    }


    //vip


    public class Handle_CMD_VIP_DAYFREEGOLD : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            int gold = NetUtil.BytesToStruct<int>(np.GetContent());
            // The same gold value fills both the shortfall and the top-up amount; for example,
            // 5000 gives "不足5000，系统自动补足至5000。". viplv is read at display time, before the
            // user-info refresh below has been answered.
            MessageBox.Show("提示", "尊贵的贵族" + UserInfo.Role.viplv + "玩家，您的金币不足" + gold + "，系统自动补足至" + gold + "。", 1, "返 回", null, null, "确 认", null, null, string.Empty, 0, 0);
            PackSender.GetUserInfo(true);
        }
    }

    public class Handle_CMD_VIP_DAILYPRESENTS:ProcAbs
    {
        public override void Handle(NetPackage np)
        {

            ResultResponse decide = NetUtil.BytesToStruct<ResultResponse>(np.GetContent());
            // The presents popup opens only on success, and the reason text is passed along as its
            // content.
            if (decide.isSuccessed)
                Window_SignInPanel.PopVipPresents(decide.reason);
        }
    }

    public class Handle_CMD_FESTIVAL_STATUS_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            int res = NetUtil.BytesToStruct<int>(np.GetContent());
            DebugLog.Info("收到活动小红点" + res);
            // Only exactly 1 turns the alert on; 0, 2 or any other value turns it off.
            FunctionMenu.showActiveAlert = res == 1;
        }
    }

    public class Handle_CMD_CLIENT_OPENWINDOW:ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            int view = NetUtil.BytesToStruct<int>(np.GetContent());
            // A C# cast to an enum accepts any int, so a value with no named member still reaches
            // GamePandora.Open.
            GamePandora.OPTION_TYPE we = (GamePandora.OPTION_TYPE)view;
            GamePandora.Open(we);
        }
    }

    /// <summary>
    /// qq蓝钻
    /// </summary>
    public class Handle_CMD_QQ_LANZUAN_USERINFO_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            QQLanZuanUserInfo result = NetUtil.BytesToStruct<QQLanZuanUserInfo>(np.GetContent());
            DebugLog.Info("收到蓝钻信息");
            // The received info is stored through setData.
            QQlanzuan.setData(result);
        }
    }
     
    public class Handle_CMD_QQ_LANZUAN_GETLIBAO_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
           ResultResponse result = NetUtil.BytesToStruct<ResultResponse>(np.GetContent());
            DebugLog.Info("收到领取蓝钻奖励"+result.isSuccessed);
            // Claim results go to setResult, and the level-gift claims below go to setResult2, so
            // the two claim types are reported separately.
            QQlanzuan.setResult(result);
        }
    }

    public class Handle_CMD_QQ_HUANGZUAN_USERINFO_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            QQHuangZuanUserInfo result = NetUtil.BytesToStruct<QQHuangZuanUserInfo>(np.GetContent());
            DebugLog.Info("收到黄钻信息");
            QQhuangzuan.setData(result);
        }
    }
    public class Handle_CMD_QQ_HUANGZUAN_GETLIBAO_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            ResultResponse result = NetUtil.BytesToStruct<ResultResponse>(np.GetContent());
            DebugLog.Info("收到领取黄钻奖励"+result.isSuccessed);
            QQhuangzuan.setResult(result);
        }
    }
    public class Handle_CMD_QQ_LANZUAN_OTHER_USERINFO_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            OtherUserLanZuanInfo result = NetUtil.BytesToStruct<OtherUserLanZuanInfo>(np.GetContent());
            DebugLog.Info("收到其他用户蓝钻信息"+result.userId);
            // Information about other users goes to a shared receiver, with separate setters for
            // the two kinds.
            QQzuan.setLanZuanInfo(result);
        }
    }

    public class Handle_CMD_QQ_HUANGZUAN_OTHER_USERINFO_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            OtherUserHuangZuanInfo result = NetUtil.BytesToStruct<OtherUserHuangZuanInfo>(np.GetContent());
            DebugLog.Info("收到其他用户黄钻信息" + result.userId);
            QQzuan.setHuangZuanInfo(result);
        }
    }

    public class Handle_CMD_QQ_LANZUAN_GETLIBAO_EXPLVL_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            ResultResponse result = NetUtil.BytesToStruct<ResultResponse>(np.GetContent());
            // The reasonCode is logged rather than isSuccessed.
            DebugLog.Info("收到蓝钻升级礼包领取信息" + result.reasonCode);
            QQlanzuan.setResult2(result);
        }
    }



    public class Handle_CMD_QQ_HUANGZUAN_GETLIBAO_EXPLVL_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            ResultResponse result = NetUtil.BytesToStruct<ResultResponse>(np.GetContent());
            DebugLog.Info("收到黄钻升级礼包领取信息" + result.reasonCode);
            QQhuangzuan.setResult2(result);
        }
    }

}
