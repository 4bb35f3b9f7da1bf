/*
 * Plays a short animation that flies a copy of a given reward object to a target point and then
 * removes it. Show loads a container prefab under the UI root and clones the reward into it at the
 * same world position, scaled up. Two NGUI tweens run on the clone: a scale tween holds the large
 * size for the delay and then shrinks it, and a position tween starts after the same delay. When
 * the position tween finishes, the container is destroyed and the caller's callback runs. If a
 * glow effect is requested, FixedUpdate keeps it on the clone's position each physics step.
 */
using UnityEngine;
using Demo.Lib;

namespace Demo.Common.View
{
    public class RewardMove : MonoBehaviour
    {
        /// <summary>
        /// Set only when a glow is requested. While it is null, FixedUpdate does nothing and the
        /// glow stays in its prefab state.
        /// </summary>
        private GameObject go;              //光小父物体
        public GameObject GuangXiao;

        private void OnCancel()
        {
            GameObject.Destroy(this.gameObject);
        }

        /// <summary>
        /// 显示飞行的奖励,
        /// </summary>
        /// <param name="RewardTmp">飞行物体</param>
        /// <param name="endPosition">飞行结束点</param>
        /// <param name="speed">飞行速度</param>
        /// <param name="delay">飞行延时</param>
        /// <param name="callback">动画结束回调</param>
        /// <param name="needGuangxiao">是否需要光效</param>
        /// <param name="ScaleMaxSize">飞行物体放大倍数</param>
        /// <param name="ScaleMinSize">飞行物体缩小倍数</param>  
        /// <param name="panelDepth">移动物体图层</param>
        public static void Show(GameObject RewardTmp, Vector3 endPosition, float speed = 1.0f, float delay = 0.0f, EventDelegate.Callback callback = null, bool needGuangxiao = false, float ScaleMaxSize = 1.3f, float ScaleMinSize = 0.5f, int panelDepth = -999)
        {
            // Both values are raised to at least 0.1 seconds, so the default delay of 0 becomes a
            // 0.1 second hold before the clone moves.
            delay = delay > 0.1f ? delay : 0.1f;
            speed = speed > 0.1f ? speed : 0.1f;

            GameObject obj;
            GameObject UIWindow = ResManager.getOne().Load(ResKey.Common_Widget_RewardMove, string.Empty) as GameObject;
            obj = GameObject.Instantiate(UIWindow);
            obj.transform.parent = GOManager.getOne().Get("UI Root/Resolution", string.Empty, true).transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.transform.localEulerAngles = Vector3.zero;
            // -999 means "no depth given". In that case the panel goes 60 above PanelDepth's
            // current depth so it draws over the window that asked for it.
            obj.GetComponent<UIPanel>().depth = panelDepth == -999 ? PanelDepth.getDepth() + 60 : panelDepth;
            obj.GetComponent<UIPanel>().sortingOrder = 400;
            RewardMove RewardMoveTmp = obj.GetComponent<RewardMove>();

            GameObject Reward = GameObject.Instantiate<GameObject>(RewardTmp);
            Reward.transform.parent = obj.transform;
            Reward.transform.position = RewardTmp.transform.position;
            Reward.transform.localEulerAngles = Vector3.zero;
            Reward.transform.localScale = Vector3.one * ScaleMaxSize;
            Reward.SetActive(true);

            if (needGuangxiao)
            {
                RewardMoveTmp.go = Reward;
                RewardMoveTmp.GuangXiao.transform.localPosition = RewardMoveTmp.go.transform.localPosition;
                RewardMoveTmp.GuangXiao.SetActive(true);
            }

            #region 动作1
            // The first pass tweens from ScaleMaxSize to ScaleMaxSize over delay, which is just a
            // hold. Its finish handler then reuses the same tween to shrink the clone to
            // ScaleMinSize over speed. The size check stops the handler from starting again when
            // the shrink ends, because the scale is then ScaleMinSize.
            Reward.AddComponent<TweenScale>();
            TweenScale ThisTweenScale = Reward.GetComponent<TweenScale>();
            ThisTweenScale.style = UITweener.Style.Once;
            ThisTweenScale.delay = 0.0f;
            ThisTweenScale.duration = delay;
            ThisTweenScale.from = Reward.transform.localScale;
            ThisTweenScale.to = Vector3.one * ScaleMaxSize;
            ThisTweenScale.ResetToBeginning();
            ThisTweenScale.enabled = true;
            ThisTweenScale.PlayForward();
            EventDelegate.Add(ThisTweenScale.onFinished, () =>
            {
                if (Reward.transform.localScale == Vector3.one * ScaleMaxSize)
                {
                    ThisTweenScale.delay = 0.0f;
                    ThisTweenScale.duration = speed;
                    ThisTweenScale.from = Reward.transform.localScale;
                    ThisTweenScale.to = Vector3.one * ScaleMinSize;
                    ThisTweenScale.ResetToBeginning();
                    ThisTweenScale.enabled = true;
                    ThisTweenScale.PlayForward();
                }
            });
            #endregion

            #region 动作2
            Reward.AddComponent<TweenPosition>();
            TweenPosition ThisTweenPosition = Reward.GetComponent<TweenPosition>();
            ThisTweenPosition.style = UITweener.Style.Once;
            // The move starts after the same delay and lasts speed seconds, so it runs alongside
            // the shrink. For example, with speed 0.5 the clone holds at 1.3x for 0.1 seconds,
            // then moves and shrinks to 0.5x over 0.5 seconds.
            ThisTweenPosition.delay = delay;
            ThisTweenPosition.duration = speed;
            ThisTweenPosition.from = Reward.transform.localPosition;
            ThisTweenPosition.to = endPosition;
            ThisTweenPosition.ResetToBeginning();
            ThisTweenPosition.enabled = true;
            ThisTweenPosition.PlayForward();
            // The container's cleanup is added before the callback. Unity's Destroy is deferred to
            // the end of the frame, so the callback still runs in that same frame.
            EventDelegate.Add(ThisTweenPosition.onFinished, RewardMoveTmp.OnCancel);
            if (callback != null)
            {
                EventDelegate.Add(ThisTweenPosition.onFinished, callback);
            }
            #endregion
        }

        /// <summary>
        /// Runs on the fixed physics step, so the glow can trail the clone by a frame while the
        /// clone's position is being tweened.
        /// </summary>
        void FixedUpdate()
        {
            if (go != null)
            {
                GuangXiao.transform.localPosition = go.transform.localPosition;
            }
        }
    }
}
