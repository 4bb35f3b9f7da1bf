/*
 * Keeps the daily task state in static fields filled by server responses: the big-box reward
 * config, the current task list and a hasNew flag. Each handler updates the list and recomputes
 * hasNew, which is true while any task has reached its required count. Claimed tasks are marked
 * with negative completeNum values, which keeps them out of that check. The daily task window is
 * refreshed or closed when it is open.
 */
using UnityEngine;
using System.Collections.Generic;
using Demo.Common.Network;
using Demo.Lib;

namespace Demo.Common.View
{
	public class Window_TaskData : MonoBehaviour {
		
		public static List<DailyTaskConfig> CurrentTask = new List<DailyTaskConfig>() ;
		public static List<CommonItemNum> DaBaoXiangConfig = new List<CommonItemNum>();

		#region 接受逻辑

		//获取大宝箱配置数据
		public static void setDaBaoXiangConfig(List<CommonItemNum> data){
			DebugLog.Info ("日常任务大宝箱配置返回");
			DaBaoXiangConfig = data;
			// The config is stored before the task list is requested.
			PackSender.Send_CMD_TASK_LIST_DAILY_REQ();
		}
		//获取日常 的数据
		public static void setCurrentTask(List<DailyTaskConfig> data){
			DebugLog.Info ("日常任务列表返回");
			CurrentTask = data;
			CheckHasNew();
		}
		//接收更新进度的数据
		public static bool hasNew=false;
		public static void setUpdateData(CommonItemNum data){
			DebugLog.Info ("日常任务进度更新:任务id->"+data.itemId+",完成数量->"+data.itemNum);
			if(CurrentTask.Count>0){
				bool flag=false;
				for(int i=0;i<CurrentTask.Count;i++){
					if(CurrentTask[i].taskId == data.itemId){
						DailyTaskConfig temp=CurrentTask[i];
						temp.completeNum=(int)data.itemNum;
						// Only an exact hit on the requirement triggers a recheck: itemNum 5 with
						// requirNum 5 sets the flag, but 6 does not.
						if(data.itemNum==temp.requirNum){flag=true;}
						CurrentTask[i]=temp;
						break;
					}
				}
				if(flag){CheckHasNew();}
			}
		}
		//接收完成某一个任务的数据
		public static void setFinishOne(NewPlayerTaskReward data){
			DebugLog.Info ("日常任务完成:任务id->"+data.taskId+",result->"+data.result+",reason->"+data.reason);
			PackSender.GetUserInfo (true);//刷新钱
			PackSender.Send_CMD_GET_BAGITEM_REQ ();
			if(CurrentTask.Count>0){
				MessageToast.Show(data.reason,MessageToast.speed.normal,"[73BDEE]" );
				for(int i=0;i<CurrentTask.Count;i++){
					if(CurrentTask[i].taskId == data.taskId){
						DailyTaskConfig temp=CurrentTask[i];
						temp.completeNum=-1;//已经领取
						CurrentTask[i]=temp;
						break;
					}
				}
				CheckHasNew();
				if(Window_TaskMeiRi.instance!=null){
					Window_TaskMeiRi.show (CurrentTask,DaBaoXiangConfig);
				}
			}
		}
		//接收完成所有任务的数据
		public static void setFinishAll(ResultResponse data){
			DebugLog.Info ("大宝箱领取完成完成:isSuccessed->"+data.isSuccessed+",reason->"+data.reason);
			if(data.isSuccessed){
				Window_OpenGift.show(Window_TaskData.DaBaoXiangConfig,"提示","完成所有的每日任务奖励",0,null,Window_OpenGift.titleType.congregation,"领 取");
				if(CurrentTask.Count>0){
					for(int i=0;i<CurrentTask.Count;i++){
						// Every task gets -2, which keeps all of them out of the new-task check.
						DailyTaskConfig temp=CurrentTask[i];
						temp.completeNum=-2;//大宝箱已经领取
						CurrentTask[i]=temp;
					}
					if(Window_TaskMeiRi.instance!=null){
						Window_TaskMeiRi.GetOne().OnClose(null);
					}
				}
			}else{
				MessageToast.Show("领取失败",MessageToast.speed.normal,"[73BDEE]" );
			}
		}
		//查看全部的任务是否有已经完成但是未领取的
		private static void CheckHasNew(){
			bool flag=false;
			for(int i=0;i<CurrentTask.Count;i++){
				// The markers -1 and -2 are below any requirNum of zero or more, so claimed tasks
				// never count as new.
				if(CurrentTask[i].completeNum>=CurrentTask[i].requirNum){
					flag=true;
				}
			}
			if(flag){
				hasNew=true;
			}else{
				hasNew=false;
			}
		}
		#endregion
	}
}
