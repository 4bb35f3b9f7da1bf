/*
 * Shows the waiting room after entering a friendly match. Start reads
 * FriendlyMatchModel.YouYiSaiEnterRoomRep for the room settings, prize rows and member list.
 * InitTeamInfo lays out the member slots and records the owner's id, which decides whether the
 * local user sees the start button and owner exit text, or the member exit text and tips. Each
 * member slot carries a "<id or text>|<state>" tag through GameObjectData, with state 1 occupied,
 * 0 waiting and 2 locked. ProcRoomInfoUpdate reads and rewrites these tags to fill or free slots
 * as players join or leave, keeping curPlayerNum in step.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GalveDor;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;
using Google.Protobuf.Collections;

namespace SOLMEREN.FriendlyMatch
{
    public class TeamInfoPanel : MonoBehaviour
    {
        /// <summary>
        /// 房间Id
        /// </summary>
        public UILabel RoomID;
        /// <summary>
        /// 比赛时长
        /// </summary>
        public UILabel PlayMinute;
        /// <summary>
        /// 胜利条件
        /// </summary>
        public UILabel TargetScore;
        /// <summary>
        /// 奖品列表
        /// </summary>
        public UIGrid GridRewardList;
        /// <summary>
        /// 队伍成员
        /// </summary>
        public Transform TeamInfo;
        /// <summary>
        /// 开始比赛按钮
        /// </summary>
        public GameObject BtnStartGame;
        /// <summary>
        /// 退出比赛按钮
        /// </summary>
        public GameObject BtnExit;

        /// <summary>
        /// 房主退出比赛文字
        /// </summary>
        public GameObject OwnerExitLabel;
        /// <summary>
        /// 队员退出比赛文字
        /// </summary>
        public GameObject DuiyuanExitLabel;

        //队员提示
        public GameObject DuiyuanTips;

        /// <summary>
        /// 参与比赛总人数
        /// </summary>
        int playerNum;
        /// <summary>
        /// 房主Id
        /// </summary>
        int ownerID;

        //当前用户数
        int curPlayerNum;

        void Start()
        {
            // Registers this panel on the controller; OwnerSelfExitRoomSuccess and the owner-left
            // branch of ProcRoomInfoUpdate clear that reference before destroying the panel.
            Singleton<FriendlyMatchController>.Instance.TeamInfoPanelInstance = this;

            UIEventListener.Get(BtnStartGame).onClick = OnStartGame;
            UIEventListener.Get(BtnExit).onClick = OnExit;

            TextAddFunc.SetText(RoomID, Singleton<FriendlyMatchModel>.Instance.YouYiSaiEnterRoomRep.RoomID.ToString());
            TextAddFunc.SetText(PlayMinute, Singleton<FriendlyMatchModel>.Instance.YouYiSaiEnterRoomRep.PlayMinute + "分钟");
            TextAddFunc.SetText(TargetScore, Singleton<FriendlyMatchModel>.Instance.YouYiSaiEnterRoomRep.TargetScore + "分");

            int curIndex = 0;
            int rewardItemId = Singleton<FriendlyMatchModel>.Instance.YouYiSaiEnterRoomRep.RewardItemID;
            string rewardNum = Singleton<FriendlyMatchModel>.Instance.YouYiSaiEnterRoomRep.RewardNum;
            playerNum = Singleton<FriendlyMatchModel>.Instance.YouYiSaiEnterRoomRep.PlayerNum;
            // curPlayerNum counts every entry in PlayerInfos, the owner included, so it is
            // compared directly with playerNum, the full room size.
            curPlayerNum = Singleton<FriendlyMatchModel>.Instance.YouYiSaiEnterRoomRep.PlayerInfos.Count;

            //初始化队员信息
            InitTeamInfo();

            // InitTeamInfo has to run before this check because it sets ownerID from the member
            // list; until then ownerID is 0.
            if (Singleton<UserInfoModel>.Instance.Id == ownerID)
            {
                BtnStartGame.SetActive(true);
                OwnerExitLabel.SetActive(true);
                DuiyuanExitLabel.SetActive(false);

                DuiyuanTips.SetActive(false);
            }
            else
            { 
                BtnStartGame.SetActive(false);
                OwnerExitLabel.SetActive(false);
                DuiyuanExitLabel.SetActive(true);

                DuiyuanTips.SetActive(true);
            }

            // Blank entries between '|' are dropped, so rewardList must hold at least playerNum
            // amounts for the loop below.
            string[] rewardNumList = rewardNum.Split('|');
            List<string> rewardList = new List<string>();
            for (int i = 0; i < rewardNumList.Length; i++)
            {
                //空字符过滤掉
                if (rewardNumList[i].Trim() == string.Empty)
                {
                    continue;
                }
                rewardList.Add(rewardNumList[i]);
            }
            // Rows past playerNum are hidden. The reposition flag set after the loop makes the
            // UIGrid lay out the remaining shown rows again.
            foreach (Transform eachReward in GridRewardList.transform)
            {
                if (curIndex < playerNum)
                {
                    eachReward.Find("Sprite").GetComponent<UISprite>().spriteName = rewardItemId.ToString();
                    TextAddFunc.SetText(eachReward.Find("Num").GetComponent<UILabel>(), "x"+ rewardList[curIndex]);
                }
                else
                {
                    eachReward.gameObject.SetActive(false);
                }
                curIndex++;
            }

            //排序一下
            GridRewardList.repositionNow = true;
        }

        /// <summary>
        /// 开始比赛
        /// </summary>
        void OnStartGame(GameObject btn)
        {
            // Only the owner can reach this, since Start hides the button for everyone else.
            Singleton<FriendlyMatchController>.Instance.Send_OwnerStartGameReq(Singleton<FriendlyMatchModel>.Instance.YouYiSaiEnterRoomRep.RoomID);
        }

        /// <summary>
        /// 退出比赛
        /// </summary>
        public void OnExit(GameObject btn)
        {
            // The panel is not destroyed here. The methods in this class that destroy it are
            // OwnerSelfExitRoomSuccess and the owner-left branch of ProcRoomInfoUpdate.
            Singleton<FriendlyMatchController>.Instance.Send_RoomExitReq(Singleton<FriendlyMatchModel>.Instance.YouYiSaiEnterRoomRep.RoomID);
        }

        /// <summary>
        /// 初始化队员信息
        /// </summary>
        void InitTeamInfo()
        {
            // Splits PlayerInfos into the owner and the rest, keeping the others in their received
            // order. If several entries are flagged as owner, the last one wins. At least one is
            // expected, since slot 0 reads the owner's fields.
            Msg.YouYiSaiRoomPlayerInfo owner = null;
            RepeatedField<Msg.YouYiSaiRoomPlayerInfo> playerInfos = Singleton<FriendlyMatchModel>.Instance.YouYiSaiEnterRoomRep.PlayerInfos;

            //清理出来房主信息
            RepeatedField<Msg.YouYiSaiRoomPlayerInfo> playerInfos2 = new RepeatedField<Msg.YouYiSaiRoomPlayerInfo>();
            foreach (var eacher in playerInfos)
            {
                if (eacher.IsOwner == true)
                {
                    owner = eacher;
                    ownerID = eacher.UserID;
                }
                else
                {
                    playerInfos2.Add(eacher);
                }
            }

            // When playerNum is above 0, slot 0 is the owner, slots 1 to playerNum-1 take the
            // other players in order or become waiting slots, and slots from playerNum on are
            // locked. Example: playerNum 3, an owner plus one member, and four slots gives owner,
            // member, waiting, locked.
            int curIndex = 0;
            int theIndex = 0;
            foreach (Transform eachMember in TeamInfo)
            {
                if (curIndex < playerNum)
                {
                    if (curIndex == 0)
                    {
                        // The tag "<userId>|1" marks the slot as occupied; on a leave,
                        // ProcRoomInfoUpdate matches the first field against the leaving user's
                        // id.
                        GameObjectData.Get(eachMember.gameObject).SetValue(owner.UserID + "|" + 1);
                        eachMember.Find("Nick/Avantar").GetComponent<UISprite>().spriteName = owner.AvatarID.ToString();
                        eachMember.Find("Nick/fangzhu").gameObject.SetActive(true);
                        TextAddFunc.SetText(eachMember.Find("Nick/NickSprite/Name").GetComponent<UILabel>(), owner.Nick);
                    }
                    else
                    {
                        if (theIndex < playerInfos2.Count)
                        {
                            GameObjectData.Get(eachMember.gameObject).SetValue(playerInfos2[theIndex].UserID + "|" + 1);
                            eachMember.Find("Nick/Avantar").GetComponent<UISprite>().spriteName = playerInfos2[theIndex].AvatarID.ToString();
                            TextAddFunc.SetText(eachMember.Find("Nick/NickSprite/Name").GetComponent<UILabel>(), playerInfos2[theIndex].Nick);
                        }
                        else
                        {
                            // State 0 marks a free slot that a joining player may take; its first
                            // field is text, so it never equals a numeric user id on a leave.
                            GameObjectData.Get(eachMember.gameObject).SetValue("没有人" + "|" + 0);
                            eachMember.Find("wait").gameObject.SetActive(true);
                            eachMember.Find("Nick").gameObject.SetActive(false);
                        }
                        theIndex++;
                    }                                     
                }
                else
                {
                    // State 2 locks the slot; ProcRoomInfoUpdate only fills state-0 slots, so a
                    // locked slot never receives a player.
                    GameObjectData.Get(eachMember.gameObject).SetValue("锁起来" + "|" + 2);
                    eachMember.Find("lock").gameObject.SetActive(true);
                    eachMember.Find("Nick").gameObject.SetActive(false);
                }
                curIndex++;
            }

            //比赛人数已经满了，并且不是队长
            if (curPlayerNum== playerNum && Singleton<UserInfoModel>.Instance.Id != ownerID)
            {
                // The tip changes only for a non-owner, and only when the room is already full.
                TextAddFunc.SetText(DuiyuanTips.transform.Find("Label").GetComponent<UILabel>(), "请等待队长开始比赛");
            }
        }

        /// <summary>
        /// 房主退出自己创建的房间
        /// </summary>
        public void OwnerSelfExitRoomSuccess()
        {
            // The controller's reference is cleared before destroying so it no longer points at
            // this panel.
            Singleton<FriendlyMatchController>.Instance.TeamInfoPanelInstance = null;
            Destroy(gameObject);
        }

        /// <summary>
        /// 他人房间信息更新
        /// </summary>
        public void ProcRoomInfoUpdate(Msg.YouYiSaiRoomInfoUpd YouYiSaiRoomInfoUpd)
        {
            //房主离开，解散房间
            if (YouYiSaiRoomInfoUpd.UserID == ownerID)
            {
                // Any update carrying the owner's user id closes the panel, whatever its UpdType,
                // after a toast with the error text looked up for that code.
                SOLMEREN.Common.View.MessageToast.Show(Singleton<SOLMEREN.Common.CfgModel>.Instance.GetErrMsg(17001015), SOLMEREN.Common.View.MessageToast.speed.normal, "FFFFFF");
                Singleton<FriendlyMatchController>.Instance.TeamInfoPanelInstance = null;
                Destroy(gameObject);
            }
            else
            {
                //房间有新人加入（顺势性更新房间信息）
                foreach (Transform eachMember in TeamInfo)
                {
                    //有新人加入房间
                    if (YouYiSaiRoomInfoUpd.UpdType == 1)
                    {
                        // UpdType 1 is a join. The first waiting slot in child order gets the new
                        // player's tag, avatar and nick, and the break keeps one join from filling
                        // more than one slot. With no free slot, nothing changes.
                        string mssage1 = (string)GameObjectData.Get(eachMember.gameObject).GetValue();
                        string[] content1 = mssage1.Split('|');
                        if (content1[1].Equals("0"))
                        {
                            curPlayerNum++;
                            // Reaching the full count switches a non-owner's tip to the
                            // wait-for-owner text.
                            if (curPlayerNum == playerNum && Singleton<UserInfoModel>.Instance.Id != ownerID)
                            {
                                TextAddFunc.SetText(DuiyuanTips.transform.Find("Label").GetComponent<UILabel>(), "请等待队长开始比赛");
                            }

                            GameObjectData.Get(eachMember.gameObject).SetValue(YouYiSaiRoomInfoUpd.UserID + "|" + 1);
                            eachMember.Find("Nick/Avantar").GetComponent<UISprite>().spriteName = YouYiSaiRoomInfoUpd.AvatarID.ToString();
                            TextAddFunc.SetText(eachMember.Find("Nick/NickSprite/Name").GetComponent<UILabel>(), YouYiSaiRoomInfoUpd.Nick);

                            eachMember.Find("wait").gameObject.SetActive(false);
                            eachMember.Find("Nick").gameObject.SetActive(true);

                            break;
                        }
                    }
                    else if (YouYiSaiRoomInfoUpd.UpdType == 2)
                    {
                        // UpdType 2 is a leave: the slot whose id field equals the leaving user's
                        // id is reset to a waiting slot and curPlayerNum drops. Any other UpdType
                        // value changes nothing.
                        string mssage2 = (string)GameObjectData.Get(eachMember.gameObject).GetValue();
                        string[] content2 = mssage2.Split('|');

                        if (content2[0].Equals(YouYiSaiRoomInfoUpd.UserID.ToString()))
                        {
                            curPlayerNum--;
                            if (Singleton<UserInfoModel>.Instance.Id != ownerID)
                            {
                                // After a leave the room is no longer full, so a non-owner's tip
                                // always switches to the not-enough-players text.
                                TextAddFunc.SetText(DuiyuanTips.transform.Find("Label").GetComponent<UILabel>(), "参与人数不足，请等待");
                            }

                            GameObjectData.Get(eachMember.gameObject).SetValue("没有人" + "|" + 0);
                            eachMember.Find("wait").gameObject.SetActive(true);
                            eachMember.Find("Nick").gameObject.SetActive(false);

                            break;
                        }
                    }

                }
            }
        }
    }
}
