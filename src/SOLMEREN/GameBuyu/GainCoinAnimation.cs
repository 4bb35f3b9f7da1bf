/*
 * Floating "+N" or "-N" coin text. GetOne takes an instance from a shared pool or creates one
 * under the 2D UI camera, then sets its text and position. Start runs a rise-and-fade tween. One
 * second later, lateDestroy removes the object and asks the server for fresh user money.
 */
using UnityEngine;
using System.Collections;
using SOLMEREN.UserInfo;
using System.Collections.Generic;
using SOLMEREN.Lib;

namespace SOLMEREN.GameBuyu
{
    public class GainCoinAnimation : MonoBehaviour
    {
        public UILabel label;
        Vector3 position = Vector3.zero;
        string text = "200";
        bool isJin = true;

        /// <summary>
        /// Shared by all instances. GetOne takes from the front of the list, and Clear destroys and
        /// empties it.
        /// </summary>
        public static List<GameObject> Pool = new List<GameObject>();

        public static void Clear()
        {
            foreach (var go in Pool)
            {
                GameObject.Destroy(go);
            }
            Pool.Clear();
        }

        // Use this for initialization
        void Start()
        {
            var tp = GetComponent<TweenPosition>();
            tp.from = position;
            tp.to = position + new Vector3(0, 150f);
            tp.delay = 0.4f;
            tp.ResetToBeginning();
            tp.enabled = true;
            tp.PlayForward();

            var ta = GetComponent<TweenAlpha>();
            ta.from = 1f;
            ta.to = 0f;
            ta.delay = 0.5f;
            ta.ResetToBeginning();
            ta.enabled = true;
            ta.PlayForward();

            label.text = text;


            // The cleanup waits 1 second, longer than either tween delay.
            StartCoroutine(lateDestroy());
        }

        IEnumerator lateDestroy()
        {
            yield return new WaitForSeconds(1f);
            if (Pool.Count < 0)
            {
                Pool.Add(this.gameObject);
                this.gameObject.transform.localPosition = new Vector3(3000f, 0f, 0f);
                LeanTween.cancel(gameObject);
            }
            else
            {
                Destroy(this.gameObject);
            }
            //刷新账户金额
            Singleton<UserInfoNet>.Instance.GetUserMoneyReq(8);
            Singleton<UserInfoNet>.Instance.GetUserMoneyReq(7);
            Singleton<UserInfoNet>.Instance.GetUserMoneyReq(1);
        }

        public void DestroySelf()
        {
            Destroy(gameObject);
        }

        /// <summary>
        /// Returns without showing anything outside the Gaming state or when the amount is zero.
        /// </summary>
        public static void GetOne(Vector3 v, Transform trans, long goldNum,bool isJin = true,string pre = "")
        {
            if (ManagerRoot.Instance.whereAmI != WhereAmI.Gaming) return;
            if (goldNum == 0) return;

            bool isPool = false;

            GameObject go;
            if (Pool.Count > 0)
            {
                go = Pool[0];
                Pool.RemoveAt(0);
            }
            else
            {
                // When a new object must be created and the camera node is missing, nothing is
                // shown.
                if (GOManager.getOne().Get("UI Root/Resolution/2DUI/Camera") == null) return;
                isPool = true;
                GameObject prefab = ResManager.Load(ResPrefabEnum.Buyu_GainCoinAnimation);
                go = GameObject.Instantiate(prefab);
                go.transform.parent = GOManager.getOne().Get("UI Root/Resolution/2DUI/Camera").transform;
                go.name = "goldAnimation";
            }
            // 250 gives pre + "+250", and -30 gives pre + "-30", because the amount is negated
            // after the minus sign.
            go.GetComponent<GainCoinAnimation>().text = goldNum > 0 ? pre + "+" + goldNum : pre + "-" + -goldNum;
            go.GetComponent<GainCoinAnimation>().isJin = isJin;
            if (trans == null)
            {
                // Screen-style coordinates are shifted by (960, 540) and raised by 100. For
                // example, v = (1000, 600) gives local (40, 160, 0).
                go.GetComponent<GainCoinAnimation>().position = new Vector3(v.x, v.y, 0f) - new Vector3(960, 540) + new Vector3(0, 100);
                go.transform.localPosition = go.GetComponent<GainCoinAnimation>().position;
            }
            else
            {
                // With a parent given, the text sits at the parent's origin and keeps the tween
                // start position already stored in the position field.
                go.transform.parent = trans;
                go.transform.localPosition = Vector3.zero;
            }
            go.transform.localScale = Vector3.one;
            go.transform.localEulerAngles = Vector3.zero;

            // Objects created here get Start from Unity. Pooled ones have already run Start, so it
            // is called again to restart their tweens.
            if (!isPool)
                go.GetComponent<GainCoinAnimation>().Start();
        }
    }
}
