/*
 * Each class here handles one kind of server reply by overriding ProcAbs.Handle(NetPackage). Most
 * decode the packet's content bytes with NetUtil, either as one struct with BytesToStruct or as a
 * packed list with BytesToStructs starting at offset 0. The decoded data then goes to static
 * window entry points such as Window_Share, Window_OpenGift and Window_TomorrowReward, or to a log
 * line. The limited-mall purchase handler also sends follow-up requests through PackSender. The
 * handlers keep no state of their own apart from one static flag.
 */
using System;
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.View;

namespace Demo.Common.Controller
{
    //分享配置解析
    public class Handle_CMD_SHARE_CONFIG_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            // The whole content from offset 0 is read as back-to-back ShareConfig records, so the
            // list has as many items as fit in the payload; the element type is given both as the
            // generic argument and as a Type.
            List<ShareConfig> results  = NetUtil.BytesToStructs<ShareConfig>(np.GetContent(), 0, typeof(ShareConfig));
            DebugLog.Error("分享配置" + results.Count);
            // The list is handed over through a static setter, so this handler does not need a
            // reference to any open window instance.
            Window_Share.setShareConfig(results);
        }
    }
    //用户分享数据分析
    public class Handle_CMD_INVITE_USERDETAIL_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            // The same list decoding as the share config, but with InviteConfig records.
            List<InviteConfig> results = NetUtil.BytesToStructs<InviteConfig>(np.GetContent(), 0, typeof(InviteConfig));
            DebugLog.Error("用户分享数据" + results.Count);
            Window_Share.setInviteConfig(results);
        }
    }
    //分享应答解析
    public class Handle_CMD_SHARE_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            // A single ResultResponse is decoded from the start of the content, unlike the list
            // handlers above.
            ResultResponse retultResponse = NetUtil.BytesToStruct<ResultResponse>(np.GetContent());
            DebugLog.Error("分享结果" + retultResponse.isSuccessed);
            // The result is forwarded whether it succeeded or not; Window_Share decides what to
            // show.
            Window_Share.setShareResult(retultResponse);
        }
    }
    //获取余额应答解析
    public class Handle_CMD_COMMISION_REMAINMONEY_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
        }
    }
    //提现申请应答解析
    public class Handle_CMD_COMMISION_GETCASH_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
        }
    }
    //获取提现记录应答解析
    public class Handle_CMD_COMMISION_GETLOG_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            // Decodes the payload as UserCommisionLog records and logs how many arrived.
            List<UserCommisionLog>  results  = NetUtil.BytesToStructs<UserCommisionLog>(np.GetContent(), 0, typeof(UserCommisionLog));
            DebugLog.Info("用户激活邀请码 返回result.count" + results.Count);
        }
    }


    /// <summary>
    /// Turns a level-up packet into the reward popup and then a game tip.
    /// </summary>
    public class Handle_CMD_EXP_LEVELUP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            UserLevelup data = NetUtil.BytesToStruct<UserLevelup>(np.GetContent());
            // The level is used twice, as a string argument and inside the message; for example,
            // level 12 gives "恭喜您升到 12 级, 获得如下奖励:", and data.items supplies the reward list.
            Window_OpenGift.show(data.items, data.level.ToString(), "恭喜您升到 " + data.level+ " 级, 获得如下奖励:",0,null, Window_OpenGift.titleType.levelUp, "领 取");
            // The fully qualified name is needed because this file does not import Demo.Buyu.
            Demo.Buyu.View.GameTipsPanel.Show(2, 3.0f, true);
        }
    }


    public class Handle_CMD_ACTIVITY_HAPPYSEVENDAYS_CONFIG_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            // The decoded config carries daysFromReg and alreadyGet, which are logged before the
            // struct is passed to Window_TomorrowReward.
            HappySevenDays imfomation = NetUtil.BytesToStruct<HappySevenDays>(np.GetContent());
            DebugLog.Info("新手7日大礼包配置返回:"+"daysFromReg"+"->"+ imfomation.daysFromReg + ","+ "alreadyGet"+"->"+ imfomation.alreadyGet);
            Window_TomorrowReward.setConfig(imfomation);
            // The menu is refreshed only if its instance exists, so a config that arrives before
            // that menu is created still reaches the window without failing here.
            if (ProcMenuListBg_NoobIcon.Instance)
            {
                // The config path passes true here, while the claim-failure path below passes
                // false.
                ProcMenuListBg_NoobIcon.Instance.ReSetMenuList(1, true);
            }
        }
    }
    public class Handle_CMD_ACTIVITY_HAPPYSEVENDAYS_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            DebugLog.Info("新手7日大礼包领取结果");
            ResultResponse result = NetUtil.BytesToStruct<ResultResponse>(np.GetContent());
            // The window gets the claim result first, whatever the outcome.
            Window_TomorrowReward.rewardResult(result);
            // The icon menu is touched only when the claim failed, and then only if the menu
            // instance exists.
            if (!result.isSuccessed)
            {
                if (ProcMenuListBg_NoobIcon.Instance)
                {
                    ProcMenuListBg_NoobIcon.Instance.ReSetMenuList(1,false);
                }
            }
        }
    }
    //7日狂欢=========================================================
    public class Handle_CMD_MULTIPLE_7DAYS_CONFIG_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            DebugLog.Info("收到7日狂欢数据");
             Activity_7day_Multiple result = NetUtil.BytesToStruct<Activity_7day_Multiple>(np.GetContent());
        }
    }

    public class Handle_CMD_MULTIPLE_7DAYS_REWARD_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            DebugLog.Info("收到7日狂欢领奖结果");
           ResultResponseWithInt result = NetUtil.BytesToStruct<ResultResponseWithInt>(np.GetContent());
        }
    }
    //========================================================


    public class Handle_CMD_LIMITMALL_GETLIST_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            List<MallConfig> result = NetUtil.BytesToStructs<MallConfig>(np.GetContent(), 0, typeof(MallConfig));
        }
    }
    public class Handle_CMD_LIMITMALL_BUY_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
            // The reason text is shown in the toast on both success and failure.
            ResultResponseWithInt result = NetUtil.BytesToStruct<ResultResponseWithInt>(np.GetContent());
            DebugLog.Info("购买限时抢购的某个商品-返回->isSuccessed:"+result.isSuccessed+"->reason:"+result.reason);
            MessageToast.Show(result.reason, MessageToast.speed.normal, "[73BDEE]");
            // After a successful buy, user info, bag items, cannons and the limited-mall list are
            // all requested again so the screens reflect the purchase; each is a separate request
            // that updates the UI when its reply is handled.
            if (result.isSuccessed)
            {
                PackSender.GetUserInfo(true);
                PackSender.Send_CMD_GET_BAGITEM_REQ();
                PackSender.Send_CMD_GET_USERCANNON_REQ();
                PackSender.Send_CMD_LIMITMALL_GETLIST_REQ();             
            }
        }
    }
    

    //幸运夺宝
    public class Handle_CMD_LOTTERY_NEW :ProcAbs
    {
        public override void Handle(NetPackage np)
        {
        }
        /// <summary>
        /// Makes the lottery bet button visible through its shared GetOne() instance.
        /// </summary>
        void ShowLotteryBetButton()
        {
            LotteryBetButton.GetOne().SetShow(true);
        }
    }
    public class Handle_CMD_LOTTERY_SELCETNO_REP : ProcAbs
    {
        /// <summary>
        /// Static, so there is one value per process; it starts as false.
        /// </summary>
        public static bool PushHuaFeiDuiHuanOnce = false;

        public override void Handle(NetPackage np)
        {
        }
    }
    public class Handle_CMD_LOTTERY_TIME_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
        }
    }
    public class Handle_CMD_LOTTERY_DETAIL_REP : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
        }
    }
    public class Handle_CMD_LOTTERY_RESULT : ProcAbs
    {
        public override void Handle(NetPackage np)
        {
        }
    }

}
