/*
 * Drives one round on the 15-cell slot screen and switches between the slot, DiceGame and bonus
 * panels. DoIt runs as a coroutine: it starts every RunningPanel and waits until SetPosData and
 * SetLineData have both set their static flags. It then stops the cells one by one, plays the win
 * sequence line by line, and hands off to PanelDragon, the reward panel or the next auto round.
 * Clear zeroes winGold and nextScene when DoIt begins, so they must be set after the round starts.
 * Instance stays null until Start runs.
 */
using Demo.Common.Network;
using Demo.Common.View;
using Demo.ShuiHuZhuan.Model;
using Demo.ShuiHuZhuan.Network;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Demo.ShuiHuZhuan.View
{
    public class ShuiHuZhuanController : MonoBehaviour
    {
        public static ShuiHuZhuanController Instance;

        public GameObject panelShuiHuZhuan;
        public GameObject panelDiceGame;
        public GameObject panelBonusGame;

        public MainUIPanel panelUI;

        public HelpPanel panelHelp;

        public GameObject PanelRewardScore;

        public DragonPanel PanelDragon;
        

        public RunningPanel[] runningPanelList;
        public ResultPanel[] resultPanelList;

        public LinePanel panelLine;

        /// <summary>
        /// Stop order for the 15 cells: 0, 5, 10, then 1, 6, 11 and so on, one every 0.1 s, so the
        /// last cell stops 1.5 s after EndRunning.
        /// </summary>
        private static int[] dataOffsetList = new int[] { 0, 5, 10, 1, 6, 11, 2, 7, 12, 3, 8, 13, 4, 9, 14 };


        /// <summary>
        /// Static state shared by all instances; DoIt polls the two flags and resets them after
        /// each stop.
        /// </summary>
        public static List<SingleLine> lineData = new List<SingleLine>();
        public static bool isPosData = false;
        public static bool isLineData = false;

        public int nextScene = 0;
        public long winGold = 0;

        public long currentBetNum = 0;
        
 
        public bool IsAutoState = false;

        public bool IsAllRunning = false;

        public bool OnceWorkDone = true;

        public void SetPosData(int[] data)
        {
            // Needs at least 15 values, one per cell, and each value is the sprite index for both
            // the spinning view and the result view of that cell.
            for (int i = 0; i < 15; i++)
            {
                runningPanelList[i].SetShowData(data[i]);
                resultPanelList[i].SetShowData(data[i]);
            }
            isPosData = true;
        }

        public void SetLineData(List<SingleLine> data)
        {
            lineData = data;
            isLineData = true;
        }
        private void Clear()
        {
            panelLine.TurnOffAllLight();
            PanelDragon.Hide();
            nextScene = 0;
            winGold = 0;
            IsAllRunning = false;
        }

        void Start()
        {
            RequestSender.Instance.Send_GET_XYX_USER_INFO_REQUEST();
            Window_Exit.playedGame = true;
            Instance = this.gameObject.GetComponent<ShuiHuZhuanController>();
            panelUI.ChangeUIState(MainUIPanel.UIState.Normal);
            ShowLaoHuJi();
            PanelRewardScore.SetActive(false);
            Clear();
            Window_Loading.OnClose();
            currentBetNum = 0;
        }


        public IEnumerator DoIt()
        {
            Clear();
            IsAllRunning = true;
            RunningAll();

            // The cells spin for at least one second, then the flags are polled every 0.2 s with
            // no time limit.
            yield return new WaitForSeconds(1.0f);
            while (true)
            {
                if (isPosData && isLineData)
                {
                    break;
                }
                yield return new WaitForSeconds(0.2f);
            }

            EndRunning();

            // Matches the 15 staggered stops of 0.1 s each.
            yield return new WaitForSeconds(1.5f);
            isPosData = false;
            isLineData = false;

            // Any winGold above 0 plays the win sequence; otherwise the round ends after one
            // second, and auto state starts the next spin.
            if (winGold > 0)
            {
                for (int i = 0; i < lineData.Count; i++)
                {
                    panelLine.TurnOnLight(lineData[i].lineNo);
                }

                yield return new WaitForSeconds(0.5f);

                for (int i = 0; i < lineData.Count; i++)
                {
                    panelLine.TurnOffLight(lineData[i].lineNo);
                }

                // Darkens every cell before each line's winning cells are shown on top.
                ShowDark();

                List<int> allWinPos = new List<int>();

                for (int i = 0; i < lineData.Count; i++)
                {
                    panelLine.TurnOnLight(lineData[i].lineNo);
                    SoundSHZ.PlaySound("ding");
                    yield return new WaitForSeconds(0.3f);

                    ShowWinPos(lineData[i].hightLightIndex);
                    yield return new WaitForSeconds(0.8f);

                    HideWinPos(lineData[i].hightLightIndex);

                    panelLine.TurnOffLight(lineData[i].lineNo);

                    // Negative entries mark no cell and are skipped; the same cell can be
                    // collected from several lines.
                    for (int j = 0; j < lineData[i].hightLightIndex.Length; j++)
                    {
                        if (lineData[i].hightLightIndex[j] < 0)
                        {
                            continue;
                        }
                        allWinPos.Add(lineData[i].hightLightIndex[j]);
                    }
                }

                for (int i = 0; i < lineData.Count; i++)
                {
                    PlaySoundByLine(lineData[i]);
                }

                ShowWinAnimate(allWinPos);
                SoundSHZ.PlaySound(SoundSHZ.resultSound[0]);

                // Gives the win animations, about 3.2 s long, time to finish before EndWinAnimate
                // removes them.
                yield return new WaitForSeconds(3.5f);

                EndWinAnimate(allWinPos);

                for (int i = 0; i < lineData.Count; i++)
                {
                    panelLine.TurnOnLight(lineData[i].lineNo);
                }
                ShowAllNormal();

                // A positive nextScene opens PanelDragon and switches off the auto-state UI in
                // place of the reward panel.
                if (nextScene > 0)
                {
                    PanelDragon.Show();
                    panelUI.SetAutoStateUI(false);
                }
                else
                {

                    PanelRewardScore.GetComponent<RewardScorePanel>().show(winGold);
                }
                
            }
            else
            {
                yield return new WaitForSeconds(1.0f);
                if (IsAutoState)
                {
                    panelUI.ChangeUIState(MainUIPanel.UIState.Normal);
                    panelUI.onStart(null);
                }
            }
            // Reached on both paths, so IsAllRunning is cleared even when no gold was won.
            IsAllRunning = false;
            panelUI.ChangeUIState(MainUIPanel.UIState.Normal);
        }


        public void RunningAll()
        {
            SoundSHZ.PlaySound("laohuji_zhuandong");

            foreach (RunningPanel run in runningPanelList)
            {
                run.BeginRunning();
            }
            
        }

        public void EndRunning()
        {
            // The staggered stop runs as its own coroutine, so EndRunning returns at once and
            // DoIt's 1.5 s wait covers it.
            StartCoroutine(end());
        }

        IEnumerator end()
        {
            for (int i = 0; i < dataOffsetList.Length; i++)
            {
                yield return new WaitForSeconds(0.1f);
                runningPanelList[dataOffsetList[i]].EndRunning();
            }
        }

        public void ShowDark()
        {
            foreach (RunningPanel run in runningPanelList)
            {
                run.SetDark();
            }
        }

        public void ShowAllNormal()
        {
            foreach (RunningPanel run in runningPanelList)
            {
                run.SetNormal();
            }
        }

        /// <summary>
        /// Negative indices are skipped here, and the same holds in ShowWinPos, ShowWinAnimate and
        /// EndWinAnimate.
        /// </summary>
        public void HideWinPos(int[] posList)
        {
            for (int i = 0; i < posList.Length; i++)
            {
                if(posList[i] < 0)
                {
                    continue;
                }
                resultPanelList[posList[i]].Hide();

            }
        }

        public void ShowWinPos(int[] posList)
        {
            for (int i = 0; i < posList.Length; i++)
            {
                if (posList[i] < 0)
                {
                    continue;
                }
                resultPanelList[posList[i]].Show();

            }
        }

        public void ShowWinAnimate(List<int> posList)
        {
            for (int i = 0; i < posList.Count; i++)
            {
                if (posList[i] < 0)
                {
                    continue;
                }
                resultPanelList[posList[i]].PlayAnimate();

            }
        }

        public void EndWinAnimate(List<int> posList)
        {
            for (int i = 0; i < posList.Count; i++)
            {
                if (posList[i] < 0)
                {
                    continue;
                }
                resultPanelList[posList[i]].EndAnimate();

            }
        }

        /// <summary>
        /// Index 8 plays only when every highlighted cell shows 8; otherwise the first cell not
        /// showing 8 picks the sound. For cells showing 8, 8 and 3 it plays resultSound[3], and a
        /// line with no non-negative entry also gives 8.
        /// </summary>
        public void PlaySoundByLine(SingleLine line)
        {
            var isWild = true;
            var thisPos = -1;
            for (int i = 0; i < line.hightLightIndex.Length; i++)
            {
                if (line.hightLightIndex[i] < 0)
                {
                    continue;
                }
                thisPos = resultPanelList[line.hightLightIndex[i]].showData;
                if (thisPos != 8)
                {
                    isWild = false;
                    break;
                }
            }

            if (isWild) thisPos = 8;

            SoundSHZ.PlaySound(SoundSHZ.resultSound[thisPos]);
        }


        /// <summary>
        /// ShowLaoHuJi, ShowDice and ShowMaLi each leave exactly one of the three game panels
        /// active.
        /// </summary>
        public void ShowLaoHuJi()
        {
            panelDiceGame.SetActive(false);
            panelBonusGame.SetActive(false);
            panelShuiHuZhuan.SetActive(true);
            Clear();
        }

        public void ShowDice()
        {
            panelBonusGame.SetActive(false);
            panelShuiHuZhuan.SetActive(false);
            panelDiceGame.SetActive(true);
            panelDiceGame.GetComponent<DiceGame>().Clear();
        }

        public void ShowMaLi()
        {
            panelDiceGame.SetActive(false);
            panelShuiHuZhuan.SetActive(false);
            panelBonusGame.SetActive(true);
        }
    }
} 
