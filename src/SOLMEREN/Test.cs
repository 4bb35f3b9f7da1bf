/*
 * Test hooks that drive game features by calling their controllers or fabricating server messages.
 * excute runs the scene-change test and bumps a shared counter that some tests put into message
 * data. startRecordTime and endRecordTime log the seconds elapsed between the two calls, and
 * showNowTime formats the current minute and second. Within this class, only testChangeScene is
 * called; the other private tests are not.
 */
using System;
using UnityEngine;
using Google.Protobuf;
using SOLMEREN.Lib;
using SOLMEREN.GameBuyu;
using SOLMEREN.UserInfo;
using SOLMEREN.Common;
using SOLMEREN.ShoppingMall;
using SOLMEREN.Bag;
using SOLMEREN.Friend;
using SOLMEREN.Lobby;
using Msg;

namespace SOLMEREN
{
    public class Test : Singleton<Test>
    {
        /// <summary>
        /// Starts at 1 and rises with each excute call; testCaiJinChouJiang also increments it.
        /// </summary>
        static private int count = 1;

        public void excute()
        {
            testChangeScene();

            count++;
        }

        private static DateTime beforDT;

        public static void startRecordTime()
        {
            beforDT = System.DateTime.Now;
        }

        public static void endRecordTime(string funcName = "此功能")
        {
            // Measured from the last startRecordTime call; without one, beforDT is DateTime's
            // default value.
            TimeSpan ts1 = DateTime.Now.Subtract(beforDT);
            YLog.Log(YLanguage.Format("消耗时间：{0}秒", ts1.TotalSeconds));
        }

        public static string showNowTime()
        {
            return YLanguage.Format("当前时间：{0}:{1}", DateTime.Now.Minute, DateTime.Now.Second);
        }

        private void testChangeScene()
        {
            // Leaves the running round first when a fishing scene exists, then re-requests user
            // info and the bag, signals scene entry and selects game server 2.
            if (GameBuyu.Scene.GetOne())
            {
                GameBuyu.Director.ExitRoundGame();
            }
            
            Singleton<UserInfoNet>.Instance.Send();
            Singleton<BagNet>.Instance.Send_GetUserBagReq();
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.SelectServerEnterScene, null);

            Singleton<GamePuTongController>.Instance.SendSelectGameSvr(2, false);
        }
        //测试沉船
        private void testChenChuan()
        {
            Singleton<ChenChuanController>.Instance.Show();
        }

        //测试幸运星
        private void testLuckyStar()
        {
            ShipwreckTreasure msg = new ShipwreckTreasure();
            // Uses the shared counter, so the play count differs from run to run.
            msg.Num = count;
            Singleton<ChenChuanModel>.Instance.setPlayCount(msg);
            Singleton<ChenChuanController>.Instance.refreshSceneButton();
        }
        //测试金猪
        private void testGoldPig()
        {
             Singleton<GoldPigController>.Instance.Show();
        }

        //测试被动技能
        private void testBeiDongEffect()
        {
            BeiDongKuangBaoReport msg = new BeiDongKuangBaoReport();
            msg.UserID = Singleton<UserInfoModel>.Instance.Id;
            msg.LastSec = 10;

            Singleton<SkillController>.Instance.BeiDongKuangBaoReport(msg);
        }

        private void testRoomChat()
        {
            Singleton<FriendAndChatController>.Instance.showChat(ChatType.global);
        }

        /// <summary>
        /// 测试彩金抽奖
        /// </summary>
        private void testCaiJinChouJiang()
        {
            // Sets the panel's static test flag before feeding it data.
            ChouJiangAnimPanel.test = true;
            Singleton<ChouJiangNet>.Instance.isOpenWindow = true;
            Msg.GetTicketInfoRep msg = new GetTicketInfoRep();
            msg.CaiJin = 10000;
            // Increments count itself, so repeated calls raise the user's gold fish by one each
            // time, against a need of 1.
            msg.UserHaveGoldFish = count++;
            msg.NeedGoldFish = 1;
            // The message is serialized and passed to the receive handler as if it had come from
            // the server.
            Singleton<ChouJiangNet>.Instance.GetTicketInfoRep(msg.ToByteArray());
        }


        /// <summary>
        /// 测试彩金抽奖动画
        /// </summary>
        private void testCaiJinChouJiangAnim()
        {
            ChouJiangAnimPanel.test = true;
            Singleton<ChouJiangModel>.Instance.caiJinType = 1;

            Singleton<ChouJiangController>.Instance.ShowAnim();
        }

        /// <summary>
        /// 测试彩金抽奖中
        /// </summary>
        private void testCaiJinChouJiangZhong()
        {
            ChouJiangZhong.Show(new Msg.ReportUserChouJiang() {
                UserId = 9688,
                PrizeId = 406,
                DelaySeconds = 10,
            });
        }

        private void testFishSkill()
        {
            FishSkillAffectRep msg = new FishSkillAffectRep();
            msg.PositionX = 960;
            msg.PositionY = 540; 
            msg.UserId = Singleton<UserInfoModel>.Instance.Id;
            msg.FishSkillId = 2;
            msg.Gold = 20000;

            // Reports every fish id returned by getScreenFishs(0) as affected by the skill.
            foreach (int id in Singleton<FishManager>.Instance.getScreenFishs(0))
            {
                msg.FishIds.Add(id);
            }
            Singleton<FishSkillController>.Instance.useSkillReport(msg);
        }
        //测试转盘
        private void testZhuanPanFreeToVip()
        {
            Singleton<ZhuanPanModel>.Instance.isFree = 0;
            Singleton<ZhuanPanController>.Instance.refresh();
        }
        //测试转盘
        private void testZhuanPan()
        {
            ZhuanPanPanel.test = true; ;
        }
        //测试Boss房
        private void testBossRoom()
        {
            // Sets server type 4, then requests a game server of the type the model now holds.
            Singleton<RoomCreateModel>.Instance.setServerType(4, true);
            Singleton<RoomCreateNet>.Instance.GetGameSvrReq(Singleton<RoomCreateModel>.Instance.serverType, true);
        }

        /// <summary>
        /// 测试好友聊天面板
        /// </summary>
        private void testFreind()
        {
            Singleton<FriendAndChatController>.Instance.showChat(ChatType.global, Singleton<LobbyController>.Instance.GetFunctionMenu().Chat.transform.Find("Icon").gameObject);
        }

        /// <summary>
        /// 测试炮台周围的小幣
        /// </summary>
        private void testCoinMove()
        {
            // Coins spawn 50 units above the local user's cannon coin position.
            Vector3 position = Cannon.GetUserPao((uint)Singleton<UserInfoModel>.Instance.Id).GetCoinPositon() + new Vector3(0, 50, 0);
            CoinAnimation.GetOne(position, 100, true);
        }

        private void testGongGao()
        {
            ReportGameNotice report = new ReportGameNotice();
            report.NoticeMsg = "测试测试测试测试测试测试测试测试测试测试测试测试测试测试测试测试测试测试";
            report.Type = 0;
            // SceneIds is a '|' separated list, here scenes 0 and 9.
            report.SceneIds = "0|9";
            Singleton<FriendAndChatController>.Instance.BackReportGameNotice(report);
        }
    }
}
