/*
 * Handles the mech-beast network events in one singleton. Its constructor registers nine packet
 * handlers with MessageCenter, and each handler deserializes its protobuf body. The start and end
 * reports turn the summon button's effect on and off. A successful use reply hides the effect and
 * asks for a new count of item 310. Boss-appear sets BuyuSceneModel.JiJiaShouState. Little mechs
 * are spawned as fish only while that flag is true, and boss-disappear clears it. Gold reports
 * play coin animations near the owner's cannon.
 */
using System;
using SOLMEREN.Bag;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.GameBuyu;
using SOLMEREN.GameBuyu.Model;
using SOLMEREN.Lib;
using DG.Tweening;
using Msg;
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
    public class JiJiaShouNet : Singleton<JiJiaShouNet>
    {
        /// <summary>
        /// Handlers are registered once, when the singleton is first created. None are removed
        /// here.
        /// </summary>
        public JiJiaShouNet()
        {
            MessageCenter.Instance.addObsever(PCK.ReportStartCallJiJiaShouId,
                new Callback_NetMessage_Handle(ReportStartCallJiJiaShou_F));
            MessageCenter.Instance.addObsever(PCK.ReportEndCallJiJiaShouId,
                new Callback_NetMessage_Handle(ReportEndCallJiJiaShou_F));
            MessageCenter.Instance.addObsever(PCK.UseCallJiJiaShouRepId,
                new Callback_NetMessage_Handle(UseCallJiJiaShouRep_F));
            MessageCenter.Instance.addObsever(PCK.ReportUseCallJiJiaShouId,
                new Callback_NetMessage_Handle(ReportUseCallJiJiaShou_F));
            MessageCenter.Instance.addObsever(PCK.ReportBossJiJiaShouAppearId,
                new Callback_NetMessage_Handle(ReportBossJiJiaShouAppear_F));
            MessageCenter.Instance.addObsever(PCK.ReportLittleJiJiaShouAppearId,
                new Callback_NetMessage_Handle(ReportLittleJiJiaShouAppear_F));
            MessageCenter.Instance.addObsever(PCK.ReportChangeFishId, new Callback_NetMessage_Handle(ReportChangeFish_F));
            MessageCenter.Instance.addObsever(PCK.ReportJinJiJiaShouAddGoldListId,
                new Callback_NetMessage_Handle(ReportJinJiJiaShouAddGold_F));
            MessageCenter.Instance.addObsever(PCK.ReportBossJiJiaShouDisappearId,
                new Callback_NetMessage_Handle(ReportBossJiJiaShouDisappear_F));
        }


        /// <summary>
        ///     使用召唤机甲兽卡
        /// </summary>
        /// <param name="_data"></param>
        private void ReportStartCallJiJiaShou_F(byte[] _data)
        {
            var Rec =
                SocketManager.ProtoBuf_Deserialize<ReportStartCallJiJiaShou>(_data);
            YLog.Log("可以使用召唤机甲兽了！");

            // The button may not exist outside a mech-beast room, so the effect is only changed
            // when it does.
            if (CallJiJiaShouButton.Instance != null)
            {
                CallJiJiaShouButton.Instance.ShowFx(true);
            }
        }

        /// <summary>
        ///     可以召唤机甲兽了
        /// </summary>
        /// <param name="_data"></param>
        private void ReportEndCallJiJiaShou_F(byte[] _data)
        {
            YLog.Log("不能使用召唤机甲兽了！");
            if (CallJiJiaShouButton.Instance != null)
            {
                CallJiJiaShouButton.Instance.ShowFx(false);
            }
        }

        /// <summary>
        ///     使用召唤机甲兽卡左括弧回包
        /// </summary>
        /// <param name="_data"></param>
        private void UseCallJiJiaShouRep_F(byte[] _data)
        {
            var Rec = SocketManager.ProtoBuf_Deserialize<UseCallJiJiaShouRep>(_data);

            // A Tag of 1 means success. Any other value shows the server's error message, looked
            // up from config with its parameters, as a white toast.
            if (Rec.Tag == 1)
            {
                YLog.Log("召唤了机甲兽！");
                CallJiJiaShouButton.Instance.ShowFx(false);
                // Asks the server for the current count of item 310 after it has been used.
                BagNet.Instance.Send_PCK_GetUserBagSingleReq(310);
            }
            else
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg(Rec.MsgID, Rec.MsgParam), MessageToast.speed.normal,
                    "FFFFFF");
            }
        }

        /// <summary>
        ///     有其他玩家使用召唤机甲兽卡
        /// </summary>
        /// <param name="_data"></param>
        private void ReportUseCallJiJiaShou_F(byte[] _data)
        {
            var Rec = SocketManager.ProtoBuf_Deserialize<ReportUseCallJiJiaShou>(_data);
            // Passes the id of the player who used the card.
            ShenDengSRY.Show((uint)Rec.UserId);
        }

        /// <summary>
        ///     机甲兽生成
        /// </summary>
        /// <param name="_data"></param>
        private void ReportBossJiJiaShouAppear_F(byte[] _data)
        {
            var Rec =
                SocketManager.ProtoBuf_Deserialize<ReportBossJiJiaShouAppear>(_data);
            // Little-mech spawns scheduled later check this flag.
            BuyuSceneModel.Instance.JiJiaShouState = true;
        }

        /// <summary>
        ///     小机甲生成
        /// </summary>
        /// <param name="_data"></param>
        private void ReportLittleJiJiaShouAppear_F(byte[] _data)
        {
            var Rec =
                SocketManager.ProtoBuf_Deserialize<ReportLittleJiJiaShouAppear>(_data);

            foreach (var rj in Rec.RJjsList)
            {
                // Each little mech gets its own task that fires after rj.Delay. The state check
                // runs when the task fires, so if the boss has left by then, nothing is spawned.
                var splitTimeTask = GlobalTaskQueue.AddTask(delegate
                    {
                        if (!BuyuSceneModel.Instance.JiJiaShouState)
                        {
                            return;
                        }
                        var newFishInfo = new NewFishInfo();
                        newFishInfo.FishId = rj.FishId;
                        newFishInfo.FishType = rj.FishType;
                        newFishInfo.Delay = rj.Delay;
                        newFishInfo.RunTime = rj.RunTime;
                        FishManager.Instance.CreateOne(newFishInfo);
                    },
                    rj.Delay);

                // The task is also recorded in the scene's BuyuTask list.
                Scene.GetOne().BuyuTask.Add(splitTimeTask);
            }
        }

        /// <summary>
        ///     小机甲变大
        /// </summary>
        /// <param name="_data"></param>
        private void ReportChangeFish_F(byte[] _data)
        {
            var Rec = SocketManager.ProtoBuf_Deserialize<ReportChangeFish>(_data);
            // Every small mech whose id matches the reported FishId is grown, not just the first
            // one.
            foreach (var Obj in BuyuSceneModel.Instance.SmallJiJias)
            {
                if (Obj.GetComponent<JixieXiao>().Data.id == Rec.FishId)
                {
                    Obj.GetComponent<JixieXiao>().ChangeBigger();
                }
            }
            YLog.Log(Rec.UserId + "的小机甲:" + Rec.FishId + "长大了，吃了" + Rec.LostGold + "金币！");
        }

        /// <summary>
        ///     奖励金币的渲染动画
        /// </summary>
        /// <param name="_data"></param>
        private void ReportJinJiJiaShouAddGold_F(byte[] _data)
        {
            var Rec =
                SocketManager.ProtoBuf_Deserialize<ReportJinJiJiaShouAddGoldList>(
                    _data);

            foreach (var rJ in Rec.RjinJjsList)
            {
                YLog.Log(rJ.UserId + "的小机甲:走了，返回了" + rJ.Gold + "金币！");
                // The user's seat is found from their id and used to index the cannon that
                // receives the coins.
                var pit = UserData.UserMap[(uint)rJ.UserId].Pit;
                var pitX = Scene.GetOne().userInfo[pit].GetComponent<Cannon>().PitX;
                var pitY = Scene.GetOne().userInfo[pit].GetComponent<Cannon>().PitY;

                // The coins spread from the pit by an integer offset, x in -100..99 and y in
                // -50..49. For a pit at (300, 200), x falls in 200..399 and y in 150..249.
                var d2 = new Vector3(pitX, pitY) +
                         new Vector3(UnityEngine.Random.Range(-100, 100),
                             UnityEngine.Random.Range(-50, 50));

                CoinAnimation.GetOne(d2, rJ.Gold, true);
            }
        }

        /// <summary>
        ///     机甲兽走了
        /// </summary>
        /// <param name="_data"></param>
        private void ReportBossJiJiaShouDisappear_F(byte[] _data)
        {
            var Rec =
                SocketManager.ProtoBuf_Deserialize<ReportBossJiJiaShouDisappear>(
                    _data);
            YLog.Log("机甲兽走了！！");
            // Requires a Boss in the scene model. The boss is dismissed before the state flag is
            // cleared, which stops any pending little-mech spawns.
            BuyuSceneModel.Instance.Boss.BossDisappear();
            BuyuSceneModel.Instance.JiJiaShouState = false;
        }

        /// <summary>
        ///     使用召唤机甲兽卡
        /// </summary>
        public void SendCallJiJiShou()
        {
            // The request has no fields. The packet id alone asks to use the card.
            var object1 = new UseCallJiJiaShouReq();
            SocketManager.Instance.SendMsg(PCK.UseCallJiJiaShouReqId, object1);
        }
    }
}
