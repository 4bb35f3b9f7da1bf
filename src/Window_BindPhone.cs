/*
 * Runs the bind-phone window: the player enters a phone number, requests a verification code, then
 * submits the number and code over HTTP GET. show creates the prefab under UI Root/Resolution on
 * first use and keeps it in the static instance, and every call raises its panel depth. The static
 * callbacks parse the JSON reply and show its msg. On a successful submit they mark the role as
 * bound and close the window through instance.
 */
using Demo.Common.View;
using LitJson;
using System;
using SOLMEREN.Lib;
using Demo.Lib;
using UnityEngine;
using Demo.Common.Model;
using Demo.Common.Network;
using EventDelegate = UIEventListener.VoidDelegate;


public class Window_BindPhone : MonoBehaviour {

    /// <summary>
    /// Holds the window's GameObject, not the component; null means show will create a new one.
    /// </summary>
    public static GameObject instance = null;

    public UIInput inputPhoneNo;
    public UIInput inputVerifyCode;
    public GameObject buttonGetCode;
    public GameObject buttonSubmit;
    public GameObject buttonClose;

    private static bool CpsIsOpenBindPhone;

    void Start () {
		UIEventListener.Get(buttonGetCode).onClick = onGetCode;
		UIEventListener.Get(buttonSubmit).onClick = onSubmit;
		if (buttonClose != null)
			UIEventListener.Get(buttonClose).onClick = onClose;
	}


	public static void show()
	{
		if (instance == null)
		{
			GameObject mObject = ResManager.getOne().Load(ResKey.Common_Window_BindingPhone, string.Empty) as GameObject;
			instance = GameObject.Instantiate<GameObject>(mObject);
			instance.transform.parent = Demo.Lib.GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
			instance.transform.localPosition = new Vector3(0, 0, 0);
			instance.transform.localEulerAngles = new Vector3(0, 0, 0);
			instance.transform.localScale = new Vector3(1, 1, 1);
		}
		// Runs on every show, even when the window already exists, so it comes to the front with a
		// fresh depth.
		instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
		instance.GetComponent<UIPanel>().sortingOrder = 400;
	}

	private void onGetCode(GameObject go)
	{
		string phoneNO = inputPhoneNo.value;
		// Only an empty number is rejected; the format is not checked before the request.
		if(phoneNO == string.Empty)
		{
			MessageToast.Show("手机号不能为空", MessageToast.speed.normal, "[73BDEE]");
			return;
		}

		// The base comes from WebViewConfig entry 12 with the phone appended as a query parameter.
		// The coroutine runs on this component, so destroying the window stops a pending request.
		string url = WebViewConfig.getUrl(12) + "&phone=" + phoneNO;
		StartCoroutine(Demo.Lib.NetUtil.HttpGet(url, getCodeCallback));
	}

	private void onSubmit(GameObject go)
	{
		string phoneNO = inputPhoneNo.value;
		string verifyCode = inputVerifyCode.value;
		if (phoneNO == string.Empty)
		{
			MessageToast.Show("手机号不能为空", MessageToast.speed.normal, "[73BDEE]");
			return;
		}
		if(verifyCode == string.Empty)
		{
			MessageToast.Show("验证码不能为空", MessageToast.speed.normal, "[73BDEE]");
			return;
		}

		string url = WebViewConfig.getUrl(13) + "&phone=" + phoneNO + "&code=" + verifyCode;
		StartCoroutine(Demo.Lib.NetUtil.HttpGet(url, submitCallback));
	}

	private void onClose(GameObject go)
	{
		// Clearing instance first lets the next show build a new window.
		instance = null;
		Destroy(gameObject);
	}

	private static void getCodeCallback(string json)
	{
		try
		{
			JsonData jd = JsonMapper.ToObject(json);
			// Success and failure both show the server's msg; only a reply that fails to parse, or
			// lacks these fields, falls through to the generic toast.
			if ((int)jd["ret"] == 0)
			{
				MessageToast.Show(jd["msg"].ToString(), MessageToast.speed.normal, "[73BDEE]");
			}
			else
			{
				MessageToast.Show(jd["msg"].ToString(), MessageToast.speed.normal, "[73BDEE]");
			}
		}
		catch (Exception e)
		{
			YLog.Error(" e " + e.Message);
			MessageToast.Show("失败，请联系管理员", MessageToast.speed.normal, "[73BDEE]");
		}
	}

	private static void submitCallback(string json)
	{
		try
		{
			JsonData jd = JsonMapper.ToObject(json);
            if ((int)jd["ret"] == 0)
			{
				MessageToast.Show(jd["msg"].ToString(), MessageToast.speed.normal, "[73BDEE]");
				// On success the role is flagged bound, the window closes, an open activities
				// board refreshes, and user info is fetched again.
				UserInfo.Role.isBindPhone = true;

				if (instance != null)
				{
					instance.GetComponent<Window_BindPhone>().onClose(null);
				}

				if (Window_ActivitiesBoardPanel.GetOne() != null)
					Window_ActivitiesBoardPanel.GetOne().Refresh();

				PackSender.GetUserInfo(true);
            }
			else
			{
				MessageToast.Show(jd["msg"].ToString(), MessageToast.speed.normal, "[73BDEE]");
			}
		}
		catch (Exception e)
		{
			YLog.Error(" e " + e.Message);
			MessageToast.Show("失败，请联系管理员", MessageToast.speed.normal, "[73BDEE]");
		}
	}

	/// <summary>
	/// A static flag that this class only stores and returns.
	/// </summary>
	public static void setCpsIsOpenBindPhone(bool bo)
	{
		CpsIsOpenBindPhone = bo;
	}

	public static bool getCpsIsOpenBindPhone()
	{
		return CpsIsOpenBindPhone;
	}
}
