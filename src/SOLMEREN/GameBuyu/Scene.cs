/*
 * Root of the fishing scene. Awake records the start time, subscribes to money changes and loads
 * the fish prefab bundle for the current mode. Start marks the player as gaming and closes the
 * loading screen, and OnDestroy leaves the round and removes the subscription. GetOne finds the
 * component at a fixed UI path and caches it, and it shows or hides the boss countdown. Update
 * unloads unused assets and forces garbage collection on a cycle of about 20 seconds.
 */
namespace SOLMEREN.GameBuyu
{
    using SOLMEREN.Common.View;
    using SOLMEREN.Lib;
    using SOLMEREN.Newbie;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    internal class Scene : MonoBehaviour
    {
        private float lastClearTime;
        public List<long> BuyuTask = new List<long>();
        public GameObject BossCountDown;
        private static Scene _instance;
        private bool isPushedBydjsLiBao;
        public static long sceneStartTime = 0L;
        public UITexture spriteBackground;
        public List<GameObject> userInfo = new List<GameObject>();
        private float unLoadTime = 19f;
        private float gcClearTime = 20f;
        private bool isHaveUnLoad;
        private int frame;

        /// <summary>
        /// Ticks are 100 ns, so dividing by 10,000,000 gives seconds. The integer division
        /// truncates before the float return, so 25,300,000 ticks gives 2.
        /// </summary>
        public static float getPastTime()
        {
            return (ServerTime.GetOne().GetLocalTimeTick() - sceneStartTime) / 10000000L;
        }

        private IEnumerator UpdateServerDeviation()
        {
            while (true)
            {
                yield return new WaitForSeconds(3f);
                try
                {
                }
                catch
                {
                }
            }
        }

        private void Awake()
        {
            PositionUtil.SetResolution();
            // getPastTime measures from this value.
            sceneStartTime = ServerTime.GetOne().GetLocalTimeTick();
            FishBase.lastCallFishUserId = 0;
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserMoney2Change, new Callback_GameLogic_Handle(this.UserMoney2Change));
            // Only the first matching mode runs: mech mode first, then the JuLong or ShenMi modes,
            // then BaiGuiYeXing.
            if (Game.GetOne().isPlayingJiJiaShou(GameType.NULL))
            {
                ABManager manager = new ABManager();
                Singleton<FishManager>.Instance.JiJiaShouFishPrefab = manager.loadResource("JiJiaShouFishPrefab");
                // Every child of the loaded prefab starts inactive.
                for (int i = 0; i < Singleton<FishManager>.Instance.JiJiaShouFishPrefab.transform.childCount; i++)
                {
                    Singleton<FishManager>.Instance.JiJiaShouFishPrefab.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            else if (Game.GetOne().isPlayingJuLong(GameType.NULL) || Game.GetOne().isPlayingShenMi(GameType.NULL))
            {
                ABManager manager2 = new ABManager();
                Singleton<FishManager>.Instance.JuLongChaoXueFishPrefab = manager2.loadResource("JuLongChaoXueFishPrefab");
                for (int i = 0; i < Singleton<FishManager>.Instance.JuLongChaoXueFishPrefab.transform.childCount; i++)
                {
                    Singleton<FishManager>.Instance.JuLongChaoXueFishPrefab.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            else if (Game.GetOne().isPlayBaiGuiYeXing())
            {
                HallController.needShowPanel = ShowPanel.SmallGame;
                Singleton<BaiGuiYeXingController>.Instance.Show();
            }
        }

        public void ClearBuyuTask()
        {
            // Removes each stored task id from GlobalTaskQueue.
            foreach (long num in this.BuyuTask)
            {
                GlobalTaskQueue.RemoveTask(num);
            }
        }

        private void GcClear()
        {
            Debug.Log("-----------------------GcClear--------------------");
            GC.Collect();
        }

        /// <summary>
        /// When no object is found, the cache stays null and the search repeats on each call.
        /// Unity's null check also treats a destroyed instance as null, so it is looked up again.
        /// </summary>
        public static Scene GetOne()
        {
            if (_instance == null)
            {
                string strView = "UI Root/Resolution/2DUI/Scene";
                GameObject obj2 = GameObject.Find(strView);
                if (obj2 != null)
                {
                    _instance = obj2.GetComponent<Scene>();
                }
                else
                {
                    _instance = null;
                }
            }
            return _instance;
        }

        public void HideBossCountDown()
        {
            if (this.BossCountDown)
            {
                this.BossCountDown.SetActive(false);
            }
        }

        private void OnDestroy()
        {
            // Leaves the round and announces leaving the scene before unsubscribing and clearing
            // tasks.
            Director.ExitRoundGame();
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.GameOutBuyuScene, null);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.UserMoney2Change, new Callback_GameLogic_Handle(this.UserMoney2Change));
            this.ClearBuyuTask();
        }

        private void Start()
        {
            ManagerRoot.Instance.whereAmI = WhereAmI.Gaming;
            ManagerRoot.Instance.isLobbyPanelActive = LobbyPanelActive.Inactivity;
            ManagerRoot.Instance.PlayedGame = true;
            // Posts the game-begin, enter-scene and server-select events in that order.
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.GameBegin, null);
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.GameEnterBuyuScene, null);
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.SelectServerEnterScene, null);
            // Range with int arguments excludes the upper bound, so progress is 80 to 89.
            LoadingPanel.UpdateProgress(UnityEngine.Random.Range(80, 90), string.Empty);
            LoadingPanel.OnClose(0.5f);
            this.HideBossCountDown();
            NewbieGuide.Step1();
            // Starts the asset-clearing timer that Update checks.
            this.lastClearTime = Time.time;
        }

        public void ShowBossCountDown()
        {
            if (this.BossCountDown)
            {
                this.BossCountDown.SetActive(true);
            }
        }

        private void Update()
        {
            // Starting from lastClearTime = 0, assets are unloaded once after 19 s, guarded by
            // isHaveUnLoad. After 20 s, garbage collection runs, the timer restarts and the flag
            // resets, so the next unload comes about 19 s later.
            if (Time.time - this.lastClearTime > this.unLoadTime)
            {
                if (!this.isHaveUnLoad)
                {
                    this.UnloadUnusedAsset();
                    this.isHaveUnLoad = true;
                }
                if (Time.time - this.lastClearTime > this.gcClearTime)
                {
                    this.lastClearTime = Time.time;
                    this.GcClear();
                    this.isHaveUnLoad = false;
                }
            }
        }

        private void UnloadUnusedAsset()
        {
            Debug.Log("-----------------------UnloadUnusedAssets--------------------");
            Resources.UnloadUnusedAssets();
        }

        private void UserMoney2Change(object _data)
        {
            // Sends the table user info update only while a Scene is found at its UI path.
            if (GetOne())
            {
                Singleton<GamePuTongNet>.Instance.SendTableUserInfoChange();
            }
        }
    }
}
