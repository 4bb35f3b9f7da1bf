/*
 * Shows a single full-screen waiting panel with an animated trail of dots, created on demand by
 * the static Show and destroyed by the static Close. Show builds the prefab only when no instance
 * exists, then SetInfo applies the mask alpha, text, auto-close delay and animation flag. Start
 * then launches the dot animation and the auto-close timer. The static OtherThreadClose flag lets
 * other code ask for a close, which both Update and the animation loop honour on the main thread.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GalveDor;
using SOLMEREN.Lib;
namespace SOLMEREN.Common.View
{
    public class ReconnectWaiting : BasePanel
    {
        /// <summary>
        /// Only one panel exists at a time; Close sets this back to null so the next Show builds a
        /// fresh one.
        /// </summary>
        public static ReconnectWaiting instance = null;
        public UILabel Content;			//内容标签
        public UISprite Zhezhao;
        private float autoCloseTime;    //自动关闭
        private bool isAnimate = true;

        /// <summary>
        /// Polled every frame. Show clears it, so a close request made before a Show is discarded.
        /// </summary>
        public static bool OtherThreadClose;
        private string content;

        private string poit;
        private Coroutine autoCloseRoutine;
        void Start()
        {
            StartCoroutine(Animate());
            // Start runs after the first SetInfo, so the delay passed to Show is used here; zero
            // or a negative value becomes 60 seconds.
            autoCloseRoutine = StartCoroutine(autoClose(autoCloseTime <= 0 ? 60 : autoCloseTime));
        }

        void Update()
        {
            if (OtherThreadClose)
            {
                Close();
            }
        }


        //设置信息
        void SetInfo(float bgAlpha, string content, float autoCloseTime, bool isAnimate)
        {
            // Values below 0.01 are raised to 0.01, so the mask is never fully transparent.
            if (bgAlpha < 0.01f)
            {
                bgAlpha = 0.01f;
            }


            Zhezhao.color = new Color(0, 0, 0, bgAlpha);
            TextAddFunc.SetText(Content, content);
            this.autoCloseTime = autoCloseTime;
            // This is null only before Start has run, and then Start starts the timer itself;
            // otherwise the countdown restarts from the new delay.
            if (autoCloseRoutine != null)
            {
                StopCoroutine(autoCloseRoutine);
                autoCloseRoutine = StartCoroutine(autoClose(autoCloseTime <= 0 ? 60 : autoCloseTime));
            }
            this.isAnimate = isAnimate;
        }

        //关闭对话框
        public static void Close()
        {
            if (instance != null)
            {
                Destroy(instance.gameObject);
                instance = null;
            }

        }

        IEnumerator autoClose(float time)
        {
            yield return new WaitForSeconds(time);
            Close();
        }

        IEnumerator Animate()
        {
            // The base text is read once, so dots are appended to whatever text is present when
            // the loop starts.
            content = TextAddFunc.GetText(Content);
            poit = string.Empty;
            while (isAnimate)
            {
                // The dots grow from one to six and then clear, giving seven states, one every
                // half second.
                if (poit.Length >= 6)
                {
                    poit = string.Empty;
                }
                else
                {
                    poit += ".";
                }
                TextAddFunc.SetText(Content, content + poit);

                yield return new WaitForSeconds(0.5f);

                if (OtherThreadClose)
                {
                    Close();
                }
            }
        }

        //bgAlpha背景透明度 autoCloseTime自动关闭时间（0为不自动关闭）  isAnimate是否主动做...动画
        public static void Show(string content = "", float bgAlpha = 1, float autoCloseTime = 0, bool isAnimate = true)
        {
            if (instance == null)
            {
                GameObject obj = Instantiate(Resources.Load(UIManager.GetInstance.GetPanelPath(UIPanelTypeEnum.ReconnectWaiting))) as GameObject;
                obj.transform.parent = UIManager.GetInstance.CanvasTransform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localEulerAngles = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                obj.GetComponent<UIPanel>().depth = 32767;
                obj.GetComponent<UIPanel>().sortingOrder = 32767;
                instance = obj.GetComponent<ReconnectWaiting>();
            }
            instance.SetInfo(bgAlpha, content, autoCloseTime, isAnimate);


            OtherThreadClose = false;
        }
    }
}
