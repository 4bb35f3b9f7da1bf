/*
 * Shows a floating "+N" label for gained coins that rises 150 units and fades out, then disposes
 * of it one second after Start. GetOne is the entry point. It either takes an object from the
 * static Pool or instantiates the prefab under the 2D UI camera. It then writes the text, position
 * and isJin into the component. Unity calls Start on a fresh instance by itself, while GetOne
 * calls Start directly on a reused one. Start configures the TweenPosition and TweenAlpha on the
 * same object and launches lateDestroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Model;
using Demo.GameBuyu;

namespace Demo.Buyu.View
{
    public class GainCoinAnimation : MonoBehaviour 
    {
        public UILabel label;
        private Vector3 position = Vector3.zero;
        /// <summary>
        /// Default only; GetOne overwrites it with pre + "+" + goldNum before Start reads it.
        /// </summary>
        private string text = "200";
        private bool isJin = true;

        /// <summary>
        /// Shared by all instances. GetOne takes entries from index 0, and Clear destroys every
        /// listed object and empties the list.
        /// </summary>
        public static List<GameObject> Pool = new List<GameObject>();

        public static void Clear()
        {
            foreach (GameObject obj in Pool)
                Object.Destroy(obj);
            Pool.Clear();
        }

        void Start()
        {
			
			// Movement starts 0.4 s in and fading starts 0.5 s in. ResetToBeginning lets a reused
			// object replay both tweens from the start.
			TweenPosition p = GetComponent<TweenPosition>();
            p.from = position;
            p.to = position + new Vector3(0, 150, 0);
            p.delay = 0.4f;
            p.ResetToBeginning();
            p.enabled = true;
            p.PlayForward();

            TweenAlpha ta = GetComponent<TweenAlpha>();
            ta.from = 1;
            ta.to = 0;
            ta.delay = 0.5f;
            ta.ResetToBeginning();
            ta.enabled = true;
            ta.PlayForward();

            label.text = text;

            StartCoroutine(lateDestroy());
        }

        private IEnumerator lateDestroy()
        {
            // Waits one second after Start before disposing of the object.
            yield return new WaitForSeconds(1.0f);

            if (Pool.Count < 0)
            {
                Pool.Add(this.gameObject);
                this.gameObject.transform.localPosition = new Vector3(3000, 0, 0);
                LeanTween.cancel(this.gameObject);
            }
            else
            {
                Object.Destroy(this.gameObject);
            }
        }

        public void DestroySelf()
        {
            Destroy(this.gameObject);
        }

        /// <summary>
        /// Does nothing outside Buyu gaming or for a zero amount. It also returns when nothing is
        /// pooled and the UI camera path cannot be found. For example, v=(960,540) gives a local
        /// position of (0,100,0).
        /// </summary>
        public static void GetOne(Vector3 v, long goldNum, bool isJin = true, string pre = "")
        {
            if(Main.IsBuyuGaming() == false)
                return;
        
            if (goldNum == 0)
                return;

            bool flag = false;

            GameObject go = null;
            if (Pool.Count > 0)
            {
                go = Pool[0];
                Pool.RemoveAt(0);
            }
            else //池子里没有躺着的垃圾了
            {
                if (GOManager.getOne().Get("UI Root/Resolution/2DUI/Camera") == null)
                    return;
                // flag marks a freshly instantiated object. Unity will call its Start by itself
                // after the fields below are set, so GetOne must not call it as well.
                flag = true;
                GameObject temp = ResManager.getOne().Load(ResKey.Buyu_JinbiPrefab_GainCoinAnimation) as GameObject;

                go = Object.Instantiate(temp) as GameObject;
                go.transform.parent = GOManager.getOne().Get("UI Root/Resolution/2DUI/Camera").transform;
                go.name = "goldAnimation";
            }

            go.GetComponent<GainCoinAnimation>().text = pre + "+" + goldNum;
            go.GetComponent<GainCoinAnimation>().isJin = isJin;
            go.GetComponent<GainCoinAnimation>().position = new Vector3(v.x, v.y, 0) - new Vector3(960, 540) + new Vector3(0,100,0);

            go.transform.localPosition = go.GetComponent<GainCoinAnimation>().position;
            go.transform.localScale = Vector3.one;
            go.transform.localEulerAngles = Vector3.zero;

            // A pooled object already ran Start once and Unity will not run it again, so it is
            // replayed by hand.
            if (flag == false)
                go.GetComponent<GainCoinAnimation>().Start();
        }

    }
}
