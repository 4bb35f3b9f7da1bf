/*
 * Shows a single-instance panel for entering a key. Show creates and parents the panel on first
 * use, and hovering over the input area toggles the tip box. Submitting sends the typed key to the
 * server inside a CDkey request. Closing destroys the panel and clears the static field.
 */
using UnityEngine;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Lib;

public class Window_YYWeChatPanel : MonoBehaviour {
	
	
	public static GameObject instance = null;
	public GameObject closeBtn;
	public GameObject commitBtn;
	public GameObject boxCol;//key输入框的背景，下载BTN的父级
	public GameObject bagTip;//key输入提示框
	public GameObject inputKey;
	

	void Start(){
		UIEventListener.Get(closeBtn).onClick=OnClose;
		UIEventListener.Get(commitBtn).onClick=OnCommitCdk;
		UIEventListener.Get(boxCol).onHover=OnHover;
	}
	
	public static Window_YYWeChatPanel GetOne(){
		if(instance==null){
			return null;
		}
		return instance.GetComponent<Window_YYWeChatPanel>();
	}
	
	//打开
	public static void Show(){
		if(instance==null){
			GameObject prefab=ResManager.getOne().Load(ResKey.Common_Window_YYWeChatPanel,string.Empty) as GameObject;
			instance=Instantiate(prefab) as GameObject;
			instance.transform.parent=GOManager.getOne().Get("UI Root/Resolution",string.Empty,true).transform;
			instance.transform.localPosition=Vector3.zero;
			instance.transform.localScale=Vector3.one;
			instance.transform.localEulerAngles=Vector3.zero;
			instance.GetComponent<UIPanel>().depth=PanelDepth.getDepth();
			instance.GetComponent<UIPanel>().sortingOrder=400;
		}
		instance.GetComponent<Window_YYWeChatPanel>().ShowContent();
	}

	private void ShowContent(){
		
	}

	#region 鼠标事件
	void OnClose(GameObject go){
		// Clearing the field makes the next Show create a fresh panel.
		instance=null;
		Destroy (this.gameObject);
	}

	/// <summary>
	/// The tip is visible exactly while the pointer is over boxCol.
	/// </summary>
	void OnHover(GameObject go,bool ish){
		if(ish){
			bagTip.SetActive(true);
		}else{
			bagTip.SetActive(false);
		}
	}

	//提交CDK
	void OnCommitCdk(GameObject go){
		CDkey com=new CDkey();
		com.cdkey=inputKey.GetComponent<UIInput>().value;
		// An empty input sends nothing, but whitespace is not trimmed, so a key made only of
		// spaces is still sent.
		if(com.cdkey==string.Empty){
			return;
		}
		PackSender.Send_CMD_CDKEY_REQ(com);
	}
	#endregion

}
