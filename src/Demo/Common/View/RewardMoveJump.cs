/*
 * Plays a one-off reward animation on its own overlay panel. The template clone pops from 0.1 to
 * 1.5 and settles at 1 while hopping along a fixed path, then after a pause flies to endPosition.
 * The flight is an NGUI TweenPosition whose onFinished first destroys the whole panel through
 * OnCancel and then runs the caller's callback. Nothing is shared between calls, so each Show
 * builds and removes its own panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Demo.Lib;

namespace Demo.Common.View
{
    public class RewardMoveJump : MonoBehaviour
    {
        private GameObject go = null;//定义加载的载体变量
        /// <summary>
        /// Base step: the hop path takes four steps (0.8 s), and each half of the pop takes one
        /// step.
        /// </summary>
        private static float jumpUnitTime = 0.2f;

        private void OnCancel()
        {
            Destroy(base.gameObject);
        }

        public static void Show(GameObject RewardTmp, Vector3 endPosition, EventDelegate.Callback callback=null, int panelDepth = -999)
        {
            GameObject loadGO = (GameObject)ResManager.getOne().Load(ResKey.Common_Widget_RewardMoveJump);
            GameObject go = (GameObject)GameObject.Instantiate(loadGO);
            go.transform.parent = GOManager.getOne().Get("UI Root/Resolution").transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localEulerAngles = Vector3.zero;
            go.GetComponent<UIPanel>().depth = panelDepth == -999 ? PanelDepth.getDepth() + 60 : panelDepth;
            go.GetComponent<UIPanel>().sortingOrder = 400;
            RewardMoveJump ini = go.GetComponent<RewardMoveJump>();

            GameObject _Reward = (GameObject)GameObject.Instantiate(RewardTmp);
            _Reward.transform.parent = go.transform;
            _Reward.transform.position = RewardTmp.transform.position;
            _Reward.transform.localEulerAngles = Vector3.zero;
            _Reward.transform.localScale = Vector3.one*0.1f;//先缩小,以便放大显示
            _Reward.SetActive(true);

            // Seven local points around the template's local position, ending back on it, so the
            // hop finishes where it began.
            List<Vector3> list = new List<Vector3>();
            Vector3 _RewardTmp = RewardTmp.transform.localPosition;

            list.Add(new Vector3(_RewardTmp.x, _RewardTmp.y - 50, 0f));

            list.Add(new Vector3(_RewardTmp.x, _RewardTmp.y + 75, 0f));

            list.Add(new Vector3(_RewardTmp.x, _RewardTmp.y + 200 , 0f));

            list.Add(_RewardTmp);

            list.Add(new Vector3(_RewardTmp.x , _RewardTmp.y + 75 , 0f));

            list.Add(new Vector3(_RewardTmp.x , _RewardTmp.y , 150f));

            list.Add(_RewardTmp);

            Hashtable hashjump = new Hashtable();
            hashjump.Add("path", list.ToArray());
            hashjump.Add("movetopath", false);
            hashjump.Add("time", jumpUnitTime * 4);
            hashjump.Add("isLocal", true);
            hashjump.Add("easeType", iTween.EaseType.linear);
            iTween.MoveTo(_Reward, hashjump);

            _Reward.transform.localScale = Vector3.one * 0.1f;

            Hashtable hash = new Hashtable();
            hash.Add("scale", Vector3.one * 1.5f);
            hash.Add("time", jumpUnitTime);
            hash.Add("easeType", iTween.EaseType.linear);

            // The grow tween and this queued shrink each take one step, so the clone reaches 1.5
            // and returns to 1 within about 0.4 s.
            GlobalTaskQueue.AddTask(() => { ScaleToMin(_Reward); },jumpUnitTime);

            iTween.ScaleTo(_Reward, hash);
            Vector3 cc = endPosition - _Reward.transform.position;
            // Flight duration grows with the Manhattan distance to endPosition: a difference of
            // (300, -400) gives 700 × 0.0006 = 0.42 s.
            float speed = (Mathf.Abs(cc.x) + Mathf.Abs(cc.y)) * 0.0006f;//移动速度

            _Reward.AddComponent<TweenPosition>();
            TweenPosition tp = _Reward.GetComponent<TweenPosition>();
            tp.style = UITweener.Style.Once;
            // The flight starts one second after the 0.8 s hop. from is read now, before the hop
            // has moved the clone.
            tp.delay = jumpUnitTime * 4 + 1;
            tp.duration = speed;
            tp.from = _Reward.transform.localPosition;
            tp.to = endPosition;
            tp.ResetToBeginning();
            tp.enabled = true;
            tp.PlayForward();
            // OnCancel is registered first, so it runs before the optional callback.
            EventDelegate.Add(tp.onFinished, ini.OnCancel);

            if (callback != null)
                EventDelegate.Add(tp.onFinished, callback);
        }

        private static void ScaleToMin(GameObject Reward)
        {
            Hashtable hash = new Hashtable();
            hash.Add("scale", Vector3.one);
            hash.Add("time", jumpUnitTime);
            hash.Add("easeType", iTween.EaseType.linear);
            iTween.ScaleTo(Reward, hash);
        }
    }
}
