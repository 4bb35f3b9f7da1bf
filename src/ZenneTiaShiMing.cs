/*
 * A panel shown only for CPS IDs 211 or 212 while the CpsShiMingRenZheng switch is on. Its button
 * opens a fixed web page through Application.OpenURL.
 */
using UnityEngine;
using SOLMEREN.UserInfo;
using SOLMEREN.Lib;

public class ZenneTiaShiMing : MonoBehaviour {
    public GameObject ButtonShiMing;
    // Use this for initialization
    void Start () {
        // Hides the panel in Start when either condition fails.
        gameObject.SetActive((SdkConnect.UNITY2SDK.instance.GetCpsID() == 211 || SdkConnect.UNITY2SDK.instance.GetCpsID() == 212) && Singleton<SwitchStatusModel>.Instance.GetSwitchStatu(SwitchType.CpsShiMingRenZheng));
        UIEventListener.Get(ButtonShiMing).onClick = OnClickButton;
	}

    private void OnEnable()
    {
    }

    void OnClickButton(GameObject btu)
    {
        string url = "https://www.realname-portal.example/service/fcm";
        Application.OpenURL(url);
    }
}
