/*
 * Gives a UI panel an entrance animation that replays every time the panel is enabled. Awake
 * configures a scale tween or a position tween, adding the component if it is missing, according
 * to animType. Every tween uses the same overshooting curve and mDuration. FormRight builds both a
 * slide and a scale tween inside a task handed to DelayedTask, gated on StartPos having been set.
 * OnEnable rewinds and re-enables whichever tweens exist, and BodyPlayReverse plays them backwards
 * and runs a callback at the end. GetLocalPosition converts a button's position into the local
 * space of the UI resolution root.
 */
using UnityEngine;
using SOLMEREN.Lib;

namespace SOLMEREN.Common.View
{
    /// <summary>
    /// Add this to a panel to give it some body animation.
    /// </summary>

    public class BodyAnim : MonoBehaviour
    {
        public enum AnimType
        {
            Biger, FormTop, FormBottom, FormLeft, FormRight
        };

        public AnimType animType;
        public Transform mDestination;
        public float mDuration = 0.3f;
        /// <summary>
        /// Reading StartPos before it has been set throws, because it reads Value from an empty
        /// nullable. Setting it is what satisfies the FormRight condition.
        /// </summary>
        public Vector3 StartPos { get { return mStartPos.Value; } set { mStartPos = value; } }
        private Vector3? mStartPos = null;
        private Vector3 temp;

        void Awake()
        {
            if (mDestination)
            {
                // The destination's world x and y are captured once in Awake with z forced to 0.
                // Only FormRight uses this snapshot. FormTop, FormBottom and FormLeft read
                // mDestination.position directly.
                temp = new Vector3(mDestination.position.x, mDestination.position.y, 0);
            }
            switch (animType)
            {
                case AnimType.Biger:
                    {
                        TweenScale comp = gameObject.GetComponent<TweenScale>();
                        if (comp == null)
                        {
                            comp = gameObject.AddComponent<TweenScale>();
                        }
                        comp.from = Vector3.zero;
                        // For Biger the destination's local scale is used as the target scale.
                        comp.to = (mDestination) ? mDestination.localScale : Vector3.one;
                        // The curve reaches full scale at 84% of the duration, overshoots to 1.05
                        // at 92%, and settles at 1 at the end. With mDuration at 0.3, the peak
                        // falls at about 0.276 s.
                        comp.animationCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f, 0.0f, 0.0f), new Keyframe(0.84f, 1.0f, 1.848042f, 1.848042f), new Keyframe(0.92f, 1.05f, -0.00888514f, -0.00888514f), new Keyframe(1.0f, 1.0f, -0.6249995f, -0.6249995f));
                        comp.duration = mDuration;
                        break;
                    }
                case AnimType.FormTop:
                    {
                        TweenPosition comp = gameObject.GetComponent<TweenPosition>();
                        if (comp == null)
                        {
                            comp = gameObject.AddComponent<TweenPosition>();
                        }
                        // The start point is a fixed 1080 units above zero, not an offset from the
                        // destination. Without a destination the tween ends at zero.
                        comp.from = Vector3.zero + new Vector3(0, 1080, 0);
                        comp.to = (mDestination) ? mDestination.position : Vector3.zero;
                        comp.animationCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f, 0.0f, 0.0f), new Keyframe(0.84f, 1.0f, 1.848042f, 1.848042f), new Keyframe(0.92f, 1.05f, -0.00888514f, -0.00888514f), new Keyframe(1.0f, 1.0f, -0.6249995f, -0.6249995f));
                        comp.duration = mDuration;
                        break;
                    }
                case AnimType.FormBottom:
                    {
                        TweenPosition comp = gameObject.GetComponent<TweenPosition>();
                        if (comp == null)
                        {
                            comp = gameObject.AddComponent<TweenPosition>();
                        }
                        // The mirror of FormTop: the panel starts a fixed 1080 units below zero.
                        comp.from = Vector3.zero + new Vector3(0, -1080, 0);
                        comp.to = (mDestination) ? mDestination.position : Vector3.zero;
                        comp.animationCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f, 0.0f, 0.0f), new Keyframe(0.84f, 1.0f, 1.848042f, 1.848042f), new Keyframe(0.92f, 1.05f, -0.00888514f, -0.00888514f), new Keyframe(1.0f, 1.0f, -0.6249995f, -0.6249995f));
                        comp.duration = mDuration;
                        break;
                    }
                case AnimType.FormLeft:
                    {
                        TweenPosition comp = gameObject.GetComponent<TweenPosition>();
                        if (comp == null)
                        {
                            comp = gameObject.AddComponent<TweenPosition>();
                        }
                        // The start point is a fixed 1920 units to the left, the width counterpart
                        // of the 1080 used for the vertical cases.
                        comp.from = Vector3.zero + new Vector3(-1920, 0, 0);
                        comp.to = (mDestination) ? mDestination.position : Vector3.zero;
                        comp.animationCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f, 0.0f, 0.0f), new Keyframe(0.84f, 1.0f, 1.848042f, 1.848042f), new Keyframe(0.92f, 1.05f, -0.00888514f, -0.00888514f), new Keyframe(1.0f, 1.0f, -0.6249995f, -0.6249995f));
                        comp.duration = mDuration;
                        break;
                    }
                case AnimType.FormRight:
                    {
                        // The FormRight setup is passed to DelayedTask together with a check that
                        // StartPos is set, rather than being done here in Awake. It also activates
                        // the object before configuring the tweens.
                        DelayedTask.Instance.AddDelayedTask(() =>
                        {
                            gameObject.SetActive(true);
                            TweenPosition comp = gameObject.GetComponent<TweenPosition>();
                            if (comp == null)
                            {
                                comp = gameObject.AddComponent<TweenPosition>();
                            }
                            // The ternary binds more loosely than +, so when StartPos is unset the
                            // start point is (1920, 0, 0).
                            comp.from = mStartPos.HasValue ? mStartPos.Value : Vector3.zero + new Vector3(1920, 0, 0);
                            comp.to = (mDestination) ? temp : Vector3.zero;
                            comp.animationCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f, 0.0f, 0.0f), new Keyframe(0.84f, 1.0f, 1.848042f, 1.848042f), new Keyframe(0.92f, 1.05f, -0.00888514f, -0.00888514f), new Keyframe(1.0f, 1.0f, -0.6249995f, -0.6249995f));
                            comp.duration = mDuration;

                            TweenScale comp1 = gameObject.GetComponent<TweenScale>();
                            if (comp1 == null)
                            {
                                comp1 = gameObject.AddComponent<TweenScale>();
                            }
                            // The panel grows from nothing to full size while it slides in, using
                            // the same curve and duration as the slide.
                            comp1.from = Vector3.zero; comp1.to = Vector3.one;
                            comp1.animationCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f, 0.0f, 0.0f), new Keyframe(0.84f, 1.0f, 1.848042f, 1.848042f), new Keyframe(0.92f, 1.05f, -0.00888514f, -0.00888514f), new Keyframe(1.0f, 1.0f, -0.6249995f, -0.6249995f));
                            comp1.duration = mDuration;
                        }, () => mStartPos != null);
                        break;
                    }
                default:
                    break;
            }
        }
        /// <summary>
        /// Awake runs before the first OnEnable, so the first four types already have their tween
        /// here. For FormRight the tweens may not exist yet, and the null checks then skip the
        /// replay.
        /// </summary>
        void OnEnable()
        {
            switch (animType)
            {
                case AnimType.Biger:
                    {
                        TweenScale comp = gameObject.GetComponent<TweenScale>();
                        if (comp != null)
                        {
                            // Rewinding before enabling makes every re-activation replay from the
                            // start value rather than stay at the end value.
                            comp.ResetToBeginning();
                            comp.enabled = true;
                        }
                        break;
                    }
                case AnimType.FormTop:
                    {
                        TweenPosition comp = gameObject.GetComponent<TweenPosition>();
                        if (comp != null)
                        {
                            comp.ResetToBeginning();
                            comp.enabled = true;

                        }
                        break;
                    }
                case AnimType.FormBottom:
                    {
                        TweenPosition comp = gameObject.GetComponent<TweenPosition>();
                        if (comp != null)
                        {
                            comp.ResetToBeginning();
                            comp.enabled = true;
                        }
                        break;
                    }
                case AnimType.FormLeft:
                    {
                        TweenPosition comp = gameObject.GetComponent<TweenPosition>();
                        if (comp != null)
                        {
                            comp.ResetToBeginning();
                            comp.enabled = true;
                        }
                        break;
                    }
                case AnimType.FormRight:
                    {
                        TweenPosition comp = gameObject.GetComponent<TweenPosition>();
                        if (comp != null)
                        {
                            comp.ResetToBeginning();
                            comp.enabled = true;
                        }
                        TweenScale comp1 = gameObject.GetComponent<TweenScale>();
                        if (comp1 != null)
                        {
                            comp1.ResetToBeginning();
                            comp1.enabled = true;
                        }
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// Plays the tweens in reverse
        /// </summary>
        public void BodyPlayReverse(EventDelegate.Callback data)
        {
            // The position tween gets the finish callback, or the scale tween when there is
            // no position tween. The callback runs once.
            if (gameObject && gameObject.GetComponent<TweenPosition>())
            {
                // PlayReverse runs from the current value back to the tween's start value, so a
                // panel closed mid-entrance retreats from where it is.
                gameObject.GetComponent<TweenPosition>().PlayReverse();
                EventDelegate.Add(gameObject.GetComponent<TweenPosition>().onFinished, data, true);
            }
            if (gameObject && gameObject.GetComponent<TweenScale>())
            {
                gameObject.GetComponent<TweenScale>().PlayReverse();
                // The callback goes on the scale tween only when there is no position tween.
                // Otherwise it would be registered twice when both tweens exist.
                if (!gameObject.GetComponent<TweenPosition>())
                {
                    EventDelegate.Add(gameObject.GetComponent<TweenScale>().onFinished, data, true);
                }
            }
        }

        /// <summary>
        /// 获取本地坐标
        /// </summary>
        public Vector3 GetLocalPosition(GameObject btu)
        {
            // The clone is placed at the button's world position and then reparented under the
            // resolution root. The parent change keeps its world position, so localPosition gives
            // that point in the root's space. Destroy is deferred to the end of the frame, and the
            // method throws if the root path is not found.
            GameObject temp = Instantiate(btu);
            temp.transform.position = btu.transform.position;
            temp.transform.SetParent(GameObject.Find("UI Root/Resolution").transform);
            temp.transform.localEulerAngles = Vector3.zero;
            temp.transform.localScale = Vector3.one;
            Vector3 temp2 = temp.transform.localPosition;
            Destroy(temp);
            return temp2;
        }
    }
}
