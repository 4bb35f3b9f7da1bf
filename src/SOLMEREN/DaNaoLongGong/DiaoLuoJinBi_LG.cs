/*
 * Spawns a burst of bobbing coins, then flies them one by one to a fixed point and destroys them
 * and itself. ProductCoins emits random batches every 0.05 seconds until at least 20 coins exist.
 * EmisionCoin places each coin under this object, starts its looping bob and keeps lstCoins sorted
 * by x. MoveCoins retargets each coin's TweenPosition to endPos from left to right, waits out the
 * flights and cleans up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SOLMEREN.Lib;
using SOLMEREN.Common.View;
using System;

namespace SOLMEREN.DaNaoLongGong
{
    public class DiaoLuoJinBi_LG : MonoBehaviour
    {
        public GameObject coin; //金币
        private int maxCount = 20;//最大金币数量
        private int totalCount;//总数量
        /// <summary>
        /// Flight target in this object's local space, since the coins are its children.
        /// </summary>
        Vector3 endPos = new Vector3(253, 508);
        private AnimationCurve curve;
        List<GameObject> lstCoins = new List<GameObject>();
        public void Show(GameObject Pos)
        {

            var go = Instantiate(coin);
            go.SetActive(true);
            // The copy goes under UI Root/Resolution and is not added to lstCoins, so the flight
            // and cleanup never touch it.
            go.gameObject.transform.parent = GOManager.getOne().Get("UI Root/Resolution", "", true).transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localEulerAngles = Vector3.zero;
        }

        IEnumerator ProductCoins()
        {
            for (int i = 0; i < maxCount; i++)
            {
                // Batches of 1 to 4 coins can overshoot the limit: 18 plus a batch of 4 gives 22
                // coins.
                if (totalCount < maxCount)
                {
                    EmisionCoin();
                    yield return new WaitForSeconds(0.05f);
                }
                else
                {
                    yield return new WaitForSeconds(0.15f);
                    StartCoroutine(MoveCoins());
                    break;
                }
            }
        }

        IEnumerator MoveCoins()
        {
            float waitTotalTime = 0f;
            float durExtTime = 0.4f;
            foreach (var item in lstCoins)
            {
                // Reuses the bobbing tween and switches it from Loop to Once, so the coin stops at
                // endPos.
                TweenPosition tween = item.GetComponent<TweenPosition>() ? item.GetComponent<TweenPosition>() : item.AddComponent<TweenPosition>();
                tween.from = item.transform.localPosition;
                tween.to = endPos;
                tween.style = UITweener.Style.Once;
                AnimationCurve curve = new AnimationCurve();
                curve.keys = new Keyframe[]
               {
                 new Keyframe(0f, 0f) ,
                 new Keyframe(UnityEngine.Random.Range(0.15f, 0.3f),UnityEngine.Random.Range(-0.15f, 0.3f)),
                 new Keyframe(UnityEngine.Random.Range(0.30f, 0.6f),UnityEngine.Random.Range(0.3f, 0.6f)),
                 new Keyframe(UnityEngine.Random.Range(0.60f, 1f ),UnityEngine.Random.Range(0.6f, 1f)),
                 new Keyframe(1f, 1f),
               };
                tween.animationCurve = curve;
                tween.duration = durExtTime;
                // Each later coin flies 0.01 seconds longer, so with 22 coins the durations run
                // from 0.40 to 0.61 seconds.
                durExtTime += 0.01f;
                tween.ResetToBeginning();
                tween.enabled = true;
                tween.PlayForward();
                yield return new WaitForSeconds(0.035f);
            }
            waitTotalTime = durExtTime;
            // After the last launch the wait is the last duration plus 0.01 seconds (0.62 for 22
            // coins), so every flight has ended before the coins are destroyed.
            yield return new WaitForSeconds(waitTotalTime);
            totalCount = 0;
            foreach (var go in lstCoins)
                Destroy(go);
            lstCoins.Clear();
            Destroy(gameObject);
        }

        void EmisionCoin()
        {
            // Integer Random.Range excludes its upper bound, so a batch has 1 to 4 coins.
            var count = UnityEngine.Random.Range(1, 5);//每次生成个数1, 5
            totalCount += count;
            for (int i = 0; i < count; i++)
            {
                GameObject go = Instantiate(coin);
                go.SetActive(true);
                go.transform.parent = transform;//作为源目标的母 物体 
                go.transform.localEulerAngles = Vector3.zero;

                Vector3 vec3 = new Vector3(UnityEngine.Random.Range(-200, 200), UnityEngine.Random.Range(-30, 30), 0);
                go.transform.localPosition = vec3;
                go.transform.localScale = Vector3.one;
                //运动金币
                go.GetComponent<PlaySequenceFrame>().startOffset = UnityEngine.Random.Range(0, 9);
                LoopCoinUpDown(go);
                lstCoins.Add(go);
            }
            // Sorting after every batch keeps the whole list in left-to-right order, which is the
            // launch order in MoveCoins.
            lstCoins.Sort((a, b) =>
            {
                var ta = a.transform.localPosition;
                return ta.x.CompareTo(b.transform.localPosition.x);
            });
        }

        // Use this for initialization
        void Start()
        {
            curve = coin.GetComponent<TweenPosition>().animationCurve;
            StartCoroutine(ProductCoins());
        }


        private void LoopCoinUpDown(GameObject item)
        {
            TweenPosition tween = item.GetComponent<TweenPosition>() ? item.GetComponent<TweenPosition>() : item.AddComponent<TweenPosition>();
            tween.from = item.transform.localPosition;
            var tox = UnityEngine.Random.RandomRange(item.transform.localPosition.x - 30, item.transform.localPosition.x + 30);
            // The target sits 100 to 120 units above the coin, capped at 180. Spawn heights run
            // from -30 to 29, so the top is at most 149 and the cap is not reached here.
            var toy = UnityEngine.Random.RandomRange(item.transform.localPosition.y + 100, item.transform.localPosition.y + 120 > 180 ? 180 : item.transform.localPosition.y + 120);
            tween.to = new Vector3(tox, toy, 0);
            tween.style = UITweener.Style.Loop;

            tween.animationCurve = curve;
            tween.duration = UnityEngine.Random.Range(1.8f, 2.5f);
            tween.ResetToBeginning();
            tween.enabled = true;
            tween.PlayForward();
        }



        /// <summary>
        /// 获取金币在移动到决定位置时候的位置,主要是为了把金币父亲替换为resolution 不然的话会出现错乱位置
        /// </summary>
        public Vector3 GetLocalPosition(GameObject btu)
        {
            var go = Instantiate(btu);
            // SetParent keeps the world position by default, so the clone's local position is
            // btu's position in Resolution's space; the clone is destroyed after reading it.
            go.transform.position = btu.transform.position;
            go.transform.SetParent((GameObject.Find("UI Root/Resolution")).transform);
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;
            var localltion = go.transform.localPosition;
            Destroy(go);
            return localltion;
        }
    }
}
