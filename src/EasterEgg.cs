/*
 * Counts key releases in Update to open hidden panels. Ten releases of F1 show the ip/port panel,
 * F2 shows the GM panel, F3 shows the tools window, and F5 clears the cache. Five releases of C
 * store a channel id. Counters never expire with time. The two version labels also drive the F1
 * counter through a click sequence.
 */
using UnityEngine;

public class EasterEgg : MonoBehaviour
{

	public GameObject ipportPanel;
	public GameObject gmPanel;
	public GameObject version;
	public GameObject version2;

	private bool F1Down;
	private int F1Count = 0;

	private bool F2Down;
	private int F2Count = 0;

	private bool F3Down;
	private int F3Count = 0;

	private bool F5Down;
	private int F5Count = 0;

	private int cCount = 0;

	void Start ()
	{
		if (version != null)
		{
			// Uses += so that any click handlers already attached to the label are kept.
			UIEventListener.Get (version).onClick += verClick;
		}
		if (version2 != null)
		{
			UIEventListener.Get (version2).onClick += ver2Click;
		}
	}

	void Update ()
	{
		// F1 开启ip、port、cps输入层
		if (Input.GetKeyDown (KeyCode.F1))
		{
			F1Down = true;
		}
		if (Input.GetKeyUp (KeyCode.F1))
		{
			// Counts releases, so holding the key down adds only one.
			F1Count ++;
			int decryption = 10;
			if (F1Count >= decryption)
			{
				showIpPortCps();
				F1Count = 0;
			}
		}

		// F2 打开 GM后台
		if (Input.GetKeyDown (KeyCode.F2))
		{
			F2Down = true;
		}
		if (Input.GetKeyUp (KeyCode.F2))
		{
			F2Count ++;
			int decryption = 10;
			if (F2Count >= decryption)
			{
				gmPanel.SetActive(true);
				F2Count = 0;
			}
			F2Down = false;
		}

		// F3 打开 Toos后台
		if (Input.GetKeyDown (KeyCode.F3))
		{
			F3Down = true;
		}
		if (Input.GetKeyUp (KeyCode.F3))
		{
			F3Count ++;
			if (F3Count >= 10)
			{
				Window_GMTools.show();
				F3Count = 0;
			}
		}

		// F5 清除本地缓存
		if (Input.GetKeyDown (KeyCode.F5))
		{
			F5Down = true;
		}
		if (Input.GetKeyUp (KeyCode.F5))
		{
			F5Count ++;
			if (F5Count >= 10)
			{
				Demo.Common.View.MessageToast.Show ("小游戏缓存已清理", Demo.Common.View.MessageToast.speed.normal, "[73BDEE]");
				Caching.ClearCache();
				F5Count = 0;
			}
		}

		// c 切换渠道
		if (Input.GetKeyUp (KeyCode.C))
		{
			cCount ++;
			if (cCount >= 5)
			{
				// The value written under "defaultCpsid" is 1.
				int cpsid = 0;
				cpsid = 1;
				if (cpsid > 0)
				{
					PlayerPrefs.SetInt("defaultCpsid", cpsid);
					Demo.Common.View.MessageToast.Show ("渠道已重置:" + cpsid, Demo.Common.View.MessageToast.speed.normal, "[73BDEE]");
				}
				cCount = 0;
			}
		}
	}

	void verClick (GameObject go)
	{
		//显示版本号，点击10次弹出  IpPortCpsPanel
		SOLMEREN.Lib.YLog.Error(F1Count.ToString());
		// Clicks on version shared the counter with the F1 key. For example, count 0: three clicks
		// reach 3, and a fourth click stays at 3. A version2 click at exactly 3 jumps to 10, and
		// the next version click opens the panel and resets to 0.
		if (F1Count == 10)
		{
			showIpPortCps();
			F1Count = 0;
		}
		else if (F1Count >= 3)
		{
			// Any count above 3, for example 7 from F1 releases, is pulled back to 3.
			F1Count = 3;
		}
		else
		{
			F1Count ++;
		}
	}

	void ver2Click (GameObject go)
	{
		if (F1Count == 3)
		{
			F1Count = 10;
		}
		else
		{
			// A version2 click at any count other than 3 restarts the sequence from 0.
			F1Count = 0;
		}
	}

	public void showIpPortCps()
	{
		ipportPanel.SetActive(true);
	}
}
