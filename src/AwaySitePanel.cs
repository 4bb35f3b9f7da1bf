/// <summary>
/// Code desc:填写奖品地址
/// </summary>
using SOLMEREN;
using SOLMEREN.Activity;
using SOLMEREN.Common.View;
using SOLMEREN.DouEBa;
using System;
using UnityEngine;


/// <summary>
/// Address form with six text inputs. Show fills the inputs from the stored address, and the save
/// button sends them back as one string.
/// </summary>
public class AwaySitePanel : BasePanel
{
    public GameObject BtnClose;
    public GameObject BtnSave;

    public UIInput Name;
    public UIInput Numer;
    public UIInput Sheng;
    public UIInput Shi;
    public UIInput Qu;
    public UIInput Site;

    /// <summary>
    /// Set on every Show, so a Show without an argument clears any earlier callback. On save, the
    /// panel closes itself only when this is non-null.
    /// </summary>
    public Action SaveCallBack;
    

    void Start()
    {
        UIEventListener.Get(BtnClose).onClick = OnClose;
        UIEventListener.Get(BtnSave).onClick = OnSaveClick;
    }

    public void Show(Action callBack = null)
    {
        SaveCallBack = callBack;
        this.gameObject.SetActive(true);

        // Array elements map by index to Name, Numer, Sheng, Shi, Qu, Site. An input whose index
        // is past the array end is set to null. For example, a 3-element array fills Name, Numer
        // and Sheng and clears the other three.
        string[] s = DouEBaController.Instance.model.GetAwaySite();
        for (int i = 0; i < 6; i++)
        {
            switch (i)
            {
                case 0:
                        Name.value = (0 < s.Length) ? s[0] : null;
                    break;
                case 1:
                        Numer.value = (1 < s.Length) ? s[1] : null;
                    break;
                case 2:
                        Sheng.value = (2 < s.Length) ? s[2] : null;
                    break;
                case 3:
                        Shi.value = (3 < s.Length) ? s[3] : null;
                    break;
                case 4:
                        Qu.value = (4 < s.Length) ? s[4] : null;
                    break;
                case 5:
                        Site.value = (5 < s.Length) ? s[5] : null;
                    break;
            }
        }
    }

    void OnClose(GameObject go)
    {
        this.gameObject.SetActive(false);
    }

    void OnSaveClick(GameObject go)
    {
        // Joins the six values with '|' in the fixed order name, number, Sheng, Shi, Qu, Site.
        string info = Name.value + '|' + Numer.value + '|' + Sheng.value + '|' + Shi.value + '|' + Qu.value + '|' + Site.value;

        // The only validation is on the number field. It must be non-empty and at least 11
        // characters; otherwise a toast is shown and nothing is sent.
        if (Numer.value == string.Empty || Numer.value.Length < 11)
        {
            MessageToast.Show("请把手机号填写完整", MessageToast.speed.normal, "FFFFFF");
            return;             
        }

        // Sends the SUBMITINFO operation to the activity id found for the DOU_E_BA type.
        SOLMEREN.Activity.ActivityNet.Instance.Send_Activity_UserOperation(ActivityBaseModel.Instance.GetIdByType(ActivityConst.Type.DOU_E_BA), (int)ActivityBaseController.UserOperationIndex.SUBMITINFO, info);

        // Without a callback the info is still sent, but the panel stays open.
        if (SaveCallBack != null)
        {
            SaveCallBack();
            this.gameObject.SetActive(false);
        }    
    }
          
}
