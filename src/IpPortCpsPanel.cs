/*
 * On OK, copies the typed ip, port and web service URL into Define, asks for a cps ID, marks the
 * login type as "ip" and hides the panel.
 */
using Demo.Common.View;
using UnityEngine;

public class IpPortCpsPanel : MonoBehaviour
{
	public UIInput inputIp;
	public UIInput inputPort;
	public UIInput inputUrl;
	public GameObject button;

	void Start ()
	{
		UIEventListener.Get(button).onClick = onOk;
	}

	void onOk (GameObject button)
	{
		string ip = inputIp.value;
		string port = inputPort.value;
		string url = inputUrl.value;
		Demo.Lib.Define.serverIp = ip;
		// int.Parse throws on an empty or non-numeric port. The ip is already set by then, and the
		// later steps are skipped.
		Demo.Lib.Define.serverPort = int.Parse(port);
		Demo.Lib.Define.WebService = url;

		//request cpsId to server
		SdkConnect.SdkOthers.getCpsID();
		Demo.Lib.Define.loginType = "ip";
		
		this.gameObject.SetActive(false);
	}
}
