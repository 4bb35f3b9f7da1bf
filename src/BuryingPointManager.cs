/*
 * Keeps a queue of analytics event reports and posts them one at a time to the channel address's
 * /report/event endpoint. AddBuryingPointMsg builds the parameter map and appends it;
 * upBuryingPointMsgList sends the head only when no send is in flight and arms a 10-second
 * timeout. The HTTP callback removes the head and sends the next one, while the timeout resends
 * the same head. GuildAddBuryingPointMsg adds a per-user, once-only guard in front of
 * AddBuryingPointMsg.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BuryingPointManager : MonoBehaviour {
	/// <summary>
	/// Created lazily by the instance getter on a DontDestroyOnLoad GameObject, so the queue
	/// survives scene changes.
	/// </summary>
	private static BuryingPointManager self = null;
	
	public static BuryingPointManager instance {
		get{
			if(self == null){
				GameObject go = new GameObject("BuryingPointManager");
				DontDestroyOnLoad(go);
				self = go.AddComponent<BuryingPointManager>();
			}
			return self;
		}
	}

	/// <summary>
	/// Once set, every later AddBuryingPointMsg returns before queuing, for the rest of the
	/// session.
	/// </summary>
	bool isServerClose = false;
	/// <summary>
	/// True while the head message is awaiting a reply or its timeout; it keeps more than one
	/// request from being in flight.
	/// </summary>
	bool isInSendBpState;
	private List<BuryingPointMsg> sendBpointMsgList = new List<BuryingPointMsg>();
	
	public void GuildAddBuryingPointMsg(BuryingPointType type,string pontType, string data = "") {
		//获取玩家个人的统计标志
		string str = pontType + SOLMEREN.UserInfo.UserInfoModel.Instance.Id;
		int isSend = PlayerPrefs.GetInt(str);
		if (isSend > 0) {  //已经传输过
			return;
		} else {
			PlayerPrefs.SetInt (str, 1);
		}
		AddBuryingPointMsg (type,data);
	}
	
	public void AddBuryingPointMsg (BuryingPointType type,string data = "") {
		Debug.Log("<color=red>------------- BuryingPoint AddBuryingPointMsg ---------------</color>"+type);
		if(SOLMEREN.Lib.Define.DataReportOpen == 0) {
			Debug.Log("<color=red>------------- BuryingPoint Fail : DataReportOpen UnOpen ---------------</color>");
			return;
		}
		if(isServerClose){
			Debug.Log("<color=red>------------- BuryingPoint Fail : Server have closed -----------------</color>");
			return;
		}
		BuryingPointMsg data1 = new BuryingPointMsg();
		Dictionary<string,string> param  = new Dictionary<string, string>();
		param.Add("deviceId",SdkConnect.SdkOthers.getDeviceId());
		param.Add("user_id",SOLMEREN.UserInfo.UserInfoModel.Instance.Id+"");
		param.Add("regCPSId",SOLMEREN.Lib.ProductSetting.cpsId+"");
		param.Add("cps_id",SOLMEREN.Lib.ProductSetting.cpsId+"");
		param.Add("Id",((int)type).ToString());
		param.Add("time",SOLMEREN.GameBuyu.ServerTime.GetOne().GetServerTimeTick().ToString());
		param.Add("money",SOLMEREN.UserInfo.UserInfoModel.Instance.UserInfo.Money1.ToString());
		param.Add("scene",((int)SOLMEREN.Game.GetOne().GetGameType()).ToString());
		if(!string.IsNullOrEmpty(data)){
			param.Add("data",data);
		}else{
			param.Add("data","{}");
		}
		param.Add("fromReg","1");  //表示 “自己玩家Platform”的统计
		data1.type = type;
		data1.param = param;
		// The new message goes to the tail, and the head is sent only if nothing is in flight.
		sendBpointMsgList.Add(data1);
		upBuryingPointMsgList();
	}
	
	private void upBuryingPointMsgList () {
		if (isInSendBpState == false) {
			if(sendBpointMsgList.Count > 0) {
				BuryingPointMsg lastMsg = sendBpointMsgList[0];
				sendBuryingPointMsg(lastMsg.type,lastMsg.param);
				// Scheduled even when sendBuryingPointMsg returns early for an empty address, so
				// the head is tried again every 10 seconds.
				Invoke("onSendTimeOut", 10f);
			}
		}
	}
	
	void onSendTimeOut() {
		// The head stays in the list, so a timeout means a resend of the same message, not a drop.
		isInSendBpState = false;
		upBuryingPointMsgList();
	}
	
	private void sendBuryingPointMsg (BuryingPointType type,Dictionary<string,string> param) {
		if(string.IsNullOrEmpty(SOLMEREN.Lib.Define.ChannelAddress) || SOLMEREN.Lib.Define.ChannelAddress == string.Empty) {
			return;
		}
		isInSendBpState = true;
		StartCoroutine(SOLMEREN.Lib.NetUtil.HttpPost(SOLMEREN.Lib.Define.ChannelAddress+"/report/event", param, delegate(string result) {
			Debug.Log("post result is --> " + result);
			// The dictionary is compared by reference, so a late reply for a message already
			// removed or resent is ignored.
			if(sendBpointMsgList.Count == 0 || sendBpointMsgList[0].param != param) {
				return;
			}
			CancelInvoke("onSendTimeOut");
			isInSendBpState = false;
			if(result.IndexOf("Res") == -5) {  //如果是版本覆盖则不再进行统计发送
				isServerClose = true;
			}else{
				// The head is removed only after a reply, which is what moves the queue forward.
				clearLastMsg();
				upBuryingPointMsgList();
			}
		}));	
	}
	
	private void clearLastMsg () {
		if(sendBpointMsgList.Count > 0) {
			sendBpointMsgList.Remove(sendBpointMsgList[0]);
		}
	}
	
	private class BuryingPointMsg{
		public BuryingPointType type;
		public Dictionary<string,string> param;
	}
}
