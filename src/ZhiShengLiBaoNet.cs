/*
 * Sends the buy-status request and forwards each reply's goods ids to ZhiShengLiBaoCtrl. The
 * constructor registers the reply handler and a UserEnter listener, so once the singleton exists
 * the data is refreshed on every user enter.
 */
using System.Collections.Generic;
using Google.Protobuf;
using Msg;



public class ZhiShengLiBaoNet: Singleton<ZhiShengLiBaoNet>
{

    public ZhiShengLiBaoNet() {
        SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.ZhiShengLiBaoBuyStatusRepId, OnZhiShengLiBaoDataBack);
        SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserEnter, o =>
        {
            GetZhiShengLiBaoData();
        });
    }
    /// <summary>
    /// 请求直升礼包数据 
    /// </summary>
    public void GetZhiShengLiBaoData()
    {
        ZhiShengLiBaoBuyStatusReq req = new ZhiShengLiBaoBuyStatusReq();
        SocketManager.Instance.SendMsg(PCK.ZhiShengLiBaoBuyStatusReqId, req);
    }

    /// <summary>
    /// 直升礼包数据回包
    /// </summary>
    public void OnZhiShengLiBaoDataBack(byte[] msgData) 
    {
        ZhiShengLiBaoBuyStatusRep MsgData = SocketManager.ProtoBuf_Deserialize<ZhiShengLiBaoBuyStatusRep>(msgData);
        List<int> ids = new List<int>();
        // The ids are copied into a plain List<int>, the type the controller stores as its buyable
        // set.
        for (int i = 0; i < MsgData.GoodsId.Count; i++)
        {
            ids.Add(MsgData.GoodsId[i]);
        }

       ZhiShengLiBaoCtrl.Instance.OnUpBuyGoodsId(ids);
    }


}
