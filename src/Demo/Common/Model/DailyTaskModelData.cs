/*
 * Declares game room type codes, a task-state enum, a callback signature and two fixed-layout
 * config records for daily tasks and titles. The records use sequential, unpadded, UTF-16 layout,
 * so each ByValTStr field takes twice its SizeConst in bytes and keeps one unit for the null
 * terminator.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using System;

namespace Demo.Common.Model
{
    //游戏类型定义
    public enum GameType
    {
        /// <summary>
        /// The codes are sparse (there is no 5, then come 50, 100 and 10000 and up), so a counting
        /// loop over ints would reach values that have no name.
        /// </summary>
        NULL = 0,//无

        JingDian_1 = 1,//经典捕鱼普通房
        JingDian_2 = 2,//经典捕鱼金牌房
        JingDian_3 = 3,//经典捕鱼钻石房

        BossZhuanChang = 4,//boss场
        BossZhan = 6,//boss战
        BossBaoJi = 7,//boss爆击

        BossZhuanChangPwd = 8,//boss场密码场
        BossZhanPwd = 9,//boss战密码场
        BossBaoJiPwd = 10,//boss爆机密码场

        JuLong = 50,//巨龙
        JuLongPwd = 51,//巨龙密码场
        BingJing = 52,//冰晶
        BingJingPwd = 53,//冰晶密码场

        DuiKang_1 = 100,//捕鱼对抗1
        DuiKang_2 = 101,//捕鱼对抗2
        DuiKang_3 = 102,//捕鱼对抗3
        DuiKang_4 = 103,//捕鱼对抗4

        DuiKangLiQuan_1 = 200,//捕鱼对抗力拳1
        DuiKangLiQuan_2 = 201,//捕鱼对抗力拳2
        DuiKangLiQuan_3 = 202,//捕鱼对抗力拳3
        DuiKangLiQuan_4 = 203,//捕鱼对抗力拳4
        DaJiang =300,//捕鱼大奖房
        Pk2DanTou_1 = 500,//捕鱼一夫当关
        Pk2DanTou_2 = 501,//捕鱼一夫当关
        Pk2DanTou_3 = 502,//捕鱼一夫当关
        Pk2DanTou_4 = 503,//捕鱼一夫当关

        NiuNiu = 10000,

        NiuZai = 10100,

        SHZ = 10200,//消消乐
        LongGong_DaoJu = 10300,
        ForestBall = 10400,
        LongGong_JinBi = 10500,
        PaTa = 10800,
    }
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct DailyTaskConfigList
    {
        public int taskId;
        /// <summary>
        /// At SizeConst 30, the description keeps at most 29 characters and fills 60 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string taskName;							//任务描述
        public int requirNum;
        public int completeNum;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 15)]
        public string reward;
        public int taskType;
        public int huoyueNum;
    }


    enum TaskState
    {
        /// <summary>
        /// tasking is 0, so a default or zeroed value reads as still in progress; finish and getted
        /// follow as 1 and 2.
        /// </summary>
        tasking = 0,
        finish,
        getted
    }

    public delegate void FinishGetZuanDelegate(UInt32 userId, string SpriteNameZuan, string SpriteNameNian);

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct TitleConfig
    {
        public int type;							//任务类型
        public int sortId;							//排序
        public int titleId;							//称号id
        /// <summary>
        /// Only 9 characters fit. The whole record is 4+4+4+20+60+4+4+4 = 104 bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string titleName;							//名称
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        public string titleRequir;							//称号获取条件
        public int requirNum;							//数量
        public int limitHours;							//时间
        public int imgId;
    }
}
