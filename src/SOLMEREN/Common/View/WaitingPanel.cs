/*
 * Manages one shared loading overlay. Show creates the panel once, keeps it in the static instance
 * and puts it at the top NGUI depth. Every call to Show reapplies the text, backdrop alpha,
 * timeout and animate flag. Once started, one coroutine appends a cycling run of dots to the
 * label, and another closes the panel after the timeout. Close destroys the shared instance, and
 * OtherThreadClose makes the dot loop close the panel on its next half-second tick.
 */
using System.Collections;
using UnityEngine;
using GalveDor;

namespace SOLMEREN.Common.View
{
    public class WaitingPanel : BasePanel
    {
        public static WaitingPanel instance = null;

        public UILabel Content;
        public UISprite Zhezhao;

        private float autoCloseTime;
        public static bool OtherThreadClose = false;

        private string content;
        private string poit;

        private bool isAnimate = true;

        void Start()
        {
            this.StartCoroutine(Animate());
            // A zero or negative timeout falls back to 60 seconds.
            this.StartCoroutine(autoClose(autoCloseTime <= 0 ? 60 : autoCloseTime));
        }

        void SetInfo(float bgAlpha, string content, float autoCloseTime, bool isAnimate)
        {
            // The alpha is floored at 0.01, so a request for a fully clear backdrop still leaves
            // it minimally visible.
            if (bgAlpha < 0.01f)
            {
                bgAlpha = 0.01f;
            }
            Zhezhao.color = new Color(0, 0, 0, bgAlpha);
            Content.SetText(content);
            this.content = content;
            this.autoCloseTime = autoCloseTime;
            this.isAnimate = isAnimate;
        }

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
            // The base text is captured here and updated by SetInfo; dots are then cycled from none
            // to six and back every half second.
            content = Content.GetText();
            poit = string.Empty;

            while (isAnimate)
            {
                if (poit.Length >= 6)
                {
                    poit = string.Empty;
                }
                else
                {
                    poit += ".";
                }

                Content.SetText(content + poit);

                yield return new WaitForSeconds(0.5f);
                // The flag is polled only inside this loop, so it has no effect once isAnimate is
                // false and the loop has ended.
                if (WaitingPanel.OtherThreadClose)
                {
                    Close();
                }
            }
        }

        public static void Show(string content = "", float bgAlpha = 1, float autoCloseTime = 0f, bool isAnimate = true)
        {
            if (instance == null)
            {
                GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load(UIManager.GetInstance.GetPanelPath(UIPanelTypeEnum.WaitingPanel)));

                obj.transform.parent = UIManager.GetInstance.CanvasTransform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localEulerAngles = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                // Depth and sorting order 32766 put the panel above other panels; the spine
                // renderer gets one more so its animation draws over the panel.
                obj.GetComponent<UIPanel>().depth = 32766;
                obj.GetComponent<UIPanel>().sortingOrder = 32766;
                if(obj.transform.Find("Animation/Spine GameObject (Jiazai)").GetComponent<MeshRenderer>())
                    obj.transform.Find("Animation/Spine GameObject (Jiazai)").GetComponent<MeshRenderer>().sortingOrder = 32766+1;

                instance = obj.GetComponent<WaitingPanel>();
            }

            // On a newly instantiated panel this runs before Start, so the coroutines see these
            // values; on later calls it only updates the open panel.
            instance.SetInfo(bgAlpha, content, autoCloseTime, isAnimate);
            //A线程关闭
            OtherThreadClose = false;
        }
    }
}
