/*
 * Holds the VIP data logic and its network handlers. VIPModel turns config strings into
 * description entries for VIPDescItem, computes progress toward the next level from user info and
 * VIP config, and caches the lowest level with a charge rate. VIPNet registers three handlers with
 * MessageCenter in its constructor, so it has to exist before those replies arrive. The level-up
 * handler stores the new level and posts UserVipLevelUp. The reward and free-gold handlers post
 * QueueWindowEvent once their popup is dismissed, or at once when there is nothing to show.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Msg;
using SOLMEREN.Common.View;
using SOLMEREN.Common;
using SOLMEREN.Lib;


namespace SOLMEREN.VIP
{
    public class VIPModel : Singleton<VIPModel>
    {
        public bool state = true;

        public Msg.UserInfoRep UserInfo = new UserInfoRep();
        public struct VipDescription
        {
            public string Description;
            public int MessageId;
            public string[] DescriptionData;
            public bool IsNew;
        }

        public struct VipLevelStatus
        {
            public int CurrentLevel;
            public int NextLevel;
            public long NeedMoney;
            public long ChargedMoney;
            public long RemainMoney;
        }
        /// <summary>
        /// Cached result of GetFanLiLevel, where -1 means not yet computed.
        /// </summary>
        private int minFanLiLevel = -1;

        
        public List<VipDescription> Description(int VipLvl)
        {
            return Description(Singleton<CfgModel>.Instance.GetCfgVip(VipLvl).Description);
        }

        /// <summary>
        /// Parses '|'-separated segments of the form id:data1,data2:isNew, id:isNew or id. For
        /// "1035:2:1", MessageId is 1035, DescriptionData is ["2"] and IsNew is true. "1039:0"
        /// gives no data and IsNew false, and "1039" alone also gives IsNew false. Parts after the
        /// third are ignored, the text comes from GetErrMsg with the id, and a non-numeric id makes
        /// int.Parse throw.
        /// </summary>
        public List<VipDescription> Description(string str)
        {
            List<VipDescription> result = new List<VipDescription>();
            string[] descs = str.Split('|');
            for(int i = 0; i < descs.Length; i++)
            {
                VipDescription message = new VipDescription();
                //data:isNew
                string[] datas = descs[i].Split (':');
                if(datas.Length > 2)
                {
                    message.MessageId = int.Parse(datas[0]);
                    message.Description = Singleton<CfgModel>.Instance.GetErrMsg(message.MessageId);
                    message.DescriptionData = datas[1].Split(',');
                    message.IsNew = datas[2] == "1";
                    result.Add(message);
                }
                else if (datas.Length == 2)
                {
					message.MessageId = int.Parse (datas [0]);
					message.Description = Singleton<CfgModel>.Instance.GetErrMsg(message.MessageId);
                    message.DescriptionData = null;
					message.IsNew = datas[1] == "1";
					result.Add(message);
                }
                else if (datas.Length == 1)
                {
                    message.MessageId = int.Parse(datas[0]);
					message.Description = Singleton<CfgModel>.Instance.GetErrMsg(message.MessageId);
                    message.DescriptionData = null;
					message.IsNew = false;
					result.Add(message);
                }
            }
            return result;
        }

        /// <summary>
        /// Money values are DepRMB and NeedRMB divided by 100 and truncated. With DepRMB 15000 and
        /// the next level's NeedRMB 30000, ChargedMoney is 150, NeedMoney 300 and RemainMoney 150.
        /// If the next level's config has VipLevel 0 or less, NextLevel equals CurrentLevel and
        /// RemainMoney is 0, which VIPPanel shows as the top level.
        /// </summary>
        public VipLevelStatus GetVipLevelStatus()
        {
            VipLevelStatus result = new VipLevelStatus();
            result.CurrentLevel = Singleton<UserInfo.UserInfoModel>.Instance.UserInfo.Vip;
			result.ChargedMoney = (long)Singleton<UserInfo.UserInfoModel>.Instance.UserInfo.DepRMB / 100;

            Cfg_Vip currentVipConfig = Singleton<CfgModel>.Instance.GetCfgVip(result.CurrentLevel);
            Cfg_Vip next = Singleton<CfgModel>.Instance.GetCfgVip(result.CurrentLevel + 1);
            if(next.VipLevel >0)
            {
                result.NextLevel = next.VipLevel;
                result.NeedMoney = next.NeedRMB/100;
				result.RemainMoney = (next.NeedRMB - Singleton<UserInfo.UserInfoModel>.Instance.UserInfo.DepRMB)/100;
            }
            else
            {
                result.NextLevel = result.CurrentLevel;
                result.NeedMoney = currentVipConfig.NeedRMB/100;
                result.RemainMoney = 0;
            }
            return result;
        }
        /// <summary>
        /// Looks configs up by keys 0 to Count - 1 and keeps the lowest VipLevel whose ChargeRate
        /// is above 0. Because min starts at 20, the result is 20 when no config qualifies. The
        /// value is computed once and then served from minFanLiLevel.
        /// </summary>
        public int GetFanLiLevel()
        {
            if(minFanLiLevel == -1)
            {
                int min = 20;
                Dictionary<int, Cfg_Vip > list = Singleton<CfgModel>.Instance.GetCfgVip();
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].ChargeRate > 0)
                    {
                        if (min > list[i].VipLevel)
                            min = list[i].VipLevel;
                    }
                }
                minFanLiLevel = min;
            }

            return minFanLiLevel;
        }
    }

    public class VIPNet : Singleton<VIPNet>
    {
        public VIPNet()
        {
			SingletonMonoBehaviour<MessageCenter>.Instance.addObsever (Msg.PCK.GetVipFreeGoldRepId, ProcGetVipFreeGoldRepId);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.GetVipDailyRewardListRepId, VipDailyRewardListRep);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(Msg.PCK.VipLevelUpReportId, VipLevelUpReportReceive);
        }

        private void VipLevelUpReportReceive(byte[] _data)
        {
            VipLevelUpReport rep = SocketManager.ProtoBuf_Deserialize<VipLevelUpReport>(_data);
            Singleton<UserInfo.UserInfoModel>.Instance.UserInfo.Vip = rep.NewVip;
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.UserVipLevelUp, rep.NewVip);
        }

        public void SendVipDailyRewardListReq()
        {
            SocketManager.Instance.SendMsg(Msg.PCK.GetVipDailyRewardListReqId);
        }

        /// <summary>
        /// Tag 1 shows the reward list and posts QueueWindowEvent only from the popup's close
        /// callback. Any other tag posts it at once, so the window queue moves on either way.
        /// </summary>
        private void VipDailyRewardListRep(byte[] _data)
        {
            GetVipDailyRewardListRep rep = SocketManager.ProtoBuf_Deserialize<GetVipDailyRewardListRep>(_data);
            if(rep.Tag == 1)
            {
                OpenGift.Show(rep.RewardList, OpenGift.EndPosBag, OpenGift.TitleType.normol, Singleton<CfgModel>.Instance.GetErrMsg(rep.MsgID, rep.MsgParam), 0, new DelayedTask.DelayedTaskDelegate(delegate() {
                    SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.QueueWindowEvent, null);
                }), "领 取", false, 0, true, false);
            }
            else
            {
                SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.QueueWindowEvent, null);
            }
        }

        public void SendGetVipFreeGoldReqId()
        {
            SocketManager.Instance.SendMsg(Msg.PCK.GetVipFreeGoldReqId);
        }

        /// <summary>
        /// On Tag 1, shows the message and posts QueueWindowEvent when it is confirmed. It also
        /// calls UserInfoNet.Send right away, without waiting for the box to close.
        /// </summary>
        private void ProcGetVipFreeGoldRepId(byte[] _msgData)
        {
            GetVipFreeGoldRep rep = SocketManager.ProtoBuf_Deserialize<GetVipFreeGoldRep>(_msgData);
            if(rep.Tag == 1)
            {
                MessageBox.Show(Singleton<CfgModel>.Instance.GetErrMsg(rep.MsgID, rep.MsgParam), MessageBox.ButtonType.Confirm, MessageBox.Skin.Normal, "", null, null, "", null, null, "确定", delegate(GameObject o) {
                    SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.QueueWindowEvent, null);
                }, null);

                Singleton<UserInfo.UserInfoNet>.Instance.Send();
            }
            else
            {
                SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.QueueWindowEvent, null);
            }
        }
    }
}
