/*
 * Runs one spinning digit column. Each physics tick scrolls the view down by speed units, counts
 * 150-unit steps to know which of ten items is showing, and briefly flashes the item coming into
 * view. The column stops once three things hold: the static BuHuoBeiLv.isBeginStop is set, its own
 * isReturnTo is set, and the showing item equals scrollIndex. It then snaps to the step, marks
 * that item and posts LaBaJiTingZhi once, so that BuHuoBeiLv can release the next column.
 */
using SOLMEREN.Lib;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuHuoBeiLv_ScrollColumn : MonoBehaviour
{
	public int scrollIndex;

	public bool isMove = true;

	public bool isReturnTo;

	public List<GameObject> mItemList = new List<GameObject>();

	public List<GameObject> mItemLists = new List<GameObject>();

	private UIScrollView scroll;

	private int m_CurrSprIndex;

	private int m_MoveNum;

	private int m_MoveDis;

	private int speed = 30;

	public bool isTrue = true;

	private void Awake()
	{
		this.scroll = base.GetComponent<UIScrollView>();
		// Every item except the first starts with SetColorA(true).
		for (int i = 1; i < this.mItemList.Count; i++)
		{
			this.mItemList[i].GetComponent<RollItem>().SetColorA(true);
		}
	}

	public void SetMove(int i)
	{
		// Column 0 starts immediately and the others after 0.1 seconds. CoroutineMove also re-arms
		// isTrue, which allows one more stop event.
		GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(this.CoroutineMove), (float)((i != 0) ? 0.1 : 0.0), string.Empty);
	}

	private void CoroutineMove()
	{
		this.isMove = true;
		this.isTrue = true;
	}

	public void ResetRollItems()
	{
		base.StopAllCoroutines();
		base.GetComponentInChildren<UIWrapContent>().enabled = false;
		this.m_CurrSprIndex = 0;
		this.m_MoveNum = 0;
		this.m_MoveDis = 0;
		base.GetComponent<UIPanel>().clipOffset = Vector2.zero;
		base.transform.localPosition = Vector3.zero;
		for (int i = 0; i < this.mItemLists.Count; i++)
		{
			this.mItemLists[i].GetComponentInChildren<RollItem>().SetColorA(i != 0);
			// Items are laid out 150 units apart, matching the step that FixedUpdate counts.
			this.mItemLists[i].transform.localPosition = new Vector3(0f, (float)(-150 * i), 0f);
		}
		base.GetComponentInChildren<UIWrapContent>().enabled = true;
	}

	private void FixedUpdate()
	{
		if (this.isMove)
		{
			this.scroll.MoveRelative(new Vector3(0f, (float)(-(float)this.speed), 0f));
			this.m_MoveDis -= this.speed;
			// With speed 30, this holds on every fifth tick (-150, -300, ...), so m_CurrSprIndex
			// runs 1, 2, ... 9, 0 in step with ten items.
			if (this.m_MoveDis % 150 == 0)
			{
				this.m_MoveNum++;
				this.m_CurrSprIndex = this.m_MoveNum % 10;
			}
			// True one tick after each step (-30, -180, ...), so the next item flashes just after
			// the previous one arrives. Past the end of the list, it wraps to item 0.
			if ((this.m_MoveDis + this.speed) % 150 == 0)
			{
				base.StartCoroutine(this.SetGameobjectColorA(this.mItemList[(this.m_CurrSprIndex + 1 < this.mItemList.Count) ? (this.m_CurrSprIndex + 1) : 0]));
			}
			if (BuHuoBeiLv.isBeginStop && this.isReturnTo && this.m_CurrSprIndex == this.scrollIndex)
			{
				// Moves back by the part of a step already travelled. At -180 the remainder is
				// -30, so the view moves 30 units back.
				this.scroll.MoveRelative(new Vector3(0f, (float)(-(float)(this.m_MoveDis % 150)), 0f));
				this.m_MoveDis += this.m_MoveDis % 150;
				base.StopAllCoroutines();
				this.mItemList[this.m_CurrSprIndex].GetComponent<RollItem>().SetColorA(false);
				this.isMove = false;
				this.isReturnTo = false;
				// isTrue limits the stop event to once per CoroutineMove.
				if (this.isTrue)
				{
					this.isTrue = false;
					SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.LaBaJiTingZhi, null);
				}
			}
		}
	}

	private IEnumerator SetGameobjectColorA(GameObject go)
	{
		if (go)
		{
			go.GetComponent<RollItem>().SetColorA(false);
			yield return new WaitForSecondsRealtime(0.05f);
			go.GetComponent<RollItem>().SetColorA(true);
		}
		yield break;
	}
}
