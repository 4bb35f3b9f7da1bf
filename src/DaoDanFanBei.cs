/*
 * Shows a popup with a multiplier and a gold amount that counts up each frame, then removes
 * itself. Show creates it only when multi is above 1 and num is positive, places it at endPos, and
 * sets the values. Start schedules lateDead on GlobalTaskQueue for 6.3 seconds later, which clears
 * the static instance so isShowing turns false, and then destroys the object.
 */
using UnityEngine;
using System.Collections;
using Demo.Lib;
using Demo.Common.Model;

public class DaoDanFanBei : MonoBehaviour
{

    public UILabel labelGoldNum;
    public UILabel labelMulti;
    private long currentNum = 0;
    private long num =0;
    private static GameObject instance = null;
    private int lastMulti = 0;
    private int multi = 1;
    private Vector3 endPos = Vector3.zero;
    // Use this for initialization
    void Start()
    {
        GlobalTaskQueue.AddTask(new GlobalTaskQueue.DelegateTask(lateDead),6.3f);
    }
    void moveToEnd()
    {
        Hashtable hashtable = new Hashtable();
        hashtable.Add("isLocal", true);
        hashtable.Add("x", endPos.x);
        hashtable.Add("y", endPos.y);
        hashtable.Add("time", 0.5f);
        iTween.MoveTo(gameObject, hashtable);
    }
    void lateDead()
    {
        instance = null;
        GameObject.Destroy(gameObject);
    }

    void Update()
    {
        if (currentNum <= num)
        {
            // Each frame adds a random step between a tenth and a third of the remaining gap,
            // using integer division; with num 1000 and currentNum 0 the step is 100 to 333.
            // Whenever d truncates to 0, for example once the gap is under 3, a step of 3 is used,
            // and after currentNum passes num the label shows num exactly.
            long d = (long)UnityEngine.Random.Range((float)((num - currentNum) / 10), (float)((num - currentNum) / 3));
            currentNum = (d == 0 ? 3 : d) + currentNum;
            labelGoldNum.text = currentNum.ToString();
        }else
        {
            labelGoldNum.text = num.ToString();
        }
        // lastMulti starts at 0 and Show only accepts multi above 1, so the label is written on
        // the first frame and afterwards only on change.
        if (lastMulti != multi)
        {
            labelMulti.text = multi.ToString();
            lastMulti = multi;
        }
    }

    public static void Show(int multi,long num,Vector3 endPos)
    {
        if(multi <= 1 || num <= 0)
        {
            return;
        }
        GameObject resource = ResManager.getOne().Load(ResKey.Buyu_FX_DaoDanFanBei, string.Empty) as GameObject;
        instance = GameObject.Instantiate(resource) as GameObject;
        instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water", string.Empty, true).transform;
        instance.transform.localPosition = new Vector3(960, 540, 0);
        instance.transform.localScale = Vector3.one;
        instance.transform.localEulerAngles = Vector3.zero;
        instance.GetComponent<DaoDanFanBei>().num = num;
        instance.GetComponent<DaoDanFanBei>().multi = multi;
        instance.GetComponent<DaoDanFanBei>().endPos = endPos;
        // This final assignment replaces the fixed position set above, so the popup appears at
        // endPos.
        instance.transform.localPosition = endPos;
    }

    public static bool isShowing()
    {
        return instance != null;
    }

   
}
