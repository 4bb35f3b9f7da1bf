/*
 * Spawns a colored trail at a gem's position that flies to the "RewardItem" object in the main
 * panel, then reports the gem to GemRecordPanel and destroys itself. Show clones the template,
 * places it beside the gem, points it at the target and tints it. StartShoot steers it each frame
 * along a curve that straightens as it closes in. The static instance field points to the latest
 * clone and is cleared when a clone is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using SOLMEREN.Lib;
using DG.Tweening;
using UnityEngine;

namespace SOLMEREN.BaoShiMiCheng
{
    public class TuoWeiMove : BasePanel
    {
        private float speed = 2f;
        private GameObject target;
        private bool move = true;
        /// <summary>
        /// Distance at launch, used to scale the curve.
        /// </summary>
        private float distanceToTarget;
        private bool isTrue = true;
        public GameObject dian, xx;

        public static TuoWeiMove instance;

        void Start()
        {
        }

        public static void Show(int color, int bombNum, Transform pos)
        {
            // Color 0 or a missing position means there is nothing to send.
            if (color == 0 || pos == null)
            {
                return;
            }

            Singleton<BaoShiMiChengController>.Instance.DeleteDelayedTask();
            GameObject go = Singleton<BaoShiMiChengController>.Instance.baoshiPanel.mTuoWeiMove;
            GameObject item = GameObject.Instantiate(go);
            item.SetActive(true);
            instance = item.GetComponent<TuoWeiMove>();
            // The target is looked up by name only when the clone has none set.
            if (!instance.target)
            {
                instance.target = Global.FindChild(Singleton<BaoShiMiChengController>.Instance.baoshiPanel.transform, "RewardItem");
            }

            // Placed in the gem's parent at the gem's local position, so it starts where the gem
            // is.
            instance.transform.parent = pos.parent;
            instance.transform.localPosition = pos.localPosition;
            instance.transform.localScale = Vector3.one;
            instance.transform.localEulerAngles = Vector3.zero;
            UIManager.RChangeSortOrder(instance.transform, 300);
            instance.MoveTo(instance.target, color, bombNum);
            instance.SetTuoWeiColor((GemColor)color);
        }

        void MoveTo(GameObject go, int color, int bombNum)
        {
            target = go;
            transform.Find("Sprite").GetComponent<UISprite>().spriteName =
                Singleton<BaoShiMiChengModel>.Instance.GetBaoShiImg(Singleton<BaoShiMiChengModel>.Instance.MissionID, (BaoShiType)color);
            distanceToTarget = Vector3.Distance(transform.position, target.transform.position);
            StartCoroutine(StartShoot(color, bombNum));
        }

        IEnumerator StartShoot(int color, int bombNum)
        {
            while (move)
            {
                var targetPos = target.transform.position;
                transform.LookAt(targetPos);
                // After facing the target, rotates the heading about its local X axis by 100 times
                // the share of the starting distance still left, capped at 42 degrees. At 30% left
                // the tilt is 30 degrees, and it falls to 0 on arrival.
                var angle = Mathf.Min(1, Vector3.Distance(transform.position, targetPos) / distanceToTarget) * 100f;
                transform.rotation = transform.rotation * Quaternion.Euler(Mathf.Clamp(-angle, -42, 42), 0, 0);

                float currentDist = Vector3.Distance(transform.position, target.transform.position);
                // Within 0.1 units the gem is recorded once, guarded by isTrue, and the sprite is
                // hidden.
                if (currentDist < 0.1f && isTrue)
                {
                    isTrue = false;
                    GemRecordPanel.Instance.InstantiateItem(color, bombNum);
                    transform.Find("Sprite").gameObject.SetActive(false);
                }

                // Within 0.01 units the loop stops and destruction is queued one second later; `if
                // (this)` skips it if the object is already gone.
                if (currentDist < 0.01f)
                {
                    move = false;
                    GlobalTaskQueue.AddTask(delegate
                    {
                        if (this)
                        {
                            instance = null;
                            Destroy(gameObject);
                        }
                    }, 1f);
                }

                // The step is capped at the remaining distance so it never overshoots; speed is 2
                // units per second.
                transform.Translate(Vector3.forward * Mathf.Min(speed * Time.deltaTime, currentDist));
                yield return null;
            }
        }

        /// <summary>
        /// Tints both particle systems according to the gem color; any other GemColor leaves their
        /// colors unchanged.
        /// </summary>
        void SetTuoWeiColor(GemColor gemType)
        {
            switch (gemType)
            {
                case GemColor.green:
                    SetSingleColor(dian, "65A42A", "5BC02C");
                    SetSingleColor(xx, "7DF540", "7ED435");
                    break;
                case GemColor.blue:
                    SetSingleColor(dian, "00ABFFFF", "0041FFFF");
                    SetSingleColor(xx, "5CC2FFFF", "3E6FFFFF");
                    break;
                case GemColor.yellow:
                    SetSingleColor(dian, "FFFA40FF", "FFC300FF");
                    SetSingleColor(xx, "F7FF74FF", "FFE729FF");
                    break;
                case GemColor.red:
                    SetSingleColor(dian, "FF4C00", "FF4936");
                    SetSingleColor(xx, "FF612A", "FF663B");
                    break;
                case GemColor.purple:
                    SetSingleColor(dian, "CB38FFFF", "B01AFFFF");
                    SetSingleColor(xx, "EF8DFFFF", "CA51FFFF");
                    break;
            }
        }

        /// <summary>
        /// The first string becomes the start color's colorMax and the second its colorMin, in
        /// TwoGradients mode; writes through MainModule go straight to the particle system.
        /// </summary>
        void SetSingleColor(GameObject go, string color1, string color2)
        {
            ParticleSystem.MinMaxGradient startColor = new ParticleSystem.MinMaxGradient();
            startColor.mode = ParticleSystemGradientMode.TwoGradients;
            startColor.colorMax = ColorUtil.GetColorByString(color1);
            startColor.colorMin = ColorUtil.GetColorByString(color2);
            ParticleSystem.MainModule main = go.GetComponent<ParticleSystem>().main;
            main.startColor = startColor;
        }
    }
}
