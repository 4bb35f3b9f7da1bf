/*
 * Spins one column of ten 150-unit digit items through a UIScrollView and stops it on scrollIndex.
 * FixedUpdate moves the view 30 units per step and works out the current digit from the distance
 * travelled. Once MechineCtrl.isBeginStop and this column's isReturnTo are both set and the digit
 * matches, the column halts. It then posts LaBaJiTingZhi once, which MechineCtrl uses to stop the
 * next column.
 */
using UnityEngine;
using System.Collections;
using SOLMEREN.Lib;
using System.Collections.Generic;

/// <summary>
/// 1行滚动体-滚动（每一行）
/// plz mount on each row of the rolling item
/// must insert all the scrollItem into the wraplist
/// </summary>

public class ScrollColumn : MonoBehaviour
{
    public int scrollIndex;
    //回退
    public bool isReturnTo;
    UIScrollView scroll;
    //标签页
    private int m_CurrSprIndex;
    //转速-移动距离
    private int m_MoveNum;//记录0-9，然后再次记录
    private int m_MoveDis = 0;
    //move
    public bool isMove = true;
    //items,line up same with sprites
    public List<GameObject> mItemList = new List<GameObject>();
    public List<GameObject> mItemLists = new List<GameObject>();
    //speed每帧
    private int speed = 30;
    public bool isTrue = true;

    // Use this for initialization
    void Awake()
    {
        scroll = GetComponent<UIScrollView>();

        for (var i = 1; i < mItemList.Count; i++)
        {
            // Puts every item except the first into the SetColorA(true) state.
            mItemList[i].GetComponent<RollItem>().SetColorA(true);
        }
    }

    public void SetMove(int i)
    {
        // Column 0 restarts at once; the others restart after 0.1 seconds.
        GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(CoroutineMove),i==0? 0 : 0.1f, string.Empty);
    }

    private void CoroutineMove()
    {
        isMove = true;
        // Re-arms the one-time stop event.
        isTrue = true;
    }

    public void ResetRollItems()
    {
        StopAllCoroutines();
        // The wrap component is off while the items are repositioned and is switched back on
        // afterwards.
        GetComponentInChildren<UIWrapContent>().enabled = false;
        m_CurrSprIndex = 0;
        m_MoveNum = 0;
        m_MoveDis = 0;
        GetComponent<UIPanel>().clipOffset = Vector2.zero;
        transform.localPosition = Vector3.zero;
        for (int j = 0; j < mItemLists.Count; j++)
        {
            mItemLists[j].GetComponentInChildren<RollItem>().SetColorA(j == 0 ? false : true);
            // Stacks the items 150 units apart, so item 2 goes to y -300.
            mItemLists[j].transform.localPosition= new Vector3(0, -150 * j, 0);
        }
        GetComponentInChildren<UIWrapContent>().enabled = true;
    }

    void FixedUpdate()
    {
        if (isMove)
        {
            //从上往下走
            scroll.MoveRelative(new Vector3(0, -speed, 0));
            m_MoveDis -= speed;
            // Distance changes by 30 per step, so the digit advances every 5 steps; after 1500
            // units m_MoveNum is 10 and the index wraps to 0.
            if (m_MoveDis % 150 == 0)
            {
                //m_MoveNum是记录0-9，然后再次记录
                m_MoveNum += 1;
                //每次记录都取和 10 的余数
                m_CurrSprIndex = m_MoveNum % 10;
            }

            // 在前一个  上面那个的时间 变灰，上面始终只能看到一个白条
            if ((m_MoveDis + speed) % 150 == 0)
            {
                // Fires one step before each boundary and switches the next item, wrapping to item
                // 0 after the last, to SetColorA(false) for 0.05 seconds of real time.
                StartCoroutine(SetGameobjectColorA( mItemList[m_CurrSprIndex + 1 >= mItemList.Count ? 0 : m_CurrSprIndex + 1]));
            }

            // 回停，标记一下数字
            if (MechineCtrl.isBeginStop && isReturnTo && m_CurrSprIndex == scrollIndex)
            {
                //每一行回退到0
                scroll.MoveRelative(new Vector3(0, -(m_MoveDis % 150), 0));
                // The view was just shifted by the negated remainder, which is 60 when m_MoveDis
                // is -1560; this line then adds that remainder to m_MoveDis.
                m_MoveDis += m_MoveDis % 150;
                // Cancels pending colour restores so the stopped item keeps SetColorA(false).
                StopAllCoroutines();

                mItemList[m_CurrSprIndex].GetComponent<RollItem>().SetColorA(false);

                //停止移动
                isMove = false;
                //取消回停
                isReturnTo = false;

                // isTrue lets only one event out per start, even if the stop condition is met
                // again.
                if (isTrue)
                {
                    isTrue = false;

                    SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.LaBaJiTingZhi, null);
                }
            }
        }
    }

    IEnumerator SetGameobjectColorA(GameObject go)
    {
        // Skips an item that is missing or destroyed.
        if (go)
        {
            go.GetComponent<RollItem>().SetColorA(false);

            yield return new WaitForSecondsRealtime(0.05f);
            go.GetComponent<RollItem>().SetColorA(true);
        }
    }
}
