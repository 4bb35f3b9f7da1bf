/*
 * Keeps one account record per user id in UserInfoData.UserMap, with the static Role pointing at
 * the current player. SetRoleCommonInfo is the entry point: it gets or creates the record through
 * GetInstance, copies a server UserCommonInfo into the fields, then sets the name from the login
 * window and restores PoChanTimes from PlayerPrefs. The level comes from a static experience
 * table, which SetExpLevelConfig fills or which is built from a table in the code when it is
 * empty. Raising shell opens a NextBeishuPanel detail view if one exists.
 */
using Demo.Common.Network;
using Demo.Common.View;
using Demo.GameBuyu;
using ProtoBuf;
using System.Collections.Generic;
using UnityEngine;

namespace Demo.Common.Model
{
    public class UserInfo
    {
        //以下数据可能发生改变，所以用字段定义
        /// <summary>
        /// 被收数量
        /// </summary>
        private int _poChanTimes;
        /// <summary>
        /// The setter writes only the field; SetRoleCommonInfo is what loads the value from
        /// PlayerPrefs.
        /// </summary>
        public int PoChanTimes
        {
            get { return _poChanTimes; }
            set
            {
                _poChanTimes = value;
            }
        }

        /// <summary>
        /// Null until SetRoleCommonInfo assigns the cached record for the logged-in user id.
        /// </summary>
        public static UserInfo Role;
        private uint _id;
        private string _name;
        private long _gold;
        private long _shell;
        private long _pearl;
        private string _phoneNo;
        private bool _isVerifyPhone;
        private long _yuanbao;
        private uint _avatar;
        private string _nickName;
        private string _title;
        private long _score;
        private string _sex;
        private int _viplv;
        private long _exp;
        private long _HuaFeiPoint;
        private long _LuckPoint;
        private float _DepTolMoney;
        private long _sharePoint;
        private long _jiangQuan;
        

        public JingJiChangType jingJiChangType;

        /// <summary>
        /// The first request for an id creates and registers the record, and later calls return
        /// that same object, so every holder sees the same updates.
        /// </summary>
        public static UserInfo GetInstance(uint id)
        {
            if (!UserInfoData.UserMap.ContainsKey(id))
            {
                UserInfo info = new UserInfo(id);
                UserInfoData.UserMap.Add(id, info);
            }
            return UserInfoData.UserMap[id];
        }

        public string NickName
        {
            get { return _nickName; }
            set { _nickName = value; }
        }
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        public uint Avatar
        {
            // A stored 0 reads back as 1, while the field itself stays 0.
            get { return _avatar == 0 ? (uint)1 : _avatar; }
            set { _avatar = value; }
        }

        public long Gold
        {
            get
            {
                return _gold;
            }
            set
            {
                _gold = value;
            }
        }
        public string PhoneNo
        {
            get { return _phoneNo; }
            set { _phoneNo = value; }
        }

        /// <summary>
        /// SetUserCommonInfo sets this only when m_bIsOpenVerifyPhone equals 1; any other value
        /// reads as false.
        /// </summary>
        public bool isBindPhone
        {
            get { return _isVerifyPhone; }
            set { _isVerifyPhone = value; }
        }

        public long Yuanbao
        {
            get { return _yuanbao; }
            set { _yuanbao = value; }
        }
        public long Score
        {
            get { return _score; }
            set { _score = value; }
        }

        /// <summary>
        /// Read-only: only the uint constructor sets the id, so a record made with the
        /// parameterless constructor keeps id 0.
        /// </summary>
        public uint Id
        {
            get { return _id; }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public string Sex
        {
            get
            {
                return _sex;
            }
            set
            {
                _sex = value;
            }
        }

        public int viplv
        {
            get
            {
                return _viplv;
            }
            set
            {
                _viplv = value;
            }
        }

        public long exp
        {
            get
            {
                return _exp;
            }
            set
            {
                _exp = value;
            }
        }

        public int TitleId;

        public long shell
        {
            get { return _shell; }
            set {
                // Only a strictly larger value opens the panel; an equal or smaller value is just
                // stored. OpenDetail runs before the assignment, so anything it reads from this
                // property still sees the old amount.
                if(value > _shell)
                {
                    NextBeishuPanel panel = NextBeishuPanel.GetOne();
                    if(panel != null)
                    {
                        panel.OpenDetail();
                    }

                }

                _shell = value; }
        }
        public long pearl
        {
            get { return _pearl; }
            set { _pearl = value; }
        }

        public long HuaFeiPoint
        {
            get { return _HuaFeiPoint; }
            set { _HuaFeiPoint = value; }
        }
        public long LuckPoint
        {
            get { return _LuckPoint; }
            set { _LuckPoint = value; }
        }

        public float DepTolMoney
        {
            get { return _DepTolMoney; }
            set { _DepTolMoney = value; }
        }
        public long sharePoint
        {
            get { return _sharePoint; }
            set { _sharePoint = value; }
        }
        public long jiangQuan
        {
            get { return _jiangQuan; }
            set { _jiangQuan = value; }
        }
        /// <summary>
        /// Subtracted from Gold in GetShowGold.
        /// </summary>
        public long OutsideGold;
        /// <summary>
        /// Keyed by item ID; UpdateBagData keeps it free of entries whose Num is 0.
        /// </summary>
        private Dictionary<uint, SBag_SingleThing> _bagData = new Dictionary<uint, SBag_SingleThing>();


        public UserInfo()
        {

        }
        public UserInfo(uint id)
        {
            _id = id;
        }

        public static bool isChongLian = false;
        /// <summary>
        /// GetInstance must come first so Role is the shared record. _name is set afterwards
        /// because SetUserCommonInfo does not copy a name. The count is read from a key built from
        /// the id, for example id 1005 gives "PlayerPoChanTimes1005", and it defaults to 0.
        /// </summary>
        public static void SetRoleCommonInfo(UserCommonInfo userInfo)
        {
            SOLMEREN.Lib.YLog.Log(new object[] { "当前用户id " + userInfo.userId });
            Role = GetInstance(userInfo.userId);
            Role.SetUserCommonInfo(userInfo);
            Role._name = Demo.Common.View.Window_Login.userName;
            int poChanTimes = UnityEngine.PlayerPrefs.GetInt("PlayerPoChanTimes" + Role.Id, 0);
            Role._poChanTimes = poChanTimes; 
        }

        public static int MyCurrentMaxPaoBeishu = 0;                        //万炮激光所特需的炮台等级
        public static long PCyuanbao = 0;                                   //当带充值界面的充值信息，涉及安卓充值
        public long GetShowGold()
        {
            // Clamped at zero: Gold 1000 with OutsideGold 300 gives 700, and Gold 500 with
            // OutsideGold 800 gives 0.
            return System.Math.Max(0, Gold - OutsideGold);
        }

        public short getLevel()
        {
            // Returns the lvl of the highest row whose threshold is at most exp; with the built-in
            // table, exp 5000 gives level 2, because level 3 needs 12430.
            return GetExpLevelConfigByExp(exp).lvl;
        }

        public void SetUserCommonInfo(UserCommonInfo userInfo)
        {
            _gold = userInfo.gold;
            _avatar = userInfo.avatar;
            _nickName = userInfo.nickName;
            _yuanbao = userInfo.shell;
            _score = userInfo.score;
            _phoneNo = userInfo.cPhoneNum;
            _sex = userInfo.cSex;
            _viplv = userInfo.viplv;
            _exp = userInfo.exp;
            this._isVerifyPhone = userInfo.m_bIsOpenVerifyPhone == 1;
            // Goes through the property instead of the field, so a value above the previous shell
            // opens the panel.
            shell = userInfo.shell;
            _pearl = userInfo.pearl;
            _HuaFeiPoint = userInfo.HuaFeiPoint;
            _LuckPoint = userInfo.LuckPoint;
            _DepTolMoney = userInfo.DepTolMoney;
            _sharePoint = userInfo.sharePoint;
            _jiangQuan = userInfo.jiangQuan;
        }

        public void UpdateBagData(SBag_SingleThing thing)
        {
            // Inserts or replaces the entry by ID, then drops it if its count is 0, so a zero
            // update removes the item.
            _bagData[thing.ID] = thing;
            if (thing.Num == 0)
            {
                _bagData.Remove(thing.ID);
            }
        }

        public Dictionary<uint, SBag_SingleThing> GetBagData()
        {
            // Returns the live dictionary, so changes a caller makes to it change this bag.
            return _bagData;
        }

        //上面是个人信息变量

        public struct VipLevelConfig
        {
            public short lvl;
            public long charge;
            public short ExpAdd;
            public short FanLi;
            public string paoName;
            public string paoImg;
        }

        /// <summary>
        /// Keyed by level. GetExpLevelConfigByExp reads keys 0 to Count-1, so the levels must be
        /// contiguous from 0 or the lookup throws KeyNotFoundException.
        /// </summary>
        private static Dictionary<int, ExpLevelConfig> expLevelConfig = new Dictionary<int, ExpLevelConfig>();
        private static Dictionary<int, VipConfig> vipLevelConfig = new Dictionary<int, VipConfig>();

        /// <summary>
        /// Replaces the whole table; if a level appears twice, the last row wins. An empty list
        /// leaves the table empty, so the next GetExpLevelConfig call falls back to the built-in
        /// rows.
        /// </summary>
        public static void SetExpLevelConfig(List<ExpLevelConfig> ExpLevelConfigList)
        {
            expLevelConfig.Clear();
            foreach (var j in ExpLevelConfigList)
            {
                ExpLevelConfig tmpExpLevelConfig = j;
                expLevelConfig[tmpExpLevelConfig.lvl] = tmpExpLevelConfig;
            }
        }

        /// <summary>
        /// 静态函数，获取当前的经验等级对照图
        /// </summary>
        /// <returns></returns>
        public static Dictionary<int, ExpLevelConfig> GetExpLevelConfig()
        {
            // The table is built only while it is empty, so server data set through
            // SetExpLevelConfig takes precedence.
            if (expLevelConfig.Count == 0)
            {

                // Each row is "level,threshold,name"; for example "4,55500,水手" becomes lvl 4, exp
                // 55500. Thresholds rise with level, which the lookup depends on.
                List<string> expconf = new List<string>() {"0,0,新手",
"1,2000,新手",
"2,3610,新手",
"3,12430,新手",
"4,55500,水手",
"5,339300,水手",
"6,520000,水手",
"7,646130,渔夫",
"8,806350,渔夫",
"9,1010770,渔夫",
"10,1272750,牧渔人",
"11,1610040,牧渔人",
"12,2046310,牧渔人",
"13,2613300,牧渔人",
"14,3353760,牧渔人",
"15,4325560,船长",
"16,5607420,船长",
"17,6500000,船长",
"18,8382210,船长",
"19,10861810,船长",
"20,14144390,纳百川",
"21,18511650,纳百川",
"22,24351540,纳百川",
"23,32201070,纳百川",
"24,42807490,纳百川",
"25,57216150,鱼断魂",
"26,65000000,鱼断魂",
"27,70000000,鱼断魂",
"28,90078180,鱼断魂",
"29,116384060,鱼断魂",
"30,150989860,海归斩鱼侠",
"31,196702980,海归斩鱼侠",
"32,257342730,海归斩鱼侠",
"33,338127180,海归斩鱼侠",
"34,446216230,海归斩鱼侠",
"35,591477300,海洋猎人",
"36,600000000,海洋猎人",
"37,704943980,海洋猎人",
"38,814591440,海洋猎人",
"39,942382820,海洋猎人",
"40,1091493560,异次元追踪者",
"41,1265684160,异次元追踪者",
"42,1469413230,异次元追踪者",
"43,1707973370,异次元追踪者",
"44,1987654710,异次元追踪者",
"45,2315941950,终结者",
"46,2701752050,终结者",
"47,3155721390,终结者",
"48,3480119410,终结者",
"49,3839742630,终结者",
"50,4238611630,捕鱼阎王",
"51,4681227450,捕鱼阎王",
"52,5172631510,捕鱼阎王",
"53,5718473310,捕鱼阎王",
"54,6325086930,捕鱼阎王",
"55,6999577570,深海守护者",
"56,12000000000,深海守护者",
"57,14400000000,深海守护者",
"58,18720000000,深海守护者",
"59,26208000000,深海守护者",
"60,39312000000,神级狩猎之王"
                };
                foreach (string i in expconf) {
                    ExpLevelConfig l = new ExpLevelConfig();
                    // Each row needs three comma-separated fields; a malformed number makes Parse
                    // throw FormatException.
                    string[] temp = i.Split(',');
                    l.lvl = short.Parse(temp[0]);
                    l.exp = long.Parse(temp[1]);
                    l.name = temp[2];
                    expLevelConfig[l.lvl] = l;
                }
                
            }
            return expLevelConfig;
        }


        /// <summary>
        /// 静态函数，获取当前经验对应的等级信息
        /// </summary>
        /// <param name="Exp"></param>
        /// <returns></returns>
        public static ExpLevelConfig GetExpLevelConfigByExp(long Exp)
        {
            // Returned unchanged when no threshold is at or below Exp; with the built-in table,
            // level 0 has threshold 0, so any non-negative Exp matches.
            ExpLevelConfig ret = new ExpLevelConfig();
            // The GetExpLevelConfig call in the condition makes sure the table is filled before it
            // is indexed. The scan keeps the last matching row, which is the highest level only
            // because thresholds rise. For example, exp 600000 matches levels 0 to 6 but not 7
            // (646130), so it returns level 6.
            for (int i = 0; i < GetExpLevelConfig().Count; i++)
            {
                if (UserInfo.expLevelConfig[i].exp <= Exp)
                {
                    ret = UserInfo.expLevelConfig[i];
                }
            }
            return ret;
        }

        /// <summary>
        /// 静态函数，后台配置VIP信息
        /// </summary>
        /// <param name="VipConfigList"></param>
        public static void SetVipLevelConfig(List<VipConfig> VipConfigList)
        {
            // Replaces the table, keyed by vipLevel cast to int; if a level appears twice, the
            // later entry wins.
            vipLevelConfig.Clear();
            foreach (var j in VipConfigList)
            {
                vipLevelConfig[(int)j.vipLevel] = j;
            }
        }

        /// <summary>
        /// 静态函数，获取VIP等级，充值配置信息
        /// </summary>
        /// <returns></returns>
        public static Dictionary<int, VipConfig> GetVipLevelConfig()
        {
            // Returns the live dictionary, which stays empty until SetVipLevelConfig runs; unlike
            // the experience table, it has no built-in fallback.
            return vipLevelConfig;
        }
    }
}
