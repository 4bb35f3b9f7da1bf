/*
 * Panel with three buttons, all wired in Start. The close button closes this panel through
 * UIManager. The DaJiangSai button opens DaJiangSaiPanel through UIManager.PushPanel. The LongGong
 * button only shows a white toast message.
 */
using UnityEngine;

public class JingJiChangPanel : BasePanel {

    public GameObject Btn_DaJiangSai;
    public GameObject Btn_LongGong;
    public GameObject Btn_Close;

    void Start()
    {
        UIEventListener.Get(Btn_Close).onClick = delegate (GameObject go)
        {
            SOLMEREN.UIManager.GetInstance.CloseWin(this, false);
        };
        UIEventListener.Get(Btn_DaJiangSai).onClick = OnclickBtn_DaJiangSai;
        UIEventListener.Get(Btn_LongGong).onClick = OnclickBtn_LongGong;
    }

    private void OnclickBtn_LongGong(GameObject go)
    {
        SOLMEREN.Common.View.MessageToast.Show("还没做呢！", SOLMEREN.Common.View.MessageToast.speed.normal, "FFFFFF");
    }

    private void OnclickBtn_DaJiangSai(GameObject go)
    {
        SOLMEREN.UIManager.GetInstance.PushPanel(UIPanelTypeEnum.DaJiangSaiPanel, true, false);
    }
}
