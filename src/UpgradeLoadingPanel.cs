/*
 * Plays a brief overlay above every other panel. Its child TweenPositions play forward, then in
 * reverse after one tween duration, and the panel hides after another.
 */
using SOLMEREN.Lib;
using UnityEngine;
using static SOLMEREN.Lib.GlobalTaskQueue;

public class UpgradeLoadingPanel : BasePanel
{
    /// <summary>
    /// Duration of the first tween while the overlay runs, reset to 0 once it is hidden; with 0.5,
    /// the reverse starts at 0.5 s and the panel hides at 1 s.
    /// </summary>
    public static float time = 0;
    
    public void SetInfo()
    {
        gameObject.SetActive(true);
        GetComponent<UIPanel>().depth = SOLMEREN.UIManager.GetInstance.getCurrMaxDepth();
        GetComponent<UIPanel>().sortingOrder = SOLMEREN.UIManager.GetInstance.getCurrMaxDepth();

        var list = GetComponentsInChildren<TweenPosition>();
        // With no tweens the panel stays shown and nothing is scheduled.
        if (list.Length <= 0)
        {
            return;
        }

        time = list[0].duration;
        for (int i = 0; i < list.Length; i++)
        {
            list[i].enabled = true;
            list[i].PlayForward();
        }

        DelegateTask A = () =>
        {
            if (this)
            {
                for (int i = 0; i < list.Length; i++)
                {
                    list[i].enabled = true;
                    list[i].PlayReverse();
                }
            }
            DelegateTask delayTask = () =>
            {
                gameObject.SetActive(false);
                time = 0f;
            };
            GlobalTaskQueue.AddTask(delayTask, list[0].duration);
        };
        GlobalTaskQueue.AddTask(A, list[0].duration);
    }
}
