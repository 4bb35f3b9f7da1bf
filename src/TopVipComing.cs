/*
 * Shows a VIP entrance banner for players of level 6 and above during fishing play. Show filters
 * by game mode, level, time since the scene began, and a per-user cooldown, then creates one
 * shared instance under the Water node and calls init. init picks the animation for the level,
 * fills in the nickname, hides the info after that animation's duration, and clears the instance
 * after 5 s. A call made while a banner is up is retried 5 s later.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class TopVipComing : MonoBehaviour
{

	public GameObject[] vipAnimations;
	/// <summary>
	/// One duration per animation, indexed like vipAnimations.
	/// </summary>
	float[] animateTime = new float[] {
		3f,
		2.5f,	
		3,	
		3.4f,	
		3.53f,	
	};
	int vipLv;
	string userNick;

	void init ()
	{
		foreach (var i in vipAnimations) {
			i.SetActive (false);
		}
		
		// Level 6 maps to index 0 (3 s); level 9 maps to index 3 (3.4 s).
		var index = Mathf.Max (0, vipLv - 6);
		vipAnimations [index].SetActive (true);	

		vipAnimations [index].transform.Find ("Info/LabelUserNick").GetComponent<UILabel> ().text = userNick ;
		
		Demo.Lib.GlobalTaskQueue.AddTask (() => {
			vipAnimations [vipLv - 6].transform.Find ("Info").gameObject.SetActive (false);		
		}, animateTime [index]);
		
		Demo.Lib.GlobalTaskQueue.AddTask (() => {
			Clear ();
		}, 5f);
	}

	public static void Clear ()	
	{
		Destroy (instance);
		instance = null;	
	}
	public static Dictionary<uint,long> userShowedMap=new Dictionary<uint, long>();
	/// <summary>
	/// Returns true and records the time when the user has not been shown within the last
	/// 3,000,000,000 ticks, which at 100 ns per tick is 300 s. User id 0 is never throttled or
	/// recorded.
	/// </summary>
	public static bool canShow(uint userId)
	{
		if(userId==0)return true;
		var currentTicks=DateTime.Now.Ticks;
		if(userShowedMap.ContainsKey(userId))
		{
			if(currentTicks-userShowedMap[userId] > 3000000000)
			{
				userShowedMap[userId]=currentTicks;
				return true;
			}
			return false;
		}
		userShowedMap[userId]=currentTicks;
		return true;
		
	}
	static GameObject instance = null;
	
	public static void Show (int vipLv, string userNick,uint userId=0)
	{
		if (Demo.Common.Model.Game.GetOne ().isPlayingDaJiangType () || Demo.Common.Model.Game.GetOne ().isPlayingDuiKangJinBiType ()) {
			return;
		}
		if (vipLv < 6) {
			return;
		}
		if (!Demo.Main.IsBuyuGaming ()) 
		{
			return;
		}
		if (Demo.Buyu.View.Scene.getPastTime () < 2) 
		{
			return;
		}
		// The cooldown is checked and stamped only when no banner is up. A retry queued below
		// checks it again when it fires.
		if(instance == null && !canShow(userId))
		{
			return;
		}
		if (instance == null) {
			
			var fishGo = Demo.Lib.ResManager.getOne ().Load (Demo.Lib.ResKey.Buyu_FX_TopVipComing, string.Empty) as GameObject;	
			instance = GameObject.Instantiate (fishGo) as GameObject;
			instance.transform.parent = Demo.Lib.GOManager.getOne ().Get ("UI Root/Resolution/3DGameObject/Water", string.Empty, true).transform;
			
			instance.transform.localPosition = new Vector3 (960, 540, 0f);
			instance.transform.localScale = Vector3.one;
			instance.transform.localEulerAngles = Vector3.zero;
			
			instance.GetComponent<TopVipComing> ().vipLv = vipLv;
			instance.GetComponent<TopVipComing> ().userNick = userNick;
		} else {
			// Retried after the same 5 s delay that init uses for Clear.
			Demo.Lib.GlobalTaskQueue.AddTask (() => {
				TopVipComing.Show (vipLv, userNick,userId);						
			}, 5f);
			return;
		}
		instance.GetComponent<TopVipComing> ().init ();
		
	}
	
	public static bool isShowing ()
	{
		return instance != null && instance.activeSelf;
	}
}
