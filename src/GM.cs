/*
 * Debug panel. Awake resolves its child widgets by path, and Start wires their click handlers.
 * Every frame, the ip label is rewritten from the shared server address in Define. The log buttons
 * set Define.mode, and the clear button wipes all PlayerPrefs.
 */
using Demo.Lib;
using Demo.Common.View;
using UnityEngine;
using SOLMEREN.Lib;

public class GM :MonoBehaviour
{
	[HideInInspector]
	public GameObject btnClose;
	[HideInInspector]
	public GameObject ip;
	[HideInInspector]
	public GameObject btnLogInfo;
	[HideInInspector]
	public GameObject btnLogError;
	[HideInInspector]
	public GameObject btnLogNone;
	[HideInInspector]
	public GameObject btnClearCache;

	void Awake ()
	{
		// Transform.Find returns null for a missing path, so a renamed child makes the .gameObject
		// access throw here.
		btnClose = transform.Find("bg/btnClose").gameObject;
		ip = transform.Find("ip").gameObject;
		btnLogInfo = transform.Find("logInfo").gameObject;
		btnLogError = transform.Find("logError").gameObject;
		btnLogNone = transform.Find("logNone").gameObject;
		btnClearCache = transform.Find("btnClearCache").gameObject;
	}

	void Start ()
	{
		// Assigning with = replaces any handler already on each button.
		UIEventListener.Get(btnClose).onClick = btnCloseClick;
		UIEventListener.Get(btnLogInfo).onClick = btnLog;
		UIEventListener.Get(btnLogError).onClick = btnLog;
		UIEventListener.Get(btnLogNone).onClick = btnLog;
		UIEventListener.Get(btnClearCache).onClick = btnClearCacheClick;

	}

	void Update ()
	{
		// Refreshed every frame so that changes made elsewhere, such as in the ip/port panel, show
		// at once.
		string str = Demo.Lib.Define.serverIp + " : " + Demo.Lib.Define.serverPort;
		ip.GetComponent<UILabel>().text = str;
	}

	void btnCloseClick (GameObject go)
	{
		this.gameObject.SetActive(false);
	}

	void btnLog (GameObject go)
	{
		if (go == btnLogInfo)
		{
			Demo.Lib.Define.mode = LogMode.info;
			MessageToast.Show ("已切换至 LogMode.info", MessageToast.speed.normal, "[73BDEE]");
		}
		else if (go == btnLogError)
		{
			Demo.Lib.Define.mode = LogMode.error;
			MessageToast.Show ("已切换至 LogMode.error", MessageToast.speed.normal, "[73BDEE]");
		}
		else
		{
			Demo.Lib.Define.mode = LogMode.none;
			MessageToast.Show ("已切换至 LogMode.none", MessageToast.speed.normal, "[73BDEE]");
		}
	}

	void btnClearCacheClick (GameObject go)
	{
		MessageToast.Show ("游戏本地存储已清理", MessageToast.speed.normal, "[73BDEE]");
		// Removes every PlayerPrefs key, including the "defaultCpsid" value written by EasterEgg.
		PlayerPrefs.DeleteAll();
	}
}
