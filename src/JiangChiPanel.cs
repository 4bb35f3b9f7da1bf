/*
 * Shows a stock number in a child label, either for one game type or for the sum of two game
 * types, and hides itself when its startup check or an ActivityCollect event finds the
 * JinZhuJiangFuModel.ID activity missing. Start registers two event handlers and runs both once.
 * UpdataStockNum writes the real count. ActivityCollect toggles visibility and restarts a
 * self-rescheduling GlobalTaskQueue chain that keeps writing the fake count. IDDic holds the
 * pending task ids, so each restart and OnDestroy can cancel the chain before it fires.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN;
using SOLMEREN.Activity;
using SOLMEREN.Lib;


public class JiangChiPanel : MonoBehaviour {
	public SOLMEREN.GameType Type;
	public TatalType totalType = TatalType.None;
	/// <summary>
	/// Pending GlobalTaskQueue task id per Type. Every id here is removed before a new task is
	/// queued, so this component has at most one live chain.
	/// </summary>
	Dictionary<SOLMEREN.GameType, long> IDDic = new Dictionary<SOLMEREN.GameType, long>();

	void Awake () {
		if (totalType != TatalType.None)
		{
			TweenScale ts = transform.parent.parent.GetComponent<TweenScale>();
			// Runs only when totalType is set. After the grandparent's scale tween ends, the panel
			// stays shown only if the tween finished at full scale and the activity still exists.
			ts.AddOnFinished(() => gameObject.SetActive(ts.transform.localScale == Vector3.one && Singleton<ActivityBaseModel>.Instance.activityModelMap.ContainsKey(JinZhuJiangFuModel.ID)));
		}
	}

	public void Start ()
	{
		SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UpdataStockNum, SetStockNum);
        SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.ActivityCollect, SetStockNumStart);
        SetStockNum(null);
        SetStockNumStart(null);
	}
    void SetStockNumStart(object o)
    {
        bool active = Singleton<ActivityBaseModel>.Instance.activityModelMap.ContainsKey(JinZhuJiangFuModel.ID);
        gameObject.SetActive(active);
        if (active == false)
        {
            return;
        }
        JiangChiAutoSetNum();
    }
	void SetStockNum(object o)
	{
		if (Singleton<ActivityBaseModel>.Instance.activityModelMap.ContainsKey(JinZhuJiangFuModel.ID) == false)
        {
            return;
        }
		SetNum(GetShowNum(false));
	}
	long GetShowNum(bool isFake)
	{
		long num = 0;
		if (totalType == TatalType.JinDian)
		{
			// For the summed totals, casting one operand to long makes the addition run in long
			// arithmetic. isFake picks the fake dictionary instead of the current-scene count.
			num = isFake
				? (long) JinZhuJiangFuModel.GetOne(JinZhuJiangFuModel.ID).fakeSceneStockNumDic[GameType.JingDian_30] + JinZhuJiangFuModel.GetOne(JinZhuJiangFuModel.ID).fakeSceneStockNumDic[GameType.JingDian_300]
                    : (long)JinZhuJiangFuModel.GetOne(JinZhuJiangFuModel.ID).GetCurrSceneStockNum(GameType.JingDian_30) + JinZhuJiangFuModel.GetOne(JinZhuJiangFuModel.ID).GetCurrSceneStockNum(GameType.JingDian_300);
		}
		else if (totalType == TatalType.ShouLing)
		{
			num = isFake
				? JinZhuJiangFuModel.GetOne(JinZhuJiangFuModel.ID).fakeSceneStockNumDic[GameType.ShouLing] + (long) JinZhuJiangFuModel.GetOne(JinZhuJiangFuModel.ID).fakeSceneStockNumDic[GameType.ShouLingHigh]
                    : JinZhuJiangFuModel.GetOne(JinZhuJiangFuModel.ID).GetCurrSceneStockNum(GameType.ShouLing) + (long) JinZhuJiangFuModel.GetOne(JinZhuJiangFuModel.ID).GetCurrSceneStockNum(GameType.ShouLingHigh);
		}
		else
		{
			num = isFake ? JinZhuJiangFuModel.GetOne(JinZhuJiangFuModel.ID).fakeSceneStockNumDic[Type] : JinZhuJiangFuModel.GetOne(JinZhuJiangFuModel.ID).GetCurrSceneStockNum(Type);
		}
		return num;
	}

	void SetNum(long num)
	{
		gameObject.GetComponentInChildren<UILabel>().text = num + string.Empty;
	}

    void JiangChiAutoSetNum()
    {
        if (!this)
        {
            return;
        }
		// A single-type panel with no fake entry for its Type stops here, so no task is queued and
		// the label keeps its last value.
		if (totalType == TatalType.None && JinZhuJiangFuModel.GetOne(JinZhuJiangFuModel.ID).fakeSceneStockNumDic.ContainsKey(Type) == false)
		{
            return;
		}
        long nowTime = DateTime.Now.Ticks;
        foreach (KeyValuePair<GameType, long> pair in IDDic)
		{
            GlobalTaskQueue.RemoveTask(pair.Value);
		}
        // The queued task first checks that the component is still alive. It then writes the fake
        // count and calls this method again, which replaces its own id in IDDic.
        long id = GlobalTaskQueue.AddTask(() =>
        {
            if (!this)
            {
                return;
            }
            nowTime = DateTime.Now.Ticks;
            SetNum(GetShowNum(true));
            JiangChiAutoSetNum();
        }, 0.081f);
        if (!IDDic.ContainsKey(Type))
        {
            IDDic.Add(Type, id);
        }
        else
        {
            IDDic[Type] = id;
        }
    }

	void OnDestroy()
	{
		SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.UpdataStockNum, SetStockNum);
        SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.ActivityCollect, SetStockNumStart);
        foreach (KeyValuePair<GameType, long> pair in IDDic)
		{
            GlobalTaskQueue.RemoveTask(pair.Value);
		}
	}
}
