/*
 * Rename panel with two forms: one takes a name and a password typed twice, the other takes only a
 * name; the channel ID picks the form when the panel is shown. Each submit validates its input,
 * writes into a static request object stored earlier through setNickPSW or setNickPSW2, and sends
 * it with PackSender.SendChangeNick. The panel stays open after submitting. The static instance
 * tracks the open panel, and both the instance Close(GameObject) and the static Close() destroy it
 * and clear the field.
 */
using UnityEngine;
using Demo.Common.Network;
using Demo.Net;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.View;

public class Window_ChangeNick : MonoBehaviour {
	public static GameObject instance = null;
    public GameObject SubmitBtn;
	public GameObject closeBtn;
    public GameObject tips;
    public GameObject InputUserName;
	public GameObject InputPWD;
    public GameObject InputPWD2;
    public GameObject content;
    public GameObject content2;
    public GameObject SubmitBtn2;
    public GameObject InputUserName2;

    void Start ()
    {
        UIEventListener.Get(SubmitBtn).onClick = OnSubmit;
        UIEventListener.Get(SubmitBtn2).onClick = OnSubmit2;
		UIEventListener.Get(closeBtn).onClick = Close;
    }


    /**
        * 显示改名面板
        */
    public static void show(GameObject go = null)
    {
        // An optional parent may be given; without one the panel goes under the UI root.
        if (instance == null)
        {
            GameObject asset = ResManager.getOne().Load(ResKey.Common_Window_ChangeNickPanel) as GameObject;
            instance = GameObject.Instantiate(asset);
            if (go == null) {
                go = GOManager.getOne().Get("UI Root/Resolution");
            }
            instance.transform.parent = go.transform;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero;
        }
        // Depth and sorting order are reassigned on every call.
        instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
        instance.GetComponent<UIPanel>().sortingOrder = 400;


        if(SdkConnect.SdkLogin.needSdkLogin()==SdkApi.SDKCODE.cp || SdkConnect.SdkLogin.needSdkLogin() == SdkApi.SDKCODE.both )
        {
            instance.GetComponent<Window_ChangeNick>().tips.SetActive(true);
        }
        else
        {
            instance.GetComponent<Window_ChangeNick>().tips.SetActive(true);
        }
       

        // This check sets the final state of tips: hidden for one SDK platform string, shown
        // otherwise.
        if(SdkConnect.SdkOthers.getsdkSP()=="vivo")
        {
            instance.GetComponent<Window_ChangeNick>().tips.SetActive(false);
        }
        else
        {
            instance.GetComponent<Window_ChangeNick>().tips.SetActive(true);
        }
        
        // Channel 86 gets the name-only form (content2); every other channel gets the
        // name-and-password form.
        if(SdkConnect.SdkOthers.getCpsID()==86)
        {
            instance.GetComponent<Window_ChangeNick>().content.SetActive(false);
            instance.GetComponent<Window_ChangeNick>().content2.SetActive(true);
        }
        else
        {
            instance.GetComponent<Window_ChangeNick>().content.SetActive(true);
            instance.GetComponent<Window_ChangeNick>().content2.SetActive(false);
        }

		// When renaming is mandatory the close button is hidden, so the panel can only be left by
		// submitting.
		if (SdkConnect.SdkOthers.isMustRename()) {
			instance.GetComponent<Window_ChangeNick>().closeBtn.SetActive(false);
		}
    }


    public void OnSubmit(GameObject button)
    {
		string username = InputUserName.GetComponent<UIInput>().value;
		string password = InputPWD.GetComponent<UIInput>().value;
        string password2 = InputPWD2.GetComponent<UIInput>().value;

        // Accepts 1 to 11 characters, so an empty name or a 12-character name is rejected with a
        // toast.
        if (username.Length < 1 || username.Length > 11)
        {
            MessageToast.Show("用户名长度应该在1-11之间", MessageToast.speed.normal, "[73BDEE]");
            return;
        }
        // Password must be 6 to 11 characters, e.g. a 5-character password is rejected.
        if (password.Length < 6 || password.Length >11)
        {
            MessageToast.Show("密码长度应该在6-11之间", MessageToast.speed.normal, "[73BDEE]");
            return;
        }
        if (password != password2)
        {
            MessageToast.Show("两次输入密码不一样", MessageToast.speed.normal, "[73BDEE]");
            return;
        }

        // Writes into the shared static object set through setNickPSW before sending it.
        data.nick = username;
        data.PSW = password;
        PackSender.SendChangeNick(data);

    }

    public void OnSubmit2(GameObject button)
    {
        string username = InputUserName2.GetComponent<UIInput>().value;
        if (username.Length < 1 || username.Length > 11)
        {
            MessageToast.Show("用户名长度应该在1-11之间", MessageToast.speed.normal, "[73BDEE]");
            return;
        }
        // Writes into the object set through setNickPSW2; the password fields play no part in this
        // form.
        data2.nick = username;
        PackSender.SendChangeNick(data2);
    }


    /**
    * 关闭面板
    */
    void Close(GameObject go)
    {
        instance = null;
        Destroy(gameObject);
    }

    /// <summary>
    /// Request object kept across panels and filled on the password form's submit.
    /// </summary>
    static SUpdate_Nick_PSW data;

    public static void setNickPSW(SUpdate_Nick_PSW dataTmp)
    {
        data = dataTmp;
    }

    public static SUpdate_Nick_PSW getNickPSW()
    {
        return data;
    }

    static SUpdate_Nick data2;

    public static void setNickPSW2(SUpdate_Nick dataTmp)
    {
        data2 = dataTmp;
    }

    public static SUpdate_Nick getNickPSW2()
    {
        return data2;
    }

    /// <summary>
    /// Does nothing when no panel is open; otherwise destroys it and clears the field, so other
    /// code can close the panel without a reference.
    /// </summary>
    public static void Close()
    {
        if (instance != null)
        {
            GameObject.Destroy(instance);
            instance = null;
        }
    }

}
