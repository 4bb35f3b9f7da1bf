/*
 * Flies coin sprites from a start point to endPos and pools them afterwards. showCoin rejects
 * points outside 0..1920 by 0..1080, picks a count and calls GetOne with staggered delays. GetOne
 * reuses or instantiates a coin under JinbiPanel, sets its fields and starts it. delayStart waits,
 * then tweens the coin to endPos with LeanTween. Disapear plays a sound for the player's own coins
 * and pools up to 20 objects, destroying the rest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.View;

public class Jinbi : MonoBehaviour
{
	public PlaySequenceFrameOld spriteJinbi;
	
    protected float speed;
    protected Vector3 offset;
    public Vector3 endPos;
    protected List<Vector3> pathPos = new List<Vector3>();
    private bool isSelf = true;
    private float startDelay = 0f;

    /// <summary>
    /// Shared list of parked coins, capped at 20 by Disapear and emptied by Clear.
    /// </summary>
    public static List<GameObject> JinbiPool = new List<GameObject>();

    public static void Clear()
    {
        foreach (GameObject obj in JinbiPool)
            Object.Destroy(obj);
        JinbiPool.Clear();
    }

    void Disapear()
    {
		if (isSelf)
		{
			SoundCommon.PlayCoin0();
		}
      
        if (JinbiPool.Count < 20)
        {
            JinbiPool.Add(this.gameObject);
            // Parked coins are moved off to x=3000 and their tweens cancelled until GetOne takes
            // them again.
            this.gameObject.transform.localPosition = new Vector3(3000, 0, 0);
            this.spriteJinbi.enabled = false;
            LeanTween.cancel(this.gameObject);
        }
        else
        {
            Object.Destroy(this.gameObject);
        }
    }

    void Start()
    {
        StartCoroutine(delayStart());
    }

	IEnumerator delayStart()
	{
		yield return new WaitForSeconds(startDelay); 
        float time = 2;
        Vector3 distance = endPos - transform.localPosition;
        // Duration grows with the Manhattan distance. For example, dx=600 and dy=400 give
        // 1000*0.0015 = 1.5 s, which runs after a fixed 1 s delay.
        time = (Mathf.Abs(distance.x) + Mathf.Abs(distance.y)) * 0.0015f;
        LeanTween.moveLocal(this.gameObject, endPos, time).setDelay(1f).setOnComplete(Disapear);
        this.spriteJinbi.enabled = true;
	}
    public static void GetOne(Vector3 v,Vector3 endPos, Vector3 offset, bool isSelf = true, float delay = 0)
    {
        bool flag = false;

        GameObject go = null;
        if (JinbiPool.Count > 0)
        {
            go = JinbiPool[0];
            JinbiPool.RemoveAt(0);
        }
        else //池子里没有躺着的垃圾了
        {
            flag = true;
            GameObject temp = ResManager.getOne().Load(ResKey.Buyu_JinbiPrefab_Jinbi_Frame) as GameObject;

            go = Object.Instantiate(temp) as GameObject;
            go.transform.parent = GOManager.getOne().Get("UI Root/Resolution/2DUI/JinbiPanel").transform;
            go.name = "jinbi";
            go.transform.localEulerAngles = Vector3.zero;
            go.transform.localScale = Vector3.one;
        }
        go.transform.localPosition = v;
        Jinbi jb = go.GetComponent<Jinbi>();
        jb.offset = offset;
        jb.endPos = endPos;
		jb.isSelf = isSelf;
		jb.startDelay = delay;

        // Reused coins rerun Start by hand; new ones get Start from Unity after the fields above
        // are set.
        if (flag == false)
            jb.Start();
		if(isSelf)
		{
			SoundCommon.PlayCoin();
		}
    }

    public static void showCoin(Vector3 v, Vector3 endPos, int num, bool isSelf = true, int solidNum = 0)
    {
		if (v.x > 1920 || v.x < 0 || v.y > 1080 || v.y < 0)
		{
			return;
		} 
		
		// A nonzero solidNum is used as given. Otherwise num is clamped to 2..5, so 1 becomes 2
		// and 9 becomes 5.
		if (solidNum != 0)
		{
			num = solidNum;
		}
		else
		{
			num = Mathf.Max(2, num);
			num = Mathf.Min(5, num); 
		}
		
        Vector3 offset = Vector3.zero;

        for (int i = 0; i < num; i++)
        {
			// All coins share a zero offset and differ only in start time: 0, 0.25, 0.5 s and so
			// on.
			GetOne(v, endPos, offset, isSelf, i * 0.25f);
		}
   }
}
