/*
 * Shows a reconnect notice with a countdown from 20 seconds, measured from local ticks taken at
 * Start. When the shown second changes to a positive multiple of 5, it closes and reopens the
 * socket and sends a reconnect packet. At 0 it clears needReconnect, reports the socket closed and
 * removes itself.
 */
using UnityEngine;
using DG.Tweening;
using SOLMEREN.Lib;
using Demo.Lib;
using Demo.Buyu.Logic;
using Demo.Common.Controller;
using Demo.Common.Network;

public class OfflineTips : MonoBehaviour {
	public UILabel labelContent;
	string tipsContent = "网络不给力啊，正在拼命重连中...  ";
	private long startTick = 0;
	private const int getOutTime = 20;				//限制时间
	private const int warningTime = 10;				//重连计时
	private int lastRemainTime = 0;
	private int iframe = 0;

	private static GameObject instance = null;
	
	void Start()
	{
		startTick = ServerTime.GetOne().GetLocalTimeTick ();
	}

	void Update()
	{
		// Checks every tenth frame, reusing warningTime as the frame step.
		if(iframe++ % warningTime == 0)
        {
			// Dividing by 10,000,000 turns 100 ns ticks into whole seconds. For example,
			// 73,000,000 ticks leaves 20 - 7 = 13.
			int remainTime = getOutTime - (int)((ServerTime.GetOne().GetLocalTimeTick() - startTick)/10000000);
			remainTime = remainTime>0?remainTime:0;

			if(lastRemainTime != remainTime)
			{
				labelContent.text = tipsContent + remainTime;
				lastRemainTime = remainTime;
				if(remainTime > 0 && remainTime % 5 == 0) {
					GlobalSocket.GetInstance(false).close();
					GlobalSocket.GetInstance(false).connect(()=> {
						PackSender.SendReconnectServer();

					});
				}
				
				if(remainTime == 0)
				{
					YLog.Error (" 彻底断了 ");
					needReconnect = false;
					GlobalSocket.OnSocketClose();
					Hide();
				}
			}

		}
	}

	public void Hide()
	{
		Destroy(gameObject);
	}
	public static bool needReconnect = true;

	public static bool isShowing()
	{
		// A destroyed instance compares equal to null under Unity's object equality, so this turns
		// false once Hide's destroy takes effect.
		return instance != null;
	}

	
	public static OfflineTips GetOne()
	{
		return instance.GetComponent<OfflineTips>();
	}
	
	public static void Show()
	{
		
		
		if(instance == null)
		{
			GameObject tttt = ResManager.getOne().Load(ResKey.Common_Widget_Offline, string.Empty) as GameObject;
			instance = GameObject.Instantiate(tttt) as GameObject;
			instance.transform.parent = Demo.Lib.GOManager.getOne().Get("UI Root/Resolution").transform;
			instance.transform.localPosition = Vector3.zero;
			instance.transform.localScale = Vector3.one;
			instance.transform.localEulerAngles = Vector3.zero;
		}
	}


	public static void hideTips()
	{
		if(isShowing())
		{
			// A notice started after the last heartbeat stays up, so only a heartbeat at or after
			// the notice's start hides it.
			if(GetOne().startTick > HeartBeatPackage.lastHeartBeatTime)
			{
				return;
			}
			GetOne().Hide();
		}	
	}
	
	
	
}
