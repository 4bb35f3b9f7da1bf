/*
 * Floating reward text. Show instantiates the prefab under a parent, and SetData moves it
 * vertically while fading it, then destroys it when the move finishes.
 */
using UnityEngine;
using SOLMEREN.UserInfo;

namespace SOLMEREN.GameBuyu
{
    /// <summary>
    /// 香蔬赠予奖励
    /// </summary>
    public class ShenTouCoinAnimation : MonoBehaviour
    {
        public UILabel label;
       
        /// <summary>
        /// 显示入口
        /// </summary>
        /// <param name="trans">父物体</param>
        /// <param name="num">获得的香蔬数量</param>
        /// <param name="dir">动画的方向，如果大于0，要向上移动，如果小于0，则向下移动，如果是0，则不移动</param>
        public static void Show(Transform trans, long num, int dir)
        {
            GameObject pre = ResManager.Load(ResPrefabEnum.Buyu_ShenTouCoinAnimation);
            GameObject go = GameObject.Instantiate(pre);

            go.transform.parent = trans;
            // The start point copies the parent's own local position, not the parent's origin.
            go.transform.localPosition = trans.localPosition;
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;

            go.GetComponent<ShenTouCoinAnimation>().SetData(num.ToString(),dir);
        }

        /// <summary>
        /// 设置奖励显示数据
        /// </summary>
        /// <param name="text"></param>
        /// <param name="dir"></param>
        void SetData(string text,int dir)
        {
            var tip = GetComponent<TweenPosition>();
            tip.from = transform.localPosition;
            // dir also scales the distance: dir 2 moves 300 up and dir -1 moves 150 down.
            tip.to = transform.localPosition + new Vector3(0, 150*dir, 0);
            tip.delay = 0.4f;
            tip.ResetToBeginning();
            tip.enabled = true;
            // Removal is tied to the move tween, so the object lives for its 0.4 s delay plus the
            // tween's duration.
            tip.AddOnFinished(delegate()
            {
                Destroy(gameObject);
            });
           
            tip.PlayForward();

            var ta = GetComponent<TweenAlpha>();
            ta.from = 1f;
            ta.to = 0f;
            
            // Fades from opaque to clear after a 0.5 s delay.
            ta.delay = 0.5f;
            ta.ResetToBeginning();
            ta.enabled = true;
            ta.PlayForward();

            label.text = text;
        }
    }
}
