/*
 * Daily task list row packed to 236 bytes with no padding; isDone marshals as a 4-byte Win32 BOOL,
 * and rewardConfig and description each keep 49 chars plus a null.
 */
using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct DailyTaskListRep
    {
        public int id;                          //任务id
        public int taskType;                    //任务类型
        public int childId;                     //子Id
        public int iconId;                      //图标Id
        /// <summary>
        /// Progress values are 64-bit, unlike the int counts in DailyTaskConfig.
        /// </summary>
        public long requestNum;                 //请求值
        public long completeNum;                //完成值
        public bool isDone;                     //是否完成并领取奖励
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string rewardConfig;             //奖励配置
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string description;              //描述
    } 
}
