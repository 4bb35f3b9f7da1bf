/*
 * Connects this mode's client to the server. The constructor subscribes one handler per response
 * id with MessageCenter, so replies are handled only once the singleton has been created. Each
 * handler deserializes the protobuf payload and passes it to PaTaConfigModel, PaTaGameModel, the
 * panels or Director, and the Send methods build and send the matching requests. A failed start or
 * door reply shows a message box whose buttons leave the game or open the shopping mall.
 */
using SOLMEREN.Bag;
using SOLMEREN.Lib;
using UnityEngine;

namespace SOLMEREN.PaTa
{
	/// <summary>
	/// 网络协议
	/// </summary>
	public class PaTaNet : Singleton<PaTaNet>
	{
		public PaTaNet()
		{
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.GetPataConfigArrayRepId, GetPataConfigArrayRepId_F);
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.StartPataRepId, StartPataRepId_F);
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.SelectPataAwardRepId, SelectPataAwardRepId_F);
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.GetPataAwardRepId, GetPataAwardRepId_F);
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.BiBeiPataRepId, BiBeiPataRepId_F);
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.SelectPataDoorRepId, SelectPataDoorRepId_F);
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.UsePataItemRepId, UsePataItemRepId_F);
		}

        #region 注册协议回应

        void GetPataConfigArrayRepId_F(byte[] _data)
        {
            Msg.GetPataConfigArrayRep req =
                SocketManager.ProtoBuf_Deserialize<Msg.GetPataConfigArrayRep>(_data);
            Singleton<PaTaConfigModel>.Instance.SetConfig(req);
        }

        void StartPataRepId_F(byte[] _data)
        {
            Msg.StartPataRep req =
                SocketManager.ProtoBuf_Deserialize<Msg.StartPataRep>(_data);
            // Any Tag other than 1 is a failure: the level advance is rolled back and the error
            // text for MsgId is shown, with goout bound to the first button and the shopping mall
            // to the second.
            if (req.Tag != 1)
            {
                Singleton<PaTaGameModel>.Instance.RollbackLastLevel();
                PaTaMessageBox.Show(string.Empty, Singleton<SOLMEREN.Common.CfgModel>.Instance.GetErrMsg(req.MsgId, req.MsgParam), "取消", goout, "确定", notEnoughCallback3);
            }
            else
            {
                // Above level 1 the bag is refreshed and the level game is restarted directly;
                // level 1 goes to the main view instead.
                if (Singleton<PaTaGameModel>.Instance.GetCurrLevel() > 1)
                {
                    Singleton<BagNet>.Instance.Send_GetUserBagReq();
                    Director.Instance.panelStart.SetActive(false);
                    Director.Instance.StopGame(false);
                    Director.Instance.StartLevelGame(Singleton<PaTaGameModel>.Instance.GetCurrLevel());
                }
                else
                {
                    Director.Instance.showMain();
                }
            }
        }

        /// <summary>
        /// Stops the running game and returns to the start view; it is the first button of both
        /// error boxes.
        /// </summary>
        void goout(GameObject button)
        {
            Director.Instance.StopGame(false);
            Director.Instance.showStart();
        }
        
		void notEnoughCallback3(GameObject button)
		{
			Singleton<ShoppingMall.ShoppingMallController>.Instance.AutoShow();
		}
		
        void SelectPataAwardRepId_F(byte[] _data)
        {
            Msg.SelectPataAwardRep req =
                SocketManager.ProtoBuf_Deserialize<Msg.SelectPataAwardRep>(_data);
            // The award must be stored before ShowSelectedItem runs, because that method reads it
            // back from PaTaGameModel.
            Singleton<PaTaGameModel>.Instance.SetCurrAward(req);
            AwardPanel.Instance.ShowSelectedItem();
        }
        void GetPataAwardRepId_F(byte[] _data)
		{
			Msg.GetPataAwardRep req =
				SocketManager.ProtoBuf_Deserialize<Msg.GetPataAwardRep>(_data);
            // On success only, bag contents and user info are requested again.
            if (req.Tag == 1)
            {
                Singleton<SOLMEREN.Bag.BagNet>.Instance.Send_GetUserBagReq();
                Singleton<SOLMEREN.UserInfo.UserInfoNet>.Instance.Send();
            }
		}

        void BiBeiPataRepId_F(byte[] _data)
        {
            Msg.BiBeiPataRep req =
                SocketManager.ProtoBuf_Deserialize<Msg.BiBeiPataRep>(_data);
            // Relies on BiBeiPanel.Instance having been set by that panel's Start.
            BiBeiPanel.Instance.SetResult(req);
        }
        void UsePataItemRepId_F(byte[] _data)
        {
            Msg.UsePataItemRep req =
                SocketManager.ProtoBuf_Deserialize<Msg.UsePataItemRep>(_data);
            YLog.Error(" -----------Proc_USE_ITEM_RESPONSE- " + req.Tag);
        }
        void SelectPataDoorRepId_F(byte[] _data)
        {
            Msg.SelectPataDoorRep req =
                SocketManager.ProtoBuf_Deserialize<Msg.SelectPataDoorRep>(_data);
            // Tag 1 advances Director to NextLevelId; any other tag shows the same error box as a
            // failed start.
            if (req.Tag == 1)
            {
                Director.Instance.LevelUp(req.NextLevelId);
                YLog.Error(" -----------Proc_SELECT_DOOR_RESPONSE  level- " + req.NextLevelId);
            }
            else
            {
                PaTaMessageBox.Show(string.Empty, Singleton<SOLMEREN.Common.CfgModel>.Instance.GetErrMsg(req.MsgId, req.MsgParam), "取消", goout, "确定", notEnoughCallback3);
            }
        }
        #endregion
        
        #region
        /// <summary>
        /// client-->server 	获取活动配置
        /// </summary>
        public void Send_GetPataConfigArrayReqId()
        {
            SocketManager.Instance.SendMsg(Msg.PCK.GetPataConfigArrayReqId);
        }
        /// <summary>
        /// 开始爬塔
        /// </summary>
        public void Send_StartPataReqId(int levelId)
        {
            Msg.StartPataReq reg = new Msg.StartPataReq();
            reg.LevelId = levelId;
            SocketManager.Instance.SendMsg(Msg.PCK.StartPataReqId, reg);
        }
        /// <summary>
        /// 选择奖励
        /// </summary>
        public void Send_SelectPataAwardReqId()
        {
            // Carries no payload: the clicked box index is not sent, so the reply cannot depend on
            // which box was chosen.
            SocketManager.Instance.SendMsg(Msg.PCK.SelectPataAwardReqId);
        }
        /// <summary>
        /// 领取奖励
        /// </summary>
        public void Send_GetPataAwardReqId()
        {
            // Sent by both AwardPanel and BiBeiPanel when taking the reward; its reply is handled
            // in GetPataAwardRepId_F.
            SocketManager.Instance.SendMsg(Msg.PCK.GetPataAwardReqId);
        }
        /// <summary>
        /// 比倍协议
        /// </summary>
        public void Send_BiBeiPataReqId(int bibeiType)
        {
            // bibeiType is 1, 2 or 3, as sent by BiBeiPanel's three choice buttons.
            Msg.BiBeiPataReq reg = new Msg.BiBeiPataReq();
            reg.BiBeiType = bibeiType;
            SocketManager.Instance.SendMsg(Msg.PCK.BiBeiPataReqId, reg);
        }
        /// <summary>
        /// 选择一个门
        /// </summary>
        public void Send_SelectPataDoorReqId()
        {
            // Sends no payload; the reply's NextLevelId decides the next level.
            SocketManager.Instance.SendMsg(Msg.PCK.SelectPataDoorReqId);
        }
        /// <summary>
        /// 使用一个道具
        /// </summary>
        public void Send_UsePataItemReqId(int itemId)
        {
            Msg.UsePataItemReq reg = new Msg.UsePataItemReq();
            reg.ItemId = itemId;
            SocketManager.Instance.SendMsg(Msg.PCK.UsePataItemReqId, reg);
        }
        #endregion
        
	}
}
