/*
 * Runs the daily task window as a single instance held in a static field. On first use, show loads
 * and parents the prefab. setContent then rebuilds the task rows from TaskModel, fills the five
 * treasure boxes and sets the progress bar and point labels. Clicking a box asks TaskModel whether
 * it can be claimed, and if so sends the reward request with the box's activity type and required
 * points. Closing destroys the window and clears the static field, so the next show builds a fresh
 * one.
 */
using UnityEngine;
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;

namespace Demo.Common.View
{
	public class Window_Task:MonoBehaviour {
		
		public static GameObject instance = null;
		public GameObject buttonClose;
		public GameObject prefabTaskItem;
		public UISprite spriteProgressDailyActivePoint;
		public GameObject[] TreasureBox;
		public UILabel labelDailyActivePointNum;
		public UILabel labelWeeklyActivePointNum;

		private List<GameObject> cloneGameObject = new List<GameObject>();
		
		void Start(){
			UIEventListener.Get(buttonClose).onClick=this.OnClose;
			for(int i=0;i<TreasureBox.Length;i++)
			{
				// Every box shares one handler, which tells boxes apart by the id stored on the
				// Widget_TreasureBox, not by array index.
				UIEventListener.Get(TreasureBox[i]).onClick=OnGetBox;
			}
		}
		
		public static Window_Task GetOne(){
			if(instance!=null){
				return instance.GetComponent<Window_Task>();
			}
			return null;
		}
		
		public static void show(){
			if(instance==null){
				GameObject prefab=ResManager.getOne().Load(ResKey.Common_Window_DailyTaskPanel,string.Empty)as GameObject;
				instance=Instantiate(prefab)as GameObject;
				instance.transform.parent=GOManager.getOne().Get("UI Root/Resolution",string.Empty,true).transform;
				instance.transform.localPosition=Vector3.zero;
				instance.transform.localScale=Vector3.one;
				instance.transform.localEulerAngles=Vector3.zero;
				instance.GetComponent<UIPanel>().depth=PanelDepth.getDepth();
				instance.GetComponent<UIPanel>().sortingOrder=400;
				// The task list sits in its own panel two levels above the row template, so it
				// needs its own depth and sorting order to draw with the window.
				GetOne().prefabTaskItem.transform.parent.parent.GetComponent<UIPanel>().depth=PanelDepth.getDepth();
				GetOne().prefabTaskItem.transform.parent.parent.GetComponent<UIPanel>().sortingOrder=400;
			}
			
			GetOne().setContent();
		}
		
		public static void OnClose(){
			if(instance!=null){
				GetOne().OnClose(null);
			}
			instance=null;
		}
		
		private void setContent(){
			// Rows from the previous call are destroyed first, so repeated show calls do not stack
			// duplicates.
			for(int i=0;i<GetOne().cloneGameObject.Count;i++){
				GameObject.Destroy(GetOne().cloneGameObject[i]);
			}
			cloneGameObject.Clear();
			//-------------Task List-----------
			for(int i=0;i<Singleton<TaskModel>.Instance.GetTaskConfigListCount();i++)
			{
				GameObject cloneObj=Instantiate(prefabTaskItem)as GameObject;
				cloneObj.transform.parent = prefabTaskItem.transform.parent;
				// New rows start far off-screen until the grid reposition below moves them into
				// place.
				cloneObj.transform.localPosition = new Vector3(4000,2000,0);
				cloneObj.transform.localScale = Vector3.one;
				cloneObj.transform.localEulerAngles = Vector3.zero;
				cloneObj.SetActive(true);
				this.cloneGameObject.Add(cloneObj);
				int taskId = Singleton<TaskModel>.Instance.GetTaskIdByIndex(i);
				//----------------------------------------
				cloneObj.GetComponent<Window_TaskItem>().SetData(taskId);
			}
			// The template is hidden only after cloning, and each clone is activated explicitly,
			// so the template itself never appears in the grid.
			prefabTaskItem.SetActive(false);
			prefabTaskItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
			
			//-----------DataPointBoxList------------------
			for(int i=0;i<5;i++)
			{
				int boxId=Singleton<TaskModel>.Instance.GetActiveIdByIndex(i);
				TreasureBox[i].GetComponent<Widget_TreasureBox>().SetDataId(boxId);
			}
			//------------------------------------
			spriteProgressDailyActivePoint.fillAmount=Singleton<TaskModel>.Instance.GetDailyActiveProgress();
			labelDailyActivePointNum.text=Singleton<TaskModel>.Instance.GetDailyActiveNum().ToString();
			labelWeeklyActivePointNum.text=Singleton<TaskModel>.Instance.GetWeeklyActiveNum().ToString();
		}
		
		#region Events

		#region 鼠标事件
		public void OnClose(GameObject button)
		{
			instance=null;
			Destroy (this.gameObject);
		}

		public void OnGetBox(GameObject box)
		{
			int boxId=box.GetComponent<Widget_TreasureBox>().GetBoxId();
			if(Singleton<TaskModel>.Instance.boxCanReward(boxId))
			{
				PackSender.Send_CMD_DAILYTASK_HUOYUE_GETREWARD_REQ(Singleton<TaskModel>.Instance.GetBoxActiveType(boxId),Singleton<TaskModel>.Instance.GetActiveConfigById(boxId).requirNum);
			}else{
				SOLMEREN.Lib.YLog.Error(" 不能领奖 ");
			}
		}
		#endregion

		#endregion
	}
}
