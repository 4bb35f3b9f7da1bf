/*
 * Shows a tip object while the pointer hovers over a button. A click pins the tip open, and a
 * later mouse release outside the owner's rectangle hides it again. The pinned state lives in
 * showing. forbidHide blocks hiding for two frames after a click, so the release that produced the
 * click cannot close the tip it has just opened.
 */
using System.Collections;
using UnityEngine;
using SOLMEREN.Lib;

namespace SOLMEREN
{
    public class OnHoverShowTip : MonoBehaviour
    {
        public GameObject btnClick;
        public GameObject tips;

        void Start()
        {
            UIEventListener.Get(btnClick).onHover += onHover;
            UIEventListener.Get(btnClick).onClick += onClickShow;
            // When the button has a UISprite, its size replaces the 100 by 100 default that
            // IsInIconRange uses for hit testing.
            if (btnClick.GetComponent<UISprite>())
            {
                width = btnClick.GetComponent<UISprite>().width;
                height = btnClick.GetComponent<UISprite>().height;
            }
        }

        /// <summary>
        /// The go argument is ignored; isOver alone sets whether the tip is visible. Passing false
        /// hides it.
        /// </summary>
        void onHover(GameObject go, bool isOver)
        {
            tips.SetActive(isOver);
        }

        bool showing = false;
        void onClickShow(GameObject go)
        {
            // The tip is pinned visible, and hiding is blocked until the coroutine clears
            // forbidHide two frames later.
            showing = true;
            forbidHide = true;
            StartCoroutine(ResetForbidHideState());
            onHover(tips, showing);
        }

        bool forbidHide = false;
        IEnumerator ResetForbidHideState()
        {
            // Waiting two frames covers the click's own mouse release, whether Update sees it in
            // this frame or the next.
            yield return null;
            yield return null;
            forbidHide = false;
        }

        void Update()
        {
            // Hiding requires all of the following in one frame: the tip is pinned, the left mouse
            // button was released, the pointer is outside the rectangle, and the two-frame block
            // has expired.
            if (showing)
            {
                if (Input.GetKeyUp(KeyCode.Mouse0))
                {
                    if (!IsInIconRange())
                    {
                        if (!forbidHide)
                        {
                            showing = false;
                            onHover(tips, showing);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 鼠标的local位置
        /// </summary>
        /// <returns></returns>
        Vector3 MousePosition2Local()
        {
            Vector3 mouseScreenPos = Input.mousePosition;
            // This assumes a main camera. The screen point becomes a world point, which is then
            // taken into the parent's local space, the same space as transform.localPosition.
            Vector3 tiledPos = UnityEngine.Camera.main.ScreenToWorldPoint(mouseScreenPos);
            Vector3 localPos = transform.parent.transform.InverseTransformPoint(tiledPos);
            return localPos;
        }

        float width = 100;
        float height = 100;

        /// <summary>
        /// This is a strict axis-aligned test around this object's local position, using the button
        /// sprite's size. With position (0, 0) and width 100, x must lie strictly between -50 and
        /// 50, and a point exactly on the edge counts as outside.
        /// </summary>
        bool IsInIconRange()
        {
            bool ret = false;
            Vector3 v = MousePosition2Local();
            if (v.x > transform.localPosition.x - width * 0.5f)
            {
                if (v.x < transform.localPosition.x + width * 0.5f)
                {
                    if (v.y > transform.localPosition.y - height * 0.5f)
                    {
                        if (v.y < transform.localPosition.y + height * 0.5f)
                        {
                            ret = true;
                        }
                    }
                }
            }
            return ret;
        }
    }
}
