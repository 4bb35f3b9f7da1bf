/*
 * Shows one of three guild-safe views (a claim form, a record or rules text, or a two-line notice)
 * inside one panel kept as a static singleton. ShowUiView creates the panel through the UI manager
 * on first use, then ShowView fills the chosen view and activates only that one. For the claim
 * form, UpLingQuData starts a wait that Update counts down once per second, hiding the password
 * input until it ends. Every close button, and a sent claim, destroys the panel and clears the
 * singleton, so the next ShowUiView builds a new one.
 */
using UnityEngine;

public class GuildSafeMessagePanel : BasePanel
{
    //领取面板
    public GameObject LingQuView;
    public GameObject LingQuClose;
    public UILabel LingQuMessage;
    public UIInput LingQuPas;
    public GameObject LingQuNo;
    public GameObject LingQuYes;
    public UILabel WaiteMsg;
    /// <summary>
    /// Identifier sent along with the password when claiming; set by UpLingQuData.
    /// </summary>
    public int LingQuId = 0;
    /// <summary>
    /// Seconds left before input is allowed again; Update lowers it by one per tick.
    /// </summary>
    public float NextLingQuTime = 0;
    /// <summary>
    /// Time.time of the last tick, so Update can tell when more than a second has passed.
    /// </summary>
    private float startTime;
    private bool needUpTime = false;

    //记录面板
    public GameObject JiLuMessage;
    public GameObject JiLuMsgClose;
    public UILabel JiLuTitle;
    public UILabel FileText;
    public GameObject TextDragBox;

    //提示面板
    public GameObject TiSiMsgView;
    public GameObject TiSiMsgClose;
    public UILabel MsgLabel1;
    public UILabel MsgLabel2;

    /// <summary>
    /// Null whenever no panel is open, which makes ShowUiView create one.
    /// </summary>
    private static GuildSafeMessagePanel self = null;

    public static GuildSafeMessagePanel Init
    {
        get { return self; }
    }

    public static void ShowUiView(int type,string msg,string msg2 = "")
    {
        if (Init == null)
        {
            self = SOLMEREN.UIManager.GetInstance.PushPanel(UIPanelTypeEnum.GuildSafeMessagePanel, true, false) as GuildSafeMessagePanel;
        }
        Init.ShowView(type,msg,msg2);
    }
	// Use this for initialization
	void Start ()
	{
        AddEventListener();
	}
	
	// Update is called once per frame
	void Update () {
	    if (needUpTime)
        {
	        if (NextLingQuTime > 0)
	        {
                // Removes at most one second per frame, however long the frame was. Example: a
                // wait of 3 shows 2, then 1, and at 0 the check below clears the message in the
                // same frame.
                if (Time.time - startTime > 1f)
                {
                    startTime = Time.time;
                    NextLingQuTime--;
                    LingQuPas.gameObject.SetActive(false);
                    WaiteMsg.text = "离下次输入时间还剩"+ NextLingQuTime + "秒";
                }
                // Also ends a fractional wait such as 0.5 at once, without a tick.
                if (NextLingQuTime < 1f)
                {
                    needUpTime = false;
                    WaiteMsg.text = string.Empty;
                    LingQuPas.gameObject.SetActive(true);
                }	            
	        }
	        
	    }
	    
	}

    /// <summary>
    /// A t of zero or less shows the password input right away; otherwise the input is hidden and
    /// the countdown starts from now.
    /// </summary>
    public void UpLingQuData(int oid,float t)
    {
        LingQuId = oid;
        NextLingQuTime = t;
        needUpTime = NextLingQuTime > 0;
        LingQuPas.gameObject.SetActive(!needUpTime);
        if (needUpTime)
        {
            startTime = Time.time;
            WaiteMsg.text = "离下次输入时间还剩" + NextLingQuTime + "秒";
        }
        else
        {
            WaiteMsg.text = string.Empty;
        }

    }

    /// <summary>
    /// 显示
    /// </summary>
    /// <param name="type"> 0:领取;1:记录;2:说明;3:提示</param>
    /// <param name="msg"></param>
    public void ShowView(int type,string msg,string msg2 = "")
    {
        // An unknown type writes no text, and the SetActive calls below then hide all three views.
        switch (type)
        {
            case 0:
                LingQuMessage.text = msg;
                break;
            case 1:
                JiLuTitle.text = "我的记录";
                FileText.text = msg;
                // The height check runs 0.1 s after the record text has been set.
                Invoke("UpMsgDragBox",0.1f);
                break;
            case 2:
                JiLuTitle.text = "规则说明";
                FileText.text = msg;
                break;
            case 3:
                MsgLabel1.text = msg;
                MsgLabel2.text = msg2;
                break;

        }
        LingQuView.SetActive(type == 0);
        JiLuMessage.SetActive(type == 1 || type == 2);
        TiSiMsgView.SetActive(type == 3);
    }

    void UpMsgDragBox()
    {
        // Example: a text height of 800 shows the drag box, and 600 hides it.
        TextDragBox.SetActive((FileText.height > 630));
    }
    private void AddEventListener()
    {
        UIEventListener.Get(LingQuNo).onClick = OnViewClose;
        UIEventListener.Get(LingQuYes).onClick = OnLingQuClick;
        UIEventListener.Get(LingQuClose).onClick = OnViewClose;
        UIEventListener.Get(JiLuMsgClose).onClick = OnViewClose;
        UIEventListener.Get(TiSiMsgClose).onClick = OnViewClose;
        
    }

    void OnViewClose(GameObject obj)
    {
        // Clearing self lets the next ShowUiView create a panel instead of using the destroyed
        // one.
        Destroy(gameObject);
        self = null;
    }

    void OnLingQuClick(GameObject obj)
    {
        try
        {
            int nl = LingQuPas.value.Length;
            // Only the length is checked: 4 to 6 characters is sent, so "12345" passes while "123"
            // or "1234567" shows the toast.
            if (nl < 7 && nl > 3)
            {
                SOLMEREN.Guild.GuildNet.Instance.Send_Safe_ItemGet(LingQuId,LingQuPas.value);
                OnViewClose(null);
            }
            else
            {
                SOLMEREN.Common.View.MessageToast.Show("请输入正确的保险柜密码", SOLMEREN.Common.View.MessageToast.speed.normal);
            }

        }
        catch (System.Exception)
        {
            // On any exception the input is emptied and the same toast is shown.
            LingQuPas.value = string.Empty;
            SOLMEREN.Common.View.MessageToast.Show("请输入正确的保险柜密码", SOLMEREN.Common.View.MessageToast.speed.normal);
        }

    }
}
