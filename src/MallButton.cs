/*
 * Sets its label on start, publishes its own object through the static instance, and opens the
 * mall when that object is clicked.
 */
using UnityEngine;
using Demo.Buyu.View;
using Demo.Common.View;
using Demo.Common;

public class MallButton : MonoBehaviour {

    public static GameObject instance = null;

	// Use this for initialization
	void Start () {
        UIEventListener.Get(gameObject).onClick = goTo;
        instance = gameObject;
        gameObject.transform.Find("Label").GetComponent<UILabel>().text = "金  币";
	}

    public static GameObject GetOne()
    {
        return instance;
    }
    
    private void goTo(GameObject button)
    {
        // Clicks do nothing while GetNewbieState returns true.
        if (Demo.Buyu.View.NewbieGuide.GetNewbieState()) return;
        Window_Mall.AutoShow(12, false);
    }
}
