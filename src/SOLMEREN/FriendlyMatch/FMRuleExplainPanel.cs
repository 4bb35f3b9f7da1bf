/*
 * Rules popup whose close button only deactivates its own GameObject, so the popup can be shown
 * again by reactivating it rather than recreating it.
 */
using SOLMEREN.GameBuyu;
using UnityEngine;

namespace SOLMEREN.FriendlyMatch
{
    public class FMRuleExplainPanel : MonoBehaviour {

        public GameObject mCloseButton;//关闭按钮

        void Start ()
        {
            UIEventListener.Get(this.mCloseButton).onClick = this.OnClickClose;
        }


        //事件与方法
        private void OnClickClose(GameObject btu)
        {
            this.gameObject.SetActive(false);
        }


        // Update is called once per frame
        void Update () {
	
        }
    }
}
