/*
 * Shows a small tip that leads to unlocking higher cannon multiples, held in one static reference
 * together with the cannon's unlock sprite, which is shown when the tip appears and hidden
 * whenever the tip is removed.
 */
using Demo.Buyu.Model;
using Demo.Buyu.Network;
using Demo.Buyu.View;
using Demo.Common.Model;
using Demo.Common.View;
using Demo.Lib;
using UnityEngine;


/// <summary>
/// 解锁更高炮倍的小按钮
/// </summary>
public class UnlockCannonTipsPanel : MonoBehaviour
{
	public GameObject tips1;
	public GameObject tips2;
	
	private static GameObject instance;
	
	// Use this for initialization
	void Start ()
	{
		// x1000可以解锁任意炮倍数
		if (GameCommon.BulletTypeArray[User.Role.CurrBulletType]>=1000) 
		{
			// With a current bullet multiple of 1000 or more both tips are hidden, and a click
			// shows a message and sends the max-multiple request instead of opening the unlock
			// panel.
			tips1.SetActive(false);
			tips2.SetActive(false);		
		}

		UIEventListener.Get(gameObject).onClick = openJiesuo;
	}
	
	private void openJiesuo(GameObject go) 
	{
        if (GameCommon.BulletTypeArray[User.Role.CurrBulletType] < 1000) 
        {
			UnlockPaoBeishuPanel.Show(); 
		}else
		{
			MessageToast.Show ("请到大厅通过【锻造】解锁更高级炮倍", MessageToast.speed.normal, "[73BDEE]");

			// 这里要请求server，解锁玩家能使用的最高倍数。
    	    RequestSender.Send_CHANGE_CANNONBULLET_MAX_REQUEST();
		}
		// A click always removes the tip, so the static reference is cleared to let Show create it
		// again.
		Destroy (gameObject);
		instance = null;
		GameObject unlockSprite = Pao.GetRolePao ().PaoUnlockSprite;
		unlockSprite.SetActive (false);
	}
	
	/// <summary>
	/// 关闭提示
	/// </summary>
	public static void Close()
	{
		// Does nothing when the tip is not showing.
		if(instance != null) 
		{
			Destroy(instance);
			instance = null;
			GameObject unlockSprite = Pao.GetRolePao ().PaoUnlockSprite;
			unlockSprite.SetActive (false);
		}
	}

	public static bool isShowing ()
	{
		return instance != null;
	}
	
	/// <summary>
	/// 显示解锁提示
	/// </summary>
	public static void Show()
	{
		if (instance == null) 
		{
			GameObject pf = (GameObject)ResManager.getOne().Load (ResKey.Common_Widget_UnlockTipsPanel, string.Empty);
			
			Transform parent=GOManager.getOne().Get("UI Root/Resolution", string.Empty).transform;
			instance = (GameObject)Instantiate(pf);
			instance.transform.parent = parent;
			instance.transform.localPosition = Vector3.zero;
			instance.transform.localEulerAngles = Vector3.zero;
			instance.transform.localScale = Vector3.one;
			
			GameObject unlockSprite = Pao.GetRolePao ().PaoUnlockSprite;
			unlockSprite.SetActive (true);
		}   
	}


}
