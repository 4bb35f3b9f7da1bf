/*
 * Shows a single speech bubble above the boss. On its first call, Show creates the bubble under
 * 2DUI and loads seven config messages. Later calls reuse the bubble and restart it by calling
 * Start. Each showing hides itself after 5 seconds. Update follows the x position of the transform
 * given to SetBoss and keeps a fixed y of 700.
 */
using System.Collections;
using SOLMEREN.Common;
using SOLMEREN.Lib;
using UnityEngine;

namespace SOLMEREN.GameBuyu
{
    public class BossSpeech : MonoBehaviour
    {
        public static BossSpeech instance;
        public string[] contentList;
        public UILabel labelContent;

        /// <summary>
        /// Starts at 0, so a target whose x truncates to 0 does not trigger the first placement.
        /// </summary>
        private int lastX;

        private static Transform targetGameObject;

        public static void Show(int contentIndex = 0, Transform target = null)
        {
            if (instance == null)
            {
                var prefab = ResManager.Load(ResPrefabEnum.Buyu_BossSpeechPanel);
                var obj = Instantiate(prefab) as GameObject;
                obj.transform.parent = GameObject.Find("UI Root/Resolution/2DUI").transform;
                obj.transform.localScale = Vector3.one;
                obj.transform.localEulerAngles = Vector3.zero;
                instance = obj.GetComponent<BossSpeech>();
                instance.contentList = new[]
                {
                    CfgModel.Instance.GetErrMsg(17000029), CfgModel.Instance.GetErrMsg(17000030),
                    CfgModel.Instance.GetErrMsg(17000031), CfgModel.Instance.GetErrMsg(17000032),
                    CfgModel.Instance.GetErrMsg(17000033), CfgModel.Instance.GetErrMsg(17000034),
                    CfgModel.Instance.GetErrMsg(17000035)
                };
            }
            else
            {
                // Unity calls Start only once. Calling it directly re-enables the bubble and
                // restarts the 5-second hide timer for each new message.
                instance.Start();
            }
            // An index past the end falls back to the first message. A negative index is not
            // caught and would throw when indexing the array.
            if (contentIndex >= instance.contentList.Length)
            {
                contentIndex = 0;
            }
            instance.labelContent.text = instance.contentList[contentIndex];
        }

        public static void SetBoss(Transform target)
        {
            targetGameObject = target;
        }

        public IEnumerator autoHide()
        {
            yield return new WaitForSeconds(5f);
            gameObject.SetActive(false);
        }

        private void Start()
        {
            gameObject.SetActive(true);
            // Stopping by name before starting again means only one hide timer runs. Without this,
            // an older timer could hide a newer message early.
            StopCoroutine("autoHide");
            StartCoroutine("autoHide");
        }

        private void Update()
        {
            if (null != targetGameObject)
            {
                // The bubble is only repositioned when the target's x, truncated to an int,
                // changes.
                if (lastX != (int)targetGameObject.localPosition.x)
                {
                    lastX = (int)targetGameObject.localPosition.x;
                    if (null != targetGameObject)
                    {
                        transform.localPosition =
                            PositionUtil.DecHalfScreen(new Vector3(targetGameObject.localPosition.x, 700));
                    }
                }
            }
        }
    }
}
