/*
 * Keeps the auto-fire button's sprite in step with the shared MousePos.autoFire flag. Start turns
 * auto-fire off and wires the click, and Update swaps the sprite only when the flag differs from
 * the cached isAuto.
 */
using Demo.Buyu.View;
using Demo.Lib;
using UnityEngine;
namespace Demo.PaTa.View
{

public class AutoFirePanel : MonoBehaviour
{
	public GameObject buttonAutoFire;
	public UILabel label;
    public bool isAuto;

    // Use this for initialization
    void Start ()
    {
        UIEventListener.Get(buttonAutoFire).onClick = ToggleAutoFire;

        MousePos.autoFire = false;
    }



    public static void ToggleAutoFire(GameObject go)
    {
    }

    void Update()
    {
        if (isAuto != MousePos.autoFire)
        {
            isAuto = MousePos.autoFire;
            if (isAuto)
            {
                // While auto-fire is on, the button shows the manual sprite, and the auto sprite
                // otherwise.
                buttonAutoFire.GetComponent<UISprite>().spriteName = "anniu-shoudong";
            }
            else
            {
                buttonAutoFire.GetComponent<UISprite>().spriteName = "anniu-zidong";
            }
            
        }
    }
}




}
