/*
 * Loads the game's configuration tables and serves them by key. InitCfg hands the JSON text to the
 * CfgData singleton to parse, then copies each of its row lists into a dictionary keyed by one
 * column of the row, sorts the scene-guide list and reads the two shake purchase limits. The
 * getters below return either a whole dictionary or one row, with default(T) for a key that is not
 * present. Message text starts from the built-in ClientMsg list, loaded by the constructor;
 * InitCfg merges server error rows over it, and GetErrMsg reads that table and passes the text
 * through YLanguage. InitCfg must run before the table getters are used, because until then some
 * tables are null and the rest are empty.
 */
using System.Collections.Generic;
using System;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;

namespace SOLMEREN.Common
{
    public class CfgModel : Singleton<CfgModel>
    {
        //新限购宝箱首次打折配置信息
        private Dictionary<int, Cfg_DNLG_Skill> cfg_DNLG_Skills;

        //新限购折扣配置表
        private Dictionary<int, Cfg_DNLG_Mul> cfg_DNLG_Muls;

        //新限购宝箱配置信息
        private Dictionary<int, Cfg_NewShake> cfg_NewShakes;

        //宝箱折扣最大限制(倍率)
        private int Cfg_ShakeMaxBuyNum;
        //宝箱折扣限制(次数)
        private int Cfg_ShakeLimitBuyNum;

        public bool IsShowXieYi;

        /// <summary>
        /// Set by InitCfg to CfgData's own scene-guide list after sorting it by GuideSort. It is
        /// null before then.
        /// </summary>
        private List<Cfg_SceneGuide> Cfg_SceneGuides_Sorted;


        /// <summary>
        /// 客户端文本出现使用，和服务器配置无关
        /// </summary>
        public List<MessageStruct> ClientMsg = new List<MessageStruct>()
        {
            new MessageStruct(10000000,"公告","登录界面"),
            new MessageStruct(10000001,"用户协议","登录界面"),
            new MessageStruct(10000002,"更新公告","登录界面"),
            new MessageStruct(10000003,"暂无使用过的帐号","登录界面"),
            new MessageStruct(10000004,"版本号:","登录界面"),
            new MessageStruct(10000005,"确定要退出么?","登录界面"),
            new MessageStruct(10000006,"请输入用户名和密码","登录界面"),
            new MessageStruct(10000007,"正在加载内容..","登录界面"),
            new MessageStruct(10000008,"内容加载失败!请稍后重试!","登录界面"),

            new MessageStruct(10000010,"获取验证码","注册界面"),
            new MessageStruct(10000011,"用户名长度应该在1-11之间","注册界面"),
            new MessageStruct(10000012,"密码长度应该在6-11之间","注册界面"),
            new MessageStruct(10000013,"两次输入密码不一样","注册界面"),
            new MessageStruct(10000014,"请输入正确的身份证号","注册界面"),
            new MessageStruct(10000015,"请输入正确的姓名","注册界面"),

            new MessageStruct(10000020,"秒后自动关闭","MessageBox"),

            new MessageStruct(10000021,"贵族等级越高，福利越多，每日最高可领取500万金币|5000倍以后捕获首领，概率获得最高品质的白金导弹|快使用你的金箍棒挑战龙王吧！导弹金币送给你|使用导弹概率获得最高5倍的金币，只能在捕鱼时才有效|龙宫每日挑战次数和贵族等级相关，贵族等级越高，次数越多|贵族等级越高，购买金币返利越多，最高返利30%|1000倍以后捕获首领，概率获得黄金导弹！|300倍以后捕获首领，概率获得各种品质的导弹|捕获首领掉落导弹，使用后获得大量金币，或邮寄好友|购买月卡可持续领取大量金币和技能|参加大奖赛、使用寻宝卡、捕获首领、抽奖均可获得导弹|使用导弹后可以获得大量金币噢","Loading"),
            new MessageStruct(10000022,"提示","MessageBox"),
            //悬赏角色气泡台词
            new MessageStruct(10000030,"替我抓住这些鱼，\n有奖励给你呦！","悬赏"),
            new MessageStruct(10000031,"达成解锁炮台目标，\n有奖励给你哟！","悬赏"),
            new MessageStruct(10000032,"达成抽奖目标，\n有奖励给你哟！","悬赏"),
            new MessageStruct(10000033,"达成这些目标，\n有奖励给你哟！","悬赏"),

             //悬赏开奖
            new MessageStruct(10000034,"恭 喜 [FFFE92FF]“{0}”[-]夺 得 [FFFE92FF]悬赏奖励![-]", "悬赏"),
            new MessageStruct(10000035,"<size=20>第</size>   <size=34>{0}</size>   <size=20>名</size>", "悬赏"),

             //领取救济金 
            new MessageStruct(10000040,"恭喜领取了{0}金币哦! 赶快进入游戏吧", "救济金"),
            new MessageStruct(10000041,"恭喜领取了{0}金币哦!", "救济金"),
            new MessageStruct(10000042,"今日充值任意金额可再次领取!", "救济金"),
            new MessageStruct(10000043,"今日免费金币已领完,请明天再来!", "救济金"),
            //sdk相关
            new MessageStruct(10000050,"暂时不支持登陆", "sdk相关"),
            new MessageStruct(10000051,"登录失败", "sdk相关"),
            new MessageStruct(10000060,"暂时不支持支付", "sdk相关"),
            new MessageStruct(10000061,"取消支付", "sdk相关"),
            new MessageStruct(10000062,"支付失败", "sdk相关"),
            new MessageStruct(10000063,"支付成功", "sdk相关"),
       
       
            //版号
            new MessageStruct(10000070,
                "抵制不良游戏，拒绝盗版游戏。注意自我保护，谨防受骗上当。适度游戏益脑，沉迷游戏伤身。合理安排时间，享受健康生活\n本网络游戏适合年满18周岁以上用户使用  出版单位:示例甲单位 著作单位:示例乙单位\n审批文号:新广出审[2017]9432号  出版物号:ISBN 978-7-498-02338-4  备案文号:〔2016〕Ｍ-CSG 2385 号  豫网文:〔2016〕0562-001号",
                "版号人人捕鱼PC"),
            new MessageStruct(10000071,
                "抵制不良游戏，拒绝盗版游戏。注意自我保护，谨防受骗上当。适度游戏益脑，沉迷游戏伤身。合理安排时间，享受健康生活\n本网络游戏适合年满18周岁以上用户使用  出版单位:示例丙单位   著作单位:示例乙单位\n审批文号:新广出审[2016]2879号   出版物号:ISBN 978-7-7979-1433-8   备案文号:〔2016〕Ｍ-CSG 2385 号   豫网文:〔2016〕0562-001号",
                "版号人人捕鱼mobile"),
            new MessageStruct(10000072,
                "抵制不良游戏，拒绝盗版游戏。注意自我保护，谨防受骗上当。适度游戏益脑，沉迷游戏伤身。合理安排时间，享受健康生活\n本网络游戏适合年满18周岁以上用户使用  出版单位:示例甲单位   著作单位:示例乙单位\n审批文号:新广出审[2017]1792号   出版物号:ISBN 978-7-7979-5241-5   备案文号:〔2017〕Ｍ-CSG 0047 号   豫网文：〔2016〕0562-001号",
                "版号捕鱼大奖赛"),
            new MessageStruct(10000073,
                "抵制不良游戏，拒绝盗版游戏。注意自我保护，谨防受骗上当。适度游戏益脑，沉迷游戏伤身。合理安排时间，享受健康生活\n本网络游戏适合年满18周岁以上用户使用  出版单位:示例丁单位   著作单位：示例戊单位  运营单位：示例己单位\n审批文号：新广出审[2016]2892号   出版物号：ISBN 978-7-7979-1514-4  备案文号：〔2016〕Ｍ-CSG 1668 号 粤网文：[2014]0608-208号",
                "街机捕鱼千炮版"),  
            new MessageStruct(10000074,
                "抵制不良游戏，拒绝盗版游戏。注意自我保护，谨防受骗上当。适度游戏益脑，沉迷游戏伤身。合理安排时间，享受健康生活\n本网络游戏适合年满18周岁以上用户使用  出版单位:示例甲单位   著作单位:示例乙单位\n审批文号:新广出审[2017]9432号   出版物号:ISBN 978-7-498-02338-4   备案文号:〔2016〕Ｍ-CSG 2385 号   豫网文:〔2016〕0562-001号",
                "版号360PC"),  
            new MessageStruct(10000075,
                "抵制不良游戏，拒绝盗版游戏。注意自我保护，谨防受骗上当。适度游戏益脑，沉迷游戏伤身。合理安排时间，享受健康生活\n本网络游戏适合年满18周岁以上用户使用  出版单位:示例庚单位   著作单位:示例乙单位\n审批文号:新广出审[2017]8673号   出版物号:ISBN 978-7-498-01640-9   备案文号:〔2017〕Ｍ-CSG 1919 号   豫网文:〔2016〕0562-001号",
                "版号真人疯狂捕鱼"),
            new MessageStruct(10000076,
                "抵制不良游戏，拒绝盗版游戏。注意自我保护，谨防受骗上当。适度游戏益脑，沉迷游戏伤身。合理安排时间，享受健康生活\n本网络游戏适合年满18周岁以上用户使用  出版单位:示例辛单位  软著单位:示例壬单位\n审批文号：新广出审【2018】114号 出版物号:ISBN\u00A0978-7-498-03641-4 文网游备字〔2018〕Ｍ-CSG\u00A00061号",
                "版号捕鱼快手"),

          
              //通用提示
             new MessageStruct(10000200,
                 "钻石不足",
                 "通用提示"),
             new MessageStruct(10000201,
                 "充值",
                 "通用提示"),
             new MessageStruct(10000210,
                 "金币不足",
                 "通用提示"),
             new MessageStruct(10000220,
                 "确定",
                 "通用提示"),
             new MessageStruct(10000221,
                 "取消",
                 "通用提示"),
             new MessageStruct(10000222,
                 "关闭",
                 "通用提示"),
        };


        /// <summary>
        /// Message text by Id. It holds the built-in ClientMsg entries first, then the server error
        /// rows that InitCfg merges on top.
        /// </summary>
        Dictionary<int, Cfg_Err> cfg_Errs = new Dictionary<int, Cfg_Err>();

        /// <summary>
        /// Fish rows keyed by FishType rather than by a row id.
        /// </summary>
        Dictionary<int, Cfg_Fish> cfg_Fishs = new Dictionary<int, Cfg_Fish>();

        /// <summary>
        /// Item rows keyed by ID. GetItemPic and GetItemName read from this table through
        /// GetCfgItem.
        /// </summary>
        Dictionary<int, Cfg_Item> cfg_Items = new Dictionary<int, Cfg_Item>();

        /// <summary>
        /// Mall rows keyed by GoodsId.
        /// </summary>
        Dictionary<int, Cfg_Mall> cfg_Malls = new Dictionary<int, Cfg_Mall>();
        /// <summary>
        /// Keyed by the Multiple value itself, so a lookup takes that value rather than a row
        /// index.
        /// </summary>
        Dictionary<int, Cfg_Multiple> cfg_Multiples = new Dictionary<int, Cfg_Multiple>();

        /// <summary>
        /// Keyed by VipLevel.
        /// </summary>
        Dictionary<int, Cfg_Vip> cfg_Vips = new Dictionary<int, Cfg_Vip>();

        /// <summary>
        /// Keyed by SceneId.
        /// </summary>
        Dictionary<int, Cfg_Scene> cfg_Scenes = new Dictionary<int, Cfg_Scene>();
        /// <summary>
        /// Keyed by the Id column.
        /// </summary>
        Dictionary<int, Cfg_RankDes> cfg_RankDes = new Dictionary<int, Cfg_RankDes>();
        /// <summary>
        /// Keyed by Days, so a lookup takes a day count.
        /// </summary>
        Dictionary<int, Cfg_TomorrowPackage> cfg_TomorrowPackage = new Dictionary<int, Cfg_TomorrowPackage>();

        /// <summary>
        /// Also keyed by Days. A row here and a row in the tomorrow-package table can share the
        /// same key without clashing.
        /// </summary>
        Dictionary<int, Cfg_HappySevenDays> cfg_HappySevenDays = new Dictionary<int, Cfg_HappySevenDays>();

        /// <summary>
        /// Keyed by TitleID.
        /// </summary>
        Dictionary<int, Cfg_Title> cfg_Titles = new Dictionary<int, Cfg_Title>();
        /// <summary>
        /// Keyed by ID.
        /// </summary>
        Dictionary<int, Cfg_Cannon> cfg_Cannons = new Dictionary<int, Cfg_Cannon>();
        /// <summary>
        /// Keyed by ID.
        /// </summary>
        Dictionary<int, Cfg_Wing> cfg_Wings = new Dictionary<int, Cfg_Wing>();
        /// <summary>
        /// Keyed by RemoveNum, the same column that keys the DNLG discount table.
        /// </summary>
        Dictionary<int, Cfg_BSMC_Mul> cfg_Muls = new Dictionary<int, Cfg_BSMC_Mul>();

        /// <summary>
        /// Keyed by Id. This field and the ones below share their names with their element types,
        /// and their getters reach them through this.
        /// </summary>
        Dictionary<int, Cfg_FishRefresh> Cfg_FishRefresh = new Dictionary<int, Cfg_FishRefresh>();

        /// <summary>
        /// Keyed by Id.
        /// </summary>
        Dictionary<int, Cfg_BossRefresh> Cfg_BossRefresh = new Dictionary<int, Cfg_BossRefresh>();

        Dictionary<int, Cfg_FishKind> Cfg_FishKind = new Dictionary<int, Cfg_FishKind>();

        /// <summary>
        /// Keyed by Day.
        /// </summary>
        Dictionary<int, Cfg_MonthSign> Cfg_MonthSign = new Dictionary<int, Cfg_MonthSign>();

        /// <summary>
        /// Keyed by SkillID.
        /// </summary>
        Dictionary<int, Cfg_PataSkill> Cfg_PataSkill = new Dictionary<int, Cfg_PataSkill>();

        /// <summary>
        /// Keyed by ID, unlike the skill table above, which uses SkillID.
        /// </summary>
        Dictionary<int, Cfg_PataSkillMore> Cfg_PataSkillMore = new Dictionary<int, Cfg_PataSkillMore>();

        /// <summary>
        /// Keyed by Level.
        /// </summary>
        Dictionary<int, Cfg_TreasurePos> Cfg_TreasurePos = new Dictionary<int, Cfg_TreasurePos>();

        /// <summary>
        /// Keyed by StageID.
        /// </summary>
        Dictionary<int, Cfg_NPLevelConfig> Cfg_NPLevelConfig = new Dictionary<int, Cfg_NPLevelConfig>();

        /// <summary>
        /// Keyed by StageID, so a level row and a boss row for the same stage sit under the same
        /// number in the two tables.
        /// </summary>
        Dictionary<int, Cfg_NPBossConfig> Cfg_NPBossConfig = new Dictionary<int, Cfg_NPBossConfig>();

        /// <summary>
        /// Keyed by GuildLevel.
        /// </summary>
        Dictionary<int, Cfg_Guild_Level> Cfg_Guild_Level = new Dictionary<int, Cfg_Guild_Level>();

        /// <summary>
        /// Keyed by TaskID.
        /// </summary>
        Dictionary<int, Cfg_Guild_Task> Cfg_Guild_Task = new Dictionary<int, Cfg_Guild_Task>();

        /// <summary>
        /// Keyed by GongXianNum, so a lookup takes that amount and not a row id.
        /// </summary>
        Dictionary<int, Cfg_Guild_GXReward> Cfg_Guild_GXReward = new Dictionary<int, Cfg_Guild_GXReward>();
     
        /// <summary>
        /// Field initializers run before this body, so ClientMsg is already filled when the local
        /// message table is built. Client text can therefore be looked up before any server config
        /// has arrived.
        /// </summary>
        public CfgModel()
        {
            InitLocalCfgErr();
        }

        /// <summary>
        /// Rebuilds the lookup tables from the parsed config. Each loop writes with the indexer
        /// rather than Add, so a repeated key keeps the last row: two fish rows with FishType 5
        /// leave only the second in cfg_Fishs. A second call replaces each dictionary with a new
        /// instance, so a reference handed out earlier by a getter still holds the old rows.
        /// cfg_Errs is the exception, because it is filled in place.
        /// </summary>
        public void InitCfg(string json)
        {
            // Must come first, because every loop below reads the lists that this call fills in
            // CfgData.
            Singleton<CfgData>.Instance.InitCfg(json);

            // Takes the same list instance that CfgData holds, so the in-place sort below also
            // reorders CfgData.Cfg_SceneGuides.
            Cfg_SceneGuides_Sorted = Singleton<CfgData>.Instance.Cfg_SceneGuides;
            // List.Sort is not stable, so guides with equal GuideSort values may end up in any
            // relative order.
            Cfg_SceneGuides_Sorted.Sort(new CompareBySort());

            // cfg_Errs is not recreated here. Server rows are added on top of the built-in client
            // messages, and a server row with the same Id as a ClientMsg entry replaces that
            // entry.
            for (int i = 0; i < Singleton<CfgData>.Instance.Cfg_Errs.Count; i++)
            {
                cfg_Errs[Singleton<CfgData>.Instance.Cfg_Errs[i].Id] = Singleton<CfgData>.Instance.Cfg_Errs[i];
            }
            cfg_Fishs = new Dictionary<int, Cfg_Fish>();
            for (int i = 0; i < Singleton<CfgData>.Instance.Cfg_Fishs.Count; i++)
            {
                cfg_Fishs[Singleton<CfgData>.Instance.Cfg_Fishs[i].FishType] = Singleton<CfgData>.Instance.Cfg_Fishs[i];
            }
            cfg_Items = new Dictionary<int, Cfg_Item>();
            for (int i = 0; i < Singleton<CfgData>.Instance.Cfg_Items.Count; i++)
            {
                cfg_Items[Singleton<CfgData>.Instance.Cfg_Items[i].ID] = Singleton<CfgData>.Instance.Cfg_Items[i];
            }
            cfg_Malls = new Dictionary<int, Cfg_Mall>();
            for (int i = 0; i < Singleton<CfgData>.Instance.Cfg_Malls.Count; i++)
            {
                cfg_Malls[Singleton<CfgData>.Instance.Cfg_Malls[i].GoodsId] = Singleton<CfgData>.Instance.Cfg_Malls[i];
            }
            cfg_NewShakes = new Dictionary<int, Cfg_NewShake>();
            for (int i = 0; i < Singleton<CfgData>.Instance.Cfg_NewShakes.Count; i++)
            {
                cfg_NewShakes[Singleton<CfgData>.Instance.Cfg_NewShakes[i].BoxID] = Singleton<CfgData>.Instance.Cfg_NewShakes[i];
            }
            cfg_DNLG_Skills = new Dictionary<int, Cfg_DNLG_Skill>();
            for (int i = 0; i < Singleton<CfgData>.Instance.Cfg_DNLG_Skills.Count; i++)
            {
                cfg_DNLG_Skills[Singleton<CfgData>.Instance.Cfg_DNLG_Skills[i].SkillID] = Singleton<CfgData>.Instance.Cfg_DNLG_Skills[i];
            }
            // Keyed by RemoveNum, so GetCfg_DNLG_Mul takes that count rather than a row id.
            cfg_DNLG_Muls = new Dictionary<int, Cfg_DNLG_Mul>();
            for (int i = 0; i < Singleton<CfgData>.Instance.Cfg_DNLG_Muls.Count; i++)
            {
                cfg_DNLG_Muls[Singleton<CfgData>.Instance.Cfg_DNLG_Muls[i].RemoveNum] = Singleton<CfgData>.Instance.Cfg_DNLG_Muls[i];
            }
            // Only the first row of Cfg_NewShakeBuyNums is read. An empty list makes this index
            // throw ArgumentOutOfRangeException, and the tables after this point are then not
            // rebuilt.
            Cfg_ShakeMaxBuyNum = Singleton<CfgData>.Instance.Cfg_NewShakeBuyNums[0].BuyNum;
            Cfg_ShakeLimitBuyNum = Singleton<CfgData>.Instance.Cfg_NewShakeBuyNums[0].LimitNum;
            cfg_Multiples = new Dictionary<int, Cfg_Multiple>();
            for (int i = 0; i < Singleton<CfgData>.Instance.Cfg_Multiples.Count; i++)
            {
                cfg_Multiples[Singleton<CfgData>.Instance.Cfg_Multiples[i].Multiple] = Singleton<CfgData>.Instance.Cfg_Multiples[i];
            }
            cfg_Vips = new Dictionary<int, Cfg_Vip>();
            for (int i = 0; i < Singleton<CfgData>.Instance.Cfg_Vips.Count; i++)
            {
                cfg_Vips[Singleton<CfgData>.Instance.Cfg_Vips[i].VipLevel] = Singleton<CfgData>.Instance.Cfg_Vips[i];
            }
            // The experience-level table is written into UserInfoModel, keyed by Lvl, rather than
            // kept here. No getter in this class returns it.
            Singleton<UserInfoModel>.Instance.cfg_ExpLevels = new Dictionary<int, Cfg_ExpLevel>();
            for (int i = 0; i < Singleton<CfgData>.Instance.Cfg_ExpLevels.Count; i++)
            {
                Singleton<UserInfoModel>.Instance.cfg_ExpLevels[Singleton<CfgData>.Instance.Cfg_ExpLevels[i].Lvl] = Singleton<CfgData>.Instance.Cfg_ExpLevels[i];
            }
            cfg_Scenes = new Dictionary<int, Cfg_Scene>();
            for (int i = 0; i < Singleton<CfgData>.Instance.Cfg_Scenes.Count; i++)
            {
                cfg_Scenes[Singleton<CfgData>.Instance.Cfg_Scenes[i].SceneId] = Singleton<CfgData>.Instance.Cfg_Scenes[i];
            }
            cfg_RankDes = new Dictionary<int, Cfg_RankDes>();
            for (int i = 0; i < Singleton<CfgData>.Instance.Cfg_RankDess.Count; i++)
            {
                cfg_RankDes[Singleton<CfgData>.Instance.Cfg_RankDess[i].Id] = Singleton<CfgData>.Instance.Cfg_RankDess[i];
            }
            cfg_TomorrowPackage = new Dictionary<int, Cfg_TomorrowPackage>();
            for (int i = 0; i < Singleton<CfgData>.Instance.Cfg_TomorrowPackages.Count; i++)
            {
                cfg_TomorrowPackage[Singleton<CfgData>.Instance.Cfg_TomorrowPackages[i].Days] = Singleton<CfgData>.Instance.Cfg_TomorrowPackages[i];
            }

            cfg_HappySevenDays = new Dictionary<int, Cfg_HappySevenDays>();
            for (int i = 0; i < Singleton<CfgData>.Instance.Cfg_HappySevenDayss.Count; i++)
            {
                cfg_HappySevenDays[Singleton<CfgData>.Instance.Cfg_HappySevenDayss[i].Days] = Singleton<CfgData>.Instance.Cfg_HappySevenDayss[i];
            }

            cfg_Titles = new Dictionary<int, Cfg_Title>();
            for (int i = 0; i < Singleton<CfgData>.Instance.Cfg_Titles.Count; i++)
            {
                cfg_Titles[Singleton<CfgData>.Instance.Cfg_Titles[i].TitleID] = Singleton<CfgData>.Instance.Cfg_Titles[i];
            }
            cfg_Cannons = new Dictionary<int, Cfg_Cannon>();
            for (int i = 0; i < Singleton<CfgData>.Instance.Cfg_Cannons.Count; i++)
            {
                cfg_Cannons[Singleton<CfgData>.Instance.Cfg_Cannons[i].ID] = Singleton<CfgData>.Instance.Cfg_Cannons[i];
            }
            cfg_Wings = new Dictionary<int, Cfg_Wing>();
            for (int i = 0; i < Singleton<CfgData>.Instance.Cfg_Wings.Count; i++)
            {
                cfg_Wings[Singleton<CfgData>.Instance.Cfg_Wings[i].ID] = Singleton<CfgData>.Instance.Cfg_Wings[i];
            }

            cfg_Muls = new Dictionary<int, Cfg_BSMC_Mul>();
            for (int i = 0; i < Singleton<CfgData>.Instance.Cfg_BSMC_Muls.Count; i++)
            {
                cfg_Muls[Singleton<CfgData>.Instance.Cfg_BSMC_Muls[i].RemoveNum] = Singleton<CfgData>.Instance.Cfg_BSMC_Muls[i];
            }

            Cfg_FishRefresh = new Dictionary<int, Cfg_FishRefresh>();
            for (int i = 0; i < Singleton<CfgData>.Instance.Cfg_FishRefreshs.Count; i++)
            {
                Cfg_FishRefresh[Singleton<CfgData>.Instance.Cfg_FishRefreshs[i].Id] = Singleton<CfgData>.Instance.Cfg_FishRefreshs[i];
            }

            Cfg_BossRefresh = new Dictionary<int, Cfg_BossRefresh>();
            for (int i = 0; i < Singleton<CfgData>.Instance.Cfg_BossRefreshs.Count; i++)
            {
                Cfg_BossRefresh[Singleton<CfgData>.Instance.Cfg_BossRefreshs[i].Id] = Singleton<CfgData>.Instance.Cfg_BossRefreshs[i];
            }

            Cfg_MonthSign = new Dictionary<int, Cfg_MonthSign>();
            for (int i = 0; i<Singleton<CfgData>.Instance.Cfg_MonthSigns.Count; i++) {
                Cfg_MonthSign[Singleton<CfgData>.Instance.Cfg_MonthSigns[i].Day] = Singleton<CfgData>.Instance.Cfg_MonthSigns[i];
            }

            Cfg_PataSkill = new Dictionary<int, Cfg_PataSkill>();
            for (int i = 0; i < Singleton<CfgData>.Instance.Cfg_PataSkills.Count; i++) {
                Cfg_PataSkill[Singleton<CfgData>.Instance.Cfg_PataSkills[i].SkillID] = Singleton<CfgData>.Instance.Cfg_PataSkills[i];
            }

            Cfg_PataSkillMore = new Dictionary<int, Cfg_PataSkillMore>();
            for (int i =0 ; i< Singleton<CfgData>.Instance.Cfg_PataSkillMores.Count; i++) {
                Cfg_PataSkillMore[Singleton<CfgData>.Instance.Cfg_PataSkillMores[i].ID] = Singleton<CfgData>.Instance.Cfg_PataSkillMores[i];
            }

            Cfg_TreasurePos = new Dictionary<int, Cfg_TreasurePos>();
            for (int i = 0; i < Singleton<CfgData>.Instance.Cfg_TreasurePoss.Count; i ++) {
                Cfg_TreasurePos[Singleton<CfgData>.Instance.Cfg_TreasurePoss[i].Level] = Singleton<CfgData>.Instance.Cfg_TreasurePoss[i];
            }

            Cfg_NPLevelConfig = new Dictionary<int, Cfg_NPLevelConfig>();
            for (int i = 0; i < Singleton<CfgData>.Instance.Cfg_NPLevelConfigs.Count; i ++) {
                Cfg_NPLevelConfig[Singleton<CfgData>.Instance.Cfg_NPLevelConfigs[i].StageID] = Singleton<CfgData>.Instance.Cfg_NPLevelConfigs[i];
            }

            Cfg_NPBossConfig = new Dictionary<int, Cfg_NPBossConfig>();
            for (int i = 0; i < Singleton<CfgData>.Instance.Cfg_NPBossConfigs.Count; i ++) {
                Cfg_NPBossConfig[Singleton<CfgData>.Instance.Cfg_NPBossConfigs[i].StageID] = Singleton<CfgData>.Instance.Cfg_NPBossConfigs[i];
            }

            Cfg_Guild_Level = new Dictionary<int, Cfg_Guild_Level>();
            for(int i = 0; i < Singleton<CfgData>.Instance.Cfg_Guild_Levels.Count; i ++){
                Cfg_Guild_Level[Singleton<CfgData>.Instance.Cfg_Guild_Levels[i].GuildLevel] = Singleton<CfgData>.Instance.Cfg_Guild_Levels[i];
            }

            Cfg_Guild_Task = new Dictionary<int, Cfg_Guild_Task>();
            for(int i = 0; i < Singleton<CfgData>.Instance.Cfg_Guild_Tasks.Count; i ++){
                Cfg_Guild_Task[Singleton<CfgData>.Instance.Cfg_Guild_Tasks[i].TaskID] = Singleton<CfgData>.Instance.Cfg_Guild_Tasks[i];
            }

            Cfg_Guild_GXReward = new Dictionary<int, Cfg_Guild_GXReward>();
            for(int i = 0; i < Singleton<CfgData>.Instance.Cfg_Guild_GXRewards.Count; i ++){
                // This is the last table filled. If an exception is thrown part way through, the
                // tables before the failing loop are new and the ones after it keep their previous
                // contents.
                Cfg_Guild_GXReward[Singleton<CfgData>.Instance.Cfg_Guild_GXRewards[i].GongXianNum] = Singleton<CfgData>.Instance.Cfg_Guild_GXRewards[i];
            }
            
        }

        /// <summary>
        /// 初始化本地化文本配置
        /// </summary>
        public void InitLocalCfgErr()
        {
            // Replaces cfg_Errs with a new dictionary. Calling this after InitCfg therefore drops
            // the server rows and leaves only the ClientMsg text.
            cfg_Errs = new Dictionary<int, Cfg_Err>();
            for (int i = 0; i < ClientMsg.Count; i++)
            {
                Cfg_Err err;
                // Only Id and MSG are copied into the row. The third constructor argument of each
                // MessageStruct is not carried into the table.
                err = new Cfg_Err();
                err.Id = ClientMsg[i].Id;
                err.MSG = ClientMsg[i].MSG;
                cfg_Errs[ClientMsg[i].Id] = err;
            }
        }

        /// <summary>
        /// Looks up the text for id and localises it. An unknown id leaves result empty, and that
        /// empty text still goes through YLanguage. With replace set, YLanguage.Format gets the
        /// text and the array; for example, id 10000040 with ["5000"] supplies the value for its
        /// {0} slot. With null, YLanguage.Translate gets the text alone.
        /// </summary>
        public string GetErrMsg(int id, string[] replace)
        {
            string result = string.Empty;
            if (cfg_Errs.ContainsKey(id))
            {
                result = cfg_Errs[id].MSG;
            }

            if (replace != null)
            {
                result = YLanguage.Format(result, replace);
            }
            else
            {
                result = YLanguage.Translate(result);
            }

            // Config text can hold a literal backslash followed by n. This turns each such pair
            // into a real line break, so "A\nB" written with a backslash becomes two lines. It
            // runs after localisation, so translated text is converted too.
            return result.Replace("\\n", "\n");
        }


        /// <summary>
        /// Splits one string on '|' into the replacement array: "100|Tom" becomes ["100","Tom"],
        /// and a string with no '|' becomes a one-element array. A null string takes the Translate
        /// path instead.
        /// </summary>
        public string GetErrMsg(int id, string replace)
        {
            string[] temp = null;
            if (replace != null)
            {
                temp = replace.Split('|');
            }
            return GetErrMsg(id, temp);
        }

        public string GetErrMsg(int id)
        {
            // Declaring temp as string[] makes the call resolve to the array overload rather than
            // back to the string one.
            string[] temp = null;
            return GetErrMsg(id, temp);
        }
        #region CfgSceneGuide
        /// <summary>
        /// 新手引导 列表数据按GuideSort排序
        /// </summary>
        /// <returns></returns>
        public List<Cfg_SceneGuide> GetCfg_SceneGuides_Sorted()
        {
            // Returns null before InitCfg has run. Afterwards the list is in ascending GuideSort
            // order and is the live list, so any change a caller makes affects later calls and
            // CfgData.
            return Cfg_SceneGuides_Sorted;
        }
        #endregion

        #region CfgFish
        /// <summary>
        /// Returns the live dictionary, so a caller that edits it changes the table for every other
        /// reader. A reference kept across a later InitCfg still points at the old table.
        /// </summary>
        public Dictionary<int, Cfg_Fish> GetCfgFish()
        {
            return cfg_Fishs;
        }

        /// <summary>
        /// A missing key gives default(Cfg_Fish) instead of throwing. Every single-row getter below
        /// follows the same pattern, so callers must handle the default value.
        /// </summary>
        public Cfg_Fish GetCfgFish(int id)
        {
            if (cfg_Fishs.ContainsKey(id))
            {
                return cfg_Fishs[id];
            }

            return default(Cfg_Fish);
        }
        #endregion

        #region CfgItem
        public Dictionary<int, Cfg_Item> GetCfgItem()
        {
            return cfg_Items;
        }
        public Cfg_Item GetCfgItem(int id)
        {
            if (cfg_Items.ContainsKey(id))
            {
                return cfg_Items[id];
            }
            return default(Cfg_Item);
        }
        /// <summary>
        /// Builds a picture name from the item's PicID. With isRound, the ten listed PicIDs get an
        /// "_r" suffix, so PicID 300 gives "300_r" while 304 gives "304". Without isRound, the
        /// plain PicID is returned as text. Both branches rely on GetCfgItem, which returns
        /// default(Cfg_Item) for an unknown itemId before PicID is read.
        /// </summary>
        public string GetItemPic(int itemId, bool isRound = false)
        {
            string pic = "0";
            int picID = GetCfgItem(itemId).PicID;
            if (isRound)
            {
                switch (picID)
                {
                    // Only these PicIDs have a round variant. Adding a round picture for another
                    // item means adding its PicID to this list.
                    case 300:
                    case 301:
                    case 302:
                    case 303:
                    case 308:
                    case 309:
                    case 310:
                    case 385:
                    case 388:
                    case 389:
                        pic = picID.ToString() + "_r";
                        break;
                    default:
                        pic = picID.ToString();
                        break;
                }
            }
            else
            {
                Cfg_Item item = GetCfgItem(itemId);
                pic = item.PicID.ToString();
            }
            return pic;
        }
        /// <summary>
        /// Reads ItemName from whatever GetCfgItem returns, including default(Cfg_Item) when the id
        /// is unknown.
        /// </summary>
        public string GetItemName(int id)
        {
            return GetCfgItem(id).ItemName;
        }
        #endregion

        #region Cfgitemwupin
        public Dictionary<int, Cfg_Mall> GetCfgMall()
        {
            return cfg_Malls;
        }
        /// <summary>
        /// Takes a GoodsId, the key used when the table was built.
        /// </summary>
        public Cfg_Mall GetCfgMall(int id)
        {
            if (cfg_Malls.ContainsKey(id))
            {
                return cfg_Malls[id];
            }
            return default(Cfg_Mall);
        }
        #endregion


        #region CfgMultiple   
        public Dictionary<int, Cfg_Multiple> GetCfgMultiple()
        {
            return cfg_Multiples;
        }
        /// <summary>
        /// The id here is the Multiple value, because that value is the table key.
        /// </summary>
        public Cfg_Multiple GetCfgMultiple(int id)
        {
            if (cfg_Multiples.ContainsKey(id))
            {
                return cfg_Multiples[id];
            }
            return default(Cfg_Multiple);
        }
        #endregion

        #region CfgVip
        public Dictionary<int, Cfg_Vip> GetCfgVip()
        {
            return cfg_Vips;
        }
        /// <summary>
        /// The id is a VipLevel.
        /// </summary>
        public Cfg_Vip GetCfgVip(int id)
        {
            if (cfg_Vips.ContainsKey(id))
            {
                return cfg_Vips[id];
            }
            return default(Cfg_Vip);
        }
        #endregion

        #region CfgScene
        public Dictionary<int, Cfg_Scene> GetCfgScene()
        {
            return cfg_Scenes;
        }
        public Cfg_Scene GetCfgScene(int id)
        {
            if (cfg_Scenes.ContainsKey(id))
            {
                return cfg_Scenes[id];
            }
            return default(Cfg_Scene);
        }
        #endregion

        #region cn_Sack
        /// <summary>
        /// 新手宝箱最大折扣倍率
        /// </summary>
        public int GetCfg_ShakeMaxBuyNum() {
            // Returns zero until InitCfg has read the first buy-number row.
            return Cfg_ShakeMaxBuyNum;
        }
        /// <summary>
        /// 新手宝箱折扣限制次数
        /// </summary>
        public int GetCfg_ShakeLimitBuyNum()
        {
            // Also returns zero before InitCfg has run.
            return Cfg_ShakeLimitBuyNum;
        }

        /// <summary>
        /// 新手宝箱计时配置
        /// </summary>
        public Dictionary<int, Cfg_DNLG_Skill> GetCfg_DNLG_Skill()
        {
            // Returns null before InitCfg, because this field has no initializer. The DNLG
            // discount and new-shake tables behave the same way.
            return cfg_DNLG_Skills;
        }
        /// <summary>
        /// 新手宝箱计时配置
        /// </summary>
        public Cfg_DNLG_Skill GetCfg_DNLG_Skill(int id)
        {
            // Calling this before InitCfg throws NullReferenceException, because ContainsKey is
            // then called on the unset dictionary.
            if (cfg_DNLG_Skills.ContainsKey(id))
            {
                return cfg_DNLG_Skills[id];
            }
            return default(Cfg_DNLG_Skill);
        }
        /// <summary>
        /// 新手宝箱折扣配置
        /// </summary>
        public Dictionary<int, Cfg_DNLG_Mul> GetCfg_DNLG_Mul()
        {
            return cfg_DNLG_Muls;
        }
        /// <summary>
        /// 新手宝箱折扣配置
        /// </summary>
        public Cfg_DNLG_Mul GetCfg_DNLG_Mul(int id)
        {
            // The id is a RemoveNum value, not a row id.
            if (cfg_DNLG_Muls.ContainsKey(id))
            {
                return cfg_DNLG_Muls[id];
            }
            return default(Cfg_DNLG_Mul);
        }
        /// <summary>
        /// 新手宝箱说明
        /// </summary>
        public Cfg_DNLG GetCfg_DNLG()
        {
            // Reads CfgData directly instead of a cached table and returns only the first row. An
            // empty list gives default(Cfg_DNLG). It works only after CfgData has parsed the
            // config.
            if (Singleton<CfgData>.Instance.Cfg_DNLGs.Count > 0)
            {
                return Singleton<CfgData>.Instance.Cfg_DNLGs[0];
            }
            else
            {
                return default(Cfg_DNLG);
            }
        }
        #endregion

        #region cfg_NewShake
        public Dictionary<int, Cfg_NewShake> GetCfgNewShake()
        {
            return cfg_NewShakes;
        }

        /// <summary>
        /// Looked up by BoxID. Like the DNLG getters, it needs InitCfg to have run first.
        /// </summary>
        public Cfg_NewShake GetCfgNewShake(int BoxId)
        {
            if (cfg_NewShakes.ContainsKey(BoxId))
            {
                return cfg_NewShakes[BoxId];
            }
            return default(Cfg_NewShake);
        }
        #endregion

        #region cfg_RankDes
        public Dictionary<int, Cfg_RankDes> GetCfgRankDes()
        {
            return cfg_RankDes;
        }
        public Cfg_RankDes GetCfgRankDes(int id)
        {
            if (cfg_RankDes.ContainsKey(id))
            {
                return cfg_RankDes[id];
            }
            return default(Cfg_RankDes);
        }
        #endregion

        #region cfg_TomorrowPackage
        public Dictionary<int, Cfg_TomorrowPackage> GetCfgTomorrowPackage()
        {
            return cfg_TomorrowPackage;
        }
        /// <summary>
        /// The id is a Days value.
        /// </summary>
        public Cfg_TomorrowPackage GetCfgTomorrowPackage(int id)
        {
            if (cfg_TomorrowPackage.ContainsKey(id))
            {
                return cfg_TomorrowPackage[id];
            }
            return default(Cfg_TomorrowPackage);
        }

        #endregion

         #region cfg_HappySevenDays
        public Dictionary<int, Cfg_HappySevenDays> Getcfg_HappySevenDays()
        {
            return cfg_HappySevenDays;
        }
        /// <summary>
        /// The id is a Days value. It is looked up separately from the tomorrow-package table.
        /// </summary>
        public Cfg_HappySevenDays Getcfg_HappySevenDays(int id)
        {
            if (cfg_HappySevenDays.ContainsKey(id))
            {
                return cfg_HappySevenDays[id];
            }
            return default(Cfg_HappySevenDays);
        }

        #endregion
        
         #region cfg_Title
        public Dictionary<int, Cfg_Title> Getcfg_Titles()
        {
            return cfg_Titles;
        }
        /// <summary>
        /// The id is a TitleID.
        /// </summary>
        public Cfg_Title Getcfg_Titles(int id)
        {
            if (cfg_Titles.ContainsKey(id))
            {
                return cfg_Titles[id];
            }
            return default(Cfg_Title);
        }
        public Dictionary<int, Cfg_Cannon>  GetCfg_Cannons() {
            return cfg_Cannons;
        }
        public Dictionary<int, Cfg_Wing> GetCfg_Wing() {
            return cfg_Wings;
        }

        public Cfg_Cannon GetCfg_Cannons(int id)
        {
            if (cfg_Cannons.ContainsKey(id))
            {
                return cfg_Cannons[id];
            }
            return default(Cfg_Cannon);
        }
        public Cfg_Wing GetCfg_Wings(int id)
        {
            if (cfg_Wings.ContainsKey(id))
            {
                return cfg_Wings[id];
            }
            return default(Cfg_Wing);
        }
        public Dictionary<int, Cfg_BSMC_Mul> GetCfg_Muls()
        {
            return cfg_Muls;
        }
        /// <summary>
        /// The id is a RemoveNum value, not a row id.
        /// </summary>
        public Cfg_BSMC_Mul GetCfg_Muls(int id)
        {
            if (cfg_Muls.ContainsKey(id))
            {
                return cfg_Muls[id];
            }
            return default(Cfg_BSMC_Mul);
        }
        #endregion

        /// <summary>
        /// 获取Boss配置信息
        /// </summary>
        /// <returns>The cfg_ boss refresh.</returns>
        public Dictionary<int, Cfg_BossRefresh> GetCfg_BossRefresh() {
            return this.Cfg_BossRefresh;
        }

        /// <summary>
        /// 根据Boss刷新id获取下标单个信息
        /// </summary>
        /// <returns>The cfg_ boss refresh.</returns>
        /// <param name="id">Identifier.</param>
        public Cfg_BossRefresh GetCfg_BossRefresh(int id) {
            // The id is the Id column of the boss refresh rows.
            if (this.Cfg_BossRefresh.ContainsKey(id)){
                return this.Cfg_BossRefresh[id];
            }
            return default(Cfg_BossRefresh);
        }

        /// <summary>
        /// 获取鱼组刷新配置
        /// </summary>
        /// <returns>The cfg_ fish refresh.</returns>
        public Dictionary<int, Cfg_FishRefresh> GetCfg_FishRefresh() {
            return this.Cfg_FishRefresh;
        }

        /// <summary>
        /// 根据鱼组刷新Id获取单个信息
        /// </summary>
        /// <returns>The cfg_ fish refresh.</returns>
        /// <param name="id">Identifier.</param>
        public Cfg_FishRefresh GetCfg_FishRefresh(int id) {
            if (this.Cfg_FishRefresh.ContainsKey(id)) {
                return this.Cfg_FishRefresh[id];
            }
            return default(Cfg_FishRefresh);
        }

        #region cfg_月签到表
        /// <summary>
        /// 获取月签到表
        /// </summary>
        /// <returns>The cfg month sign.</returns>
        public Dictionary<int, Cfg_MonthSign> GetCfg_MonthSign() {
            return this.Cfg_MonthSign;
        }

        /// <summary>
        /// 根据月签到的天数返回
        /// </summary>
        /// <returns>The cfg month sign.</returns>
        /// <param name="id">Identifier.</param>
        public Cfg_MonthSign GetCfg_MonthSign(int id) {
            // The id is the Day value of the sign-in row.
            if (this.Cfg_MonthSign.ContainsKey(id)) {
                return this.Cfg_MonthSign[id];
            }
            return default(Cfg_MonthSign);
        }
        #endregion

        #region cfg_宝箱配置表
        /// <summary>
        /// 获取宝箱配置表
        /// </summary>
        /// <returns>The cfg treasure position.</returns>
        public Dictionary<int, Cfg_TreasurePos> GetCfg_TreasurePos() {
            return this.Cfg_TreasurePos;
        }

        /// <summary>
        /// 根据等级获取宝箱配置信息
        /// </summary>
        /// <returns>The cfg treasure position.</returns>
        /// <param name="id">Identifier.</param>
        public Cfg_TreasurePos GetCfg_TreasurePos(int id) {
            // The id is a Level value.
            if (this.Cfg_TreasurePos.ContainsKey(id)) {
                return this.Cfg_TreasurePos[id];
            }
            return default(Cfg_TreasurePos);
        }
        #endregion

        #region pata技能配置表
        public Dictionary<int, Cfg_PataSkill> GetCfg_PataSkill() {
            return this.Cfg_PataSkill;
        }
        public Cfg_PataSkill GetCfg_PataSkill(int id) {
            if (this.Cfg_PataSkill.ContainsKey(id)) {
                return this.Cfg_PataSkill[id];
            }
            return default(Cfg_PataSkill);
        }
        public Dictionary<int,Cfg_PataSkillMore> GetCfg_PataSkillMore() {
            return this.Cfg_PataSkillMore;
        }
        /// <summary>
        /// Takes the ID column, whereas GetCfg_PataSkill takes a SkillID.
        /// </summary>
        public Cfg_PataSkillMore GetCfg_PataSkillMore(int id) {
            if (this.Cfg_PataSkillMore.ContainsKey(id)) {
                return this.Cfg_PataSkillMore[id];
            }
            return default(Cfg_PataSkillMore);
        }
        #endregion

        #region 奇闻配置表
        public Dictionary<int, Cfg_NPLevelConfig> GetCfg_NPLevelConfig() {
            return this.Cfg_NPLevelConfig;
        }
        /// <summary>
        /// Takes a StageID. The boss getter below uses the same stage number.
        /// </summary>
        public Cfg_NPLevelConfig GetCfg_NPLevelConfig(int id) {
            if (this.Cfg_NPLevelConfig.ContainsKey(id)) {
                return this.Cfg_NPLevelConfig[id];
            }
            return default(Cfg_NPLevelConfig);
        }
        public Dictionary<int, Cfg_NPBossConfig> GetCfg_NPBossConfig() {
            return this.Cfg_NPBossConfig;
        }
        public Cfg_NPBossConfig GetCfg_NPBossConfig(int id) {
            if (this.Cfg_NPBossConfig.ContainsKey(id)) {
                return this.Cfg_NPBossConfig[id];
            }
            return default(Cfg_NPBossConfig);
        }


        #endregion

        #region 公会配置表
        public Dictionary<int, Cfg_Guild_Level> GetCfg_Guild_Level(){
            return this.Cfg_Guild_Level;
        }
        public Cfg_Guild_Level GetCfg_Guild_Level(int id)
        {
            if(this.Cfg_Guild_Level.ContainsKey(id)){
                return this.Cfg_Guild_Level[id];
            }
            return default(Cfg_Guild_Level);
        }

        public Dictionary<int, Cfg_Guild_Task> GetCfg_Guild_Task()
        {
            return this.Cfg_Guild_Task;
        }
        public Cfg_Guild_Task GetCfg_Guild_Task(int id)
        {
            if(this.Cfg_Guild_Task.ContainsKey(id)){
                return this.Cfg_Guild_Task[id];
            }
            return default(Cfg_Guild_Task);
        }

        public Dictionary<int, Cfg_Guild_GXReward> GetCfg_Guild_GXReward()
        {
            return this.Cfg_Guild_GXReward;
        }
        /// <summary>
        /// Matches the exact amount only. An amount between two configured GongXianNum values gives
        /// default(Cfg_Guild_GXReward), not the nearest lower row.
        /// </summary>
        public Cfg_Guild_GXReward GetCfg_Guild_GXReward(int id)
        {
            if(this.Cfg_Guild_GXReward.ContainsKey(id)){
                return this.Cfg_Guild_GXReward[id];
            }
            return default(Cfg_Guild_GXReward);
        }
        #endregion

        /// <summary>
        /// Orders scene guides by GuideSort, ascending, for the sort in InitCfg.
        /// </summary>
        public class CompareBySort : IComparer<Cfg_SceneGuide>
        {
            public int Compare(Cfg_SceneGuide p1, Cfg_SceneGuide p2)
            {
                // Returns a negative value when p1 should come first. For example, GuideSort 1
                // against 3 gives a negative result, so 1 sorts ahead of 3.
                return p1.GuideSort.CompareTo(p2.GuideSort);
            }
        }
    }
}
