using SOLMEREN;
using SOLMEREN.Common.View;
using SOLMEREN.GameBuyu;
using UnityEngine;

/// <summary>
/// Password room dialog: with no table selected it creates a room (name and password), otherwise
/// it enters the selected table with the password typed.
/// </summary>
public class RoomCreatePwdPanel : BasePanel
{
    public GameObject BtnClose;
    public GameObject BtnConfirm;
    public UIInput InputName;
    public UIInput InputPwd;

    void Start()
    {
        UIEventListener.Get(BtnClose).onClick = go => UIManager.GetInstance.CloseWin(this);
        UIEventListener.Get(BtnConfirm).onClick = OnConfirm;
        InputName.gameObject.SetActive(Singleton<RoomCreateModel>.Instance.selectPwdTableId == 0);
    }

    private void OnConfirm(GameObject go)
    {
        string pwd = InputPwd.value.Trim();
        if (pwd == string.Empty)
        {
            MessageToast.Show("请输入密码");
            return;
        }
        int tableId = Singleton<RoomCreateModel>.Instance.selectPwdTableId;
        if (tableId == 0)
        {
            Singleton<RoomCreateNet>.Instance.CreatePwdTableReq(InputName.value.Trim(), pwd);
        }
        else
        {
            Singleton<GamePuTongNet>.Instance.SendSelectTable(tableId, pwd);
        }
    }

    public override void OnExit()
    {
        Singleton<RoomCreateController>.Instance.CancelPanelPwd();
    }
}
