/*
 * Switches Unity scenes asynchronously behind a loading panel. LoadScene chooses a loading skin
 * from the current scene, the game type and SmallGameController.smallGameType. It then pauses
 * network message handling, starts asyncLoad, records the target name and schedules AfterLoadScene
 * through CallbackAfterLoadScene. asyncLoad holds scene activation back. Half a second later, a
 * helper object that survives the switch runs UnLockCanAddMessage, which keeps queuing
 * ShowSceneActivation until GetLoadProgress reaches 100 and then resumes network messages. All
 * these members share the static async operation and CurrentScene, and wait polls the same
 * progress to drive the loading window and fire the callback.
 */
using System.Collections;
using System;
using UnityEngine;
using Demo.Common.View;
using SOLMEREN.Common.View;
using SOLMEREN.GameBuyu.Model;
using SmallGameType = SOLMEREN.UserInfo.SmallGameType;

namespace SOLMEREN.Lib
{
    /// <summary>
    /// 场景管理器
    /// </summary>
    public class SceneManager : Singleton<SceneManager>
    {
        /// <summary>
        /// 当前场景
        /// </summary>
        static string CurrentScene = "main";

        /// <summary>
        /// The operation of the most recent load; it stays null until the first LoadScene, and
        /// GetLoadProgress treats null as finished.
        /// </summary>
        static AsyncOperation async;

        public delegate void CallbackA<in T>(T arg1);

        public void LoadMainScene(ShowPanel panel = ShowPanel.None, bool force = false)
        {
            HallController.needShowPanel = panel;
            LoadScene("main", force);
        }
        /// <summary>
        /// 加载场景
        /// </summary>
        /// <param name="sceneName"></param>
        public void LoadScene(string sceneName, bool force = false)
        {
            // Loading the scene that is already current does nothing unless force is set;
            // CurrentScene starts as "main".
            if (CurrentScene != sceneName || force)
            {
                if ((GetCurrentScene() == "SmallGame" || Game.GetOne().GetGameType() == GameType.BaoShiMiCheng || Game.GetOne().GetGameType() == GameType.BaoShiMiCheng_BingJing)
                    && (SmallGameController.smallGameType == SmallGameType.BaoShiMiCheng || SmallGameController.smallGameType == SmallGameType.BaoShiMiChengBingJing))
                {
                    // Resetting the type to None means only this load uses the special skin; later
                    // loads fall through to the other branches.
                    SmallGameController.smallGameType = SmallGameType.None;
                    // The int overload of Random.Range returns 60 to 74 inclusive.
                    LoadingPanel.Show(UnityEngine.Random.Range(60, 75), 10.0f, string.Empty, LoadingSkin.BaoShiMiCheng);
                }
                else if ((GetCurrentScene() == "SmallGame" || Game.GetOne().GetGameType() == GameType.DaNaoLongGong || Game.GetOne().GetGameType() == GameType.DaNaoLongGong_BingJing)
                    && (SmallGameController.smallGameType == SmallGameType.DaNaoLongGong || SmallGameController.smallGameType == SmallGameType.DaNaoLongGong_BingJing))
                {
                    SmallGameController.smallGameType = SmallGameType.None;
                    LoadingPanel.Show(UnityEngine.Random.Range(60, 75), 10.0f, string.Empty, LoadingSkin.DaNaoLongGong);
                }
                else if ((GetCurrentScene() == "SmallGame" || Game.GetOne().IsPlayNewPaTa())
                    && (SmallGameController.smallGameType == SmallGameType.NewPaTa_JuQing || SmallGameController.smallGameType == SmallGameType.NewPaTa_BossModel || SmallGameController.smallGameType == SmallGameType.NewPaTa_DuoRen))
                {
                    SmallGameController.smallGameType = SmallGameType.None;
                    LoadingPanel.Show(UnityEngine.Random.Range(60, 75), 10.0f, string.Empty, LoadingSkin.PaTa);
                }
                else if ((GetCurrentScene() == "BuyuBaiGui" || Game.GetOne().isPlayBaiGuiYeXing())
                    && SmallGameController.smallGameType == SmallGameType.BaiGuiYeXing)
                {
                    SmallGameController.smallGameType = SmallGameType.None;
                    LoadingPanel.Show(UnityEngine.Random.Range(60, 75), 10.0f, string.Empty, LoadingSkin.BaiGuiYeXing);
                }
                else
                {
                    LoadingPanel.Show(UnityEngine.Random.Range(60, 75), 20.0f, string.Empty, LoadingSkin.Normal);
                }

                // Network messages stay unprocessed until UnLockCanAddMessage sees progress reach
                // 100.
                MessageCenter.Instance.SetCanProcessNetMessage(false);
                ManagerRoot.Instance.StartCoroutine(asyncLoad(sceneName));



                // The name changes before the load finishes, so GetCurrentScene reports the target
                // scene during loading.
                CurrentScene = sceneName;
                // StartCoroutine runs asyncLoad up to its first yield, so async already holds the
                // new operation when this call checks progress and starts wait.
                CallbackAfterLoadScene((CallbackA<float>)AfterLoadScene, 1f);
            }

        }
        /// <summary>
        /// 加载场景后的处理
        /// </summary>
        /// <param name="i"></param>
        private static void AfterLoadScene(float i)
        {
            // The float argument is not read; this clears cached objects and resolution info and
            // zeroes the role's outside totals for the new scene.
            GOManager.getOne().Clear();
            Window_Setting.InitAllConfig();
            PositionUtil.ClearResolutionInfo();
            if (User.Role != null)
            {
                User.Role.OutsideGold = 0;
            }

            if (User.Role != null)
            {
                User.Role.OutsideMoney2 = 0;
            }
            Resources.UnloadUnusedAssets();
            Demo.Common.View.Downloader.isDownloading = false;
        }
        /// <summary>
        /// 异步加载场景
        /// </summary>
        /// <param name="sceneName"></param>
        /// <returns></returns>
        static IEnumerator asyncLoad(string sceneName)
        {
            async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName);
            // With activation off, Unity's progress stops at 0.9 until activation is allowed,
            // which GetLoadProgress reports as 90.
            async.allowSceneActivation = false;
            // Activation is first asked for half a second after LoadScene returns.
            yield return new WaitForSeconds(0.5f);
            GameObject obj = new GameObject();
            // DontDestroyOnLoad keeps the helper, and the coroutine running on its component,
            // alive through the scene switch it triggers.
            GameObject.DontDestroyOnLoad(obj);
            obj.AddComponent<ForLoadScreen>().StartCoroutine(UnLockCanAddMessage(obj));
            yield return async;
        }

        static IEnumerator UnLockCanAddMessage(GameObject obj)
        {
            while (GetLoadProgress() < 100)
            {
                // Activation is set through GlobalTaskQueue on every pass until the load
                // completes.
                GlobalTaskQueue.AddTask(ShowSceneActivation);
                yield return new WaitForSeconds(0.0001f);
            }
            MessageCenter.Instance.SetCanProcessNetMessage(true);
            GameObject.Destroy(obj);
        }

        public static void ShowSceneActivation()
        {
            async.allowSceneActivation = true;
        }
        /// <summary>
        /// 加载进度
        /// </summary>
        /// <returns></returns>
        public static float GetLoadProgress()
        {
            if (async == null) return 100;

            float result = async.progress * 100;
            // Below 90, progress is lifted halfway toward 90, so 40 shows as 65 and 0 as 45; only
            // a finished operation (progress 1) reads 100.
            if (result < 90)
            {
                result = result + (90 - result) / 2;
            }
            return result;
        }
        /// <summary>
        /// 返回当前场景
        /// </summary>
        /// <returns></returns>
        public static string GetCurrentScene()
        {
            return CurrentScene;
        }

        /// <summary>
        /// 等到加载完毕
        /// </summary>
        /// <param name="CallbackFan"></param>
        /// <param name="parm"></param>
        /// <returns></returns>
        IEnumerator wait<T2>(Delegate CallbackFan, T2 parm)
        {
            while (true)
            {
                // The tiny wait resumes on a following frame, so this polls about once per frame.
                yield return new WaitForSeconds(0.0001f);
                DebugLog.Info(" GetLoadProgress ---------------------- " + GetLoadProgress());
                GameObject root = GOManager.getOne().Get("UI Root/Resolution", string.Empty);
                Window_Loading.OnChangeJinDu(GetLoadProgress(), string.Empty);
                // The callback waits both for a finished load and for the "UI Root/Resolution"
                // object of the new scene.
                if (root != null && GetLoadProgress() >= 100)
                {
                    break;
                }
            }
            CallbackA<T2> cb_Fun = CallbackFan as CallbackA<T2>;

            cb_Fun(parm);
            DebugLog.Info("run here ");

        }

        /// <summary>
        /// 场景加载完毕后 执行一个回调 cb
        /// </summary>
        /// <param name="cb"></param>
        /// <param name="param"></param>
        public void CallbackAfterLoadScene<T>(CallbackA<T> cb, T param)
        {
            // With no load ever started, async is null, progress reads 100 and the callback runs
            // at once.
            if (GetLoadProgress() == 100)
            {
                cb(param);
            }
            else
            {
                CallbackA<T> ca = (CallbackA<T>)cb;
                ManagerRoot.Instance.StartCoroutine(wait<T>(ca, param));
            }
        }
        /// <summary>
        /// 释放ui中的所有东西
        /// </summary>
        public static void UIUnusedAssets()
        {
            Resources.UnloadUnusedAssets();
            // Unused assets are unloaded first, then a full garbage collection is forced.
            GC.Collect();
        }
    }
}
