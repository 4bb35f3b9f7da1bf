/*
 * Shows one shared tip popup on the UI canvas. The static AddNotice loads and instantiates the
 * prefab on the first call, places it, and raises its panel depth above the current maximum. It
 * then starts the timed close again. The static instance field is the shared state, and Close
 * clears it so the next call builds a fresh popup. The fly child rises on a one-second tween, and
 * the popup destroys itself two seconds after the latest call.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace SOLMEREN
{
    public class ChatRoomTipPanel : MonoBehaviour
    {
        /// <summary>
        /// Holds the live popup while it is on screen; AddNotice reuses it instead of creating
        /// another.
        /// </summary>
        public static GameObject instance = null;
        string notice = string.Empty;
        public GameObject txtDesc;
        public GameObject fly;
        void Start()
        {

        }

        public static void AddNotice()
        {
            if (instance == null)
            {
                GameObject baseUIForms = (GameObject)Resources.Load("Panel/FriendAndChat/ChatRoomTipPanel");
                instance = GameObject.Instantiate(baseUIForms);
                instance.transform.SetParent(UIManager.GetInstance.CanvasTransform, false);
                instance.transform.localScale = Vector3.one;
                instance.transform.localPosition = new Vector3(480, -400);
                // A depth one above the current maximum puts the popup over every open panel;
                // sortingOrder copies the same value.
                instance.GetComponent<UIPanel>().depth = UIManager.GetInstance.getCurrMaxDepth() + 1;
                instance.GetComponent<UIPanel>().sortingOrder = instance.GetComponent<UIPanel>().depth;
            }
            instance.GetComponent<ChatRoomTipPanel>().StartNotice(string.Empty);
        }

        void StartNotice(string n)
        {
            notice = n;
            // Stopping first means a repeated call restarts the two-second timer instead of
            // running a second close in parallel.
            StopCoroutine("lateClose");
            StartCoroutine("lateClose");
        }

        public IEnumerator lateClose()
        {
            // Resetting fly to the origin makes each notice replay the rise from the start. The
            // rise scales with ManagerRoot.ScaleCoefficient_Y, so a coefficient of 1.5 gives 40 ×
            // 1.5 = 60 units.
            fly.transform.localPosition = new Vector3(0, 0, 0);
            fly.transform.DOLocalMoveY(fly.transform.localPosition.y + 40 * ManagerRoot.ScaleCoefficient_Y, 1f);
            yield return new WaitForSeconds(2.0f);
            Close();
        }
        public void Close()
        {
            // Clearing the static reference before destroying is what tells AddNotice to build a
            // new popup next time.
            instance = null;
            Destroy(this.gameObject);
        }

    }
}
