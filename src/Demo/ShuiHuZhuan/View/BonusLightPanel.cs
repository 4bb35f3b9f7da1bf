/*
 * Runs the bonus round: a light runs around a ring of cells while four panels spin, and it is
 * repeated by the server until the round settles. BonusActive shows the bonus view and requests a
 * result. Proc stores the reply in maliResult and calls Show. Show picks a ring cell of the result
 * icon's type, records which of the four rolled icons match, and decides the outcome in isStop. It
 * then tweens the light around 24 cells for 3 seconds while the running panels spin. When the
 * tween completes, the panels settle on the rolled icons and the matches animate. JudgeAfterMali
 * then either requests another result, or settles: it shows the total, sends the gain-gold request
 * and returns to the slot view. The coroutines share maliResult, resultIcon, currentGoal,
 * currentIndex, getAnimal and isStop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Demo.ShuiHuZhuan.Network;
using Demo.Lib;
using Demo.Common.View;
using Demo.Common.Model;
using Demo.ShuiHuZhuan.Model;

namespace Demo.ShuiHuZhuan.View
{

    public class BonusLightPanel : MonoBehaviour
    {
        /// <summary>
        /// This is set in Start. Proc's bonus-reply handler calls Show through it, so this panel's
        /// Start must have run before that reply arrives.
        /// </summary>
        public static BonusLightPanel instance;
        public BonusItemTypePanel[] myItems;
        public RunningPanel[] fourRunningPanelList;
        public ResultPanel[] resultPanelList;
        public ResultPanel[] fourResultPanelList;
        public GameObject betGold;
        public GameObject totalGold;
        public GameObject times;
        public GameObject credit;
        public GameObject winNum;
        /// <summary>
        /// 0 means request another result, 1 means a hit that is animated before requesting again,
        /// and 2 means settle. JudgeIsStop writes it and JudgeAfterMali reads it.
        /// </summary>
        private int isStop = 0;
        private int resultIcon = 0;//结果图标
        /// <summary>
        /// This first holds the ring index from GetGoal, used as the tween target. As the light
        /// moves, ItemLight overwrites it with the lit cell's rank, and rank - 1 later indexes
        /// resultPanelList. Ranks therefore need to start at 1.
        /// </summary>
        private int currentGoal = 0;//玩家指向的列表值
        /// <summary>
        /// This is the lit ring cell, 0–23. It persists between rounds, so each spin starts where
        /// the last one stopped.
        /// </summary>
        private int currentIndex = 0;
        private int currentTime = 0;
        public UserMaLiResult maliResult = new UserMaLiResult();
        //中了几个动物
        private List<int> getAnimal = new List<int>();
        // Use this for initialization
        void Start()
        {
            instance = gameObject.GetComponent<BonusLightPanel>();
            winNum.gameObject.SetActive(false);

        }

        public void BonusActive()
        {
            // The bonus view is shown before the request is sent. Show runs when the reply comes
            // back through Proc.
            ShuiHuZhuanController.Instance.ShowMaLi();
            RequestSender.Instance.Send_MALI_REQUEST();
        }

        public void Show()
        {
            // getAnimal is cleared so matches from the previous round do not carry over.
            // CompareFourOne and JudgeIsStop must run after resultIcon and currentTime are set,
            // because both read them.
            resultIcon = maliResult.resultIcon;
            currentTime = maliResult.leaveCount;
            currentGoal = GetGoal(resultIcon);
            getAnimal.Clear();
            times.GetComponent<UILabel>().text = currentTime.ToString();

            betGold.GetComponent<UILabel>().text = maliResult.betGold.ToString();
            credit.GetComponent<UILabel>().text = maliResult.userGold.ToString();

            CompareFourOne();//对比
            JudgeIsStop();//判断停下还是钻动
            StartCoroutine(RotateBonus());
        }

        IEnumerator RotateBonus()
        {
            // There is a 0.1-second pause before the light and the sound start together.
            yield return new WaitForSeconds(0.1f);
            LightRotate(currentGoal);
            StartCoroutine(PlayMaLiSound());
        }

        void LightRotate(int goal)
        {
            int time = 6;
            // Six full laps are added to the target. For example, goal 5 becomes 149, and
            // updateCurrent's % 24 lands on cell 5. iTween calls updateCurrent and oncomplete by
            // name on this object, so renaming either method stops the ring.
            goal = 24 * time + goal;
            iTween.ValueTo(gameObject,
                                iTween.Hash("from", currentIndex, "to", goal, "time", 3f, "easetype", iTween.EaseType.easeOutSine,
                                            "onupdate", "updateCurrent",
                                         "oncomplete", "oncomplete"));
            foreach (RunningPanel runPanel in fourRunningPanelList)
            {
                runPanel.BeginRunning();
            }
        }

        IEnumerator PlayMaLiSound()
        {
            // Five ticks play 0.3 seconds apart, then another run sound at 1.5 seconds and the
            // ding at 2.8 seconds, close to the 3-second tween.
            for (int i = 0; i < 5; i++)
            {
                SoundSHZ.PlaySound("xiaomali_zhuandong02");
                yield return new WaitForSeconds(0.3f);
            }
            SoundSHZ.PlaySound("xiaomali_zhuandong01");
            yield return new WaitForSeconds(1.3f);
            SoundSHZ.PlaySound("xiaomali-ding");
            yield return new WaitForSeconds(0.4f);
        }
        void oncomplete()
        {
            StartCoroutine(end());
        }

        IEnumerator end()
        {
            int[] fourRunning = maliResult.roolIcons;
            // Rolled icons are written to the running panels by position, so fourRunningPanelList
            // needs at least as many entries as roolIcons.
            for (int i = 0; i < fourRunning.Length; i++)
            {
                fourRunningPanelList[i].SetShowData(fourRunning[i]);
            }
            foreach (RunningPanel perIcon in fourRunningPanelList)
            {
                // The panels stop one after another, 0.05 seconds apart.
                yield return new WaitForSeconds(0.05f);
                perIcon.EndRunning();
            }
            // The total win and the credit shown are taken from the same reply.
            totalGold.GetComponent<UILabel>().text = maliResult.totalWinGold.ToString();
            credit.GetComponent<UILabel>().text = maliResult.userGold.ToString();
            MiddleIsPlayAnimal();
            yield break;
        }

        /// <summary>
        /// 上中存在动物结果动画
        /// </summary>
        public void MiddleIsPlayAnimal()
        {
            int[] fourRunning = maliResult.roolIcons;
            for (int i = 0; i < fourRunning.Length; i++)
            {
                // Positions matching the result icon get an animated result panel. The others are
                // dimmed.
                if (fourRunning[i] == resultIcon)
                {
                    fourResultPanelList[i].SetShowData(resultIcon);
                    fourResultPanelList[i].Show(true);
                    fourResultPanelList[i].PlayAnimate(true);
                }
                else
                {
                    fourRunningPanelList[i].SetDark();
                }
            }
            // When at least one icon matched, the icon's sound and the inner animation at the lit
            // cell's rank are played.
            if (getAnimal.Count > 0)
            {
                SoundSHZ.PlaySound(GetSoundMusic(resultIcon));
                PlayCurrentAnimal();
            }
            StartCoroutine(JudgeAfterMali());
        }

        /// <summary>
        /// 小玛丽播放结束判断出去动画部分
        /// </summary>
        /// <returns></returns>
        IEnumerator JudgeAfterMali()
        {
            // After 0.3 seconds it branches. A hit waits another 2.7 seconds, hides its
            // animations, pauses 0.2 seconds and requests again. A settle shows the total and
            // collects the gold. Anything else requests again at once.
            yield return new WaitForSeconds(0.3f);
            if (isStop == 1)
            {
                yield return new WaitForSeconds(2.7f);
                for (int i = 0; i < getAnimal.Count; i++)
                {
                    fourResultPanelList[getAnimal[i]].EndAnimate();
                }
                resultPanelList[currentGoal - 1].EndAnimate();
                for (int i = 0; i < getAnimal.Count; i++)
                {
                    fourResultPanelList[getAnimal[i]].Hide();
                }
                resultPanelList[currentGoal - 1].Hide();
                yield return new WaitForSeconds(0.2f);

                RequestSender.Instance.Send_MALI_REQUEST();
            }
            else if (isStop == 2)
            {
                SoundSHZ.PlaySound("xiaomali_jiefen");//结算音效
                times.GetComponent<UILabel>().text = 0.ToString();
                // The text is "胜+" followed by the total formatted through NumberUtil.ToWan.
                winNum.GetComponent<UILabel>().text = "胜+" + Lib.NumberUtil.ToWan(maliResult.totalWinGold);
                winNum.gameObject.SetActive(true);
                winNum.GetComponent<TweenScale>().enabled = true;
                winNum.GetComponent<TweenScale>().duration = 0.3f;
                winNum.GetComponent<TweenScale>().ResetToBeginning();
                winNum.GetComponent<TweenScale>().PlayForward();
                StartCoroutine(Hide());
                RequestSender.Instance.Send_GAIN_GOLD_REQUEST();
            }
            else
            {
                RequestSender.Instance.Send_MALI_REQUEST();
            }
        }
        /// <summary>
        /// 下中播放当前动物动画
        /// </summary>
        private void PlayCurrentAnimal()
        {
            resultPanelList[currentGoal - 1].SetShowData(resultIcon);
            resultPanelList[currentGoal - 1].Show(true);
            resultPanelList[currentGoal - 1].PlayAnimate(true);
        }

        /// <summary>
        /// 吃完隐藏外面的盒子
        /// </summary>
        /// <returns>一段时间后隐藏外部的盒子</returns>
        private IEnumerator Hide()
        {
            // The win total stays up for 2 seconds and shrinks back over 0.3 seconds. After 0.5
            // seconds more, the slot view is shown again.
            yield return new WaitForSeconds(2.0f);
            winNum.GetComponent<TweenScale>().enabled = true;
            winNum.GetComponent<TweenScale>().duration = 0.3f;
            winNum.GetComponent<TweenScale>().PlayReverse();
            yield return new WaitForSeconds(0.5f);
            ShuiHuZhuanController.Instance.ShowLaoHuJi();
        }
        /// <summary>
        /// 获取相应结果动物的结果音乐
        /// </summary>
        /// <param name="type">动物的索引(0-7)</param>
        /// <returns>返回值是该动物的结果音乐</returns>
        public string GetSoundMusic(int type)
        {
            string directoryName = string.Empty;
            // Types 0–7 map in the same order as SoundSHZ.resultSound. Any other type, including
            // 8, returns an empty name.
            switch (type)
            {
                case 0:
                    directoryName = "laohuji_tiefu";
                    break;
                case 1:
                    directoryName = "laohuji_yinqiang";
                    break;
                case 2:
                    directoryName = "laohuji_jindao";
                    break;
                case 3:
                    directoryName = "laohuji_luzhishen";
                    break;
                case 4:
                    directoryName = "laohuji_linchong";
                    break;
                case 5:
                    directoryName = "laohuji_songjiang";
                    break;
                case 6:
                    directoryName = "laohuji_titianxingdao";
                    break;
                case 7:
                    directoryName = "laohuji_zhongyitang";
                    break;
                default:
                    directoryName = string.Empty;
                    break;
            }
            return directoryName;
        }

        /// <summary>
        /// 后台是否中了，中了几个动物
        /// </summary>
        private void CompareFourOne()
        {
            int[] fourRunning = maliResult.roolIcons;
            // This records positions, not icons. For example, roolIcons {3,1,3,5} with result 3
            // gives getAnimal {0,2}.
            for (int i = 0; i < fourRunning.Length; i++)
            {
                if (fourRunning[i] == resultIcon)
                {
                    getAnimal.Add(i);
                }
            }
        }

        /// <summary>
        /// 是否结束
        /// </summary>
        private void JudgeIsStop()
        {
            // Icon 8 settles only when it comes with one round left. Icon 8 at other times, a
            // miss, or an icon above 8 all keep the round going.
            if (resultIcon == 8 && currentTime == 1)
            {
                //最后一把的炸弹
                isStop = 2;
            }
            else if (resultIcon < 8 && getAnimal.Count > 0)
            {
                //中
                isStop = 1;
            }
            else
            {
                //不中，钻动
                isStop = 0;
            }
        }
        /// <summary>
        /// 指向位置
        /// </summary>
        /// <param name="type">图标类型</param>
        /// <returns></returns>
        private int GetGoal(int type)
        {
            // All ring cells whose itemType equals the icon are collected, and one is picked at
            // random. The int overload of Random.Range excludes its maximum. The icon must appear
            // on at least one cell, because an empty list makes the index below throw.
            List<int> random = new List<int>();
            for (int i = 0; i < myItems.Length; i++)
            {
                if (type == myItems[i].itemType)
                {
                    random.Add(i);
                }
            }
            return random[UnityEngine.Random.Range(0, random.Count)];
        }

        void updateCurrent(float nowGoal)
        {
            // The previous cell is switched off before the next one is lit, so only one cell is
            // active at a time.
            ItemUnlight(currentIndex);
            // The cast is applied before the modulo. For example, 149.7 becomes 149, and 149 % 24
            // gives 5. This assumes myItems has 24 cells.
            currentIndex = (int)nowGoal % 24;
            ItemLight(currentIndex);
        }

        void ItemUnlight(int type)
        {
            myItems[type].gameObject.SetActive(false);
        }

        void ItemLight(int type)
        {
            myItems[type].gameObject.SetActive(true);
            // currentGoal follows the lit cell's rank, so when the tween ends it holds the rank of
            // the cell where the light stopped.
            currentGoal = myItems[type].gameObject.GetComponent<BonusItemTypePanel>().rank;
        }
    }
}
