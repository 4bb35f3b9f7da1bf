/*
 * Daily task definition packed into 60 bytes: five ints, then reward and taskName, each a 10-char
 * UTF-16 buffer holding at most 9 visible characters.
 */
using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct DailyTaskConfig
    {
        public int taskId;                  //任务id
        public int requirNum;               //完成任务需要的burstnum
        public int completeNum;             //完成任务的次数
        public int taskType;                //任务类型
        public int cannonMultiple;          //炮倍数要求
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string reward;               //任务奖励
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
        public string taskName;             //任务名字
    }
}
