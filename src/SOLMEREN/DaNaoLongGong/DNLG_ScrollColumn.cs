/*
 * Scrolls one reel column down by 30 units each physics step and brings it to rest on its target
 * item. Items are 150 units apart. Each full item crossed moves the current index on, modulo 10,
 * and briefly flashes the next item. The column stops only when three things hold:
 * DNLG_MechineCtrl's static gate is open, isReturnTo is set and the current index equals
 * scrollIndex. It then posts LaBaJiTingZhi so the controller can release the next column.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace SOLMEREN.DaNaoLongGong
{
    public class DNLG_ScrollColumn : MonoBehaviour
    {
        /// <summary>
        /// 滚动目标
        /// </summary>
        public int scrollIndex = 0;
        /// <summary>
        /// 是否返回
        /// </summary>
        public bool isReturnTo = false;
        /// <summary>
        /// 是否移动
        /// </summary>
        public bool isMove = true;
        /// <summary>
        /// 条目集合
        /// </summary>
        public List<GameObject> mItemList = new List<GameObject>();
        /// <summary>
        /// 条目集合(每列showtime<=15个)
        /// </summary>
        public List<GameObject> mItemLists = new List<GameObject>();
        /// <summary>
        /// 滚动组件
        /// </summary>
        UIScrollView scroll;
        /// <summary>
        /// 滚动速度
        /// </summary>
        int speed = 30;

        /// <summary>
        /// Lets the stop event be posted only once; nothing in this class sets it back, not even
        /// ResetRollItems.
        /// </summary>
        public bool isTrue = true;

        int m_CurrSprIndex = 0;
        int m_MoveNum = 0;
        int m_MoveDis = 0;

        private void Awake()
        {
            scroll = GetComponent<UIScrollView>();
            // Starts at 1, so the first item keeps its state and every other item gets
            // SetColorA(true).
            for (int i = 1; i < mItemList.Count; i++)
            {
                mItemList[i].GetComponent<RollItem>().SetColorA(true);
            }
        }

        public void ResetRollItems()
        {
            StopAllCoroutines();
            GetComponentInChildren<UIWrapContent>().enabled = false;
            m_CurrSprIndex = 0;
            m_MoveNum = 0;
            m_MoveDis = 0;

            GetComponent<UIPanel>().clipOffset = Vector2.zero;
            transform.localPosition = Vector3.zero;

            for (int i = 0; i < mItemLists.Count; i++)
            {
                mItemLists[i].GetComponentInChildren<RollItem>().SetColorA(i == 0 ? false : true);
                // Lays items 150 units apart from the top (0, -150, -300), the same spacing
                // FixedUpdate counts per item; the wrap component stays off until this is done.
                mItemLists[i].transform.localPosition = new Vector3(0, -150 * i, 0);
            }
            GetComponentInChildren<UIWrapContent>().enabled = true;
        }

        void FixedUpdate()
        {
            if (isMove)
            {
                scroll.MoveRelative(new Vector3(0, -speed, 0));
                m_MoveDis -= speed;
                // Every fifth step lands on a multiple of 150. After steps 5 and 10, m_MoveDis is
                // -150 and -300, giving indexes 1 and 2.
                if (m_MoveDis % 150 == 0)
                {
                    m_MoveNum += 1;
                    m_CurrSprIndex = m_MoveNum % 10;
                }
                // True on the step right after a boundary. At -180, -150 is a multiple of 150, so
                // with index 1 item 2 flashes. An index past the list end wraps to item 0.
                if ((m_MoveDis + speed) % 150 == 0)
                {
                    StartCoroutine(SetGameobjectColorA(
                        mItemList[m_CurrSprIndex + 1 >= mItemList.Count ? 0 : m_CurrSprIndex + 1]));
                }


                if (DNLG_MechineCtrl.isBeginStop && isReturnTo && m_CurrSprIndex == scrollIndex)
                {

                    // A stop that lands mid-item is shifted back by the remainder: at -330 the
                    // remainder is -30, so the view moves 30 up.
                    scroll.MoveRelative(new Vector3(0, -(m_MoveDis % 150)));
                    m_MoveDis += (m_MoveDis % 150);

                    // Cancels pending flashes, so none can set the landed item back to
                    // SetColorA(true) after it is marked.
                    this.StopAllCoroutines();
                    mItemList[m_CurrSprIndex].GetComponent<RollItem>().SetColorA(false);
                    isMove = false;
                    isReturnTo = false;
                    if (isTrue)
                    {
                        isTrue = false;
                        MessageCenter.Instance.PostEvent(eGameLogicEventType.LaBaJiTingZhi, null);
                    }

                }

            }

        }

        /// <summary>
        /// 设置Result
        /// </summary>
        IEnumerator SetGameobjectColorA(GameObject go)
        {
            if (go)
            {
                go.GetComponent<RollItem>().SetColorA(false);
                yield return new WaitForSecondsRealtime(0.05f);
                go.GetComponent<RollItem>().SetColorA(true);
            }
        }
    }
}
