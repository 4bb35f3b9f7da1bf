/*
 * Reply to claiming a daily task reward. result comes first, then the next task's state in
 * DailyTaskListRep's field order minus its id, then a reason string, for 336 packed bytes.
 */
using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct DailyTaskReward
    {
        /// <summary>
        /// Like nextIsDone, this marshals as a 4-byte BOOL, not one byte.
        /// </summary>
        public bool result;
        public int taskType;                    //任务类型
        public int nextChildId;                 //子Id
        public int nextIconId;                  //图标Id
        public long nextRequestNum;             //请求值
        public long nextCompleteNum;            //完成值
        public bool nextIsDone;                 //是否完成并领取奖励
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string nextRewardConfig;         //奖励配置
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string nextDescription;          //描述
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string reason;                   //原因
    }
}
