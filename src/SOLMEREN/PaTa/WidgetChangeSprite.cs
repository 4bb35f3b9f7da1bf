/*
 * Runs spriteArray as a crossfade slideshow. Start activates every entry, sets only the first
 * visible, and calls doChange, which queues itself on GlobalTaskQueue with an interval-second
 * delay, so it repeats indefinitely. Each run fades the current sprite out over 1 s and the next
 * one in, delayed 1 s. The index wraps with modulo; an empty array throws at spriteArray[0].
 */
using UnityEngine;
using SOLMEREN.Lib;

namespace SOLMEREN.PaTa
{
    public class WidgetChangeSprite : MonoBehaviour
    {
        public GameObject[] spriteArray;
        int num;
        int index = 0;

        public float interval = 10;

        void Start()
        {
            num = this.spriteArray.Length;
            for (int i = 0; i < this.spriteArray.Length; i++)
            {
                spriteArray[i].SetActive(true);
                spriteArray[i].GetComponent<UISprite>().alpha = 0;
            }
            spriteArray[0].GetComponent<UISprite>().alpha = 1;
            doChange();
        }

        void doChange()
        {
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(() =>
            {
                TweenUtil.TweenAlpha(spriteArray[index], 1, 0, 1f, 0f, UITweener.Style.Once, UITweener.Method.Linear);
                // For example, with three sprites the index runs 0, 1, 2 and back to 0.
                index = (index + 1) % num;
                TweenUtil.TweenAlpha(spriteArray[index], 0, 1, 1f, 1f, UITweener.Style.Once, UITweener.Method.Linear);
                doChange();
            }), this.interval, "PaTaTask");
        }
    }
}
