/*
 * Shows a lucky-bag offer with a countdown, shared through statics. setAllowBuyTime turns a
 * remaining time in seconds into an absolute deadline in DateTime ticks. checkAllowBuyTime derives
 * isShow from that deadline, and once it has passed it hides a menu entry and closes the window.
 * Show waits while the newbie guide is active and retries a few times if the goods are not loaded,
 * then creates the window once and fills it from the goods' item list. The open and close sounds
 * play only once per role, tracked by PlayerPrefs keys that include the role id.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.View;
using DevelopEngine;
using System.Collections.Generic;
using Demo.Common.Model;
using System;
using Demo.Buyu.View;
using Demo.Lib;
using SdkConnect;
using Demo.Buyu.Network;

public class Window_bydjsLuckyBagPanel : MonoBehaviour
{

	public GameObject CloseBtn;
	public GameObject getBtn;
	public GameObject[] icon;
	public GameObject[] iconNum;
	public GameObject Time1;
	public GameObject Time2;  
	
	/// <summary>
	/// An absolute deadline in DateTime ticks. One second is 10,000,000 ticks.
	/// </summary>
	public static long allowBuyTime;
	public static bool isShow;
	int frame;	
	
	MallConfig temp;
	
	// Use this for initialization
	void Start () {
		UIEventListener.Get(CloseBtn).onClick = Close;
		UIEventListener.Get(getBtn).onClick = onGet;
		// The flag is stored per role id, so each role hears the open sound once.
		int open = PlayerPrefs.GetInt ("PlayerPlayXingYunFuDaiOpen" + UserInfo.Role.Id, 0);
		if (open == 0) {
			SoundCommon.PlayFuDaiOpen ();
			PlayerPrefs.SetInt ("PlayerPlayXingYunFuDaiOpen" + UserInfo.Role.Id, 1);
		}
		showTime();
    }
	
	// Update is called once per frame
	void Update () {
		frame ++;
	    // Only every tenth frame redraws the countdown.
	    if (frame % 10 == 0) {
			showTime();
		}
	}

	/// <summary>
	/// Counts Show's retries while the goods are missing. It is static and never reset here.
	/// </summary>
	static int reTryTime;
	void showTime()
	{
		if (allowBuyTime > DateTime.Now.Ticks)
		{
			// For example, 90 seconds left shows "1" and "30". Once the deadline passes, the else
			// branch closes the window.
			int timeForSecond = (int)Mathf.Max(0 , (allowBuyTime - DateTime.Now.Ticks)/10000000);
			Time1.GetComponent<UILabel>().text = (timeForSecond/60).ToString();
			Time2.GetComponent<UILabel>().text = (timeForSecond%60).ToString().PadLeft(2,'0');
        }
		else
		{
			checkAllowBuyTime();
        }
    }

    public static void setAllowBuyTime(long time)
	{
		// A time of 0 sets the deadline to now, which checkAllowBuyTime treats as expired. A
		// negative time sets a past deadline and only closes. A positive time also opens the
		// window.
		allowBuyTime = DateTime.Now.Ticks + time * 10000000;

		checkAllowBuyTime ();

		if (time == 0) {
		    // After the offer ends, this requests the user's multiple. The max cannon request
		    // follows after a 0.1 delay.
		    PackSender.Send_CMD_GET_USERMULTIPLE_REQ ();
			//刷新一下最大炮倍数
			//防止下线后缓存清掉获取不到这个值。
			GlobalTaskQueue.AddTask(delegate 
			{
				RequestSender.Send_CHANGE_CANNONBULLET_MAX_REQUEST();
			}, 0.1f);
		}
		else if (time > 0) 
		{
			Show ();
		}
	}

	public static void checkAllowBuyTime()
	{
		// Called both when the deadline is set and on each countdown redraw. Closing here destroys
		// the window, which stops its own Update.
		if (allowBuyTime > DateTime.Now.Ticks) 
		{
			isShow = true;
		}
		else
		{
			isShow = false;
			if (ProcMenuListBg_TeHuiIcon.Instance) 
			{
				// Menu entry 3 is reset with false once the deadline has passed.
				ProcMenuListBg_TeHuiIcon.Instance.ReSetMenuList (3 , false);
			}
			if(instance != null)
			{
				GetOne().Close(null);
			}
		}
	}

	public static GameObject instance = null;
    public static Window_bydjsLuckyBagPanel GetOne()
	{
		if(instance == null)
		{
			return null;
		}
		return instance.GetComponent<Window_bydjsLuckyBagPanel>();
    }
	
	public static void Show()
	{
		// While the newbie guide is active, Show re-queues itself with a delay of 60 and returns.
		if (NewbieGuide.GetNewbieState ())
		{
			GlobalTaskQueue.AddTask (delegate {
				Show();
			},60);
			return;
		}

		MallConfig temp ;
		
		if ( Window_Mall.isWithYuanBao(SdkOthers.ChargeType ()) ) 
		{
			temp = Demo.Common.Model.MallGoods.getMallGoodsById(49);
		}
		else
		{
			temp = Demo.Common.Model.MallGoods.getMallGoodsById(50);
		}

		// A goodsId of 0 schedules another Show after 2.0 while reTryTime is 0 to 3. That gives
		// four retries, and a fifth call with goodsId still 0 gives up.
		if (temp.goodsId == 0) {
			if(reTryTime > 3)
				return;
			GlobalTaskQueue.AddTask (delegate {
				Show();
			},2.0f);
			reTryTime ++;
			return;
		}

		if(instance == null)
		{
			GameObject bg = (GameObject)ResManager.getOne().Load(ResKey.Common_Window_bydjsLuckyBagPanel, string.Empty);
			instance = (GameObject)GameObject.Instantiate(bg);
			instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
			instance.transform.localPosition = Vector3.zero;
		    instance.transform.localScale	 = Vector3.one;
			instance.transform.localEulerAngles = Vector3.zero;
			instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
			instance.GetComponent<UIPanel>().sortingOrder = 400;
        }

		GetOne().ShowContent();
    }

    /// <summary>
    /// Needs at least three entries in the goods detail, three icons and five iconNum objects. Each
    /// item label joins its name and count with NGUI colour tags.
    /// </summary>
    public void ShowContent()
	{
		// 默认
		if (Window_Mall.isWithYuanBao (SdkOthers.ChargeType ())) 
		{
			temp = Demo.Common.Model.MallGoods.getMallGoodsById(49);
		}
		else
		{
			temp = Demo.Common.Model.MallGoods.getMallGoodsById(50);
		}

		List<CommonItemNum> itemList = ArrayUtil.GetItemList (temp.detail);
		
		ItemInfo iteminfo = Items.getItemById (itemList [0].itemId);
		
		ItemInfo iteminfo1 = Items.getItemById (itemList [1].itemId);
		
		ItemInfo iteminfo2 = Items.getItemById (itemList [2].itemId);
		
		icon [0].GetComponent<UISprite> ().spriteName = iteminfo.ImgID .ToString();
		
		icon [1].GetComponent<UISprite> ().spriteName = iteminfo1.ImgID .ToString();
		
		icon [2].GetComponent<UISprite> ().spriteName = iteminfo2.ImgID.ToString ();
		
		
		iconNum [0].GetComponent<UILabel> ().text = "[FCFFE0FF]" + iteminfo.Name + "[-] [F5FF59FF]x " + itemList [0].itemNum + "[-]";
		
		iconNum [1].GetComponent<UILabel> ().text = "[FCFFE0FF]" + iteminfo1.Name + "[-] [F5FF59FF]x " + itemList [1].itemNum + "[-]";
		
		iconNum [2].GetComponent<UILabel> ().text = "[FCFFE0FF]" + iteminfo2.Name + "[-] [F5FF59FF]x " + itemList [2].itemNum + "[-]";
		// 默认
		if (Window_Mall.isWithYuanBao (SdkOthers.ChargeType ())) 
		{
			iconNum [3].transform.Find ("FourNum").GetComponent<UILabel> ().text =  (temp.costNum/10).ToString();

			// Both the current price and the original price from hotType are divided by 10 with
			// integer division on this branch.
			iconNum [4].GetComponent<UILabel> ().text = "福袋原价：" + temp.hotType /10 + "元";
		}
		else
		{
			iconNum [3].transform.Find ("FourNum").GetComponent<UILabel> ().text =  temp.costNum.ToString();

			iconNum [4].GetComponent<UILabel> ().text = "福袋原价：" + temp.hotType   + "元";
		}

    }
	
	void Close(GameObject go)
	{
		// The close sound is also played only once per role, tracked by a separate PlayerPrefs
		// key.
		int open = PlayerPrefs.GetInt ("PlayerPlayXingYunFuDaiClose" + UserInfo.Role.Id, 0);
		if (open == 0) {
			SoundCommon.PlayFuDaiClose ();
			PlayerPrefs.SetInt ("PlayerPlayXingYunFuDaiClose" + UserInfo.Role.Id, 1);
		}
		instance = null;
		GameObject.Destroy(gameObject);
    }
	
	void onGet(GameObject go)
	{
		Window_Mall.openMall (temp, 1);
	}
	
} 
