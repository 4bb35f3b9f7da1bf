/*
 * Shows one card entry with a title and a code. Clicking the copy button sends the stored code to
 * the mail panel given to UpView. UpView must therefore run before any click, because the click
 * handler uses that stored panel.
 */
using UnityEngine;
using Msg;

public class MailCardItem : MonoBehaviour {

    public UILabel TitleName;
    public UILabel DuiHuaCode;
    public GameObject BtnCopy;
    SOLMEREN.Mail.Window_MailPanel parentPanel;

    string codeData = string.Empty;
	// Use this for initialization
	void Start () {
        UIEventListener.Get(BtnCopy).onClick = OnCopyClick;
	}

    /// <summary>
    /// 更新显示
    /// </summary>
    /// <param name="title"></param>
    /// <param name="code"></param>
    public void UpView(SOLMEREN.Mail.Window_MailPanel parent, string title, string code)
    {
        parentPanel = parent;
        TitleName.text = title + "元京东卡";
        codeData = code;
        DuiHuaCode.text = code;
    }

    private void OnCopyClick(GameObject obj)
    {
        parentPanel.OnCopyMailString(codeData);
    }
}
