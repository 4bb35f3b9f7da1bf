/*
 * Sets up the hall scene and routes to a panel. Awake builds the host object for the SDK bridge,
 * task queues, audio listener and click monitor, once per run. Start keeps the screen awake, caps
 * the frame rate, spawns the background music source once, and then routes. The route depends on
 * the static needShowPanel, which is set before this scene loads. A user with an Id above zero
 * gets the lobby plus the requested sub-panel; anyone else gets fast login. Sub-panels the lobby
 * builds later are opened from coroutines that wait frame by frame for them.
 */
namespace SOLMEREN
{
    using SOLMEREN.Common.View;
    using SOLMEREN.GameBuyu;
    using SOLMEREN.Guild;
    using SOLMEREN.Lobby;
    using SOLMEREN.Login;
    using SOLMEREN.NewPaTa;
    using SOLMEREN.UserInfo;
    using DG.Tweening;
    using Lib;
    using SdkConnect;
    using System;
    using System.Collections;
    using UnityEngine;

    public class HallController : MonoBehaviour
    {
        /// <summary>
        /// Read when Start routes and again inside OpenPaTa after its waits, so it must keep its
        /// value until that coroutine has finished.
        /// </summary>
        public static ShowPanel needShowPanel;
        /// <summary>
        /// Static, so every HallController shares one host object. Unity's overloaded == also
        /// reports a destroyed object as null, which would let CreateNodie build it again.
        /// </summary>
        private static GameObject SDK_CONNECT = null;
        /// <summary>
        /// A plain flag set once the music source is spawned. Unlike SDK_CONNECT, it is not tied to
        /// that object's lifetime.
        /// </summary>
        private static bool isHaveBGMAudioSource;

        private void Awake()
        {
            this.CreateNodie();
        }

        public void CreateNodie()
        {
            if (SDK_CONNECT == null)
            {
                // Language setup runs only together with the first build of the host object.
                Singleton<YLanguage>.Init();
                SDK_CONNECT = new GameObject { name = "(SDK_CONNECT)" };
                SDK_CONNECT.AddComponent<ManagerRoot>();
                SDK_CONNECT.AddComponent<UNITY2SDK>();
                SDK_CONNECT.AddComponent<DelayedTask>();
                SDK_CONNECT.AddComponent<GlobalTaskQueue>();
                SDK_CONNECT.AddComponent<AudioListener>();
                SDK_CONNECT.AddComponent<ClickMonitor>();
            }
        }

        private void DoShowPanel()
        {
            // Panels left from before are cleared before the lobby or login screen opens.
            UIManager.GetInstance.ClearPanel();
            if (Singleton<UserInfoModel>.Instance.Id > 0)
            {
                Singleton<LobbyController>.Instance.Show(false);
                // Values with no case here leave just the lobby on screen.
                switch (needShowPanel)
                {
                    case ShowPanel.JingDian:
                        Singleton<LobbyController>.Instance.OnJingdian(null);
                        break;

                    case ShowPanel.RoomCreate:
                        // Opens the room creator only when a previous game id is recorded;
                        // otherwise only the lobby shows.
                        if (Game.GetOne().lastGameId != string.Empty)
                        {
                            Singleton<RoomCreateController>.Instance.Show();
                        }
                        break;

                    case ShowPanel.DaJiang:
                        DaJiangSaiPanel.Show();
                        break;

                    case ShowPanel.SmallGame:
                        Singleton<LobbyController>.Instance.OnSmallGame(null);
                        break;

                    case ShowPanel.ShenHaiXunBao:
                        // Waits over later frames for the same field as OpenPaTa.
                        base.StartCoroutine(this.OpenShenHaiXunBao());
                        break;

                    case ShowPanel.SmallGame_PaTa_JuQing:
                    case ShowPanel.SmallGame_PaTa_Boss:
                    case ShowPanel.SmallGame_PaTa_DuoRen:
                        base.StartCoroutine(this.OpenPaTa());
                        break;

                    case ShowPanel.GuildRoom:
                        // Takes the same lobby entry as JingDian.
                        Singleton<LobbyController>.Instance.OnJingdian(null);
                        break;
                    case ShowPanel.FriendlyMatch:
                        Singleton<LobbyController>.Instance.OnFriendlyMatch(null);
                        break;
                    case ShowPanel.DaoDanDuoBao:
                        Singleton<LobbyController>.Instance.OnDaoDanDuoBao(null);
                        break;
                }
            }
            else
            {
                Singleton<LoginController>.Instance.ShowFastLogin();
            }
        }

        private void showGuildRoom()
        {
            GuildPanel.GetOne().OnBtnChooseRoom(null);
        }

        private IEnumerator OpenShenHaiXunBao()
        {
            Singleton<LobbyController>.Instance.OnSmallGame(null);
            yield return new WaitUntil(() => Singleton<LobbyController>.Instance.SeletSmallGame != null);
            Singleton<LobbyController>.Instance.SeletSmallGame.OnClick_mShenHaiXunBaoSai(null);
        }

        private IEnumerator OpenPaTa()
        {
            Singleton<LobbyController>.Instance.OnSmallGame(null);
            // WaitUntil re-checks every frame, so if the field stays null the coroutine waits
            // forever. It also stops if this object is destroyed.
            yield return new WaitUntil(() => Singleton<LobbyController>.Instance.SeletSmallGame != null);
            Singleton<LobbyController>.Instance.SeletSmallGame.OpenSmallGame(GameType.PaTa);
            yield return new WaitUntil(() => Singleton<NewPaTaController>.Instance.paTaMainPanel != null);
            // needShowPanel is read only after both waits. Boss maps to OnSence3 and DuoRen maps
            // to OnSence2.
            switch (needShowPanel)
            {
                case ShowPanel.SmallGame_PaTa_JuQing:
                    Singleton<NewPaTaController>.Instance.paTaMainPanel.OnSence1(null);
                    break;

                case ShowPanel.SmallGame_PaTa_Boss:
                    Singleton<NewPaTaController>.Instance.paTaMainPanel.OnSence3(null);
                    break;

                case ShowPanel.SmallGame_PaTa_DuoRen:
                    Singleton<NewPaTaController>.Instance.paTaMainPanel.OnSence2(null);
                    break;
            }
        }

        private void Start()
        {
            // -1 is Unity's NeverSleep value, which keeps the screen on.
            Screen.sleepTimeout = -1;
            // 0x1e is 30, the same as Define.NormalFrameRate.
            Application.targetFrameRate = 0x1e;
            if (!isHaveBGMAudioSource)
            {
                // The spawned copy is renamed so its name matches the resource name, without
                // Unity's clone suffix.
                GameObject original = UnityEngine.Object.Instantiate(Resources.Load("BGMAudioSource")) as GameObject;
                original.name = "BGMAudioSource";
                isHaveBGMAudioSource = true;
            }
            this.DoShowPanel();
        }
    }
}
