/*
 * Shows a floating "+N" label in a gold or silver bitmap font. The label pops in scale, rises 150
 * units and fades, and is disposed of one second after Start. GetOne reuses an object from the
 * static Pool or instantiates the prefab under the 2D UI camera. It then fills in the text, the
 * position and the isJin font choice. Unity calls Start on new objects, and GetOne calls it
 * directly on reused ones.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Model;
using Demo.GameBuyu;

namespace Demo.Buyu.View
{
    public class GoldAnimation : MonoBehaviour 
    {
        public UILabel label;
        public UIFont fontGold;
		public UIFont fontSilver;
        private Vector3 position = Vector3.zero;
        private string text = "200";
        private bool isJin = true;

        public static List<GameObject> Pool = new List<GameObject>();

        public static void Clear()
        {
            foreach (GameObject obj in Pool)
                Object.Destroy(obj);
            Pool.Clear();
        }

        void Start()
        {
	
			// isJin picks the font: true gives fontGold, false gives fontSilver.
			if(isJin)
			{
				label.bitmapFont = fontGold;
			}
			else
			{
				label.bitmapFont = fontSilver;
			}
			TweenScale ts = GetComponent<TweenScale>();
            // Scale runs from 0.7 to 1.5 with no delay. It starts before the position tween (0.4
            // s) and the fade (0.5 s).
            ts.from = Vector3.one * 0.7f;
            ts.to = Vector3.one * 1.5f;
            ts.ResetToBeginning();
            ts.enabled = true;
            ts.PlayForward();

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

        /// <summary>
        /// Waits one second from Start before disposing of the object.
        /// </summary>
        private IEnumerator lateDestroy()
        {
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
        /// Returns without effect outside Buyu gaming, for zero gold, or when nothing is pooled and
        /// the 2D UI camera path is missing. It takes no prefix, so the text is just "+" followed
        /// by the amount.
        /// </summary>
        public static void GetOne(Vector3 v, long goldNum, bool isJin = true)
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
                    return ;

                flag = true;
                GameObject temp = ResManager.getOne().Load(ResKey.Buyu_JinbiPrefab_GoldAnimation) as GameObject;

                go = Object.Instantiate(temp) as GameObject;
                go.transform.parent = GOManager.getOne().Get("UI Root/Resolution/2DUI/Camera").transform;
                go.name = "goldAnimation";
            }
            // Logs the object's name when it has no GoldAnimation component.
            if (go.GetComponent<GoldAnimation>() == null)
            {
                DebugLog.Info(" jinbi name " +go.name);
            }
            go.GetComponent<GoldAnimation>().text = "+" + goldNum;
            go.GetComponent<GoldAnimation>().isJin = isJin;
            // For example, v=(100,200) gives (100-960, 200-540+100, 0) = (-860,-240,0).
            go.GetComponent<GoldAnimation>().position = new Vector3(v.x, v.y, 0) - new Vector3(960, 540) + new Vector3(0,100,0);

            go.transform.localPosition = go.GetComponent<GoldAnimation>().position;
            go.transform.localScale = Vector3.one;
            go.transform.localEulerAngles = Vector3.zero;

            // Unity calls Start only once per component, so reused objects replay it by hand; new
            // ones get it from Unity.
            if (flag == false)
                go.GetComponent<GoldAnimation>().Start();
        }

    }
}
