/*
 * Shows the race countdown and the top two rank entries during a match. Start fixes EndTime from
 * server time plus the race length. Update polls the server for ranks and remaining time on a
 * timer and redraws the countdown once a second. Server replies come back through SetRankList and
 * SetRemainTime. The countdown is always worked out from EndTime and server time, never counted
 * down locally.
 */
using System;
using System.Collections.Generic;
using Demo.Buyu.Logic;
using Demo.Buyu.Model;
using Demo.Buyu.Network;
using Demo.Common.Model;
using Demo.Common.Network;
using UnityEngine;

namespace Demo.Common.View
{
    public class Pk2DanTouRankListPanel : MonoBehaviour
    {
        public UILabel labelRemainTime;
        public UILabel labelRemainTime1;
        public GameObject[] rankItem;

        /// <summary>
        /// Server time in DateTime ticks, 10,000,000 per second.
        /// </summary>
        public long EndTime;
        
        // 自己上一次的排名
        private static long selfLastRank = 0;
        
        /// <summary>
        /// Seconds since this component's first Update, summed from frame deltas. once holds the
        /// last whole second in which a request was sent, and lastTime the time of the last
        /// countdown redraw.
        /// </summary>
        private float time = 0;
        private int once = 0;
        
        private float lastTime = 0;


        
        // 刷新的时间
        private int refreshInterval = 5;
        private long remainSeconds = 150;

        // 是否播放特效
        private bool isSetted = false;
        
        /// <summary>
        /// Set in Start; GetOne returns null until an instance has started.
        /// </summary>
        private static Pk2DanTouRankListPanel instance = null;

        private void Start()
        {
            // 设置结束时间
            EndTime = ServerTime.GetOne().GetServerTimeTick() + 10000000 * Pk2DanTouInGamePanel.TotalTime;
            instance = gameObject.GetComponent<Pk2DanTouRankListPanel>();
            // 初始化剩余时间
            remainSeconds = Pk2DanTouInGamePanel.TotalTime;
        }

        public static Pk2DanTouRankListPanel GetOne()
        {
            return instance;
        }
        
        void Update()
        {
            // 只有在比赛中才刷新排行榜
            if(Game.GetOne().isPlayingPk2DanTouType() == false)
            {
                return;
            }

            // Once the race leaves its normal state, the countdown shows 0 and the pulse is
            // stopped, on every frame.
            if (Pk2DanTouInGamePanel.GetOne().raceState != Pk2DanTouState.normal)
            {
                remainSeconds = 0;
                _updateRemainTime();
                // 停止倒计时动效
                closeCountdownDuang();
                return;
            }
            
            time += Time.deltaTime;
            int temp = (int) time;

            // 最后 10 秒就频繁刷新 
            if (remainSeconds < 10)
            {
                refreshInterval = 2;
                // 显示倒计时难度 大的动效
                countdownDuang();
            }
            
            // Fires once per interval: temp is whole seconds, and once blocks repeats in later
            // frames of the same second. With interval 5, requests go out at seconds 5, 10 and 15;
            // second 0 is skipped because once starts at 0.
            if (temp % refreshInterval == 0 && temp != once)
            {
                // 倒计时 
                RequestSender.Pk2Dantou_Send_GET_RACE_RANK_ARRAY_REQUEST();
                // In the last ten seconds only ranks are requested, every 2 seconds.
                if (refreshInterval != 2) 
                {
                    RequestSender.Pk2Dantou_Send_GET_RACE_LEAVE_TIME_REQUEST();
                }
                once = temp;
            }
            
            // Redraws about once a second; the clock sound plays while 9 down to 1 seconds remain.
            if (time >= lastTime + 1)
            {
                _updateRemainTime();
                lastTime = time;
                // 最后10秒播放音效
                if(remainSeconds < 10 && remainSeconds > 0){
                    SoundCommon.raceClock();
                }
            }


        }

        // 倒计时 
        private void _updateRemainTime()
        {
            // Integer division truncates, so 25,000,000 ticks left gives 2 seconds; past the end
            // the value clamps to 0.
            remainSeconds = (EndTime - ServerTime.GetOne().GetServerTimeTick()) / 10000000;
            remainSeconds = Math.Max(remainSeconds, 0);
            
            labelRemainTime.text = Demo.Lib.TimeUtil.seconds2FormatStr(remainSeconds);
            labelRemainTime1.text = Demo.Lib.TimeUtil.seconds2FormatStr(remainSeconds);
        }

        // 倒计时动效1
        private void countdownDuang()
        {
            // isSetted makes the setup run once, though Update calls this on every frame of the
            // last ten seconds.
            if (isSetted == false)
            {
                isSetted = true;
                var tween = labelRemainTime.gameObject.GetComponent<TweenScale>();
                tween.from = Vector3.one * 1;
                tween.to = Vector3.one * 1.6f;
                tween.duration = 1;
                tween.style = UITweener.Style.Loop;
                tween.enabled = true;
                labelRemainTime.color = new Color(1, 0, 0);
            }
                
        }
        // 关闭倒计时动效1
        private void closeCountdownDuang()
        {
            // Removes the tween component and fixes the label at half scale.
            var tween = labelRemainTime.gameObject.GetComponent<TweenScale>();
            Destroy(tween);
            labelRemainTime.transform.localScale = Vector3.one * 0.5f;
        }

        // 设置排行榜
        public void SetRankList(List<SRaceRank> rankList)
        {
            // 0索引为最上面 最高分 
            List<SRaceRank> list = GetReal2RankList(rankList);
            // Lower rank numbers are better, so a smaller number than last time plays the rise
            // sound. selfLastRank is static and starts at 0, so on the first call any rank of 1 or
            // more counts as a drop.
            int rank = GetRoleRank(rankList);
            int rankDis = 0;
            if (rank < selfLastRank)
            {
                // 排行上升了
                rankDis = 1;
                SoundCommon.raceRankUp();
            }
            else if(rank > selfLastRank)
            {
                // 排行下降了
                rankDis = -1;
                SoundCommon.raceRankDown();
            }
            else
            {
                // 无变化
                rankDis = 0;
            }
            selfLastRank = rank;
            // 显示角色分
            for (int i = 0; i < 2; i++)
            {
                // rankList needs at least two entries.
                SRaceRank srank = list[i];
                rankItem[i].GetComponent<Widget_RaceRankItem>().SetInfo(srank.raceGold, srank.leaveBulletCount, srank.rank, rankDis, srank.userId == User.Role.Id);
            }
        }

        // 获取真实的排行榜
        // rankList[0] 是王者 0索引为最上面  UI排名low
        List<SRaceRank> GetReal2RankList(List<SRaceRank> rankList)
        {
            List<SRaceRank> list = new List<SRaceRank>();
            for (int i = 0; i < 2; i++)
            {
                var rank = rankList[i];
                list.Add(rank);
                
            }
            
            return list;
        }
        // 获取自己的排名
        int GetRoleRank(List<SRaceRank> rankList)
        {
            // Falls back to rank 1 when the local user is not in the list.
            foreach (var i in rankList)
            {
                if (i.userId == User.Role.Id)
                {
                    return i.rank;
                }
            }

            return 1;
        }


        public void SetRemainTime(long remainSeconds)
        {
            // Re-bases EndTime on the server's remaining seconds, so the next countdown redraw
            // uses the server's figure.
            EndTime = ServerTime.GetOne().GetServerTimeTick() +10000000 * remainSeconds;
        }
    }
}
