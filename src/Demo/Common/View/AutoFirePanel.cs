/*
 * Wires an in-scene button to an auto-fire toggle. Unless the newbie guide blocks it, the toggle
 * hides the player's cannon menu and reports the press through UserCommitBtn with the value 1.
 */
using Demo.Buyu.View;
using Demo.Lib;
using UnityEngine;
using Demo.Common.Network;

/**************************************
 * 文件名    : AutoFirePanel.cs
 * 编写时间  : 2016-6-20
 * 概要      : 主界面内嵌场景自动发子弹面板
 ***************************************/
namespace Demo.Common.View
{
    public class AutoFirePanel : MonoBehaviour
    {
        public GameObject buttonAutoFire;
        public UILabel label;
        public bool isAuto;
        void Start()
        {
            // Assigning with = replaces any handler already on the button instead of adding one.
            UIEventListener.Get(buttonAutoFire).onClick = (UIEventListener.VoidDelegate)ToggleAutoFire;
        }

        public static void ToggleAutoFire(GameObject go)
        {
            if (Demo.Buyu.View.NewbieGuide.newbieTips()) 
            {
                return ;
            }
            Pao.GetRolePao().HidePaoMenu();
            
			UserCommitBtn.CommitCheckBtn(CommitButtonType.AutoFireBtn, 1);
        }
        void Update()
        {
        }
    }
}
