/*
 * Shows the combined count of five item ids, plus a button that shows or hides every dantous
 * object together. Update recounts every 50 frames and writes the label only when the total
 * changes. A static reference set in Start lets GetOne and Hide reach the panel from elsewhere.
 */
using UnityEngine;

using Demo.Common;
using Demo.Common.Model;
using Demo.Buyu.View;
using Demo.Lib;
using Demo.Common.Network;

namespace Demo.Common.View
{
public class DanTouPanel : MonoBehaviour {

	int mFrame = 0;
	/// <summary>
	/// Starting at -1 makes the first recount always write the label, even when the total is 0.
	/// </summary>
	private int lastDanTouTotalNum = -1;

	
	public GameObject buttonToggle;
	public UILabel totalNum;
	public GameObject fxFirstTime;
	public GameObject[] dantous;
	private static DanTouPanel dantouPanel = null;
	
	private bool isShow = false;
	
	void Start () 
	{
		dantouPanel = gameObject.GetComponent<DanTouPanel>();
		UIEventListener.Get(buttonToggle).onClick = onClick;
		foreach (GameObject go in dantous)
		{
			if (go)
			    go.SetActive(false);
		}
		if (fxFirstTime)
		{
			fxFirstTime.SetActive(false);
		}
	}
	
	void Update () 
	{
		// The post-increment makes frame 0 count, then frames 50, 100, and so on.
		if(mFrame++ % 50 == 0)
		{
			int total = UserItems.GetCountById(99)+UserItems.GetCountById(100)+UserItems.GetCountById(101)+UserItems.GetCountById(102)+UserItems.GetCountById(94);
		
		    if(lastDanTouTotalNum != total)
		    {
			    lastDanTouTotalNum = total;
		        totalNum.text = total.ToString();
		    }
		}
	}
	
	void onClick(GameObject go)
	{
		GameTipsPanel.Show(10);
		if (fxFirstTime)
		{
			fxFirstTime.SetActive(false);
		}
		ToggleShow();
	}
	
	public void ShowFirstTimeFx()
	{
		if (fxFirstTime)
		{
			fxFirstTime.SetActive(true);
		}
	}
	
	void ToggleShow()
	{
		isShow = !isShow;
		foreach (GameObject go in dantous)
		{
			if (go)
			    go.SetActive(isShow);
		}
	}
	
	public static DanTouPanel GetOne()
	{
	    if(dantouPanel != null)
	        return dantouPanel.GetComponent<DanTouPanel>();
		else 
			return null;
	}
	
	
	public static void Hide()
	{
	    if(GetOne() != null)
		{
		    // Forcing isShow to true means the toggle always ends with the objects hidden,
		    // whatever state they were in.
		    GetOne().isShow = true;
		    GetOne().ToggleShow();
		}
	}
}
}
