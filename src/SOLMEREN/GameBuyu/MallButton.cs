/*
 * Opens the gold tab of the normal shop when this object is clicked, unless newbie tips take the
 * click. Start also sets the child Label's text and records the object for GetOne.
 */
using SOLMEREN.Newbie;
using SOLMEREN.ShoppingMall;
using UnityEngine;

namespace SOLMEREN.GameBuyu {
    public class MallButton : MonoBehaviour {
        public static GameObject instance = null;
        void Start() {
            UIEventListener.Get(this.gameObject).onClick = goTo;
            instance = this.gameObject;
            transform.Find("Label").GetComponent<UILabel>().text = "金  币";
        }

        /// <summary>
        /// Returns null until an instance has started.
        /// </summary>
        public static GameObject GetOne() {
            return instance;
        }

        void goTo(GameObject button) {
            if (NewbieGuide.newbieTips()) {
                return;
            }
            Singleton<ShoppingMallController>.Instance.ShowNormalMallPanel(MallType.Gold);
        }
    }
}
