/*
 * Free-gold button that starts hidden and records the current time in Window_Chat.comingTime. On
 * click it opens the activities board, unless the newbie-guide check stops it.
 */
using UnityEngine;
using Demo.Common.View;
using System;
/// <summary>
/// 免费金币按钮.
/// </summary>
public class MianFeiJinBiButton : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
        gameObject.SetActive(false);
        Window_Chat.comingTime = System.DateTime.Now;
        UIEventListener.Get(gameObject).onClick = OnOpenPanel;
	}
	
	void OnOpenPanel(GameObject go){
        if (Demo.Buyu.View.NewbieGuide.newbieTips())
        {
            return;
        }

        Window_ActivitiesBoardPanel.Show(ActivityType.none);
    }
	
}
