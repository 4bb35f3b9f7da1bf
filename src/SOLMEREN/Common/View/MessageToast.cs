/*
 * Shows a short text notice that drifts upward, fades its background and then removes itself. Show
 * clones the toast prefab onto the UI canvas above the current top panel and sets the text. It
 * then starts a position tween and an alpha tween with the same start delay, and destroys the
 * toast when the position tween finishes.
 */
using UnityEngine;
using GalveDor;

namespace SOLMEREN.Common.View
{
    public class MessageToast : BasePanel
    {
        /// <summary>
        /// Bg carries the TweenAlpha that fades the toast. labelContent holds the UILabel for the
        /// text.
        /// </summary>
        public GameObject Bg;
        public GameObject labelContent;

        void Start()
        {
        }

        /// <summary>
        /// 取消显示面板
        /// </summary>
        private void OnCancel()
        {
            // This is registered on the position tween's onFinished, so each toast removes itself
            // after drifting.
            Destroy(gameObject);
        }

        /// <summary>
        /// The values are milliseconds of delay before the tweens begin. Show multiplies them by
        /// 0.001, so slow waits 3 s, normal 1 s and fast 0.5 s.
        /// </summary>
        public enum speed
        {
            slow = 3000,
            normal = 1000,
            fast = 500,
        }


        /// <summary>
        /// 弹出信息窗口
        /// </summary>
        static public void Show(string content, speed speedTmp = speed.normal, string color = "FFFFFF")
        {
            
            Debug.Log("msg --> content " + content);          
            // An empty colour skips the NGUI colour tag. The default wraps the text as
            // [FFFFFF]text[-].
            if (color != string.Empty)
            {
                content = string.Format("[{0}]{1}[-]", color, content);
            }

            Object resload = Resources.Load(UIManager.GetInstance.GetPanelPath(UIPanelTypeEnum.MessageToast));
            GameObject prefab = Instantiate(resload) as GameObject;
            
            prefab.transform.parent = UIManager.GetInstance.CanvasTransform;
            prefab.transform.localPosition = Vector3.zero;
            prefab.transform.localEulerAngles = Vector3.zero;
            prefab.transform.localScale = Vector3.one;
            
            // As with MessageBox, the toast draws 50 depth steps above the highest open panel.
            prefab.GetComponent<UIPanel>().depth = UIManager.GetInstance.getCurrMaxDepth() + 50;
            prefab.GetComponent<UIPanel>().sortingOrder = prefab.GetComponent<UIPanel>().depth;
            MessageToast mt = prefab.GetComponent<MessageToast>();
            mt.labelContent.GetComponent<UILabel>().SetText(content);
            TweenPosition TweenPositionTmp = mt.transform.GetComponent<TweenPosition>();
            // The cast applies to speedTmp before the multiplication, turning the enum's
            // millisecond value into seconds.
            TweenPositionTmp.delay =(int) speedTmp*0.001f;
            TweenPositionTmp.from = mt.transform.localPosition;
            // The target is 40 units above the start point. The start point is the zero position
            // just assigned, so the toast rises from the canvas centre.
            TweenPositionTmp.to = new Vector3(mt.transform.localPosition.x, mt.transform.localPosition.y + 40, mt.transform.localPosition.z);
            TweenPositionTmp.ResetToBeginning();
            TweenPositionTmp.enabled = true;
            TweenPositionTmp.PlayForward();
            EventDelegate.Add(TweenPositionTmp.onFinished, mt.OnCancel);

            TweenAlpha TweenAlphaTmp = mt.Bg.GetComponent<TweenAlpha>();
            TweenAlphaTmp.delay = (int)speedTmp * 0.001f;
            TweenAlphaTmp.ResetToBeginning();
            TweenAlphaTmp.enabled = true;
            TweenAlphaTmp.PlayForward();
        }
    }
}
