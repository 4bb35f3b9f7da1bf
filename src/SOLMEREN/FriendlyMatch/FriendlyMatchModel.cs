/*
 * Stores friendly-match state from server responses and hands each response on to
 * FriendlyMatchController. Search and enter responses are kept whole. The enter response also
 * copies play time, target score and player count into fields that the properties read and write.
 * ProcGameEnd sets isGameEnd before the result screen is shown, and nothing here sets it back.
 * UpdateUserScore refreshes cannon gold labels and the rank panel after a catch report.
 */
using UnityEngine;
using SOLMEREN.Common;
using Msg;
using SOLMEREN.UserInfo;
using SOLMEREN.GameBuyu;
using SOLMEREN.GameBuyu.Model;

namespace SOLMEREN.FriendlyMatch
{
    //友谊赛数据类
    public class FriendlyMatchModel : Singleton<FriendlyMatchModel>
    {
        public bool isGameEnd;

        private int playMinute;
        private int targetScore;
        private int playerNum;
        //搜索房间协议，服务器返回的数据对象
        private YouYiSaiSearchRoomRep youYiSaiSearchRoomRep;

        //进入房间协议，服务器返回的数据对象
        private YouYiSaiEnterRoomRep youYiSaiEnterRoomRep;

        public void UpdateUserScore(ReportCatchFish data){
            // For the local player the label shows data.Score1; for anyone else it shows UserScore
            // from the UserData.UserMap entry for that id, so that entry must exist.
            if (data.UserId == UserInfoModel.Instance.Id)
            {
                Cannon.GetRolePao().labelCurrGold.text = data.Score1.ToString();
            }
            else
            {
                Cannon.GetUserPao((uint)data.UserId).labelCurrGold.text = UserData.UserMap[(uint)data.UserId].UserScore.ToString();
            }

            // Rank is refreshed only when the rank panel instance exists.
            if(FriendyMatchRankPanel.Instance){
                FriendyMatchRankPanel.Instance.SetUserRank();
            }
        }

        public int PlayMinute
        {
            get
            {
                return playMinute;
            }

            set
            {
                playMinute = value;
            }
        }

        public int TargetScore
        {
            get
            {
                return targetScore;
            }

            set
            {
                targetScore = value;
            }
        }

        public int PlayerNum
        {
            get
            {
                return playerNum;
            }

            set
            {
                playerNum = value;
            }
        }

        public YouYiSaiSearchRoomRep YouYiSaiSearchRoomRep
        {
            get
            {
                return youYiSaiSearchRoomRep;
            }

            set
            {
                youYiSaiSearchRoomRep = value;
            }
        }

        public YouYiSaiEnterRoomRep YouYiSaiEnterRoomRep
        {
            get
            {
                return youYiSaiEnterRoomRep;
            }

            set
            {
                youYiSaiEnterRoomRep = value;
            }
        }

        public void ProcRoomSearchRep(Msg.YouYiSaiSearchRoomRep YouYiSaiSearchRoomRep)
        {
            youYiSaiSearchRoomRep = YouYiSaiSearchRoomRep;
            FriendlyMatchController.Instance.ShowRoomSearchInfoPanel();

        }

        public void ProcRoomEnterRep(Msg.YouYiSaiEnterRoomRep YouYiSaiEnterRoomRep)
        {
            youYiSaiEnterRoomRep = YouYiSaiEnterRoomRep;
            playMinute = YouYiSaiEnterRoomRep.PlayMinute;
            // TargetScore is cast to int, and all three values are stored before the team panel is
            // shown.
            targetScore = (int)YouYiSaiEnterRoomRep.TargetScore;
            playerNum = YouYiSaiEnterRoomRep.PlayerNum;
            FriendlyMatchController .Instance.ShowTeamInfoPanel();
           
        }

        public void ProcRoomExitRep()
        {
            FriendlyMatchController.Instance.OwnerSelfExitRoomSuccess();
        }

        public void ProcRoomInfoUpdate(Msg.YouYiSaiRoomInfoUpd YouYiSaiRoomInfoUpd)
        {
            FriendlyMatchController.Instance.ProcRoomInfoUpdate(YouYiSaiRoomInfoUpd);
        }

        public void ProcGameEnd(YouYiSaiEndReport YouYiSaiEndReport){
            // The flag is set before the controller runs, so code reached from ShowFMClearingPanel
            // already sees the game as ended.
            isGameEnd = true;
            FriendlyMatchController.Instance.ShowFMClearingPanel(YouYiSaiEndReport);
        }
    }
}
