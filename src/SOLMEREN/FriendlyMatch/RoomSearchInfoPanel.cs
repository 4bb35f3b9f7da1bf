/*
 * Shows the details of a room found by search. Start reads
 * FriendlyMatchModel.YouYiSaiSearchRoomRep, so that reply must be stored before this panel starts.
 * It fills in the room id, player count, duration, target score and one prize row per player.
 * Entering sends an enter-room request with the same room id. Closing unregisters the panel from
 * the controller and destroys it.
 */
using UnityEngine;
using GalveDor;

namespace SOLMEREN.FriendlyMatch
{
    public class RoomSearchInfoPanel : MonoBehaviour
    {
        /// <summary>
        /// 关闭界面大按钮
        /// </summary>
        public GameObject BtnCancel;

        /// <summary>
        /// 进入房间大按钮
        /// </summary>
        public GameObject BtnEnterRoom;

        /// <summary>
        /// 房间奖品列表
        /// </summary>
        public Transform RewardList;

        //房间Id
        public UILabel RoomId;
        //玩家人数
        public UILabel PlayerNum;
        //比赛时常
        public UILabel PlayMinute;
        //目标分数
        public UILabel TragetScore;

        void Start()
        {
            Singleton<FriendlyMatchController>.Instance.RoomSearchInfoPanelInstance = this;

            UIEventListener.Get(BtnCancel).onClick = OnClose;
            UIEventListener.Get(BtnEnterRoom).onClick = OnEnterRoom;

            int playerNum = Singleton<FriendlyMatchModel>.Instance.YouYiSaiSearchRoomRep.PlayerNum;

            TextAddFunc.SetText(RoomId, Singleton<FriendlyMatchModel>.Instance.YouYiSaiSearchRoomRep.RoomID.ToString());
            TextAddFunc.SetText(PlayerNum, playerNum + "人");
            TextAddFunc.SetText(PlayMinute, Singleton<FriendlyMatchModel>.Instance.YouYiSaiSearchRoomRep.PlayMinute + "分钟");
            TextAddFunc.SetText(TragetScore, Singleton<FriendlyMatchModel>.Instance.YouYiSaiSearchRoomRep.TargetScore.ToString());

            int curIndex = 0;
            int rewardItemId = Singleton<FriendlyMatchModel>.Instance.YouYiSaiSearchRoomRep.RewardItemID;
            string rewardNum = Singleton<FriendlyMatchModel>.Instance.YouYiSaiSearchRoomRep.RewardNum;
            // RewardNum is '|'-separated and blank entries are dropped, so "5||3" or a leading '|'
            // still yields ["5","3"]; rewardList needs at least playerNum entries for the loop
            // below.
            string[] rewardNumList = rewardNum.Split('|');
            System.Collections.Generic.List<string> rewardList = new System.Collections.Generic.List<string>();
            for (int i =0;i<rewardNumList.Length;i++)
            {
                //空字符过滤掉
                if(rewardNumList[i].Trim()==string.Empty)
                {
                    continue;
                }
                rewardList.Add(rewardNumList[i]);
            }
            foreach (Transform eachReward in RewardList)
            {
                // Rows below playerNum get the item sprite and an "x"-prefixed amount, such as
                // "x5", and the rest are hidden. Rows in range are not activated here, so they
                // keep whatever active state they already have.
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
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        void OnClose(GameObject btn)
        {
            Singleton<FriendlyMatchController>.Instance.RoomSearchInfoPanelInstance = null;
            Destroy(gameObject);
        }

        /// <summary>
        /// 进入该房间
        /// </summary>
        void OnEnterRoom(GameObject btn)
        {
            // Only the request is sent; this handler does not close the panel.
            Singleton<FriendlyMatchController>.Instance.Send_RoomEnterReq(Singleton<FriendlyMatchModel>.Instance.YouYiSaiSearchRoomRep.RoomID);
        }
    }
}
