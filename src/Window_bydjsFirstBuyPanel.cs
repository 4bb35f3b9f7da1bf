/*
 * Shows a one-off purchase offer with a countdown, as a single window kept in a static field. Show
 * does nothing unless Window_FirstRecharge.hasFirstRecharge is true. Otherwise it creates the
 * window once and picks the goods by charge type. The countdown redraws every tenth frame from a
 * deadline held by FirstCharge7DayData. The "get" button opens the mall on the chosen goods.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.View;
using DevelopEngine;
using SdkConnect;

public class Window_bydjsFirstBuyPanel : MonoBehaviour
{

	public GameObject CloseBtn;
	public GameObject getBtn;
	public GameObject price;
	public GameObject Time1;
	public GameObject Time2;    
	
	int frame;
	/// <summary>
	/// Replaced by ShowContent, and passed to the mall when "get" is pressed.
	/// </summary>
	MallConfig temp = new MallConfig ();
	
	// Use this for initialization
	void Start () {
		UIEventListener.Get(CloseBtn).onClick = onClose;
        UIEventListener.Get(getBtn).onClick = onGet;
        showTime();
    }
	
	// Update is called once per frame
	void Update () {
		frame ++;
		// Redraws only on every tenth frame.
		if(frame % 10 == 0)
		{
			showTime();
		}
	}

	void showTime()
	{
		// The minutes label is not capped at 59. For example, 125 seconds shows "2" and "05", and
		// 3725 seconds shows "62" and "05". A past deadline leaves both labels as they were.
		System.TimeSpan time = FirstCharge7DayData.Instance.DaFanLiBuyDeadLineTime - System.DateTime.Now;

		if(time.TotalSeconds >= 0)
		{
			Time1.GetComponent<UILabel>().text = ((int)time.TotalSeconds / 60).ToString();
			Time2.GetComponent<UILabel>().text = ((int)time.TotalSeconds % 60).ToString().PadLeft(2,'0');
		}
    }
	
	public static GameObject instance = null;
    public static Window_bydjsFirstBuyPanel GetOne()
	{
		if(instance == null)
		{
			return null;
		}
		return instance.GetComponent<Window_bydjsFirstBuyPanel>();
    }
	
	public static void Show()
	{
        if (!Window_FirstRecharge.hasFirstRecharge)
        {
            return;
        }
		if(instance == null)
		{
			GameObject bg = (GameObject)ResManager.getOne().Load(ResKey.Common_Window_bydjsFirstBuyPanel, string.Empty);
			instance = (GameObject)GameObject.Instantiate(bg);
			instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
			instance.transform.localPosition = Vector3.zero;
		    instance.transform.localScale	 = Vector3.one;
			instance.transform.localEulerAngles = Vector3.zero;
			// Depth and sorting order are set only when the window is first created, not on a
			// repeated Show.
			instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth();
			instance.GetComponent<UIPanel>().sortingOrder = 400;
        }

		GetOne().ShowContent();
    }

    public void ShowContent()
	{
		// 默认
		if (Window_Mall.isWithYuanBao (SdkOthers.ChargeType ())) 
		{
			temp = Demo.Common.Model.MallGoods.getMallGoodsById(58);
		}
		else
		{
			temp = Demo.Common.Model.MallGoods.getMallGoodsById(57);
		}

		if (Window_Mall.isWithYuanBao (SdkOthers.ChargeType ())) {
			// Integer division drops the remainder, so a costNum of 65 shows "6元".
			price.GetComponent<UILabel>().text = temp.costNum / 10 + "元";
		} else {
			price.GetComponent<UILabel>().text = temp.costNum + "元宝";
		}
    }
	
	void Close(GameObject go)
	{
		instance = null;
		GameObject.Destroy(gameObject);
    }
	
	public static void OnClose()
	{
		if(instance != null)
		{
			GetOne().Close(null);
		}
	}
	
	void onGet(GameObject go)
	{
		Window_Mall.openMall (temp, 1);
	}
	
	void onGiveUp(GameObject go)
    {
		// Passes Close as the confirm callback, so confirming destroys the window.
		MessageBox.Show("提示", "确定放弃吗？放弃后将无法拥有该福利了！",3,"返回",null,null,"确认",new UIEventListener.VoidDelegate(this.Close),null);
    }
	
	void onClose(GameObject go)
	{
		instance = null;
		GameObject.Destroy(gameObject);
    }
} 
