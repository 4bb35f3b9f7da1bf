/*
 * Gives this button a squash effect while it is pressed. The static goTo forwards to the click
 * handler of the last instance that ran Start.
 */
using UnityEngine;
using SOLMEREN.Lib;
using SOLMEREN.Common.Model;
using SOLMEREN.UserInfo;

namespace SOLMEREN.GameBuyu {
    public class JingJiChangButton : MonoBehaviour {
        public GameObject WindowJingJiChang;
        static GameObject instance=null;
        // Use this for initialization
        void Start() {
            instance = this.gameObject;
            // While the button is held its scale is set to 0.9 on y; on release it goes back to 1.
            UIEventListener.Get(this.gameObject).onPress = onPressShowXiaoGuo;
            UIEventListener.Get(this.gameObject).onClick = goTo;
        }

        void goTo(GameObject button) {
        }
        public static void goTo() {
            // Does nothing until some instance has run Start and set instance.
            if (instance != null) {
                instance.GetComponent<JingJiChangButton>().goTo(null);
            }
        }
        public void onPressShowXiaoGuo(GameObject Button, bool isPressed) {
            if (isPressed) {
                Button.transform.localScale = new Vector3(1f, 0.9f);
            } else {
                Button.transform.localScale = new Vector3(1f, 1f);
            }
        }
    }
}
