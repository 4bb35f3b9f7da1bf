/*
 * Runs the loading scene. Resource preloading and a splash sequence start together, and the 'main'
 * scene loads only after the splash finishes. Preload progress cuts the splash's final wait short
 * once more than 90% of the resources are counted. When the splash finishes it sets
 * canLoadNewScene, which loadMainScene polls every 0.1 s. The scene then loads with activation
 * held back; Update picks a tip text from the load progress and allows activation once progress
 * reaches 90.
 */
using System.Collections;
using System.Collections.Generic;
// 用于Unity3D
using UnityEngine;
using UnityEngine.SceneManagement;
using Demo.Lib;
using Demo.Common.Network;
using Demo.Common.Model;
using Demo.Common.View;
using SdkConnect;

namespace Demo
{
    public class LoadingScene : MonoBehaviour
    {
        void Start()
        {
            Window_Loading.instance = gameObject;
            StartCoroutine(ResManager.getOne().preLoad(loadMainScene, OnPreloading));
            StartCoroutine(playSplash());
        }

        IEnumerator playSplash()
        {
            // The splash waits 3 s and logs, then fades sprite1 out and sprite2 in. In the other
            // branch it waits 4 s and fades only sprite1.
            yield return new WaitForSeconds(3f);
            SdkOthers.HttpLog(10);
            if (IsShowYXLInfo())
            {
                TweenUtil.TweenAlpha(sprite1.gameObject, 1f, 0.1f, 1f, 0f);
                yield return new WaitForSeconds(1f);
                sprite1.gameObject.SetActive(false);
                sprite2.gameObject.SetActive(true);
                TweenUtil.TweenAlpha(sprite2.gameObject, 0.1f, 1f, 1f, 0f);
                yield return new WaitForSeconds(3f);
            }
            else
            {
                yield return new WaitForSeconds(4f);

                TweenUtil.TweenAlpha(sprite1.gameObject, 1f, 0.1f, 1f, 0f);
            }

            // All 100 steps run, but each one pauses 0.5 s only while continueWait is set. The
            // wait is therefore at most 50 s, and it ends early once preloading passes 90%.
            for (int i = 0; i < 100; i++)
            {
                if (continueWait == true)
                {
                    yield return new WaitForSeconds(0.5f);
                }
            }
            TweenUtil.TweenAlpha(sprite2.gameObject, 1f, 0f, 1f, 0f);
            yield return new WaitForSeconds(1f);
            // This flag is what lets loadMainScene start the scene load.
            canLoadNewScene = true;
        }

        bool IsShowYXLInfo()
        {
            return true;
        }

        #region 逻辑及方法
        bool continueWait = true;

        string tips = string.Empty;
        string tips1 = "正在加载资源...";
        string tips2 = "正在加载场景...";
        string tips3 = "正在检查版本更新...";

        /// <summary>
        /// Reschedules itself every 0.1 s through GlobalTaskQueue until canLoadNewScene is set,
        /// then starts the async load.
        /// </summary>
        void loadMainScene()
        {
            if (canLoadNewScene == false)
            {
                GlobalTaskQueue.AddTask(loadMainScene, 0.1f);
                return;
            }
            StartCoroutine(asyncLoad("main"));
        }


        bool canLoadNewScene = false;

        float preloadProgress = 0;
        /// <summary>
        /// Runs once per preloaded resource. With 50 resources, the 45th call gives exactly 0.9 and
        /// changes nothing; the 46th gives 0.92 and ends the splash wait.
        /// </summary>
        void OnPreloading()
        {
            preloadProgress = preloadProgress + 1;
            var value = preloadProgress / ResManager.getOne().NeedLoadCount();
            if (value > 0.9f)
            {
                continueWait = false;
            }
        }


        AsyncOperation async;

        IEnumerator asyncLoad(string sceneName)
        {
            yield return new WaitForSeconds(0.1f);
            async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName);
            // While allowSceneActivation is false, Unity holds async.progress at 0.9 and doesn't
            // switch scenes.
            async.allowSceneActivation = false;

            isSettedShow = false;
            yield return async;
        }

        void ShowSceneActivation()
        {
            async.allowSceneActivation = true;
        }

        float progress;
        bool isSettedShow;
        /// <summary>
        /// async is null until the load starts, so nothing runs before then. Because progress stops
        /// at 90 while activation is held, reaching 90 queues ShowSceneActivation, and isSettedShow
        /// makes sure that happens only once.
        /// </summary>
        void Update()
        {
            if (Window_Loading.instance != null &&
                async != null)
            {
                progress = async.progress * 100f;
                if (progress < 10)
                {
                    tips = tips1;
                }
                else if (progress < 89)
                {
                    tips = tips2;
                }
                else
                {
                    tips = tips3;
                }
                if (progress >= 90 && isSettedShow == false)
                {
                    GlobalTaskQueue.AddTask(ShowSceneActivation, 0);
                    isSettedShow = true;
                }
            }
        }
        #endregion

        public UISprite sprite1;
        public UISprite sprite2;
        public UISprite spriteBg;
        public UISprite other;
    }
}
