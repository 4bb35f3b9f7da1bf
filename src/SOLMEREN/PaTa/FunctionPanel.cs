/*
 * Wires the in-game buttons: one opens the shop, the other asks for confirmation, then stops the
 * round without the task panel's closing animation and returns to the start screen.
 */
using UnityEngine;
using SOLMEREN.Common;
using SOLMEREN.ShoppingMall;
using SOLMEREN.Lib;

namespace SOLMEREN.PaTa
{
    public class FunctionPanel : MonoBehaviour
    {
        public static FunctionPanel Instance;
		public GameObject ButtonMall;
        public GameObject ButtonGetOut;
        // Use this for initialization
        void Start()
        {
            Instance = gameObject.GetComponent<FunctionPanel>();
        
            UIEventListener.Get(ButtonMall).onClick = this.onMall;
            UIEventListener.Get(ButtonGetOut).onClick = this.onGetOut;
        }

        void onMall(GameObject go)
        {
            Singleton<ShoppingMallController>.Instance.AutoShow();
        }

        void onGetOut(GameObject go)
        {
            PaTaMessageBox.Show(string.Empty, "确定要退出挑战吗?", "取消", null, "确定", (aaa) =>
            {
                // StopGame runs before showStart, so spawning and bullets stop before the start
                // panel appears.
                Director.Instance.StopGame(false);
                Director.Instance.showStart();
            });
        }
    }

}
