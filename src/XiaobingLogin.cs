/*
 * Login panel whose Start wires three buttons. Login passes this component to
 * SdkConnect.PCSdk.Login, close calls Demo.Main.ApplicationQuit with null, and the third button
 * goes to onXieyi.
 */
using UnityEngine;
using Demo.Common.Model;
using LitJson;
using Demo.Common.Network;

public class XiaobingLogin: MonoBehaviour {
	public GameObject buttonLogin;
	public GameObject buttonClose;
    public GameObject buttonXieyi;

	void Start () 
	{
		UIEventListener.Get(buttonLogin).onClick = onLogin;
		UIEventListener.Get(buttonClose).onClick = onClose;
        UIEventListener.Get(buttonXieyi).onClick = onXieyi;
    }

	//连接SDK服务器
	private void onLogin(GameObject button)
	{
		SdkConnect.PCSdk.Login(this.gameObject.GetComponent<XiaobingLogin>());
	}

	//退出应用
	void onClose(GameObject button)
	{
		Demo.Main.ApplicationQuit (null);
	}

    void onXieyi(GameObject button)
    {
        
    }
    
}
