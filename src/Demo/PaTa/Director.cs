/*
 * Drives the round flow. Start binds the panel singletons, closes the loading window and shows the
 * start screen. showMain then begins level 1. StartLevelGame resets the model's level and task
 * count, starts the fish spawner and re-initializes the award, BiBei and Men panels. LevelUp
 * queues delayed tasks that either start the next level or, for level 0, end the run and return to
 * the start panel. StopGame halts bullets, fish and auto fire.
 */
using UnityEngine;
using Demo.PaTa.Model;
using Demo.PaTa.Network;
using Demo.PaTa.View;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.View;

namespace Demo.PaTa
{
    public class Director : MonoBehaviour
    {
        public GameObject panelMen;
        public GameObject panelBiBei;
        public GameObject panelFunction;
        public GameObject panelDanTou;
        public GameObject panelTask;
        public GameObject panelStart;
        public GameObject panelAward;
        public GameObject panelRule;

        /// <summary>
        /// Set in Start; stays null until that runs.
        /// </summary>
        public static Director Instance = null;

        /// <summary>
        /// True from StartLevelGame until StopGame.
        /// </summary>
        public bool isBuYuing;

        void Start()
        {
            Instance = gameObject.GetComponent<Director>();
            // Set here from the inspector references, because an inactive object never runs its
            // own Start, and showStart deactivates these panels.
            MenPanel.Instance = panelMen.GetComponent<MenPanel>();
            BiBeiPanel.Instance = panelBiBei.GetComponent<BiBeiPanel>();            
            AwardPanel.Instance = panelAward.GetComponent<AwardPanel>();            
            Window_Loading.OnClose(0.5f, 75);            

            showStart();
        }

        public void showMain()
        {
            SoundPaTa.PlayNormalBGM();
            panelStart.SetActive(false);
            StartLevelGame(1);            
        }

        public void showStart()
        {
            panelStart.SetActive(true);
            panelRule.SetActive(false);
            panelMen.SetActive(false);
            panelBiBei.SetActive(false);            
            panelAward.SetActive(false);            
            panelTask.SetActive(true);
            // Clearing the model and the task queue drops delayed callbacks left from a previous
            // run, such as a pending StartLevelGame queued by LevelUp.
            PaTaGameModel.Instance.Clear();
            GlobalTaskQueue.RemoveAllTask();
        }

        public void LevelUp(int level)
        {
            // Compared against the level still stored in the model, before any new level is set.
            bool greater = level > PaTaGameModel.Instance.GetCurrLevel();
            MenPanel.Instance.endAnimation(greater);
            // Level 0 ends the run, and the message shown depends on whether the last level was
            // 20.
            if (level == 0)
            {
                GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
                {
                    panelMen.SetActive(false);
                    panelStart.SetActive(true);
                    int lastLevelInt = PaTaGameModel.Instance.GetLastLevel();
                    if (lastLevelInt == 20)
                    {
                        MessageBox.Show("通关", "恭喜你已经通关，请重新挑战吧");
                    }
                    else
                    {
                        MessageBox.Show("", "真不小心啊，你选错门被传送到了外太空，请重新挑战吧");
                    }
                }), 2);
            }
            else
            {                
                // For any other level, the tip task gets delay 2 and the hide-and-start task gets
                // delay 4.5. For example, LevelUp(3) shows the tip for level 3 and later starts
                // level 3.
                GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(()=>MenPanel.Instance.ShowTips(level)),2);
                GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(()=>{
                    panelMen.SetActive(false);
                    StartLevelGame(level);
                }), 4.5f);
            }
        }

        public void StartLevelGame(int level)
        {
            PaTaGameModel.Instance.SetCurrLevel(level);
            PaTaGameModel.Instance.SetTaskNum(0);
            FishCreator.Instance.StartSendFish();
            AwardPanel.Instance.init();
            BiBeiPanel.Instance.init();
            MenPanel.Instance.init();
            isBuYuing = true;
            View.TaskPanel.Instance.startAnimate();
            // Only levels 15 and above switch to the boss music; lower levels keep the normal
            // music started in showMain.
            if (level > 14)
            {
                SoundPaTa.PlayBossBGM();
            }
        }

        public void StopGame(bool isNormal = true)
        {
            // Passing false skips only the task panel's end animation; the rest of the shutdown
            // still runs.
            if (isNormal)
            {
                View.TaskPanel.Instance.endAnimate();
            }
            isBuYuing = false;
            Bullet.ClearAll();
            FishCreator.Instance.EndSendFish();
            MousePos.SetAutoFire(false);
        }
    }
}
