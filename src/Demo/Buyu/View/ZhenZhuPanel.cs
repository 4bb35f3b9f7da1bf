/*
 * Shows a pearl-progress popup that either counts the jiangQuan still needed to reach 3000 or
 * shows a completed label. The popup hides itself after a queued delay. Show is static and depends
 * on Start having run first, because Start both hides the display and assigns the static instance.
 */
using Demo.Common.Model;
using Demo.Common.Network;
using Demo.Lib;
using UnityEngine;

namespace Demo.Buyu.View
{
    public class ZhenZhuPanel : MonoBehaviour
    {
        public GameObject showGameObject;
        public UILabel labelNum;
        public UILabel labelComplete;


        public static ZhenZhuPanel instance;
        static GlobalTaskQueue.DelegateTask task;

        // Use this for initialization
        void Start()
        {
            showGameObject.SetActive(false);
            // Show reads this static instance, so calling it before any ZhenZhuPanel has started
            // dereferences null.
            instance = gameObject.GetComponent<ZhenZhuPanel>();
        }

        public static void Show()
        {
            if (UserInfo.Role.jiangQuan < 3000)
            {
                // Remaining amount to 3000. For example, jiangQuan 1200 displays "1800".
                instance.labelNum.text = (3000 - UserInfo.Role.jiangQuan).ToString("#0");
                instance.labelNum.gameObject.SetActive(true);
                instance.labelComplete.gameObject.SetActive(false);
            }
            else
            {
                instance.labelNum.gameObject.SetActive(false);
                instance.labelComplete.gameObject.SetActive(true);
            }
            instance.showGameObject.SetActive(true);
            // Queues hiding the popup with a delay of 3. Each call queues its own hide task.
            GlobalTaskQueue.AddTask(() =>
            {
                instance.showGameObject.SetActive(false);
            }, 3);
        }
    }
}
