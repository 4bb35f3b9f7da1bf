namespace Demo.Lib
{
    /// <summary>
    /// 以QName为唯一标识类型，跟Json字典匹配
    /// </summary>
    public enum ResKey
    {
        /// <summary>
        /// 2019-8-18 BydBuRiDingYouHua
        /// </summary>
        Common_Window_Ads,                     //广告
        /// <summary>
        /// Members from here down to the first explicit value are numbered implicitly, so inserting
        /// or removing one shifts every later key's number.
        /// </summary>
        Common_Window_Bag_Window,              //背包窗口
        Common_Window_giveThing,              //赠送
        Common_Window_BeginnersGuide,          //新手引导
        Common_Window_BeginnersXuanShang,      //新手悬赏
        Common_Window_ChangeNickPanel,         //改变昵称
        Common_Window_PaoChangePanel,         //诰物
        Common_Window_ChatBox,                 //聊天框
        Common_Window_chouJiang,              //抽奖
        Common_DownloadProgress,              //下载进度
        Common_Window_EverydayMall,			 //每日商城
        Common_Window_TeHuiMall,			    //特惠商城
        Common_Window_FangChenMiPanel_Window,						//防沉迷
        Common_Window_FirstLoginReward,       //首次登陆奖励
        Common_Window_FirstRecharge_Window,//首次充值

        Common_Window_bydjsLiBao,// 敞开买领取礼包
        Common_Window_bydjsFirstBuyPanel,//敞开买继续购买
        Common_Window_bydjsLuckyBagPanel, // 敞开买大宝剑活动全服红包领取

        Common_Window_ZhiSheng_Window,         //至圣排行榜   

        Common_Window_Forge_Pao,              //炮台强化   
        Common_Window_Forge_Pao_Result,             //炮台强化失败界面
        Common_Window_HeChengPanel,

        Common_Window_HelpPanel_Window,						//帮助
        Common_Window_WXTipsPanel,			 //微信提示窗口
        Common_Window_JiangJinYuDongHuaJinDan,
        Common_Window_ZhuanPan,		        //奖金鱼转盘
        Common_Window_JiangJinYuPanel,		     //奖金鱼


        Common_Window_LoadingPanel_Window,						//登入页
        Common_Window_LoadingYunPanel_Window,						//Loading云

        Common_Window_MailPanel_Window,						// 新邮件

        MailBox_MailBoxPanel,  // 邮箱
        Common_Window_BindingPhone,					     //绑定手机


        Common_Window_GMTools,						//GM工具

        Common_Window_RankingPanel,                   //排行榜

        Common_Window_MallPanel_Window,						//商城
        Common_Window_MallYuanBaoPanel,						//元宝商城

        Common_Window_NoticePanel_Window,						//公告


        /// <summary>
        /// 领取奖品
        /// </summary>
        Common_Window_OpenGift,

        Common_Window_QQhuangzuan,//敞开买前置窗口
        Common_Window_QQlanzuan,

        Common_Window_SettingPanel_Window,						//设置

        Common_Window_TaskDanTouTipsPanel,            //1110-国庆门票领取任务  
        Common_Window_NewbieDaoDanTipsPanel,          //1110-新手引导道具领取界面
        Common_Window_TaskMeiRiPanel,           //任务每日界面
        Common_Window_DailyTaskPanel,           // 每日任务

        Common_Window_CompeleteInfo,                //完善资料领取
        Common_Window_tomorrowReward,           //次日奖励
        Common_Window_PaoUnlockPanel,           //炮台解锁面板
        Common_Window_PaoUnlockRewardPanel,     //炮台解锁后继续购买奖励提示，如果已经是第一次满级，就没有此功能。
        Common_Window_UserInfoPanel,        //玩家信息

        Common_Window_VipDailyPresents,     // Vip每日特惠
        Common_Window_VipDescriptionPanel,  // Vip报奖信息
        Common_Window_VipDescriptionInfo,  // Vip报奖信息
        Common_Window_VipUpMultiple,            //会员晋升奖
        Common_Window_WaitingPanel,         //等待界面
        Common_Window_AnnouncementPanel,        //公告  消息中心
        Common_Window_AnnouncementSmallPanel,   //自动弹出来的小窗口

        Common_Window_YueKaPanel_Window,						//月卡
        Common_Window_NoviceSevenDay,							//新手七日签到
        Common_Window_RuleExplainPanel,       //规则说明窗口
        Common_Window_ActivitiesBoardPanel,         //活动看板
        Common_Window_ExchangePanel,                //兑换
        Common_Window_Share,                //分享
        Common_Window_SignInPanel,      //每日签到
        Common_Window_YYLobbyPanel,     //YY大厅
        Common_Window_YYWeChatPanel,    //微信扫码
        Common_Window_XueTiao,


        Common_Window_ChangeAvatarPanel,

        Common_Window_Guild,

        Common_Window_GuildSelecter,
        Common_Window_CreateGuildPanel,
        Common_Window_GuildInvitedPlayer,
        Common_Window_GuildApplyList,
        Common_Window_GuildSeveGetItem,
        Common_Window_GuildInfo,

        /////////////////////////////////////////////////////////////////////
        Common_Widget_AutoChangePaoTipsPanel,         //自动换炮台提示窗口

        Common_Widget_baojinbi,						     //飘金币预制
        Common_Widget_MessageBox,					//提示窗口
        Common_Widget_MessageBoxA,						//提示窗口消息框带选择
        Common_Widget_MessageToast,						//提示窗口消息条
        Common_Widget_RewardMove,             // 奖励飞行物品预制
        Common_Widget_RewardMove1,             // 奖励飞行物品预制
        Common_Widget_RewardMoveJump,             // 奖励飞行物品预制

        Common_Widget_SelectPayType,				//选则支付方式

        Common_Widget_SelectPayTypeApple,				//选则支付方式苹果

        Common_Widget_TipsWidget,             //小提示
        Common_Widget_UnlockTipsPanel,   //解锁小提示
        Common_Widget_WebIOS,							 //苹果web
        Common_Widget_WebEditor,							 //编辑器web
        Common_Widget_WebAndroid,						//安卓web
        Common_Widget_WebPC,							//PCweb

        Common_Widget_WidgetPaoUpTips,				//玩家炮台升级提示字
        Common_Widget_StartFunctionPanel,			//开机自动更新检测更新与重试画面
        Common_Widget_Offline,             //离线小面板

        ///////////////////////////////////////////////////////////
        Buyu_Widget_Miss,
        LongGong_WuQi_HuoJianQiang,                 //火箭筒
        LongGong_WuQi_QianKunQuan,                  //无跳转
        LongGong_WuQi_BaoTa,                        //无跳转
        LongGong_WuQi_JinGuBang,                 //低保   
        LongGong_ShiKuaiDiaoLuo,
        LongGong_BaoXiang,
        ///////////////////////////////////////////////////////////

        //过场显示窗口
        Buyu_Common_FishNotice = 200000,     //鱼过场预制
        Buyu_JinbiPrefab_GoldAnimation = 200001,     //鱼猎场景金币动效
        Buyu_JinbiPrefab_GainCoinAnimation = 200002,     //鱼猎场景金币动效
        Buyu_JinbiPrefab_Jinbi_Frame = 200003,     //鱼猎场景金币飘帧动效
        Buyu_PaoGoodsPrefab = 200004,     //飘物品预制
        Buyu_Common_ScorePanel = 200005,     //鱼猎场景分数动效
        Buyu_BossSpeechPanel = 200006,     //BOSS说话面板
        Buyu_Common_Background = 200007,     //鱼的背景面板
        Buyu_Common_WaterWave = 200008,     //炮开火水纹（废）
        Buyu_FX_ShaDianLian = 200009,     //炸弹等锁炸 连接方法
        Buyu_FX_ShaDianQiu = 200010,     //炸弹
        Buyu_FX_BingDong = 200011,     //横扫冲击波
        Buyu_FX_JinDanHaoLa = 200012,     //金蛋死亡吼啦效果
        Buyu_FX_HeDan = 200013,     //合蛋霹雳
        //瞄准战役相关
        Buyu_FX_Aim = 200014,     //瞄准宝箱特效 1
        Buyu_FX_Aim2 = 200015,     //瞄准宝箱特效 2
        Buyu_FX_BossDead1 = 200016,     //boss死亡
        Buyu_FX_BossDead2 = 200017,     //boss死亡
        Buyu_FX_BossDead3 = 200018,     //boss死亡
        Buyu_RaceBegin = 200019,
        Buyu_DaJiangBegin = 200020,
        Buyu_FX_BaoFuLa = 200021,     //esc选项大于2吼啦
        Buyu_FX_BaoFuLa_Xiao = 200022,     //esc选项小于2吼啦
        Buyu_FX_YiWangDaJin = 200023,     //右转盘一网打尽动效
        Buyu_FX_YiWangDaJin_Xiao = 200024,     //右转盘一网打尽动效
        Buyu_FX_FaDaCaiLe = 200025,     //砸中DaCai动效
        Buyu_FX_DaoDanFanBei = 200026,     //砸中daodan动效
        Buyu_FX_BossLaiXi_AnYeMoLong = 200027, //Boss来袭 暗夜魔龙boss显现动效
        Buyu_FX_BossLaiXi_BingLong = 200028,  //Boss来袭 冰龙boss显现动效
        Buyu_FX_BossLaiXi_CaiShen = 200029, //Boss来袭 财神boss显现动效
        Buyu_FX_BossLaiXi_JiXieYu = 200030, //Boss来袭 机械鱼boss显现动效
        Buyu_FX_BossLaiXi_ShiRenYu = 200031, //Boss来袭 食人鱼boss显现动效
        Buyu_FX_BossLaiXi_ZhangYu = 200032, //Boss来袭 章鱼boss显现动效
        Buyu_FX_TopVipComing = 200033, //屏幕飞机
        Buyu_FX_KuangBaoZi = 200034,   //中狂脯子效果
        Buyu_YuChaoLaiLin = 200035,      //鱼潮
        Buyu_YuQunTipsPanel = 200036,   //鱼潮来临提示
        Buyu_FX_ShenDeng = 200037,   //中神灯效果
        Buyu_FX_ShenDengSRY = 200038,   //中神灯寻找食人鱼效果
        Buyu_FX_DanTou = 200039,     //测试动效
        Buyu_ChouJiangZhong = 200040,   //抽奖
        Buyu_KuangBaoZi = 200041,       //狂豹子
        Buyu_JinDanHaoLa = 200042,      //金蛋吼啦
        Buyu_LuoJinBi = 200043,    //砸中金蛋，金币下落
        Buyu_WorldBossLeavePanel = 200044,   //WorldBossLeavePanel
        Buyu_ZhuanFanLePanel = 200045, //转翻乐翻乐界面
        Buyu_RenYuWangHouPanel = 200046, //人鱼启航
        Buyu_WordBossSpeechPanel = 200047, //跑马灯
        Buyu_Diaoxue = 200048, //BOSS掉落吼啦
        Buyu_ShouJi = 200049,    //手机出现
        Buyu_HuanTuQiPaoPanel = 200050,    //换图炮动效
        Buyu_ChuanSongMenPanel = 200051,    //传送门
        //子弹预制 FX-B_Bullet_ZiDan 205001-210000
        Buyu_PaoPrefab_Bullet_WITH_ID = 205000,
        Buyu_Fish_Pic_With_Id = 210000, //鱼图片
        Buyu_Sound_With_Name = 215000, //捕鱼相关声音

        /// <summary>
        /// The NiuNiu sound base starts 5000 above the fishing sound base.
        /// </summary>
        NiuNiu_Sound_With_Name = 220000, //牛牛相关声音

        /// <summary>
        /// The NiuZai sound base is 225000, and the item keys that follow start one above it, at
        /// 225001.
        /// </summary>
        NiuZai_Sound_With_Name = 225000, //牛仔相关声音

        //道具的配置表
        Buyu_Drops_LuckPoint = 225001,//求福点
        Buyu_Drops_Shell = 225002,//海螺
        Buyu_Drops_Pearl = 225003,//珍珠
        Buyu_Drops_Thing = 225004,//实物
        Buyu_Drops_Skill_ZhaoHuan = 225005,//技能召唤
        Buyu_Drops_Skill_ZhaDan = 225006,//技能炸弹
        Buyu_Drops_Skill_SuoDing = 225007,//技能锁定
        Buyu_Drops_Skill_BingDong = 225008,//技能冰冻
        Buyu_Drops_JiangQuan = 225009,//点击以后道具相关
        Buyu_Drops_KaiQi_KuangBao = 225010,//技能狂暴
        Buyu_Drops_KaiQi_DuanZao = 225011,//免费锻造


        //世界
        Window_WorldBoss = 225012,                      //世界Boss入口
        Window_WorldBossRank = 225013,                    //WorldBossRankPanel
    }

}
