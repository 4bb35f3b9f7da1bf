/*
 * Plays a reward pickup animation. Show creates a container prefab under the drop panel and clones
 * the given reward into it. The clone jumps while its scale pulses, then moves to the end
 * position. After the move, the container is destroyed and the optional callback runs. The scale
 * steps are timed through DelayedTask, and the cleanup through GlobalTaskQueue.
 */
using UnityEngine;
using SOLMEREN.Lib;
using SOLMEREN.GameBuyu;
using DG.Tweening;

namespace SOLMEREN.Common.View
{
    public class RewardMoveJump : MonoBehaviour 
    {
        static private float jumpUnitTime = 0.2f;
        GameObject go;

        void OnCancel()
        {
            GameObject.Destroy(this.gameObject);
        }

        public static void Show(GameObject RewardTmp , Vector3 endPosition ,EventDelegate.Callback callback = null)
        {
            GameObject prefab = ResManager.Load(ResPrefabEnum.RewardMoveJump);
            GameObject obj = GameObject.Instantiate(prefab);
            string path = "UI Root/Resolution/2DUI/DropThingPanel";

            obj.transform.SetParent(GameObject.Find(path).transform);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.transform.localEulerAngles = Vector3.zero;

            RewardMoveJump rewardMoveJump = obj.GetComponent<RewardMoveJump>();

            GameObject Reward = GameObject.Instantiate<GameObject>(RewardTmp);
            Reward.transform.parent = obj.transform;
            // World position is copied so the clone appears exactly where the template is, even
            // though it now has a different parent.
            Reward.transform.position = RewardTmp.transform.position;
            Reward.transform.localEulerAngles = Vector3.zero;
            // Starts at one tenth size; the DOScale steps below take it to 1.2, then 0.8, then
            // 1.1, and settle at 1.0 about half a second in.
            Reward.transform.localScale = Vector3.one * 0.1f;
            Reward.SetActive(true);
            Reward.transform.DOLocalJump(Reward.transform.localPosition, 70, 2, 0.8f, false);
            Reward.transform.DOScale(1.2f, 0.1f);
            DelayedTask.Instance.AddDelayedTask(delegate () {
                Reward.transform.DOScale(0.8f, 0.1f);
            }, 0.1f);
            DelayedTask.Instance.AddDelayedTask(delegate () {
                Reward.transform.DOScale(1.1f, 0.2f);
            }, 0.2f);
            DelayedTask.Instance.AddDelayedTask(delegate () {
                Reward.transform.DOScale(1.0f, 0.1f);
            }, 0.4f);


            Vector3 vector3 = endPosition - Reward.transform.position;
            // Duration grows with the horizontal plus vertical distance to the target: an offset
            // of 500 by 300 gives (500 + 300) * 0.0006 = 0.48 seconds.
            float duration = (Mathf.Abs(vector3.x)+ Mathf.Abs(vector3.y)) * 0.0006f;
            TweenUtil.TweenMove(Reward, Reward.transform.localPosition, endPosition,duration, 1.8f, UITweener.Style.Once, UITweener.Method.EaseInOut);

            // Cleanup waits for the move duration plus the same 1.8 passed to TweenMove, so in the
            // 0.48 second example it fires at 2.28 seconds.
            GlobalTaskQueue.AddTask(delegate () { 
                GameObject.Destroy(obj);
                if(callback != null)
                {
                    callback.Invoke();
                }
            }, duration + 1.8f);
        }
    }
}
