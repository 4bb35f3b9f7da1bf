/*
 * Shows a chat window, creating it once on demand and keeping it in a static field. The window
 * lists stored messages filtered by channel. show checks the cannon unlock, creates or reuses the
 * window, raises its panel depths, marks the chosen channel and rebuilds the log. The static msgs
 * list and currentType outlive the window, so reopening shows the same messages and channel.
 * Closing clears the static reference before destroying the object, so getOne returns null
 * afterwards.
 */
using UnityEngine;
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Common;
using System;

namespace Demo.Common.View
{
	public class Window_Chat : Window_Abs 
	{
		/// <summary>
		/// Copies of LogsItem made by showChatLog. They are kept so the next rebuild can destroy
		/// them before making new ones.
		/// </summary>
		private List<GameObject> cloneGameObject = new List<GameObject>();
		public GameObject buttonClose;
		public GameObject buttonSubmit;
		public GameObject InputMsg;
		public GameObject LogsScrollView;
		public GameObject LogsGrid;
		public GameObject LogsItem;
		public UILabel labelNeedZuanShi;
		public GameObject roomButton;
		public GameObject GlobalButton;
		
		/// <summary>
		/// The window's root GameObject while it is open. It is null before the first show and
		/// after OnClose.
		/// </summary>
		private static GameObject instance = null;
		private static List<CMDChat> msgs = new List<CMDChat>();
		public static DateTime comingTime;
		
		// 0世界 1房间
		private static int currentType = 1;
		// Use this for initialization
		void Start () 
		{
			UIEventListener.Get(buttonClose).onClick = this.OnClose;
			UIEventListener.Get(buttonSubmit).onClick = this.OnSubmit;
			UIEventListener.Get(roomButton).onClick = openRoomButton;
        	UIEventListener.Get(GlobalButton).onClick = openGlobalButton;
        	InputMsg.GetComponent<UIInput>().isSelected = true;
			// The cost label comes from the config for the player's VIP level.
			labelNeedZuanShi.text = GameCommonConfig.GetGlobalChatNeedZuanShi(UserInfo.Role.viplv).ToString();
		}
		
		public static Window_Chat getOne()
		{
			if (instance != null)
			{
				return instance.GetComponent<Window_Chat>();
			}
			return null;
		}
		
		/// <summary>
		/// type 0 is world chat and type 1 is room chat. Players whose current max cannon multiple
		/// is below 20 get a toast and no window. Every call, not just the first, takes new depths
		/// from PanelDepth.
		/// </summary>
		public static void show(int type)
		{
			if (UserInfo.MyCurrentMaxPaoBeishu < 20)
			{
				MessageToast.Show("请先解锁20倍炮" ,MessageToast.speed.normal);
				return;
			}
			if (instance == null)
			{
				GameObject buyu_jiezhuanwindown = (GameObject)ResManager.getOne().Load(ResKey.Common_Window_ChatBox, string.Empty);
				instance = (GameObject)GameObject.Instantiate(buyu_jiezhuanwindown);
				instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
				instance.transform.localPosition = Vector3.zero;
			    instance.transform.localScale	 = Vector3.one;
				instance.transform.localEulerAngles = Vector3.zero;
			}
			instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
			instance.GetComponent<UIPanel>().sortingOrder = 400;
			// The scroll view has its own UIPanel, so it needs its own depth and sorting order.
			// Without them the log can draw beneath the window's panel.
			getOne().LogsScrollView.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
			getOne().LogsScrollView.GetComponent<UIPanel>().sortingOrder = 400;
			getOne().setTypeButtonStatus(type);
			getOne().showChatLog();
		}
		
		/// <summary>
		/// Destroys the old clones first, so switching channel or calling show again never stacks
		/// duplicate rows.
		/// </summary>
		private void showChatLog()
		{
			for (int i = 0; i < cloneGameObject.Count; i ++)
			{
				GameObject.Destroy(cloneGameObject[i]);
			}
			cloneGameObject.Clear();
			for (int i = 0; i < msgs.Count; i ++)
			{
				if (currentType == msgs[i].type)
				{
					GameObject go = GameObject.Instantiate(LogsItem) as GameObject;
					go.transform.parent = LogsItem.transform.parent;
					// Each new row starts far from view. The grid reposition below moves it into
					// place.
					go.transform.localPosition = new Vector3(4000 , 2000 , 0);
					go.transform.localEulerAngles = Vector3.zero;
					go.transform.localScale = Vector3.one;
					cloneGameObject.Add(go);
					go.SetActive(true);
					
					go.GetComponent<ChatLog>().nick.GetComponent<UILabel>().text = "[" + msgs[i].nick +  "]";
					go.GetComponent<ChatLog>().msg.GetComponent<UILabel>().text = msgs[i].context;
					QQzuan.setSprite(msgs[i].userId, go.GetComponent<ChatLog>().qqZuan.GetComponent<UISprite>());
				}
			}
			// The template row stays inactive. Only the clones are shown.
			LogsItem.SetActive(false);
			LogsGrid.GetComponent<UIGrid>().repositionNow = true;
		}
		
		private void openRoomButton(GameObject button)
		{
			// Re-runs show rather than only switching tabs, so the log is rebuilt for the room
			// channel.
			Window_Chat.show(1);
		}
		
		private void openGlobalButton(GameObject button)
		{
			Window_Chat.show(0);
		}
		
		/// <summary>
		/// Both "current" markers are turned off before one is turned on. A type other than 0 or 1
		/// leaves both off and the submit button unchanged. World chat shows the cost icon and
		/// moves the label left to x -58. Room chat hides the cost and centres the label.
		/// </summary>
		private void setTypeButtonStatus(int type)
		{	
			currentType = type;
			roomButton.transform.Find("current").gameObject.SetActive(false);
			GlobalButton.transform.Find("current").gameObject.SetActive(false);
			if (type == 0)
			{
				GlobalButton.transform.Find("current").gameObject.SetActive(true);
				
				buttonSubmit.transform.Find("cost").gameObject.SetActive(true);
				buttonSubmit.transform.Find("Label").transform.localPosition = new Vector3(-58 , 6 , 0);
			}
			if (type == 1)
			{
				roomButton.transform.Find("current").gameObject.SetActive(true);
				
				buttonSubmit.transform.Find("cost").gameObject.SetActive(false);
				buttonSubmit.transform.Find("Label").transform.localPosition = new Vector3(0 , 6 , 0);
			}
		}
		
		/// <summary>
		/// A static entry point that does nothing when no window is open.
		/// </summary>
		public static void OnSubmit()
		{
			if (instance != null)
			{
				getOne().OnSubmit(null);
			}
		}
		
		public void OnClose(GameObject button)
		{
			instance = null;
			GameObject.Destroy(gameObject);
		}
		
		/// <summary>
		/// Input that is empty or only whitespace gets a toast and is kept. Otherwise the input
		/// field is cleared.
		/// </summary>
		private void OnSubmit(GameObject button)
	    {
			string str = InputMsg.GetComponent<UIInput>().value;
			if (str.Trim().Length == 0)
			{
				MessageToast.Show("你还没有输入内容呢~" ,MessageToast.speed.normal);	
				return;
			}
			InputMsg.GetComponent<UIInput>().value = string.Empty;
        }
	
        /// <summary>
        /// On success it calls PackSender.GetUserInfo(true). On failure it shows the server's
        /// reason as a toast.
        /// </summary>
        public static void chatSendResult(ResultResponse data)
        {
	        if (data.isSuccessed)
	        {
	            PackSender.GetUserInfo (true);
	        }
	        else
	        {
	            MessageToast.Show(data.reason ,MessageToast.speed.normal);
	        }
        }
	}
}
