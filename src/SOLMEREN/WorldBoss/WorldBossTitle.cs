/*
 * Drives the world boss banner above the game view: the static Show overloads take incoming boss
 * messages, hide every title, then turn on the backdrop and one title. Two of them start a
 * countdown coroutine. A static instance, set in Start and cleared in OnDestroy, lets these calls
 * reach the live object; every static entry point returns quietly when there is none. When the
 * leave countdown ends, Time2 hands off to WorldBossController to show the player's reward, then
 * the rank list, and posts the boss status as finished.
 */
using SOLMEREN;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;
using Msg;
using System;
using System.Collections;
using UnityEngine;
namespace SOLMEREN.WorldBoss
{
    public class WorldBossTitle : MonoBehaviour
    {
         /// <summary>
         /// Set in Start and reset to null in OnDestroy; all static methods depend on it.
         /// </summary>
         public static WorldBossTitle instance = null;  
        public GameObject Title;
        public GameObject Title1;
        public GameObject Title2;
        public GameObject Title3;
        public GameObject WorldBossIcon;
        /// <summary>
        /// Absolute deadlines in DateTime ticks for the Title1 and Title3 countdowns, compared
        /// against DateTime.Now each second.
        /// </summary>
        private long EndTime1;
        private long EndTime2;

        // Use this for initialization
        void Start () {
            // The icon stays hidden when the game reports the world boss as unavailable, but its
            // click handler is still attached below.
            if (!Game.instance.isCanShowWorldBoss())
            {
                WorldBossIcon.SetActive(false);
            }
            HideAll();
             instance = this;
            UIEventListener.Get(WorldBossIcon).onClick = OnWorldBoss;
        }

        private void OnWorldBoss(GameObject go)
        {
            WorldBossNet.Instance.Send_WorldBossInfoReq();
        }

        /// <summary>
        /// Shows the backdrop and Title2, whose TitleNum label shows RewardRate as a plain number.
        /// </summary>
        public static void Show(WorldBossComeRep data)
        {
            if(instance==null)
            {
                return ;
            }
            HideAll();
            instance.ShowBg();
            instance.Title2.SetActive(true);
           instance.Title2.transform.Find("TitleNum").GetComponent<UILabel>().text = data.RewardRate.ToString();
        }

        public static void Show(ReportWorldBossLeave data)
        {
            if (instance == null)
            {
                return;
            }
            HideAll();
            // Type 5 gives a seconds-only countdown on Title3 that ends in the reward and rank
            // hand-off. Type 1 gives a formatted countdown on Title1. Any other type leaves
            // everything hidden by the HideAll above.
            if (data.Type== 5)//击杀BOSS 所有人可见
            {
                instance.ShowBg();
                instance.Title3.SetActive(true);
                // Stopping every coroutine first keeps a single countdown running, so an older
                // Time1 or Time2 cannot overwrite the labels.
                instance.StopAllCoroutines();
                instance.Title3.transform.Find("Time").GetComponent<UILabel>().text = data.WaitCountTime.ToString();
                // One second is 10,000,000 ticks, so a WaitCountTime of 30 sets the deadline
                // 300,000,000 ticks from now.
                instance.EndTime2 = DateTime.Now.Ticks + 10000000 * data.WaitCountTime;
                instance.StartCoroutine(instance.Time2());
            }else if(data.Type == 1)
            {
                instance.ShowBg();
                instance.Title1.SetActive(true);
                instance.StopAllCoroutines();
                instance.Title1.transform.Find("Lable").GetComponent<UILabel>().text = "再次来袭";
                instance.Title1.transform.Find("Time").GetComponent<UILabel>().text = TimeUtil.seconds2FormatStr(data.WaitCountTime);
                instance.EndTime1 = DateTime.Now.Ticks + 10000000 * data.WaitCountTime;
                instance.StartCoroutine(instance.Time1());
            }
        }

        public static void Show(WorldBossComeNotifyRep data)
        {
            // The status event is posted before the instance check, so listeners hear that the
            // boss has come even when no banner exists.
            MessageCenter.Instance.PostEvent(eGameLogicEventType.WorldBossStatus, true);
            if (instance == null)
            {
             
                return;
            }
            HideAll();
            instance.ShowBg();
            instance.Title1.SetActive(true);
            instance.StopAllCoroutines();
            // IsFirstCome equal to 1 picks the first-arrival label text; any other value picks the
            // repeat-arrival text.
            if(data.IsFirstCome == 1)
            {
                instance.Title1.transform.Find("Lable").GetComponent<UILabel>().text = "首次来袭";
            }
            else
            {
                instance.Title1.transform.Find("Lable").GetComponent<UILabel>().text = "再次来袭";
            }
            instance.Title1.transform.Find("Time").GetComponent<UILabel>().text = TimeUtil.seconds2FormatStr(data.Seconds);
            instance.EndTime1 = DateTime.Now.Ticks + 10000000 * data.Seconds;
            instance.StartCoroutine(instance.Time1());
        }

        /// <summary>
        /// Refreshes the Title1 label once per second until the deadline passes. Remaining ticks
        /// are integer-divided to whole seconds, so 29.6 s left shows as 29. The loop ends without
        /// hiding anything.
        /// </summary>
        IEnumerator Time1()
        {
            while (this.EndTime1-DateTime.Now.Ticks>0)
            {
                instance.Title1.transform.Find("Time").GetComponent<UILabel>().text = TimeUtil.seconds2FormatStr((this.EndTime1 - DateTime.Now.Ticks)/10000000);
                yield return new WaitForSeconds(1f);
            }
        }

        /// <summary>
        /// Counts Title3 down in whole seconds, then settles the fight result from
        /// WorldBossController's rank list.
        /// </summary>
        IEnumerator Time2()
        {
            while (this.EndTime2 - DateTime.Now.Ticks > 0)
            {
                instance.Title3.transform.Find("Time").GetComponent<UILabel>().text = ((this.EndTime2 - DateTime.Now.Ticks) / 10000000).ToString();
                yield return new WaitForSeconds(1f);
            }
            
            // All of the finishing steps, including hiding the banner and posting the finished
            // status, run only when the rank list has entries.
            if (DevelopEngine.MonoSingleton<WorldBossController>.Instance.rank.Count > 0)
            {
                if (DevelopEngine.MonoSingleton<WorldBossController>.Instance.rank != null)
                {
                    uint userId = (uint)UserInfoModel.Instance.Id;
                    long rewardGold = 0;
                    // Finds the first rank row whose UserID matches the signed-in user; rewardGold
                    // stays 0 when there is no match.
                    for (int i = 0; i < DevelopEngine.MonoSingleton<WorldBossController>.Instance.rank.Count; i++)
                    {
                        if (DevelopEngine.MonoSingleton<WorldBossController>.Instance.rank[i].UserID == userId)
                        {
                            rewardGold = DevelopEngine.MonoSingleton<WorldBossController>.Instance.rank[i].RewardGold;
                            break;
                        }
                    }
                    if (rewardGold > 0)
                    {
                        DevelopEngine.MonoSingleton<WorldBossController>.Instance.ShowZhuanFanLe(rewardGold);
                    }
                    else
                    {
                        DevelopEngine.MonoSingleton<WorldBossController>.Instance.ShowWorldBossLeave(5);
                    }
                    // The 3-second pause leaves the reward or leave popup on screen before the
                    // banner hides and the rank list opens.
                    yield return new WaitForSeconds(3f);
                }
                HideAll();
                DevelopEngine.MonoSingleton<WorldBossController>.Instance.BossRankShow(DevelopEngine.MonoSingleton<WorldBossController>.Instance.rank, 0);
                MessageCenter.Instance.PostEvent(eGameLogicEventType.WorldBossStatus, false);
            }
        }

        /// <summary>
        /// Title1, Title2 and Title3 are switched off along with the shared Title backdrop.
        /// </summary>
        public static void HideAll()
        {
            if (instance == null)
            {
                return;
            }
            instance.Title1.SetActive(false);
            instance.Title2.SetActive(false);
            instance.Title3.SetActive(false);
            instance.Title.SetActive(false);
        }

        public void ShowBg()
        {
            Title.SetActive(true);
        }

        public void OnDestroy()
        {
            instance = null;
        }
    }
}
