/*
 * Shows a short floating text toast. Show clones the toast prefab above every open panel and sets
 * its text, wrapped in an optional color tag. After a delay chosen by speed, the toast moves up 40
 * units while its background fades, and it is destroyed when the move finishes.
 */
using UnityEngine;

namespace SOLMEREN.BaoShiMiCheng
{
    //簡單提示訊息面板
    public class GemMessageToast : BasePanel
    {
        public enum speed
        {
            /// <summary>
            /// Values are milliseconds of delay before the toast starts moving, so slow waits 3
            /// seconds.
            /// </summary>
            slow = 3000,
            normal = 1000,
            fast = 500,
        }

        public GameObject Bg;
        public GameObject labelContent;

        void Start()
        {

        }

        void OnCancel()
        {
            Destroy(this.gameObject);
        }

        public static void Show(string content, speed speedTmp = speed.normal, string color = "FFFFFF")
        {

            // An empty color skips the tag. Any other value wraps the text as [color]text[-], the
            // NGUI color markup.
            if (color != string.Empty)
                content = string.Format("[{0}]{1}[-]", color, content);

            GameObject prefab = GameObject.Instantiate
                    (Singleton<BaoShiMiChengController>.Instance.baoshiPanel.mGemMessageToast);

            prefab.transform.parent = UIManager.GetInstance.CanvasTransform;
            prefab.transform.localPosition = Vector3.zero;
            prefab.transform.localEulerAngles = Vector3.zero;
            prefab.transform.localScale = Vector3.one;
            prefab.GetComponent<UIPanel>().depth = UIManager.GetInstance.getCurrMaxDepth() + 50;
            prefab.GetComponent<UIPanel>().sortingOrder = prefab.GetComponent<UIPanel>().depth;
            prefab.SetActive(true);
            GemMessageToast mt = prefab.GetComponent<GemMessageToast>();

            GalveDor.TextAddFunc.SetText(mt.labelContent.GetComponent<UILabel>(), content);

            TweenPosition tp = mt.transform.GetComponent<TweenPosition>();
            // Converts the millisecond value to seconds, so normal gives a delay of 1.
            tp.delay = (int)speedTmp * 0.001f;
            tp.from = mt.transform.localPosition;
            tp.to = new Vector3(mt.transform.localPosition.x, mt.transform.localPosition.y + 40, mt.transform.localPosition.z);
            tp.ResetToBeginning();
            tp.enabled = true;
            tp.PlayForward();
            // Removal depends on the position tween finishing. The alpha tween has no finish
            // handler.
            EventDelegate.Add(tp.onFinished, mt.OnCancel);
            
            TweenAlpha ta = mt.Bg.GetComponent<TweenAlpha>();
            ta.delay = (int)speedTmp * 0.001f;
            ta.ResetToBeginning();
            ta.enabled = true;
            ta.PlayForward();

        }

    }
}
