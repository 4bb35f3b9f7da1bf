/*
 * Handles the newbie reward messages and the guide's cannon unlock checks. The constructor
 * registers the gold fish and boss gold reply handlers and listens for UnlockCannonSuccess. The
 * gold fish reply only passes its gold to NewbieGuide.Step6. The boss gold reply plays the coin
 * effect and the score popup and adds the gold to the player's cannon balance.
 */
using UnityEngine;
using SOLMEREN.Bag;
using SOLMEREN.UserInfo;
using SOLMEREN.Common;
using Msg;
using DG.Tweening;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using SOLMEREN.GameBuyu;

namespace SOLMEREN.Newbie
{
    public class NewbieNet : Singleton<NewbieNet>
    {
        public NewbieNet()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.NewPlayerGetGoldFishRepId, CallBack_ProtoBuff_GetGoldFish);
            SingletonMonoBehaviour<MessageCenter>.Instance.addObsever(PCK.NewPlayerGetBossGoldRepId, CallBack_ProtoBuff_GetBossGold);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UnlockCannonSuccess, o =>
            {
                // At multiplier 10, the TomorrowIcon event is posted only when no guide is needed.
                // The multiplier 20 branch calls NewbieGuide.KillBoss whatever the guide state.
                if (!NewbieGuide.isNeedGuide && UserInfoMoreModel.Instance.UserMoreInfo.CurMultiple == 10)
                {
                    SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.TomorrowIcon, null);
                }
                else if (UserInfoMoreModel.Instance.UserMoreInfo.CurMultiple == 20)
                {
                    NewbieGuide.KillBoss();
                }
            });
        }

        public void SendGetGoldFishReq()
        {
            SocketManager.Instance.SendMsg(PCK.NewPlayerGetGoldFishReqId);
        }
        public void SendGetBossGoldReq()
        {
            SocketManager.Instance.SendMsg(PCK.NewPlayerGetBossGoldReqId);
        }
        void CallBack_ProtoBuff_GetGoldFish(byte[] _msgData)
        {
            var data = SocketManager.ProtoBuf_Deserialize<NewPlayerGetGoldFishRep>(_msgData);
            YLog.Error("GoldFish data.Gold" + data.Gold);
            NewbieGuide.Step6(data.Gold);
        }

        void CallBack_ProtoBuff_GetBossGold(byte[] _msgData)
        {
            var data = SocketManager.ProtoBuf_Deserialize<NewPlayerGetBossGoldRep>(_msgData);
            YLog.Error("Boss data.Gold" + data.Gold);
            // Ten gold coins fly from a fixed point to the player's cannon, and the score popup
            // shows data.Gold at the cannon's upper position.
            CoinManager.showCoin(new Vector3(960f, 540f), Cannon.GetRolePao().transform.localPosition, 10, CoinType.JinBi, true, 0L);
            Vector3 scorePos = Cannon.GetRolePao().GetPaoUpPos();
            ScorePanel.GetOne(Singleton<UserInfoModel>.Instance.Id, scorePos, data.Gold, "jinshayu", 0);
            Cannon rolePao = Cannon.GetRolePao();
            if (rolePao != null)
            {
                // The balance is raised locally by the same amount, and UpdateScore redraws it
                // from the new Money1.
                rolePao.owner.Money1 = rolePao.owner.Money1 + data.Gold;
                rolePao.UpdateScore(rolePao.owner.Money1);
            }
        }
    }
}
