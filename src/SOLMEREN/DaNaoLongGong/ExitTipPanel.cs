/*
 * Shows an exit prompt drawn above other UI that hides itself 5 seconds after each enable unless a
 * button is pressed; confirming asks the table controller to leave.
 */
using UnityEngine;
using System.Collections;
using SOLMEREN.GameBuyu;

namespace SOLMEREN.DaNaoLongGong
{
    public class ExitTipPanel : MonoBehaviour
    {

        public GameObject mButtonSubmit;
        public GameObject mButtonCancel;

        // Use this for initialization
        void Start()
        {
            UIEventListener.Get(mButtonSubmit).onClick = OnSubmitClick;
            UIEventListener.Get(mButtonCancel).onClick = OnCancelClick;
            // Takes the current maximum depth for both values, so the prompt draws above the
            // panels open when it first starts.
            GetComponent<UIPanel>().sortingOrder = UIManager.GetInstance.getCurrMaxDepth();
            GetComponent<UIPanel>().depth = UIManager.GetInstance.getCurrMaxDepth();
        }

        void OnEnable()
        {
            // Runs on every enable, so each showing gets its own 5-second timer.
            StartCoroutine(OnClose());
        }

        void OnSubmitClick(GameObject btu)
        {
            DaNaoLongGong_SoundList.PlayBtnCommit();
            GamePuTongController.Instance.SendLeaveTabel();
            // Stops the timer, so the prompt is not hidden automatically after confirming.
            StopAllCoroutines();
        }

        void OnCancelClick(GameObject btu)
        {
            DaNaoLongGong_SoundList.PlayBtnCommit();
            gameObject.SetActive(false);

            StopAllCoroutines();
        }

        IEnumerator OnClose()
        {
            yield return new WaitForSeconds(5);
            this.gameObject.SetActive(false);
        }
    }
}
