/*
 * Animates an icon that pops up and then flies to a placeholder, with LightShadow following it
 * every physics step. Setting starMove starts a scale to 1.8 over 0.8 s, and its completion arms a
 * 0.26 s timer. After that the icon moves to Placeholder at speed 800. Death then hides both
 * objects and asks the server for fresh user info, bag items and cannons.
 */
using UnityEngine;
using System.Collections;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;

public class ShowICON : MonoBehaviour
{
    public GameObject Center;
    public GameObject Placeholder;
    public GameObject LightShadow;
    private bool PauseFlag = false;
    private float TimeLock = 0f;
    /// <summary>
    /// Public trigger that FixedUpdate reads and clears.
    /// </summary>
    public bool starMove = false;

    // Use this for initialization
    void Start()
    {

    }

    void ToLastPlace()
    {
        Vector3 iPosition = Placeholder.transform.localPosition;
        Hashtable hash = new Hashtable();
        hash.Add("speed", 800);	//速度  注意数据类型
        hash.Add("isLocal", true);	//座標是否為自訂義座標  選填 預設：false
        hash.Add("position", iPosition);	//位置
        hash.Add("easeType", iTween.EaseType.easeInOutQuad);	//速度運動曲線變化  選填 預設：iTween.EaseType.linear
        hash.Add("oncomplete", "Death");	//移動完之後執行函式名稱  選填
        hash.Add("oncompletetarget", gameObject);	//完成函式的物件  選填 注意是物件不是字串
        hash.Add("oncompleteparams", gameObject);	//完成函式的參數 選填 type為GameObject
        iTween.MoveTo(gameObject, hash);    //gameObject為要移動的物件
    }

    void Death(GameObject go)
    {
        if (gameObject != null)
        {
            LightShadow.SetActive(false);
            gameObject.SetActive(false);

            PackSender.GetUserInfo(true);
            PackSender.Send_CMD_GET_BAGITEM_REQ();
            PackSender.Send_CMD_GET_USERCANNON_REQ();
        }
    }

    public void CanToLastPlace()
    {
        // iTween calls this when the scale-up completes; it starts the timer that FixedUpdate
        // checks.
        PauseFlag = true;
        TimeLock = 0f;
    }

    void FixedUpdate()
    {
        LightShadow.transform.localPosition = gameObject.transform.localPosition;
        if (starMove)
        {
            LightShadow.SetActive(true);
            TimeLock = 0f;
            PauseFlag = false;
            starMove = false;
            gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            Hashtable hash = new Hashtable();
            hash.Add("time", 0.8f);	//時間  注意数据类型
            hash.Add("isLocal", true);	//座標是否為自訂義座標  選填 預設：false
            hash.Add("x", 1.8f);
            hash.Add("y", 1.8f);
            hash.Add("z", 1.8f);
            hash.Add("oncomplete", "CanToLastPlace");	//縮放完之後執行函式名稱  選填
            hash.Add("oncompletetarget", gameObject);	//完成函式的物件  選填 注意是物件不是字串
            iTween.ScaleTo(gameObject, hash);    //gameObject為要縮放的物件

        }

        // TimeLock grows whenever the move is not started and is zeroed both on trigger and on
        // completion, so the move begins about 0.26 s after the scale-up ends.
        if (PauseFlag && TimeLock > 0.26f)
        {
            ToLastPlace();
        }
        else
        {
            TimeLock += Time.deltaTime;
        }
    }
}
