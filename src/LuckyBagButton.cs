/*
 * Shows the lucky bag entry button while Window_bydjsLuckyBagPanel.isShow is true, and every tenth
 * frame writes the time left until allowBuyTime into the button's "timer" label as
 * minutes:seconds. Once that time has passed, it calls checkAllowBuyTime instead. Clicking the
 * button opens the panel.
 */
using UnityEngine;
using Demo.Common;

public class LuckyBagButton : MonoBehaviour {
    public GameObject ButtonLuckyBag;
    private bool showButtonLuckyBag;
    private int frame=0;

    public static GameObject instance = null;
    
    void Start() {
        UIEventListener.Get(ButtonLuckyBag).onClick = goTo;
        instance = gameObject;
        if (SdkConnect.SdkOthers.getCpsID() == 86) {
            gameObject.transform.localPosition = new Vector3(-724, 100, 0);
        }
    }

    //---------勾玉福袋入口-----
    void Update() {
        // The cached flag means SetActive runs only when isShow changes, not every frame.
        if (showButtonLuckyBag != Window_bydjsLuckyBagPanel.isShow) {
            showButtonLuckyBag = Window_bydjsLuckyBagPanel.isShow;
            ButtonLuckyBag.SetActive(showButtonLuckyBag);
        }

        frame++;
        if (frame % 10 == 0) {
            showLuckyBagTime();
        }
    }

    //--------勾玉福袋倒计时-----
    private void showLuckyBagTime() {
        if (Window_bydjsLuckyBagPanel.allowBuyTime > System.DateTime.Now.Ticks) {
            // Ticks are 100 ns units, so dividing by 10,000,000 gives whole seconds; 754 seconds
            // shows as "12:34".
            int i = (int)Mathf.Max(0, (Window_bydjsLuckyBagPanel.allowBuyTime - System.DateTime.Now.Ticks) / 10000000);
            ButtonLuckyBag.transform.Find("timer").GetComponent<UILabel>().text = (i / 60).ToString() + ":" + (i % 60).ToString().PadLeft(2, '0');
        } else {
            Window_bydjsLuckyBagPanel.checkAllowBuyTime();
        }
    }

    public static GameObject GetOne() {
        return instance;
    }
    
    private void goTo(GameObject button) {
        Window_bydjsLuckyBagPanel.Show();
    }
}
