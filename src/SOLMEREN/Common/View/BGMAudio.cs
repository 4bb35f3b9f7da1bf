/*
 * Plays the game's background music through one AudioSource that survives scene loads and reacts
 * to MessageCenter events. Each handler picks a clip and a volume. A clip is restarted only when
 * it changes, and when the music setting is off the volume is set to 0 instead of stopping
 * playback. CurrentBGM indexes the fishing tracks and their parallel volume array, so boss music
 * can hand back to the same track afterwards. A flag records whether the last exit should return
 * to lobby music or to race sign-up music. In the NewPaTa modes, a second source owned by
 * NewPaTaModel is switched on and off alongside this one.
 */
using System;
using UnityEngine;

namespace SOLMEREN.Common.View
{
    /// <summary>
    /// 控制背景音乐
    /// </summary>
    public class BGMAudio : MonoBehaviour
    {
        private AudioSource BGMAudioSource;
        /// <summary>
        /// Set to 1 by startRaceBaoMing and to 0 by stopRaceBaoMing. Only PlayOutBuYuSceneBgMusic
        /// reads it.
        /// </summary>
        private int OutBuYuGameSceneAudioSourceIndex;                //0:从大厅进来  1:从大京赛出来
        public AudioClip DefaultBGM_Lobby;
        public float DefaultBGMVolume;
        /// <summary>
        /// BuYuGameBGM and BGMVolume are parallel arrays: BGMVolume[i] is the volume for
        /// BuYuGameBGM[i]. BGMVolume must be at least as long as BuYuGameBGM, because
        /// ChangeBGM(int) indexes both with the same value.
        /// </summary>
        public AudioClip[] BuYuGameBGM;
        public float[] BGMVolume;
        /// <summary>
        /// This is the index last passed to ChangeBGM(int). stopBossLaixi uses it to restore the
        /// track, and turnOnBGMVolume uses it to pick the volume.
        /// </summary>
        private int CurrentBGM;
        public AudioClip BossLaixi;
        public float BossLaixiVolume = 1.0f;
        public AudioClip RaceBaoMing;//大鲸赛报名进入后的背景音乐
        public float RaceBaoMingVolume = 1.0f;
        /// <summary>
        /// Set only on the NewPaTa_DuoRen path. It keeps the music-on handler from re-enabling the
        /// NewPaTa source while boss music is playing.
        /// </summary>
        private bool isBossLaiXi = false;//是否是BossLaiXi事件


        void Start()
        {
            // Because the object persists across scenes, the listeners registered once in Init
            // stay active for the whole session.
            DontDestroyOnLoad(gameObject);
            Init();
        }

        public void OnGUI()
        {
            var style = new GUIStyle();
            style.alignment = TextAnchor.MiddleCenter;
            style.fontSize = 35;
            style.normal.textColor = Color.white;

        }

        /// <summary>
        /// 初始化背景音乐数据
        /// </summary>
        public void Init()
        {
            BGMAudioSource = gameObject.GetComponent<AudioSource>();
            BGMAudioSource.clip = DefaultBGM_Lobby;

            // With music off, the lobby clip still starts but at volume 0, so turning music on
            // later only needs to restore the volume.
            if (!Set.SetPanel.GetMusicSwith())
            {
                turnOffBGMVolume(null);
            }
            BGMAudioSource.Play();
            AddEventListenerInit();
        }

        /// <summary>
        /// 事件监听初始化
        /// </summary>
        public void AddEventListenerInit()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.GameEnterBuyuScene, RandomPlayBgMusic);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.GameOutBuyuScene, PlayOutBuYuSceneBgMusic);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.BossLaixiBegin, startBossLaixi);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.BossLaixiEnd, stopBossLaixi);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.TurnOnOrTurnOffBGMVolume, turnOnOrTurnOffBGMVolume);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.EnterSmallGameScene, OnEnterSmallGameScene);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.ExitSmallGameScene, OnExitSmallGameScene);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.ChangeBG, trunBGM);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.EnterDaJiangSaiPanel, startRaceBaoMing);
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.ExitDaJiangSaiPanel, stopRaceBaoMing);
        }

        public void OnDestroy()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.GameEnterBuyuScene, RandomPlayBgMusic);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.GameOutBuyuScene, PlayOutBuYuSceneBgMusic);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.BossLaixiBegin, startBossLaixi);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.BossLaixiEnd, stopBossLaixi);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.TurnOnOrTurnOffBGMVolume, turnOnOrTurnOffBGMVolume);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.EnterSmallGameScene, OnEnterSmallGameScene);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.ExitSmallGameScene, OnExitSmallGameScene);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.ChangeBG, trunBGM);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.EnterDaJiangSaiPanel, startRaceBaoMing);
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.ExitDaJiangSaiPanel, stopRaceBaoMing);
        }
        /// <summary>
        /// 随机播放背景音乐
        /// </summary>
        /// <param name="o"></param>
        public void RandomPlayBgMusic(object o)
        {
            // The integer Random.Range excludes its maximum, so with 3 clips it yields 0, 1 or 2.
            // At least one clip is required, because index 0 is used even when the array is empty.
            ChangeBGM(UnityEngine.Random.Range(0, BuYuGameBGM.Length));
        }

        /// <summary>
        /// 出了捕鱼场景
        /// </summary>
        /// <param name="o"></param>
        public void PlayOutBuYuSceneBgMusic(object o)
        {
            if (OutBuYuGameSceneAudioSourceIndex == 0)
            {//出了捕鱼场景
                // Leaving the fishing scene returns to lobby music unless sign-up music was the
                // last thing started, in which case the sign-up music resumes.
                PlayLobbyBgMusic(o);
            }
            else
            {//大京赛的倒计时音乐
                startRaceBaoMing(o);
            }
        }

        /// <summary>
        /// 回到大厅的背景音乐
        /// </summary>
        /// <param name="o"></param>
        public void PlayLobbyBgMusic(object o)
        {
            // The volume is set before the clip is changed, so if the lobby clip is already
            // playing, only its volume is updated.
            BGMAudioSource.volume = Set.SetPanel.GetMusicSwith() ? DefaultBGMVolume : 0;
            ChangeBGM(DefaultBGM_Lobby);
        }

        /// <summary>
        /// 切换背景音乐
        /// </summary>
        /// <param name="o"></param>
        public void trunBGM(object o)
        {
            // This cycles through the tracks: with 3 clips the index goes 0→1→2→0. With 0 or 1
            // clips it does nothing.
            if (BuYuGameBGM.Length > 1)
            {
                if (CurrentBGM < (BuYuGameBGM.Length - 1))
                {
                    ChangeBGM(CurrentBGM + 1);
                }
                else
                {
                    ChangeBGM(0);
                }
            }
        }

        /// <summary>
        /// 切换背景音乐
        /// </summary>
        /// <param name="index"></param>
        private void ChangeBGM(int index)
        {
            CurrentBGM = index;
            // The volume is applied even when the clip is unchanged and ChangeBGM(AudioClip)
            // returns early.
            BGMAudioSource.volume = Set.SetPanel.GetMusicSwith() ? BGMVolume[index] : 0;
            ChangeBGM(BuYuGameBGM[index]);
        }

        /// <summary>
        /// 切换背景音乐
        /// </summary>
        /// <param name="Clip">Clip.</param>
        void ChangeBGM(AudioClip Clip)
        {
            // When the clip is already playing, the method returns early so repeated events don't
            // restart it from the beginning.
            if (BGMAudioSource.clip == Clip)
            {
                return;
            }
            BGMAudioSource.clip = Clip;
            BGMAudioSource.Play();
        }

        /// <summary>
        /// Boss来袭
        /// </summary>
        /// <param name="o"></param>
        public void startBossLaixi(object o)
        {
            // In multiplayer NewPaTa, boss music plays only from this source: the mode's own BGM
            // source is disabled and this one is enabled.
            if (Game.GetOne().GetGameType() == GameType.NewPaTa_DuoRen)
            {
                isBossLaiXi = true;
                NewPaTa.NewPaTaModel.Instance.BGMAudio.enabled = false;
                this.BGMAudioSource.enabled = true;
                this.BGMAudioSource.volume = Set.SetPanel.GetMusicSwith() ? BossLaixiVolume : 0;
                ChangeBGM(BossLaixi);
            }
            else
            {
                BGMAudioSource.volume = Set.SetPanel.GetMusicSwith() ? BossLaixiVolume : 0;
                ChangeBGM(BossLaixi);
            }

        }

        /// <summary>
        /// 结束Boss来袭
        /// </summary>
        /// <param name="o"></param>
        public void stopBossLaixi(object o)
        {
            if (Game.GetOne().GetGameType() == GameType.NewPaTa_DuoRen)
            {
                // The track at CurrentBGM is restored with its own volume. In NewPaTa_DuoRen, this
                // source is then disabled again and the mode's source is re-enabled.
                ChangeBGM(CurrentBGM);
                this.BGMAudioSource.enabled = false;
                NewPaTa.NewPaTaModel.Instance.BGMAudio.enabled = true;
                isBossLaiXi = false;
            }
            else
            {
                ChangeBGM(CurrentBGM);
            }
        }

        /// <summary>
        /// 开始报名大京赛背景音乐
        /// </summary>
        /// <param name="o"></param>
        public void startRaceBaoMing(object o)
        {
            // The flag is recorded so that a later GameOutBuyuScene event resumes this sign-up
            // music instead of lobby music.
            OutBuYuGameSceneAudioSourceIndex = 1;
            BGMAudioSource.volume = Set.SetPanel.GetMusicSwith() ? RaceBaoMingVolume : 0;
            ChangeBGM(RaceBaoMing);
        }

        /// <summary>
        /// 停止音乐
        /// </summary>
        public void stopRaceBaoMing(object o)
        {
            OutBuYuGameSceneAudioSourceIndex = 0;
            PlayLobbyBgMusic(o);
        }

        /// <summary>
        /// 进入小游戏
        /// </summary>
        public void OnEnterSmallGameScene(object o)
        {                
            // Disabling the source silences it but keeps its clip and volume, so
            // OnExitSmallGameScene only has to re-enable it.
            BGMAudioSource.enabled = false;
        }


        /// <summary>
        /// 离开小游戏
        /// </summary>
        /// <param name="o"></param>
        public void OnExitSmallGameScene(object o)
        {
            BGMAudioSource.enabled = true;
            BaoShiMiCheng.BaoShiMiChengModel.Instance.mAudioSourceList.Clear();
        }

        /// <summary>
        /// 打开或关闭音效
        /// </summary>
        /// <param name="o"></param>
        public void turnOnOrTurnOffBGMVolume(object o)
        {
            // The payload must be a boxed int, or the cast throws. A value of 1 turns music on,
            // and any other value turns it off.
            int turnOn = (int)o;
            if (turnOn == 1)
            {
                // In the three NewPaTa modes, the mode's own source is toggled too, but it is not
                // re-enabled while boss music is playing.
                if (Game.GetOne().GetGameType() == GameType.NewPaTa_DuoRen || Game.GetOne().GetGameType() == GameType.NewPaTa_JuQing || Game.GetOne().GetGameType() == GameType.NewPaTa_BossModel)
                {
                    if (!isBossLaiXi)
                        NewPaTa.NewPaTaModel.Instance.BGMAudio.enabled = true;
                }

                turnOnBGMVolume(o);
            }
            else
            {                
                if (Game.GetOne().GetGameType() == GameType.NewPaTa_DuoRen || Game.GetOne().GetGameType() == GameType.NewPaTa_JuQing || Game.GetOne().GetGameType() == GameType.NewPaTa_BossModel)
                {
                    NewPaTa.NewPaTaModel.Instance.BGMAudio.enabled = false;
                }
                turnOffBGMVolume(o);
            }
        }

        /// <summary>
        /// 关闭背景音乐
        /// </summary>
        /// <param name="o"></param>
        public void turnOffBGMVolume(object o)
        {
            // The clip keeps playing silently, so turning the music back on resumes at the current
            // playback position.
            BGMAudioSource.volume = 0;
        }

        /// <summary>
        /// 打开背景音乐
        /// </summary>
        /// <param name="o"></param>
        public void turnOnBGMVolume(object o)
        {
            // The volume depends only on location, so if boss or sign-up music is playing it comes
            // back at the current track's volume or the lobby volume rather than its own.
            var volume = ManagerRoot.Instance.whereAmI == WhereAmI.Gaming ? BGMVolume[CurrentBGM] : DefaultBGMVolume;
            BGMAudioSource.volume = volume;
        }
    }
}
