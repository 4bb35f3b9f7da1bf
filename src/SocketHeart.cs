/*
 * Watches the game socket while a round is running. GameBegin and GameEnd events switch the timer
 * on and off, and Update counts time since CurrentTime was last zeroed. Past 2 seconds it sends a
 * heartbeat at most every 2 seconds, past 5 it shows the waiting panel once, and past 10 it
 * replaces that panel with a retry-or-leave dialog.
 */
using System.Collections;
using System.Collections.Generic;
using Msg;
using UnityEngine;
using SOLMEREN.Lib;
using SOLMEREN.GameBuyu;
using SOLMEREN.Common.View;
public class SocketHeart : MonoBehaviour
{
	/// <summary>
	/// These flags are static, so their state persists across instances and scenes.
	/// </summary>
	public static bool IsSendHeart = true;
	public static bool IsReconnect = true;
	
	public static bool IsCanSend = false;
	public static bool Isconnect = true;
	public static float CurrentTime = 0;
	private bool isCanTips = true;
	
	void Start()
        {
            MessageCenter.Instance.AddEventListener(eGameLogicEventType.GameBegin, SetIsCanSendTrue);
			MessageCenter.Instance.AddEventListener(eGameLogicEventType.GameEnd, SetIsCanSendFalse);
			SocketHeart.IsSendHeart=true;
		}
		
	private void SetIsCanSendFalse(object _data)
	{
		IsCanSend = false;
		
	}

	private void SetIsCanSendTrue(object o){
		IsCanSend=true;
	}

	void OnDestroy()
	{
		MessageCenter.Instance.RemoveEventListener (eGameLogicEventType.GameBegin, SetIsCanSendTrue);
		MessageCenter.Instance.RemoveEventListener(eGameLogicEventType.GameEnd, SetIsCanSendFalse);
	}
	
	
	void Update()
	{
		if(IsCanSend)
		{
			// Checked before the 5-second step, so on the first frame past 10 seconds the dialog
			// opens and isCanTips stops it from opening again.
			if (CurrentTime>10 && isCanTips) 
			{
				//计时10秒后，  提示重连

                    ReconnectTips();
			}


			if(CurrentTime>5 && IsReconnect)
			{
				//计时5秒后。  提示努力连接
				IsReconnect=false;
				Isconnect=false;
				ReconnectWaiting.Show("努力连接中",1,0,true);
			}
			
			if(CurrentTime>2 && IsSendHeart)
			{
				//计时2秒后， 发心跳
				StartCoroutine(SendHeart());
			}
			
			CurrentTime+=Time.deltaTime;
		}
	}

    public static GameObject ReconnectTipsgaGameObject;

	void ReconnectTips()
	{

			isCanTips=false;
			ReconnectWaiting.Close();
			
			ReconnectTipsgaGameObject=MessageBox.Show(
				"是否继续重连？",
				MessageBox.ButtonType.Confirm_Back,
				MessageBox.Skin.Normal,
				string.Empty, null, null,
				"重连", (go)=>{
					// Retry restarts the timer, the heartbeat and the waiting panel only while
					// Isconnect is still false.
					isCanTips=true;
                    ReconnectTipsgaGameObject = null;
					
					if(!Isconnect)
					{
						CurrentTime=0;
						StartCoroutine(SendHeart());
						IsReconnect=true;
						ReconnectWaiting.Show("努力连接中",1,0,true);
					}
					}, null,
				"返回大厅", (go)=>{
					// The leave-server request is sent only when the connection is marked as up;
					// leaving the game runs either way.
					if(Isconnect)
					{
						GamePuTongNet.Instance.SendLeaveServer();
					}
					GamePuTongController.Instance.LeaveGameSuccess();
					}, null
			);

		
	}
	
	IEnumerator SendHeart()
	{
		// Cleared for the 2-second wait so that Update does not start a second heartbeat in the
		// meantime.
		IsSendHeart=false;
		GamePuTongNet.Instance.SendHeart();
		yield return new WaitForSeconds(2);
		IsSendHeart=true;
	}
	
	IEnumerator Reconnect()
	{
		IsReconnect=false;
		SocketManager.Instance._ReConnect();
		yield return new WaitForSeconds(5);
		IsReconnect=true;
	}
}
