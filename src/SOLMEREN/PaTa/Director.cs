/*
 * Runs the PaTa scene. Start announces entry, closes the loading and waiting panels, publishes the
 * panel singletons and shows the start screen; OnDestroy announces exit. StartLevelGame begins a
 * round, and LevelUp chains the door animation, the tip and the next level through delayed
 * GlobalTaskQueue tasks tagged PaTaTaskTag. StopGame ends the round, and showStart removes every
 * task with that tag, so pending level changes are dropped when the start screen returns.
 */
using SOLMEREN.Common;
using SOLMEREN.Lib;
using UnityEngine;

namespace SOLMEREN.PaTa
{
    public class Director : MonoBehaviour
    {
        public static Director Instance = null;

        public GameObject panelMen;
        public GameObject panelBiBei;
        public GameObject panelFunction;
        public GameObject panelDanTou;
        public GameObject panelTask;
        public GameObject panelStart;
        public GameObject panelAward;
        public GameObject panelRule;

        public const string PaTaTaskTag = "PaTaTask";

        /// <summary>
        /// True from StartLevelGame until StopGame; LeftPanel acts only while it is set.
        /// </summary>
        public bool isBuYuing = false;

        // Use this for initialization
        void Start()
        {
			SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.EnterSmallGameScene);
			ManagerRoot.Instance.whereAmI = WhereAmI.Gaming;
			Common.View.LoadingPanel.UpdateProgress(UnityEngine.Random.Range(80, 90), string.Empty);
			Common.View.LoadingPanel.OnClose(2);
			Instance = gameObject.GetComponent<Director>();

            MenPanel.Instance = panelMen.GetComponent<MenPanel>();
            BiBeiPanel.Instance = panelBiBei.GetComponent<BiBeiPanel>();
            AwardPanel.Instance = panelAward.GetComponent<AwardPanel>();


			Common.View.WaitingPanel.Close();
            showStart();
			HallController.needShowPanel = ShowPanel.SmallGame;
		}

        // 回到大厅，给服务器发个消息，退出2号小游戏
        private void OnDestroy()
        {
			SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.ExitSmallGameScene);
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

            // Clears the game model and cancels pending tasks tagged PaTaTaskTag, such as a
            // StartLevelGame queued by LevelUp.
            Singleton<PaTaGameModel>.Instance.Clear();
            GlobalTaskQueue.RemoveTagTask(PaTaTaskTag);
        }

        public void LevelUp(int level)
        {
            // Compared before the new level is stored, so a rise plays the "gao" door animation
            // and anything else plays "di".
            bool isGao = level > Singleton<PaTaGameModel>.Instance.GetCurrLevel();
            MenPanel.Instance.endAnimation(isGao);

            // Level 0 ends the run: after 2 seconds the door panel closes and the start panel
            // opens, with one message when the last level reached is 20 and another otherwise.
            if (level == 0)
            {
                GlobalTaskQueue.AddTask(() =>
                {
                    panelMen.SetActive(false);

                    panelStart.SetActive(true);
                    int maxLevel = Singleton<PaTaGameModel>.Instance.GetLastLevel();
                    if (maxLevel == 20)
                    {
                        PaTaMessageBox.Show("通关", "恭喜你已经通关，请重新挑战吧", "确定");

                    }
                    else
                    {
                        PaTaMessageBox.Show("通关", "真不小心啊，你选错门被传送到了外太空，请重新挑战吧", "确定");
                    }
                }, 2, PaTaTaskTag);
            }
            else
            {
                // Tip at 2 s, next level at 4.5 s; StartLevelGame stores the new level only at 4.5
                // s, so ShowTips still compares against the current one.
                GlobalTaskQueue.AddTask(() =>
                {
                    MenPanel.Instance.ShowTips(level);
                }, 2, PaTaTaskTag);

                GlobalTaskQueue.AddTask(() =>
                {
                    panelMen.SetActive(false);
                    StartLevelGame(level);
                }, 4.5f, PaTaTaskTag);
            }
        }

		public void StartLevelGame(int level)
        {
            Singleton<PaTaGameModel>.Instance.SetCurrLevel(level);
            Singleton<PaTaGameModel>.Instance.SetTaskNum(0);
            FishCreator.Instance.StartSendFish();
            AwardPanel.Instance.init();
            BiBeiPanel.Instance.init();
            MenPanel.Instance.init();
            isBuYuing = true;

			TaskPanel.Instance.startAnimate();

			// Levels 15 and above switch to the boss music; lower levels keep whatever music is
			// playing.
			if (level > 14)
            {
                SoundPaTa.PlayBossBGM();
            }
		}
        public void StopGame(bool isNormal = true)
        {
            // The exit buttons pass false, which skips the task panel's closing animation.
            if (isNormal)
            {
                TaskPanel.Instance.endAnimate();
            }

            isBuYuing = false;
            Bullet.ClearAll();
            FishCreator.Instance.EndSendFish();
            MousePos.SetAutoFire(false);
		}

    }

}
