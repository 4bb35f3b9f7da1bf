/*
 * Client network handling for the deep-sea treasure mode. The constructor registers callbacks for
 * seven server message IDs and hooks the user-enter event to request start times. Each callback
 * deserializes its protobuf payload, stores the result in ShenHaiXunBaoModel and drives views
 * through ShenHaiXunBaoController. Some flows depend on order: the reset result subtracts a cost
 * taken from the earlier reset-info reply, and the start broadcast waits for the scene object
 * before filling the panel, then waits for the loading panel to close before playing the opening.
 */
using SOLMEREN.Lobby;
using Google.Protobuf;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.GameBuyu;
using SOLMEREN.UserInfo;
using SOLMEREN.Lib;
using SOLMEREN.Login;
using SOLMEREN.Bag;

namespace SOLMEREN.ShenHaiXunBao
{
    public class ShenHaiXunBaoNet : Singleton<ShenHaiXunBaoNet>
    {
        public ShenHaiXunBaoNet()
        {
            //监听进入任意场景给服务器返回成功
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.ShenHaiXunBaoStartTimeRepId, CallBack_ShenHaiXunBaoStartTimeRep_ID);
            //监听进入任意场景给服务器返回成功
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.ShenHaiXunBaoStartInfoRepId, CallBack_ShenHaiXunBaoStartInfoRep_Id);
            //监听大奖赛开始广播
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.ShenHaiXunBaoGameStartInfoId, ShenHaiXunBaoGameStartInfo_F);
            //监听大奖赛比赛结束
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.ShenHaiXunBaoGameEndInfoId, ShenHaiXunBaoGameEndInfo_F);
            //监听积分重置提示
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.ShenHaiXunBaoResetInfoRepId, CallBack_ShenHaiXunBaoResetInfoRep_Id);
            //监听大奖赛用户重置积分
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.ShenHaiXunBaoUserResetRepId, CallBack_BigRaceUserResetRep_ID);
            //监听大奖赛积分转盘结果
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.ShenHaiXunBaoZhuanPanRepId, CallBack_ShenHaiXunBaoZhuanPanRep_ID);

            // Every UserEnter event sends a new start-time request, and its reply sets the lobby
            // bubble state.
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserEnter, (o) =>
            {
                SendShenHaiXunBaoStartTimeReq_ID();
            });
        }

        /// <summary>
        /// 进入深海寻宝前的请求
        /// </summary>
        public void SendShenHaiXunBaoStartTimeReq_ID()
        {
            SocketManager.Instance.SendMsg(Msg.PCK.ShenHaiXunBaoStartTimeReqId);
        }
        /// <summary>
        /// 深海寻宝开场返回
        /// </summary>
        /// <param name="_data"></param>
        void CallBack_ShenHaiXunBaoStartTimeRep_ID(byte[] _data)
        {
            Msg.ShenHaiXunBaoStartTimeRep tempRep = SocketManager.ProtoBuf_Deserialize<Msg.ShenHaiXunBaoStartTimeRep>(_data);

            // This becomes true only when the master switch is on and at least one of the L, M or
            // H scene switches is also on.
            bool isHaveSaiChangPower = false;
            if (SwitchStatusModel.Instance.GetSmallGameStatu(SmallGameType.ShenHaiXunBaoSai))
            {
                if (SwitchStatusModel.Instance.GetSmallGameStatu(SmallGameType.ShenHaiXunBaoSaiL)
                    || SwitchStatusModel.Instance.GetSmallGameStatu(SmallGameType.ShenHaiXunBaoSaiM)
                    || SwitchStatusModel.Instance.GetSmallGameStatu(SmallGameType.ShenHaiXunBaoSaiH))
                {
                    isHaveSaiChangPower = true;
                }
            }
            //是否开放气泡提示，服务器返回延时时间（只有全部场次未开赛显示气泡才有效）
            if (tempRep.OpenType == 1 && isHaveSaiChangPower)
            {
                // The bubble appears only after tempRep.DelaySec, via GlobalTaskQueue. Example:
                // OpenType 1 with the master and M switches on shows it later, but with the master
                // switch off nothing happens. OpenType 0 hides it at once, and any other OpenType
                // leaves the flag and the UI unchanged.
                GlobalTaskQueue.AddTask(() =>
                {
                    ShenHaiXunBaoModel.Instance.IsShowQiPaoInLobbyPanel = true;
                    SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.SHXBQiPaoTiShiShowState, 1);
                }, tempRep.DelaySec);
            }
            else if (tempRep.OpenType == 0)
            {
                ShenHaiXunBaoModel.Instance.IsShowQiPaoInLobbyPanel = false;
                SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.SHXBQiPaoTiShiShowState, 0);
            }
        }

        /// <summary>
        /// 发送通用的进入场景消息
        /// </summary>
        /// <param name="SceneID">SceneID</param>
        public void SendShenHaiXunBaoStartInfoReq_ID(int SceneID)
        {
            Msg.ShenHaiXunBaoStartInfoReq tempReq = new Msg.ShenHaiXunBaoStartInfoReq();
            tempReq.SceneID = SceneID;
            SocketManager.Instance.SendMsg(Msg.PCK.ShenHaiXunBaoStartInfoReqId, tempReq);
        }

        /// <summary>
        /// 收到拉取信息返回--进入深海寻宝比赛
        /// </summary>
        /// <param name="_data"></param>
        void CallBack_ShenHaiXunBaoStartInfoRep_Id(byte[] _data)
        {
            Msg.ShenHaiXunBaoStartInfoRep tempRep = SocketManager.ProtoBuf_Deserialize<Msg.ShenHaiXunBaoStartInfoRep>(_data);
            ShenHaiXunBaoModel.Instance.ProcShenHaiXunBaoStartInfoRep(tempRep);
        }



        /// <summary>
        /// 处理深海寻宝广播（包括了断线重连的情况）
        /// </summary>
        /// <param name="_data"></param>
        void ShenHaiXunBaoGameStartInfo_F(byte[] _data)
        {
            YLog.Log("收到深海寻宝开场信息！！");
            Msg.ShenHaiXunBaoGameStartInfo temp = SocketManager.ProtoBuf_Deserialize<Msg.ShenHaiXunBaoGameStartInfo>(_data);
            // Stored before anything else, because InitPanelUserInfo reads GameStartInfoData from
            // the model.
            ShenHaiXunBaoModel.Instance.GameStartInfoData = temp;
            //初始化界面上的信息（界面已经实例化完成）
            DelayedTask.Instance.AddDelayedTask(() =>
            {
                ShenHaiXunBaoController.Instance.InitPanelUserInfo();
                //监听Loading界面关闭事件,开始游戏
                SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.LoadingPanelClose, ShenHaiXunBaoGameStart);
            }, () => {
                // Condition for the delayed task: the scene object has been assigned, so the panel
                // fill is not dropped by the controller's null checks.
                return ShenHaiXunBaoController.Instance.ShenHaiXunBaoSaiSceneInstance != null;
            });

        }

        /// <summary>
        /// 游戏开始前操作
        /// </summary>
        void ShenHaiXunBaoGameStart(object o)
        {
            // Each start broadcast adds this listener again. It removes itself only once the
            // player is in the match, so a loading close that happens elsewhere keeps it waiting
            // for the next one.
            bool isPlayingShenHaiXunBaoSai = Game.GetOne().isPlayingShenHaiXunBaoSai();
            //如果已经在深海寻宝场景了，但还是接收到了loading结束的消息
            if (isPlayingShenHaiXunBaoSai)
            {
                //如果是新开赛
                if (ShenHaiXunBaoModel.Instance.StartInfoRepData.NewMatch == 1)
                {
                    ShenHaiXunBaoController.Instance.ShowGameBeginAnim();
                }
                SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.LoadingPanelClose, ShenHaiXunBaoGameStart);
            }
        }

        void ShenHaiXunBaoGameEndInfo_F(byte[] _data)
        {
            YLog.Log("收到深海寻宝结束消息！！");
            // The scene is flagged as ended and leave-table is sent before the payload is read and
            // the reward panel is shown.
            ShenHaiXunBaoController.Instance.ShenHaiXunBaoSaiSceneInstance.IsGameEnd = true;
            //深海寻宝开奖结束后需要发送的请求
            GamePuTongNet.Instance.SendLeaveTable();

            Msg.ShenHaiXunBaoGameEndInfo temp = SocketManager.ProtoBuf_Deserialize<Msg.ShenHaiXunBaoGameEndInfo>(_data);
            ShenHaiXunBaoModel.Instance.GameEndInfoData = temp;
            // The end message carries the cost of the next match, which replaces the cost from the
            // start-info reply.
            ShenHaiXunBaoModel.Instance.MatchCostGoldNum = temp.NewMatchCostNum;
            ShenHaiXunBaoController.Instance.ShowGameEndRewardPanel();
        }

        #region 大奖赛积分重置
        /// <summary>
        /// 发送重置积分提示请求
        /// </summary>
        public void Send_ShenHaiXunBaoResetInfoReq_ID()
        {
            SocketManager.Instance.SendMsg(Msg.PCK.ShenHaiXunBaoResetInfoReqId);
        }

        /// <summary>
        /// 大奖赛积分重置提示返回
        /// </summary>
        /// <param name="_data"></param>
        public void CallBack_ShenHaiXunBaoResetInfoRep_Id(byte[] _data)
        {
            Msg.ShenHaiXunBaoResetInfoRep tempRep = SocketManager.ProtoBuf_Deserialize<Msg.ShenHaiXunBaoResetInfoRep>(_data);
            ShenHaiXunBaoModel.Instance.ResetInfoRep = tempRep;
            ShenHaiXunBaoController.Instance.ShowResetInfoPanel();
        }

        /// <summary>
        /// 请求大奖赛用户重置积分
        /// </summary>
        /// <param name="state">ResetFullCount.</param>
        public void Send_ShenHaiXunBaoUserResetReq_ID(int state = 0)
        {
            Msg.ShenHaiXunBaoUserResetReq tempReq = new Msg.ShenHaiXunBaoUserResetReq();
            // state is copied into ResetFullCount and defaults to 0.
            tempReq.ResetFullCount = state;
            SocketManager.Instance.SendMsg(Msg.PCK.ShenHaiXunBaoUserResetReqId, tempReq);
        }

        /// <summary>
        /// 大奖赛积分重置操作返回
        /// </summary>
        /// <param name="_data">Data.</param>
        public void CallBack_BigRaceUserResetRep_ID(byte[] _data)
        {
            Msg.ShenHaiXunBaoUserResetRep tempRep = SocketManager.ProtoBuf_Deserialize<Msg.ShenHaiXunBaoUserResetRep>(_data);
            if (1 == tempRep.Tag)
            {
                // The model's start info is updated with the new score and bullet count so
                // InitPanelUserInfo redraws from it.
                ShenHaiXunBaoModel.Instance.GameStartInfoData.CurScore = tempRep.Score;
                ShenHaiXunBaoModel.Instance.GameStartInfoData.RemainBullet = tempRep.BulletNum;
                //初始化界面上玩家积分和子弹信息
                ShenHaiXunBaoController.Instance.InitPanelUserInfo();
                //减少对应的金币数
                Cannon temCannon = Cannon.GetUserPao((uint)Singleton<UserInfoModel>.Instance.Id);
                // The cost comes from the ResetInfoRep saved by the reset-info reply, so that
                // reply has to arrive first. Example: Money1 of 10000 with ResetCostItemNum 2000
                // leaves 8000, which UpdateScore then displays.
                temCannon.owner.Money1 -= ShenHaiXunBaoModel.Instance.ResetInfoRep.ResetCostItemNum;
                temCannon.UpdateScore(temCannon.owner.Money1);
                ShenHaiXunBaoController.Instance.CloseResetInfoPanel();
            }
            else
            {
                // Any Tag other than 1 is handled as a failure and shown as a toast built from the
                // config error text for MsgID and MsgParam.
                MessageToast.Show(CfgModel.Instance.GetErrMsg(tempRep.MsgID, tempRep.MsgParam), MessageToast.speed.normal, "FFFFFF");
            }
        }

        #endregion

        #region 大奖赛积分转盘

        /// <summary>
        /// 请求大奖赛积分转盘结果
        /// </summary>
        public void Send_ShenHaiXunBaoZhuanPanReq_ID()
        {
            Msg.ShenHaiXunBaoZhuanPanReq tempReq = new Msg.ShenHaiXunBaoZhuanPanReq();
            // The request uses the current scene's ID, so the scene object must exist when the
            // wheel is requested.
            tempReq.SceneID = ShenHaiXunBaoController.Instance.ShenHaiXunBaoSaiSceneInstance.currentSceneId;
            SocketManager.Instance.SendMsg(Msg.PCK.ShenHaiXunBaoZhuanPanReqId, tempReq);
        }
        /// <summary>
        /// 大奖赛积分转盘操作返回
        /// </summary>
        /// <param name="_data">Data.</param>
        public void CallBack_ShenHaiXunBaoZhuanPanRep_ID(byte[] _data)
        {
            Msg.ShenHaiXunBaoZhuanPanRep tempRep = SocketManager.ProtoBuf_Deserialize<Msg.ShenHaiXunBaoZhuanPanRep>(_data);
            if (1 == tempRep.Tag)
            {
                // On success the reply is kept in the model and the wheel turns to PrizeID.
                ShenHaiXunBaoModel.Instance.ZhuanPanRepData = tempRep;
                ShenHaiXunBaoController.Instance.RotateZhuanPan(tempRep.PrizeID);
                //抽将之后有可能会装换为钻石，所以需要拉去个人信息接口
                UserInfoNet.Instance.Send();
                //列表页面上的元宝数不是通过广播来显示的，而是需要请求背包信息
                BagNet.Instance.Send_GetUserBagReq();
            }
            else
            {
                // On failure the draw button is re-enabled so the player can try again, and then
                // the error text is shown.
                ShenHaiXunBaoController.Instance.EnableChouJiangBtn();
                MessageToast.Show(CfgModel.Instance.GetErrMsg(tempRep.MsgID, tempRep.MsgParam), MessageToast.speed.normal, "FFFFFF");
            }
        }

        #endregion
    }
}
