/*
 * Wires this button's click to open the VIP cannon-change panel and then hide the player's cannon
 * menu, unless the newbie-guide check stops it first.
 */
using UnityEngine;
using Demo.Lib;
/// <summary>
/// 换炮按钮.
/// </summary>
public class ChangePaoButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		UIEventListener.Get (gameObject).onClick = OnOpenPanel;
	}
	
	private void OnOpenPanel(GameObject go){
        if (Demo.Buyu.View.NewbieGuide.newbieTips())
        {
            return;
        }
            
        PaoChange.Show(global::PaoChange.PaoType.vipPao);//显示换炮面板(VIP炮)
		Demo.Buyu.View.Pao.GetRolePao().HidePaoMenu();
	}
}
