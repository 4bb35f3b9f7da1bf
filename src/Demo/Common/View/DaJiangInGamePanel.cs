/*
 * Drives the in-game display for the DaJiang race. It keeps the bullet count in Widget_BulletNum,
 * animates score gains, moves a progress marker and plays a diamond reward burst. Start registers
 * the instance that the static GetOne and SetResultInfo use, calls DaJiangBegin.Show(0), hides the
 * marker once DaJiangPanel.BRIsDayReward is set, and pushes the bullet counts to the widget.
 * lastScore holds the last score shown, so only increases animate.
 */
using System;
using SOLMEREN.Lib;
using LitJson;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Buyu.Controller;
using Demo.Common.Controller;
using Demo.Buyu.Network;
using Demo.Common.Network;
using DaJiangState = SOLMEREN.DaJiangState;

namespace Demo.Common.View
{
    public class DaJiangInGamePanel : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Start, so GetOne returns null before that.
        /// </summary>
        public static DaJiangInGamePanel instance = null;
        public GameObject raceGameObjects;
        //自己的进度物件
        public GameObject MileStone;
        //变大的将杯
        public GameObject spriteJiangbei;
        public GameObject resultPanel;
        public DaJiangState raceState = DaJiangState.normal;
        public Widget_BulletNum widgetBulletNum;
        //当前炮弹数
        public int currentBulletNum = 2000;
        //大奖赛颁奖 界面
        public RaceAward raceAward;
        //当前的分数
        public UILabel labelCurrentScore;
        //上一次的分数
        public int lastScore = 0;
        //加的分数
        public UILabel addtionScore;

        public static DaJiangInGamePanel GetOne()
        {
            return DaJiangInGamePanel.instance;
        }
        void Start()
        {
            instance = this.gameObject.GetComponent<DaJiangInGamePanel>();
            DaJiangBegin.Show(0);
            MileStone.SetActive(!DaJiangPanel.BRIsDayReward);


            UpdateBulletNumInfo();
        }

        /// <summary>
        /// Sets the total and the current count to the same value, currentBulletNum.
        /// </summary>
        public void UpdateBulletNumInfo()
        {
            this.SetTotalBulletNum(this.currentBulletNum);
            widgetBulletNum.SetCurrentBulletNum(this.currentBulletNum);
        }
        /// <summary>
        /// 设置bk 最大炮弹数
        /// </summary>
        /// <param name="bulletNum"></param>
        public void SetTotalBulletNum(int bulletNum)
        {
            widgetBulletNum.SetTotalBulletNum(bulletNum);
        }

        /// <summary>
        ///  设置bk当前炮弹数
        /// </summary>
        /// <param name="bulletNum"></param>
        public void SetCurrBulletNum(int bulletNum)
        {
            currentBulletNum = bulletNum;
            widgetBulletNum.SetCurrentBulletNum(bulletNum);
        }
        /// <summary>
        /// bk 当前炮弹数 -1
        /// </summary>
        public void DecCurrBulletNum()
        {
            currentBulletNum--;
            widgetBulletNum.SetCurrentBulletNum(currentBulletNum);
        }

        /// <summary>
        /// Only a higher score updates the label and plays the shake and floating "+n" tweens. The
        /// marker moves on every call.
        /// </summary>
        public void SetCurrentScore(long score)
        {
            //飘分动画
            if (score > lastScore)
            {
                //将杯动画
                iTween.ShakeRotation(spriteJiangbei, new Vector3(0,0,20), 0.5f);
                labelCurrentScore.text = score.ToString();
                addtionScore.gameObject.SetActive(true);
                addtionScore.text = "+"+(score - lastScore);
                addtionScore.GetComponent<TweenAlpha>().ResetToBeginning();
                addtionScore.GetComponent<TweenAlpha>().enabled = true;
                addtionScore.GetComponent<TweenAlpha>().PlayForward();
                addtionScore.GetComponent<TweenPosition>().ResetToBeginning();
                addtionScore.GetComponent<TweenPosition>().enabled = true;
                addtionScore.GetComponent<TweenPosition>().PlayForward();
                // Stored through an int cast.
                lastScore = (int)score;
            }
            
            Vector3 tmpV3 = MileStone.transform.localPosition;
            // Maps score 0 to 2400 onto y 180 to -130. For example, a score of 1200 gives 180 -
            // 155 = 25.
            tmpV3.y = 180 - score * 310 / 2400f;
            MileStone.transform.localPosition = tmpV3;
        }
        //任务成功 钻石奖励
        public void JiangLiZuanshi()
        {
            // Flies the marker with RewardMove, then calls baozuanshi. Setting the flag makes
            // Start hide the marker next time.
            RewardMove.Show(MileStone, Vector3.zero, 0.5f, 0, new EventDelegate.Callback(baozuanshi));
            MileStone.gameObject.SetActive(false);
            DaJiangPanel.BRIsDayReward = true;
        }
        void  baozuanshi()
        {
            // Drops 30 shells at random integer offsets from -200 up to 199 on each axis, all
            // aimed at (470, -400, 0).
            int shellNum = 30;
            for (int i = 0; i < shellNum; i++)
            {
                int tmp = UnityEngine.Random.Range(-200, 200);

                int tmpDelta = UnityEngine.Random.Range(-200, 200);
                Vector3 shellVector = new Vector3(tmp, tmpDelta, 0);
                ItemDrops.ShellDropsVector(shellVector, 1,new Vector3(470,-400,0));
            }
        }
        //大奖赛完成后 结果展示
        public static void SetResultInfo(BigRaceFinishInfo data)
        {
            // Does nothing before Start has run, or when there is no result panel or no
            // Window_DaJiangFinishInfo on it.
            if (GetOne() != null && GetOne().resultPanel != null)
            {
                if (GetOne().resultPanel.GetComponent<Window_DaJiangFinishInfo>() != null)
                {
                    GetOne().resultPanel.GetComponent<Window_DaJiangFinishInfo>().setInfo(data);
                }
                
            }
        }
    }
}
