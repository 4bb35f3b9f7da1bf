/*
 * Button that opens the cannon forging window and shows the sprite of the highest permanent cannon
 * the player owns. Every tenth frame it checks the player's max multiplier and removes itself once
 * that reaches the last forging config entry.
 */
using UnityEngine;
using Demo.Common.View;
using Demo.Common.Model;
using Demo.Lib;
/// <summary>
/// 锻造炮台模块
/// </summary>
public class ForgePaoButton : MonoBehaviour {

	public UISprite spritePao;
	public GameObject buttonJieSuo;
	private int maxBeishu;
	

	private int mFrame;
	
	// Use this for initialization
	void Start () {
        // The last config entry is taken as the top multiplier, so ForgePaoConfig must be
        // non-empty when Start runs.
        maxBeishu = Window_ForgePao.ForgePaoConfig[Window_ForgePao.ForgePaoConfig.Count - 1].Multiple;
        spritePao.spriteName="base_"+Demo.Common.Model.UserCannons.getMaxLevelForeverCannonId();
		UIEventListener.Get (buttonJieSuo).onClick = OnForgePaoPanel;
	}
	
	// Update is called once per frame
	void Update () {
	
		// Post-increment makes the check run on frames 0, 10, 20, and so on.
		if (mFrame++ % 10 == 0) {
			//是否达到最大倍率.达到后即隐藏之
            if (Demo.Buyu.Model.User.Role != null && UserInfo.MyCurrentMaxPaoBeishu >= maxBeishu)
            {
                Destroy(gameObject);
            }
            
		}
	}

	/// <summary>
	/// 打开锻造炮台界面.
	/// </summary>
	private void OnForgePaoPanel(GameObject go){
		Window_ForgePao.show ();	
	}
}
