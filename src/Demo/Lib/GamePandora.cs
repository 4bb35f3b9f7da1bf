/*
 * Turns an OPTION_TYPE code into a client action. Open switches on the code and does one of two
 * things: it sends a data request through PackSender, or it closes the embedded web view with
 * UniWebDemo.OnOutClose and then shows the matching window, mall tab, game or hall panel. The
 * refresh cases, logout and close_app do not close the web view. Any value with no case reaches
 * the default branch and does nothing.
 */
using Demo.Common.Controller;
using Demo.Common.Model;
using Demo.Buyu.View;
using Demo.Common.View;
using Demo.Common.MailBox;
using Demo.Buyu;
using Demo.Common.Network;
using SdkConnect;

namespace Demo.Lib
{
    public class GamePandora : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// The values count up by one from open_mall = 1 in the order written, so inserting a
        /// member renumbers every member after it and changes what an existing integer code opens.
        /// </summary>
        public enum OPTION_TYPE : int
        {
            /// <summary>
            /// The codes run in order: refresh_coin is 2, close_web is 6, open_task is 19,
            /// open_mainPanel is 34, close_app is 37 and open_mallYuanBao, the last, is 38.
            /// </summary>
            open_mall = 1,
            refresh_coin,   //刷新金币
            refresh_bag,    //刷新背包数据
            refresh_userMuitiple,   //刷新炮台数据
            refresh_userOtherInfo, //刷新个人信息
            close_web,  //关闭当前页面
            open_vip,//打开vip界面
            open_yueka,//打开月卡界面
            open_shouchong,//打开首充界面
            open_kefu,//打开客服界面
            open_cdkey,//打开CD界面
            open_setting,//打开设置界面
            open_7rikuanghuan,//打开每日七次登录抽兑换券活动界面
            open_active,//打开活动界面
            open_mail,//打开邮箱界面
            open_bag,   //打开背包界面
            open_rank,  //打开排行榜界面
            open_duihuan,//打开兑换主界面
            open_task,  //打开日常任务
            open_forgePao,  //打开锻造炮台
            open_userInfo,  //打开用户个人信息界面
            open_hecheng,   //打开炮台合成界面
            open_choujiang, //打开炮台抽奖界面
            open_mallGold,  //打开金币商城界面
            open_mallZuan,  //打开钻石商城界面
            open_game1, //经典
            open_game2, //国战
            open_game3,
            open_game4,  //欢乐
            open_jingjichang,    //竞技场
            open_1v1,    //1v1竞技场
            open_jinbiRace, //金币
            open_dajiangRace,   //大奖赛
            open_mainPanel, //主界面
            open_exit,  //登出游戏
            logout, //登出登录
            close_app,
            open_mallYuanBao,
        };
        public GamePandora()
        {
        }

        /// <summary>
        /// Returns nothing and reports no error, including for values that have no case.
        /// </summary>
        public static void Open(OPTION_TYPE type)
        {
            switch (type)
            {
                // This case only closes the web view and opens nothing else.
                case OPTION_TYPE.close_web:
                    {
                        // 退出浏览器
                        UniWebDemo.OnOutClose();
                    }
                    break;
                // For the one SDK platform string tested below, this case skips the mall and sends
                // SdkPay.SignPay for the current role, with item 26, quantity 1 and channel type
                // 1. Every other platform opens mall tab 0.
                case OPTION_TYPE.open_mall:
                    {
                        // 打开商城
                        UniWebDemo.OnOutClose();
                        // 如果是秦渠电脑版 就打开新界面充值
                        if (SdkOthers.getsdkSP() == "qihuPC")
                        {
                            SdkConnect.SdkPay.SignPay(new Demo.Common.Network.paySign()
                            {
                                channel_type = 1,
                                UserID = UserInfo.Role.Id,
                                BuyThingsID = 26,
                                BuyNum = 1,
                            });
                        }
                        else
                        {
                            Window_Mall.show(0);
                        }
                    }
                    break;
                // The refresh cases only send a request to the server and keep the web view open;
                // nothing on screen changes in this method.
                case OPTION_TYPE.refresh_coin:
                    {
                        PackSender.GetUserInfo();
                    }
                    break;
                case OPTION_TYPE.refresh_bag:
                    {
                        PackSender.Send_CMD_GET_BAGITEM_REQ();
                    }
                    break;
                case OPTION_TYPE.refresh_userMuitiple:
                    {
                        PackSender.Send_CMD_GET_USERMULTIPLE_REQ();
                    }
                    break;
                case OPTION_TYPE.refresh_userOtherInfo:
                    {
                        PackSender.Send_CMD_USEROTHERINFO_GET_REQ();
                    }
                    break;
                case OPTION_TYPE.open_vip:
                    {
                        UniWebDemo.OnOutClose();
                        Demo.Common.View.Window_VipDescription.show();
                    }
                    break;
                // Like open_cdkey and open_7rikuanghuan, this case only closes the web view.
                case OPTION_TYPE.open_yueka:
                    {
                        UniWebDemo.OnOutClose();
                    }
                    break;
                // Calls Window_Mall.AutoShow with 12, while open_mallGold below calls
                // Window_Mall.show with the same 12.
                case OPTION_TYPE.open_shouchong:
                    {
                        UniWebDemo.OnOutClose();
                        Demo.Common.View.Window_Mall.AutoShow(12);
                    }
                    break;
                case OPTION_TYPE.open_kefu:
                    {
                        UniWebDemo.OnOutClose();
                        Demo.Common.View.Window_Help.show(1);
                    }
                    break;
                case OPTION_TYPE.open_cdkey:
                    {
                        UniWebDemo.OnOutClose();
                    }
                    break;
                case OPTION_TYPE.open_setting:
                    {
                        UniWebDemo.OnOutClose();
                        Demo.Common.View.Window_Setting.show();

                    }
                    break;
                case OPTION_TYPE.open_7rikuanghuan:
                    {
                        UniWebDemo.OnOutClose();
                    }
                    break;

                case OPTION_TYPE.open_active:
                    {
                        UniWebDemo.OnOutClose();
                        Demo.Common.View.Window_ActivitiesBoardPanel.Show(ActivityType.none);
                    }
                    break;
                case OPTION_TYPE.open_mail:
                    {
                        UniWebDemo.OnOutClose();
                        Window_MailBoxPanel.Show();
                    }
                    break;
                case OPTION_TYPE.open_bag:
                    {
                        UniWebDemo.OnOutClose();
                        Demo.Common.View.Window_Bag.show();
                    }
                    break;
                case OPTION_TYPE.open_rank:
                    {
                        UniWebDemo.OnOutClose();
                        Window_RankingPanel.Show(0);
                    }
                    break;
                case OPTION_TYPE.open_duihuan:
                    {
                        UniWebDemo.OnOutClose();
                        Window_ExchangePanel.Show();
                    }
                    break;
                case OPTION_TYPE.open_task:
                    {
                        UniWebDemo.OnOutClose();
                        // The daily task window opens only when both CurrentTask and
                        // DaBaoXiangConfig hold entries. Otherwise a single-button notice says
                        // daily tasks unlock with the 100x cannon.
                        if (Demo.Common.View.Window_TaskMeiRiData.CurrentTask.Count > 0 && Demo.Common.View.Window_TaskMeiRiData.DaBaoXiangConfig.Count > 0)
                        {
                            Demo.Common.View.Window_TaskMeiRi.show(Demo.Common.View.Window_TaskMeiRiData.CurrentTask, Demo.Common.View.Window_TaskMeiRiData.DaBaoXiangConfig);
                        }
                        else
                        {
                            Demo.Common.View.MessageBox.Show(
                                      "提示", "解锁100倍炮开启日常任务", DialogType.single,
                                      "返 回", null,
                                      null, "确 认");
                        }

                    }
                    break;
                case OPTION_TYPE.open_forgePao:
                    {
                        UniWebDemo.OnOutClose();
                        Demo.Common.View.Window_ForgePao.show();
                    }
                    break;
                case OPTION_TYPE.open_userInfo:
                    {
                        UniWebDemo.OnOutClose();
                        Demo.Common.View.Window_UserInfo.show();
                    }
                    break;
                case OPTION_TYPE.open_hecheng:
                    {
                        UniWebDemo.OnOutClose();
                        Window_HeCheng.show();
                    }
                    break;
                case OPTION_TYPE.open_choujiang:
                    {
                        UniWebDemo.OnOutClose();
                        Demo.Common.View.chouJiang.Show(1);
                    }
                    break;
                // The mall cases differ only in the tab number: 12 for gold, 13 for diamonds and
                // 10 for the yuanbao mall.
                case OPTION_TYPE.open_mallGold:
                    {
                        UniWebDemo.OnOutClose();
                        Demo.Common.View.Window_Mall.show(12);
                    }
                    break;
                case OPTION_TYPE.open_mallZuan:
                    {
                        UniWebDemo.OnOutClose();
                        Demo.Common.View.Window_Mall.show(13);
                    }
                    break;
				case OPTION_TYPE.open_mallYuanBao:
				{
					UniWebDemo.OnOutClose();
					Demo.Common.View.Window_Mall.show(10);
					}
					break;
                // open_game1 to open_game4 pass 1 to 4 to GameListPanel.enterGame, matching their
                // suffix.
                case OPTION_TYPE.open_game1:
                    {
                        UniWebDemo.OnOutClose();
                        Demo.Common.View.GameListPanel.enterGame(1);
                    }
                    break;
                case OPTION_TYPE.open_game2:
                    {
                        UniWebDemo.OnOutClose();
                        Demo.Common.View.GameListPanel.enterGame(2);
                    }
                    break;
                case OPTION_TYPE.open_game3:
                    {
                        UniWebDemo.OnOutClose();
                        Demo.Common.View.GameListPanel.enterGame(3);
                    }
                    break;
                case OPTION_TYPE.open_game4:
                    {
                        UniWebDemo.OnOutClose();
                        Demo.Common.View.GameListPanel.enterGame(4);
                    }
                    break;
                // The arena and race cases each open their panel through the shared HallController
                // instance.
                case OPTION_TYPE.open_jingjichang:
                    {
                        UniWebDemo.OnOutClose();
                        HallController.GetOne().ShowJingJiChangPanel();
                    }
                    break;
                case OPTION_TYPE.open_1v1:
                    {
                        UniWebDemo.OnOutClose();
                        HallController.GetOne().ShowPk2DanTouPanel();
                    }
                    break;
                case OPTION_TYPE.open_jinbiRace:
                    {
                        UniWebDemo.OnOutClose();
                        HallController.GetOne().ShowJJCTypePanel();
                    }
                    break;
                case OPTION_TYPE.open_dajiangRace:
                    {
                        UniWebDemo.OnOutClose();
                        HallController.GetOne().ShowDaJiangPanel();
                    }
                    break;
                case OPTION_TYPE.open_mainPanel:
                    {
                        UniWebDemo.OnOutClose();
                        // Inside a running Buyu game this leaves the game scene; otherwise it
                        // shows the hall main panel.
                        if(Main.IsBuyuGaming())
                           Demo.Buyu.View.MenuPanel.QuitBuYuScene(null);
                        else
                           Demo.Common.View.HallController.GetOne().ShowMainPanel();
                    }
                    break;
                // open_exit asks for confirmation through the quit dialog.
                case OPTION_TYPE.open_exit:
                    {
                        UniWebDemo.OnOutClose();
                        Demo.Common.View.Window_Exit.showQuit();
                    }
                    break;
                case OPTION_TYPE.logout:
                    {
                        // logout calls Window_Exit.OnFinish directly, with no dialog, and leaves
                        // the web view as it is.
                        Demo.Common.View.Window_Exit.OnFinish(null);
                    }
                    break;
                case OPTION_TYPE.close_app:
                    // close_app quits through Main.ApplicationQuit, also without closing the web
                    // view first.
                    Main.ApplicationQuit(null);
                    break;
                default:
                    break;
            }
        }
    }
}
