/*
 * Shows the button only when the CPS id is 86 and the special-icon status flag is true; a click
 * opens a fixed custom-scheme link.
 */
using UnityEngine;
using Demo.Common.Controller;
public class YYGiftButton : MonoBehaviour {
    void Start () {
        UIEventListener.Get(gameObject).onClick = goTo;
        if (SdkConnect.SdkOthers.getCpsID() == 86 && Handle_CMD_YY_SPECIALICON_STATUS_REP.status == true){
            this.gameObject.SetActive(true);
        } else {
            this.gameObject.SetActive(false);
        }
    }
    void goTo (GameObject button) {
        Application.OpenURL("yy://pd-[sid=1&subid=1234567890]");
    }
}
