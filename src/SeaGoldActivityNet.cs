/*
 * On UserEnter, requests activity user info for activity type 36 and passes the reply's JSON
 * string to SeaGoldActivityCtrl.OnUpActivityData. Handlers are set up in the constructor, so the
 * singleton must exist before the user enters.
 */
using SOLMEREN.Common;
using SOLMEREN.Lib;
using Google.Protobuf;
using UnityEngine;

public class SeaGoldActivityNet : Singleton<SeaGoldActivityNet> {
    public SeaGoldActivityNet() {
        SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.ActivityUserInfoRepId, OnSevenChargeDataBack);
        SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserEnter, (object o) => {
            GetSevenChargeData();
        });
    }

    public void GetSevenChargeData() {
        Msg.ActivityUserInfoReq m = new Msg.ActivityUserInfoReq() {
            ActivityType = 36
        };
        SocketManager.Instance.SendMsg(Msg.PCK.ActivityUserInfoReqId,m);
    }
    private void OnSevenChargeDataBack(byte[] msgData) {
        Msg.ActivityUserInfoRep data = SocketManager.ProtoBuf_Deserialize<Msg.ActivityUserInfoRep>(msgData);

        string jsonStr = data.JsonData;
        // Logs the raw JSON before handing it on.
        Debug.Log ("OnSevenChargeDataBack --> " + jsonStr);
        SeaGoldActivityCtrl.Instance.OnUpActivityData(jsonStr);
    }
}
