/*
 * Shows a short text toast from a prefab that rises and fades, then destroys itself. Show wraps
 * the text in a color tag and places the toast 100 units below the center. It then restarts the
 * prefab's position and alpha tweens after a delay taken from the speed value. The alpha tween's
 * finish event destroys the toast.
 */
using UnityEngine;
using DG.Tweening;
using Demo.Lib;

namespace Demo.Common.View{
    public class MessageToast : MonoBehaviour
    {

        /// <summary>
        /// Each value is the delay in milliseconds before both tweens start: slow waits 3 s, normal
        /// 1 s, fast 0.5 s.
        /// </summary>
        public enum speed
        {
            slow = 3000,
            normal = 1000,
            fast = 500
        }

        public GameObject Bg;
        public GameObject labelContent;

        void Start()
        {
        }

        void OnCancel()
        {
            Destroy(gameObject);
        }

        public static void Show(string content, speed speedTmp = speed.normal,string color = "[73BDEE]")
        {
            // An empty color leaves the text unwrapped. Otherwise the trailing [-] closes the
            // color tag.
            if(color != string.Empty){
                content = color + content + "[-]";
            }
            
            GameObject instance;
            GameObject prefab = ResManager.getOne().Load(ResKey.Common_Widget_MessageToast, string.Empty) as GameObject;
            instance = GameObject.Instantiate(prefab) as GameObject;
            instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
            instance.transform.localPosition = new Vector3(0, -100, 0);
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero;

            //Depth阴影专用
            instance.GetComponent<UIPanel>().depth = PanelDepth.getDepth() + 50;
            instance.GetComponent<UIPanel>().sortingOrder = 600;

            MessageToast toast = instance.GetComponent<MessageToast>();

            toast.labelContent.GetComponent<UILabel>().text = content;

            TweenPosition tween1 = instance.GetComponent<TweenPosition>();
            tween1.delay = (int)speedTmp / 1000.0f;
            tween1.from = instance.transform.localPosition;
            // The target is 80 units above the start, so y moves from -100 to -20.
            tween1.to = new Vector3(instance.transform.localPosition.x,instance.transform.localPosition.y + 80,instance.transform.localPosition.z);
            tween1.ResetToBeginning();
            tween1.enabled = true;
            tween1.PlayForward();

            TweenAlpha tween2 = instance.GetComponent<TweenAlpha>();
            tween2.delay = (int)speedTmp / 1000.0f;
            
            // The alpha tween keeps the from, to and duration set in the prefab; only its delay is
            // set here.
            tween2.ResetToBeginning();
            tween2.enabled = true;
            tween2.PlayForward();

            // Removal hangs on the alpha tween alone.
            EventDelegate.Add(tween2.onFinished,toast.OnCancel);

        }
    }
}
