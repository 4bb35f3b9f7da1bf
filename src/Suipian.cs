/*
 * Spawns coin sprites that bob in place and then fly to a target point, destroying themselves at
 * the end. The static GetOne overloads instantiate the prefab and set offset, endPos and coinType.
 * Start then builds a five-point path, and Dead walks it one iTween MoveTo at a time, with each
 * completion calling Dead again for the next point.
 */
using System.Collections;
using System.Collections.Generic;
using Demo.Lib;
using UnityEngine;

public class Suipian : MonoBehaviour {

    protected int spriteNum;
    protected float speed;
    protected int framePerSec;
    float time;
    protected List<Vector3> pathPos = new List<Vector3>();
    protected Vector3 offset;
    public Vector3 endPos = Vector3.zero;
    string coinType = "22";

    /// <summary>
    /// Path in parent-local space: offset start, up 100, back, up 20, then endPos as given. The
    /// raised points take z 0 instead of the current z.
    /// </summary>
    void initFishAttribute()
    {
        spriteNum=20;
        speed=600;
        framePerSec=40;
        Vector3 v3 = transform.localPosition;
        pathPos.Add(v3 + offset);
        pathPos.Add(new Vector3(v3.x, v3.y + 100,0) + offset);
        pathPos.Add(v3 + offset);
        pathPos.Add(new Vector3(v3.x, v3.y + 20,0) + offset);
        pathPos.Add(endPos);

    }

    void Start()
    {
        initFishAttribute();
        Dead();
    }

    public void Dead()
    {
        // Removes the previous tween's component before adding the next one.
        DestroyObject(gameObject.GetComponent<iTween>());
        // An empty path means endPos has been reached, so the coin is removed.
        if (pathPos.Count == 0)
        {
            Destroy(this.gameObject);
            return;
        }

        Vector3 v = pathPos[0];

                Hashtable parm = new Hashtable();
                parm.Add("speed", speed);
                parm.Add("isLocal", true);
                parm.Add("easeType", iTween.EaseType.linear);
                parm.Add("oncomplete", "Dead");
                parm.Add("oncompletetarget", gameObject);
                parm.Add("x", v.x);
                parm.Add("y", v.y);
                parm.Add("z", v.z);
        iTween.MoveTo(gameObject, parm);
        // Popping the point after starting the move makes each completion target the following
        // point.
        pathPos.RemoveAt(0);

    }

    void Update()
    {
        time += Time.deltaTime;
        int i = (int)(time * framePerSec) + 1;
        i = (i + 1) % spriteNum;
        gameObject.GetComponent<UISprite>().spriteName = coinType;
    }

    
    public static void GetOne(Vector3 v,Vector3 endPos,Vector3 offset,string coinType)
    {

        GameObject tmp = ResManager.getOne().Load(ResKey.Buyu_Drops_LuckPoint, string.Empty) as GameObject;

        // Fields are set right after Instantiate, and Start runs later, so initFishAttribute
        // already sees them.
        GameObject one = GameObject.Instantiate(tmp);
        one.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water", string.Empty, true).transform;
        one.name = "jinbi";
        one.transform.localPosition = v;
        one.transform.localEulerAngles = Vector3.zero;
        one.transform.localScale = Vector3.one;
        one.GetComponent<Suipian>().offset = offset;
        one.GetComponent<Suipian>().endPos = endPos;
        one.GetComponent<Suipian>().coinType = coinType;

    }


    /// <summary>
    /// The coin count grows with the score. Under 100 there is one coin offset 50 down; under 1000
    /// there is one more than the hundreds, spread 50 apart around the spawn point (350 gives
    /// offsets -75, -25, 25, 75). Above that it uses thousands capped at 10000, giving at most 11
    /// coins.
    /// </summary>
    public static   void GetOne(Vector3 v, Vector3 endPos, long scoreNum) {
        int space = 50;
        if (scoreNum < 100)
        {
            GetOne(v, endPos, new Vector3(0, -space), "22");
        }
        else if (scoreNum < 1000)
        {
            int num = (int)scoreNum / 100;
            int start = -(space * num/2);
            Vector3 offset = Vector3.zero;
            for (int i = 0; i <= num; ++i)
            {
               offset = new Vector3(start + i * space, 0);
                GetOne(v, endPos, offset, "22");
            }
        }
        else
        {
            if(scoreNum > 10000)// 大于一万的现实千级别
            {
                scoreNum = 10000;
            }
            int num = (int)scoreNum / 1000;
            int start = -(space * num / 2);
            Vector3 offset = Vector3.zero;
            for (int i = 0; i <= num; ++i)
            {
                offset = new Vector3(start + i * space, 0);
                GetOne(v, endPos, offset, "22");
            }
        }
        
    }



}
