/*
 * Routes clicks on this object through UIEventListener to its DuiHuaFei handler.
 */
using Demo;
using Demo.Buyu.Network;
using UnityEngine;


public class DuiHuaFeiButton : MonoBehaviour
{
    void Start()
    {
        UIEventListener.Get(this.gameObject).onClick = this.DuiHuaFei;
    }

    void DuiHuaFei(GameObject button)
    {
    }
}
