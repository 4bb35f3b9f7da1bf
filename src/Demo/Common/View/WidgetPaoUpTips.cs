/*
 * Shows a short-lived pop-up tip under the UI root and plays the rank-up sound each time it is
 * requested. Show creates the prefab instance only when the static field holds none, can move its
 * sprite and tween path lower, and then plays the sound. The instance's own Start queues a
 * coroutine that destroys it two seconds later.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using UnityEngine;
using Demo.Lib;

namespace Demo.Common.View
{
    public class WidgetPaoUpTips : MonoBehaviour
    {
        /// <summary>
        /// Unity objects compare equal to null once destroyed, so after the two-second close a
        /// later Show builds a fresh instance.
        /// </summary>
        public static GameObject instance = null;

        void Start()
        {
            StartCoroutine(close());
        }


        IEnumerator close()
        {
            yield return new WaitForSeconds(2);

            Destroy(gameObject);
        }


        public static void Show(bool showCenter = false)
        {
            if (instance == null)
            {
                GameObject prefab = ResManager.getOne().Load(ResKey.Common_Widget_WidgetPaoUpTips, string.Empty) as GameObject;
                instance = GameObject.Instantiate(prefab) as GameObject;
                instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
                instance.transform.localPosition = Vector3.zero;
                instance.transform.localScale = Vector3.one;
                instance.transform.localEulerAngles = Vector3.zero;
                
            }

            if (showCenter)
            {
                // The tween runs from y = -270 up to y = -180, and the sprite is also placed at
                // -270 so it starts where the tween begins.
                Transform sprite = instance.transform.Find("Sprite");
                sprite.localPosition = new Vector3(0, -270,0);
                sprite.GetComponent<TweenPosition>().from = new Vector3(0, -270, 0);
                sprite.GetComponent<TweenPosition>().to = new Vector3(0, -180, 0);
            }

            // Runs on every call, including when an instance already existed and nothing new was
            // created.
            Demo.Common.Model.SoundCommon.raceRankUp();
        }
    }

}
