/*
 * Runs the in-race ranking panel: a countdown to the race end and a five-row leaderboard, with two
 * tabs that switch between a score view and a ranking view. Update polls the server for the rank
 * array every few seconds, and for the remaining time while ten or more seconds are left. The
 * replies arrive through SetRankList and SetRemainTime. The countdown is measured against EndTime
 * in server ticks; once RacePanel's raceState leaves normal, the timer is forced to zero and its
 * pulse tween is removed. Update reads RacePanel.GetOne() behind the same mode check that
 * RacePanel uses to set its instance.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Demo.Buyu.Logic;
using Demo.Buyu.Model;
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Buyu.Network;
using DG.Tweening;
using Demo.Common.View;
using Demo.Lib;

namespace Demo.Common.View
{
    public class RankListPanel : MonoBehaviour
    {
        private static RankListPanel instance = null;
        public GameObject buttonJiFen;
        public GameObject buttonPaiMing;
        public GameObject panelJiFen;
        public GameObject panelPaiMing;
        public UILabel labelRemainTime;
        public UILabel labelRemainTime2;
        public UILabel labelRemainTime3;
        public UILabel labelRank;
        public GameObject[] rankItem;

        private const int totalTimeSeconds = 270;

        /// <summary>
        /// Race end in server ticks, 10,000,000 per second as the division in _updateRemainTime
        /// shows; Start sets it 270 seconds ahead and SetRemainTime corrects it.
        /// </summary>
        public long EndTime = 0;

        /// <summary>
        /// Static, so the previous rank outlives panel instances and decides the rank-up or
        /// rank-down sound.
        /// </summary>
        private static long selfLastRank = 0;

        /// <summary>
        /// Seconds summed from Time.deltaTime; once holds the last whole second a request went out,
        /// and lastTime holds the last label refresh.
        /// </summary>
        private float time = 0;
        private int once = 0;
        private float lastTime = 0;
        bool isSetted = false;
        
        private int refreshInterval = 5;
        private long remainSeconds = 270L;

        // Use this for initialization
        void Start()
        {
            EndTime = ServerTime.GetOne().GetServerTimeTick() + (long) (270*1e7);
            instance = this.gameObject.GetComponent<RankListPanel>();
            UIEventListener.Get(buttonJiFen).onClick = onJiFen;
            UIEventListener.Get(buttonPaiMing).onClick = onPaiMing;
            // Opens on the score tab.
            onJiFen(null);
        }

        private void onJiFen(GameObject button)
        {
            buttonJiFen.GetComponent<UISprite>().spriteName = "anniu-xuanzhongzi";
            buttonPaiMing.GetComponent<UISprite>().spriteName = "anniu-fangweixuanzhong";
            panelJiFen.SetActive(true);
            panelPaiMing.SetActive(false);
        }

        private void onPaiMing(GameObject button)
        {
            buttonJiFen.GetComponent<UISprite>().spriteName = "anniu-weianxiazi";
            buttonPaiMing.GetComponent<UISprite>().spriteName = "anniu-fangxuanzhong";
            panelJiFen.SetActive(false);
            panelPaiMing.SetActive(true);
        }

        public static RankListPanel GetOne()
        {
            return instance;
        }

        // Update is called once per frame
        void Update()
        {
            if(UserInfo.Role != null && !Game.GetOne().isPlayingDuiKangType())
            {
                return;
            }
            if (RacePanel.GetOne().raceState != RaceState.normal)
            {
                remainSeconds = 0;
                _updateRemainTime();
                closeCountdownDuang();
                return;
            }

            // now is whole elapsed seconds and sets the pace of the server requests.
            time += Time.deltaTime;
            int now = (int)time;

            // Under ten seconds left, the poll interval drops from 5 to 2 and the label starts
            // pulsing; nothing in this panel sets it back.
            if (remainSeconds < 10)
            {
                refreshInterval = 2;
                countdownDuang();
            }

            // Fires once per matching second: with interval 5, requests go out at 5, 10 and 15 s.
            // The now != once check stops the many frames within one second from repeating it, and
            // it also skips second 0.
            if (now % refreshInterval == 0 && now != once)
            {
                RequestSender.Send_GET_RACE_RANK_ARRAY_REQUEST();
                // The leave-time request stops in the final phase, where only the local countdown
                // is used.
                if (refreshInterval != 2)
                {
                    RequestSender.Send_GET_RACE_LEAVE_TIME_REQUEST();
                }
                once = now;
            }
            if (time >= this.lastTime + 1)
            {
                _updateRemainTime();
                lastTime = time;
                // The clock tick plays from 9 down to 1, not at 0.
                if (remainSeconds < 10 && remainSeconds >0)
                {
                    SoundCommon.raceClock();
                }
            }
        }

        void _updateRemainTime()
        {
            // Whole seconds left, clamped at 0; for example, 45,000,000 ticks to go gives 4.
            remainSeconds = (EndTime - ServerTime.GetOne().GetServerTimeTick()) / (long)1e7;
            remainSeconds = Math.Max(remainSeconds, 0L);
            this.labelRemainTime.text = TimeUtil.seconds2FormatStr(remainSeconds);
            this.labelRemainTime2.text = this.labelRemainTime.text;
            this.labelRemainTime3.text = this.labelRemainTime.text;
        }

        void countdownDuang()
        {
            // isSetted makes the tween setup run once, even though Update calls this every frame
            // in the final phase.
            if (!isSetted)
            {
                isSetted = true;
                TweenScale ts = labelRemainTime.gameObject.GetComponent<TweenScale>();
                ts.from = Vector3.one * 0.5f;
                ts.to = Vector3.one * 0.8f;
                ts.duration = 1;
                ts.style = UITweener.Style.Loop;
                ts.enabled = true;
                labelRemainTime.color = new Color(1, 0, 0);
            }
        }

        void closeCountdownDuang()
        {
            TweenScale ts = labelRemainTime.gameObject.GetComponent<TweenScale>();
            // Removes the pulse tween and resets the label to the tween's starting scale.
            Destroy(ts);
            labelRemainTime.transform.localScale = Vector3.one * 0.5f;
        }

        public void SetRankList(List<SRaceRank> rankList)
        {
            // rankList is expected in rank order with eight entries, since the five-row slice
            // indexes up to 7.
            List<SRaceRank> realRankList = GetReal5RankList(rankList);
            int rank = GetRoleRank(rankList);
            int rankChange = 0;
            // A smaller rank number than last time counts as a rise; for example, 4 after 6 gives
            // rankChange 1.
            if (rank < selfLastRank)
            {
                rankChange = 1;
                SoundCommon.raceRankUp();
            }
            else if (rank > selfLastRank)
            {
                rankChange = -1;
                SoundCommon.raceRankDown();
            }
            else
            {
                rankChange = 0;
            }
            selfLastRank = rank;

            labelRank.text = rank + " / 8";
            for (int i = 0; i < 5; i++)
            {
                var item = realRankList[i];
                rankItem[i].GetComponent<Widget_RaceRankItem>().SetInfo(item.raceGold, item.leaveBulletCount, item.rank, rankChange, item.userId == User.Role.Id);
            }
        }
        
        /// <summary>
        /// Builds the five shown rows: ranks 1 to 3 always, then two rows around the player. Ranks
        /// up to 4 add indices 3 and 4, ranks 5 to 7 add the player's own index and the next one
        /// (rank 6 adds indices 5 and 6), and rank 8 adds indices 6 and 7.
        /// </summary>
        List<SRaceRank> GetReal5RankList(List<SRaceRank> rankList)
        {
            List<SRaceRank> realList = new List<SRaceRank>();
            int rank = GetRoleRank(rankList);
            for (int i = 0; i < 3; i++)
            {
                SRaceRank item = rankList[i];
                realList.Add(item);
            }
            if (rank <= 4)
            {
                for (int i = 3; i < 5; i++)
                {
                    realList.Add(rankList[i]);
                }
            }
            else if (rank <= 7)
            {
                for (int i = rank - 1; i < rank + 1; i++)
                {
                    realList.Add(rankList[i]);
                }
            }
            else
            {
                realList.Add(rankList[6]);
                realList.Add(rankList[7]);
            }

            return realList;
        }

        int GetRoleRank(List<SRaceRank> rankList)
        {
            foreach (var item in rankList)
            {
                if (item.userId == User.Role.Id)
                {
                    return item.rank;
                }
            }
            // A player missing from the list is treated as rank 1.
            return 1;
        }

        public void SetRemainTime(long remainSeconds)
        {
            // Recomputes EndTime from the server's remaining seconds, so the next
            // _updateRemainTime follows the server.
            EndTime = ServerTime.GetOne().GetServerTimeTick() + (long) 1e7*remainSeconds;
        }
    }
}
