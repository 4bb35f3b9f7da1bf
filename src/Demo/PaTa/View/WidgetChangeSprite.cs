/*
 * Cycles through spriteArray, cross-fading one sprite to the next every interval seconds and
 * wrapping at the end. All sprites stay active; only their alpha changes, and the first starts
 * visible. The array must not be empty, since index 0 is read in Start.
 */
using UnityEngine;
using Demo.Lib;
using Demo.Buyu.View;
using Demo.PaTa.Network;
using Demo.PaTa.Model;

namespace Demo.PaTa.View
{
	public class WidgetChangeSprite : MonoBehaviour
    {
        public GameObject[] spriteArray;
        public float interval = 10;

        private int num = 0;
        private int index = 0;
        void Start()
        {
            num = spriteArray.Length;
            for(int i = 0; i < spriteArray.Length; i ++)
            {
                spriteArray[i].SetActive(true);
                spriteArray[i].GetComponent<UISprite>().alpha = 0;
            }

            spriteArray[0].GetComponent<UISprite>().alpha = 1;

            ScheduleNextSprite();
        }

        private void ScheduleNextSprite()
        {
            // Fades the current sprite out over 1s and the next one in over 1s after a 1s delay.
            // With 3 sprites the order is 0, 1, 2, 0. Each run queues the next, so the cycle
            // repeats.
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(delegate()
            {
                TweenUtil.TweenAlpha(spriteArray[index], 1, 0, 1.0f, 0f, UITweener.Style.Once, UITweener.Method.Linear);

                index = (index + 1) % num;

                TweenUtil.TweenAlpha(spriteArray[index], 0, 1, 1.0f, 1f, UITweener.Style.Once, UITweener.Method.Linear);

                ScheduleNextSprite();
            }), interval);
        }
	}
}
