/*
 * A button that registers itself as the static instance in Start and then hides itself. Clicking
 * hides it as well, and callers show it again through GetOne and SetShow.
 */
using UnityEngine;
using Demo.Common.Network;

public class LotteryBetButton : MonoBehaviour {

    static GameObject instance;
    public NewLottery lotteryInfo = new NewLottery();
    // Use this for initialization
    void Start () {
        instance = gameObject;

        UIEventListener.Get(gameObject).onClick = onclick;

        SetShow(false);
    }

    void onclick(GameObject go)
    {
        SetShow(false);
    }

    public void SetShow(bool isShow = true)
    {
        gameObject.SetActive(isShow);
    }

    public static LotteryBetButton GetOne()
    {
        if(instance!=null)
        {
            return instance.GetComponent<LotteryBetButton>();
        }

        return null;
    }
}
