/*
 * Briefly shows how much Money4 is still needed to reach 3000, or a completion label once it is
 * reached, then hides the popup again after 3 seconds.
 */
using UnityEngine;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;

namespace SOLMEREN.GameBuyu
{
    public class ZhenZhuPanel : MonoBehaviour
    {
        public GameObject showGameObject;
        public UILabel labelNum;
        public UILabel labelComplete;
        public static ZhenZhuPanel instance;
        // Use this for initialization
        void Start()
        {
            showGameObject.SetActive(false);
            // Show reads this static reference, so it only works after this component's Start has
            // run.
            instance = gameObject.GetComponent<ZhenZhuPanel>();
        }

        public static void Show()
        {
            if (UserInfoModel.Instance.UserInfo.Money4 < 3000)
            {
                // Example: a Money4 of 1250 shows 1750; the "#0" format prints a whole number.
                instance.labelNum.text = (3000 - UserInfoModel.Instance.UserInfo.Money4).ToString("#0");
                instance.labelNum.gameObject.SetActive(true);
                instance.labelComplete.gameObject.SetActive(false);
            }
            else
            {
                instance.labelNum.gameObject.SetActive(false);
                instance.labelComplete.gameObject.SetActive(true);
            }
            instance.showGameObject.SetActive(true);
            GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(()=>
            {
                instance.showGameObject.SetActive(false);
            }),3);
        }
    }
}
