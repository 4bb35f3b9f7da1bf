/*
 * Panel of mode buttons. Start binds each button to its handler and then calls ShowInfo, and
 * OnResume calls ShowInfo again, so button visibility is worked out afresh each time the panel
 * resumes. Each mode button asks the shared GamePuTongController to select a game server by a
 * fixed id. The close button closes the panel through UIManager.
 */
using UnityEngine;
using SOLMEREN.Common.View;

public class JingdianPanel : BasePanel
{
    public GameObject Btn_Close;

    public GameObject Btn_XinShou;
    public GameObject Btn_30;
    public GameObject Btn_300;
    public GameObject Btn_JuLong;
    public GameObject Btn_JiJia;
    public GameObject Btn_Boss;
    public GameObject Btn_LongXue;
    void Start()
    {
        UIEventListener.Get(Btn_Close).onClick = OnclickBtn_Close;
        UIEventListener.Get(Btn_XinShou).onClick = OnClickBtn_XinShou;
        UIEventListener.Get(Btn_30).onClick = OnClickBtn_30;
        UIEventListener.Get(Btn_300).onClick = OnClickBtn_300;
        UIEventListener.Get(Btn_JuLong).onClick = OnClickBtn_JuLong;
        UIEventListener.Get(Btn_JiJia).onClick = OnClickBtn_JiJia;
        UIEventListener.Get(Btn_Boss).onClick = OnClickBtn_Boss;
        UIEventListener.Get(Btn_LongXue).onClick = OnClickBtn_LongXue;

        ShowInfo();
        
    }
    /// <summary>
    /// Calls the base first, then recomputes which buttons show from the player's current cannon
    /// multiple.
    /// </summary>
    public override void OnResume()
    {
        base.OnResume();
        ShowInfo();
    }
    /// <summary>
    /// 显示信息
    /// </summary>
    public void ShowInfo()
    {
        // Every button is reset to its default before the multiple check, so a button hidden by an
        // earlier call comes back once the condition no longer holds. Btn_LongXue is hidden on
        // every call.
        Btn_XinShou.SetActive(true);
        Btn_30.SetActive(true);
        Btn_300.SetActive(true);
        Btn_JuLong.SetActive(true);
        Btn_JiJia.SetActive(true);
        Btn_Boss.SetActive(true);
        Btn_LongXue.SetActive(false);

        // The limit is strict: XinShou hides only when the current multiple is greater than scene
        // 1's EnterMaxCannon. With a limit of 100, a multiple of 100 keeps the button visible and
        // 101 hides it.
        if (Singleton<SOLMEREN.UserInfo.UserInfoMoreModel>.Instance.UserMoreInfo.CurMultiple > Singleton<SOLMEREN.Common.CfgModel>.Instance.GetCfgScene(1).EnterMaxCannon)
        {
            Btn_XinShou.SetActive(false);
        }
    }


    private void OnclickBtn_Close(GameObject go)
    {
        SOLMEREN.UIManager.GetInstance.CloseWin(this, false);
    }

    private void OnClickBtn_XinShou(GameObject go)
    {
        // Ids sent per button: XinShou 1, 30 sends 2, 300 sends 3, JiJia 4, Boss 5, JuLong 7. Each
        // handler here passes false as the second argument.
        Singleton<SOLMEREN.GameBuyu.GamePuTongController>.Instance.SendSelectGameSvr(1, false);
    }

    private void OnClickBtn_30(GameObject go)
    {
        Singleton<SOLMEREN.GameBuyu.GamePuTongController>.Instance.SendSelectGameSvr(2, false);
    }

    private void OnClickBtn_300(GameObject go)
    {
        Singleton<SOLMEREN.GameBuyu.GamePuTongController>.Instance.SendSelectGameSvr(3, false);
    }

    private void OnClickBtn_JiJia(GameObject go)
    {
        Singleton<SOLMEREN.GameBuyu.GamePuTongController>.Instance.SendSelectGameSvr(4, false);
    }

    private void OnClickBtn_Boss(GameObject go)
    {
        Singleton<SOLMEREN.GameBuyu.GamePuTongController>.Instance.SendSelectGameSvr(5, false);
    }

    public void OnClickBtn_JuLong(GameObject go)
    {
        Singleton<SOLMEREN.GameBuyu.GamePuTongController>.Instance.SendSelectGameSvr(7, false);
    }
    public void OnClickBtn_LongXue(GameObject go)
    {
        Singleton<SOLMEREN.GameBuyu.GamePuTongController>.Instance.SendSelectGameSvr(7, false);
    }

}
