/*
 * Shows the end-of-race result board and, when it is closed, plays the reward animation and then
 * leaves the race. Show fills one row per result at awardItem[rank - 1] and records selfRank from
 * the row whose userId matches the current role. Closing resets RacePanel's raceState to normal.
 * awardAnimate then flies the award icon for ranks 1 to 3 and calls lateSend when the flight ends,
 * or calls lateSend at once when there is nothing to fly. lateSend refreshes bag and user info and
 * then asks to leave the game server, so Show must run before the close button is used.
 */
using System.Collections.Generic;
using Demo.Buyu.Model;
using Demo.Buyu.Network;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Common.View;
using Demo.Lib;
using UnityEngine;
using EventDelegate = UIEventListener.VoidDelegate;

namespace Demo.Common.View
{
    /// <summary>
    /// 比赛奖励
    /// </summary>
    public class RaceAward : MonoBehaviour
    {
        /// <summary>
        /// Result rows, indexed by rank minus one in both Show and awardAnimate, so the array needs
        /// as many entries as the highest rank received.
        /// </summary>
        public GameObject[] awardItem;
        public GameObject buttonClose;
        public GameObject titleLose;
        public GameObject titleWin;
        public UISprite spriteRank;
        public UILabel labelClose;

        /// <summary>
        /// Stays 0 until Show finds the current role's row; 0 or any rank above 3 skips the reward
        /// animation.
        /// </summary>
        public int selfRank = 0;
        void Start()
        {
            BGMAudio.startRaceBaoMing();
            // Hides the race finish panel that this board replaces; RacePanel's instance must
            // already exist here.
            RacePanel.GetOne().finishPanel.SetActive(false);
            UIEventListener.Get(buttonClose).onClick = close;
        }

        private void close(GameObject go)
        {
            RacePanel.GetOne().raceState = RaceState.normal;
            awardAnimate();
        }

        private void awardAnimate()
        {
            // Only the top three ranks get an animated reward; for example, selfRank 5 goes
            // straight to lateSend.
            if (selfRank > 0 && selfRank <= 3)
            {
                if (BaoMingPanel.GetAwardByRank(selfRank)[1] > 0)
                {
                    GameObject daojujbItem = awardItem[selfRank - 1].transform.Find("labelAward/Sprite").gameObject;
                    // Flies the row's award sprite toward (470, -400) and calls lateSend when it
                    // is done.
                    RewardMove.Show(
                        daojujbItem,
                        new Vector3(470, -400),
                        1.0f,
                        0.5f,
                        lateSend,false,
                        1,1,-999);
                }
                
                if (BaoMingPanel.GetAwardByRank(selfRank)[101] > 0)
                {
                    GameObject daojuscoreItem = awardItem[selfRank - 1].transform.Find("labelAward/Sprite").gameObject;
                    RewardMove.Show(
                        daojuscoreItem,
                        new Vector3(470, -400),
                        1.0f,
                        0.5f,
                        lateSend,false,
                        1,1,-999);
                }

                // With neither award item positive nothing flies, so lateSend is called here to
                // still refresh and leave.
                if (BaoMingPanel.GetAwardByRank(selfRank)[1] <= 0 && BaoMingPanel.GetAwardByRank(selfRank)[101] <= 0)
                {
                    lateSend();
                }
            }
            else
            {
                lateSend();
            }
        }

        private void lateSend()
        {
            PackSender.Send_CMD_GET_BAGITEM_REQ();
            PackSender.GetUserInfo(true);
            //退出比赛
            RequestSender.Send_LEAVE_GAME_SERVER_REQUEST();
        }

        public void Show(List<SReportRaceResult> resultList)
        {
            for (int i = 0; i < resultList.Count; i++)
            {
                var item = resultList[i];
                // Rows are placed by rank, not by list position, so results arriving in any order
                // land in the right row.
                awardItem[item.rank - 1].transform.Find("labelNick").GetComponent<UILabel>().text = item.nick;
                awardItem[item.rank - 1].transform.Find("labelScore").GetComponent<UILabel>().text = item.raceGold.ToString();
               
                // The award label first shows the key 1 amount, using the key as its sprite name,
                // and is hidden when that amount is below 1.
                if (BaoMingPanel.GetAwardByRank(item.rank)[1] < 1)
                {
                    awardItem[item.rank - 1].transform.Find("labelAward").gameObject.SetActive(false);
                }
                else
                {
                    awardItem[item.rank - 1].transform.Find("labelAward/Sprite").GetComponent<UISprite>().spriteName = "1";
                    awardItem[item.rank - 1].transform.Find("labelAward").GetComponent<UILabel>().text =                             BaoMingPanel.GetAwardByRank(item.rank)[1].ToString();
                }

                // A positive key 101 amount re-shows the label and overwrites the key 1 sprite and
                // text, so a row shows only one of the two.
                if (BaoMingPanel.GetAwardByRank(item.rank)[101] > 0)
                {
                    awardItem[item.rank - 1].transform.Find("labelAward").gameObject.SetActive(true);
                    awardItem[item.rank - 1].transform.Find("labelAward/Sprite").GetComponent<UISprite>().spriteName = "101";
                    awardItem[item.rank - 1].transform.Find("labelAward").GetComponent<UILabel>().text =                             BaoMingPanel.GetAwardByRank(item.rank)[101].ToString();
                }
                
                // The key 2 amount goes to its own label, formatted by FormatOutput.ShowHuaFei
                // with the 个 suffix, and is hidden below 1.
                if (BaoMingPanel.GetAwardByRank(item.rank)[2]  < 1)
                {
                    awardItem[item.rank - 1].transform.Find("labelAwardLiQuan").gameObject.SetActive(false);
                }
                else
                {
                    awardItem[item.rank - 1].transform.Find("labelAwardLiQuan").GetComponent<UILabel>().text =                        FormatOutput.ShowHuaFei(BaoMingPanel.GetAwardByRank(item.rank)[2]) + "个";
                }

                if (item.userId == User.Role.Id)
                {
                    spriteRank.spriteName = item.rank.ToString();
                    selfRank = item.rank;
                    // Ranks above 3 get the lose title and the plain exit caption; ranks 1 to 3
                    // get the win title and the claim-and-exit caption.
                    if (item.rank > 3)
                    {
                        titleLose.SetActive(true);
                        titleWin.SetActive(false);
                        SoundCommon.PlayLose();

                        labelClose.text = "退出";
                    }
                    else
                    {
                        titleLose.SetActive(false);
                        titleWin.SetActive(true);
                        SoundCommon.PlayWin();
                        labelClose.text = "领奖并退出";
                    }
                    // Marks the current role's row; every other row's marker is turned off below.
                    awardItem[item.rank - 1].transform.Find("SpriteSelf").gameObject.SetActive(true);
                }
                else
                    awardItem[item.rank - 1].transform.Find("SpriteSelf").gameObject.SetActive(false);
            }
            gameObject.SetActive(true);
        }
    }
}
