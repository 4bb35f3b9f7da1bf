/*
 * Makes this object a button that opens FennoVelShouJi only when the SDK's CPS ID is 136 or 172;
 * for any other ID it is deactivated at start.
 */
using UnityEngine;

public class FennoVelWangBa : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        if (SdkConnect.SdkOthers.getCpsID() != 136 && SdkConnect.SdkOthers.getCpsID() != 172)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        UIEventListener.Get(gameObject).onClick = OnFennoVelWangBa;
    }

    private void OnFennoVelWangBa(GameObject but)
    {
        FennoVelShouJi.Show();
    }
}
