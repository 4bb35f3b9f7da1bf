/*
 * Flies reward icons into a target point on one shared overlay panel. Show creates the panel on
 * first use and keeps it in the static instance. Each call clones a template onto the panel and
 * counts it in rewardNum. iTween then moves the clone, calls onSuoXiao on the panel to shrink it,
 * and calls OnEnd to uncount and destroy it. OnCancel removes the panel only once the count is
 * back to zero, and ShowList staggers several Show calls and queues the caller's callback and
 * OnCancel.
 */
using UnityEngine;
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Model;
using System.Collections;

namespace Demo.Common.View
{
    public class RewardMove1 : MonoBehaviour
    {
        /// <summary>
        /// Number of clones still moving or shrinking; Show increments it, OnEnd decrements it, and
        /// OnCancel waits for it to reach zero.
        /// </summary>
        public int rewardNum=0;
        public static GameObject instance = null;//定义加载的载体变量
        private GameObject go=null;
              
        public static void OnCancel()
        {
            if (instance == null)
            {
                return;
            }
            if (instance.GetComponent<RewardMove1>().rewardNum == 0)
            {
                Destroy(instance);
            }
            else
            {
                // Clones are still animating, so the check is queued again on GlobalTaskQueue with
                // 5f; it repeats until the count reaches zero.
                GlobalTaskQueue.AddTask(OnCancel, 5f);
            }
        }

        /// <summary>
        /// 获得一个从RewardTmp移动到endPosition的面板
        /// </summary>
        /// <param name="RewardTmp">显示对象模板</param>
        /// <param name="endPosition">吸引的目标位置</param>
        /// <param name="time">移动的时间</param>
        /// <param name="delay">间隔</param>
        /// <param name="panelDepth">最低面板</param>
        public static void Show(GameObject RewardTmp, Vector3 endPosition, float time = 1.5f, float delay = 0,int panelDepth=-999)
        {
            // Both values are clamped to at least 0.1, so the zero delay ShowList passes for its
            // first item still starts 0.1 s late.
            delay = delay > 0.1f ? delay : 0.1f;
            time = time > 0.1f ? time : 0.1f;
            if (RewardMove1.instance == null)
            {
                GameObject loadGO = (GameObject)ResManager.getOne().Load(ResKey.Common_Widget_RewardMove1);
                RewardMove1.instance = (GameObject)GameObject.Instantiate(loadGO);
                RewardMove1.instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
                RewardMove1.instance.transform.localPosition = Vector3.zero;
                RewardMove1.instance.transform.localScale = Vector3.one;
                RewardMove1.instance.transform.localEulerAngles = Vector3.zero;

                // -999 means the current PanelDepth plus 60. Depth and sorting order are set only
                // when the panel is created, so later calls cannot change them.
                RewardMove1.instance.GetComponent<UIPanel>().depth = panelDepth==-999 ? PanelDepth.getDepth()+60 : panelDepth;
                RewardMove1.instance.GetComponent<UIPanel>().sortingOrder = 400;

                RewardMove1 script = RewardMove1.instance.GetComponent<RewardMove1>();
            }

            GameObject Reward = (GameObject)GameObject.Instantiate(RewardTmp);                
            Reward.transform.parent = RewardMove1.instance.transform;
            // The world position is copied so the clone starts exactly over the template, even
            // though its parent is different.
            Reward.transform.position = RewardTmp.transform.position;
            Reward.transform.localEulerAngles = Vector3.zero;
            Reward.transform.localScale = Vector3.one;
            Reward.SetActive(true);
            RewardMove1.instance.GetComponent<RewardMove1>().rewardNum++;

            Hashtable hash = new Hashtable();
            hash.Add("x", endPosition.x);
            hash.Add("y", endPosition.y);
            hash.Add("movetopath", false);
            hash.Add("time", time);
            hash.Add("isLocal", true);
            hash.Add("delay", delay);
            hash.Add("easeType", iTween.EaseType.easeInBack);
            hash.Add("oncompletetarget", RewardMove1.instance);
            // iTween calls onSuoXiao on the shared panel with the clone as its argument; only x
            // and y are targeted, in the panel's local space.
            hash.Add("oncomplete", "onSuoXiao");
            hash.Add("oncompleteparams", Reward);
            iTween.MoveTo(Reward, hash);
        }

        void onSuoXiao(GameObject Reward)
        {
            SoundCommon.PlayDiamondIn();

            Hashtable hash = new Hashtable();
            hash.Add("x", 0.1f);
            hash.Add("y", 0.1f);
            hash.Add("time", 0.2f);
            hash.Add("isLocal", true);
            hash.Add("oncompletetarget", RewardMove1.instance);
            hash.Add("oncomplete", "OnEnd");
            hash.Add("oncompleteparams", Reward);
            iTween.ScaleTo(Reward, hash);//下缩
        }

        void OnEnd(GameObject Reward)
        {
            RewardMove1.instance.GetComponent<RewardMove1>().rewardNum--;
            Destroy(Reward);
        }

        public static void ShowList(List<GameObject> RewardTmpList, Vector3 endPosition, float time = 3f, float interval = 0.3f, GlobalTaskQueue.DelegateTask callback = null)
        {
            // Every item gets the same move time, shortened by the total stagger so the last one
            // lands before time ends. For example, time 3, interval 0.3 and 4 items give 1.8 s
            // each, with delays 0, 0.3, 0.6 and 0.9.
            float delayMax = time - interval * RewardTmpList.Count;
            for (int i = 0; i < RewardTmpList.Count; ++i)
            {
                Show(RewardTmpList[i], endPosition, delayMax, interval * i, -999);
            }

            GlobalTaskQueue.AddTask(callback,time);

            GlobalTaskQueue.AddTask(OnCancel, time);
        }                   
    }
}
