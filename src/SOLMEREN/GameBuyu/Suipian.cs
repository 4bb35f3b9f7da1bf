/*
 * Coin piece that follows a short bounce path to a target. The GetOne overload taking a score
 * decides how many pieces to spawn and their horizontal offsets. The other GetOne instantiates
 * each piece under the UI root and sets its offset, target and sprite name. The piece's Start then
 * builds pathPos from its local position before Dead reads it, and Update sets the sprite name
 * every frame.
 */
using UnityEngine;
using System.Collections;
using SOLMEREN.GameBuyu.Model;
using SOLMEREN.Common;
using System.Collections.Generic;
using SOLMEREN.Lib;
using DG.Tweening;

namespace SOLMEREN.GameBuyu
{
public class Suipian : MonoBehaviour
{

    protected int spriteNum = 0;
    protected float speed = 0;
    protected int framePerSec = 0;
    private float time = 0;
    /// <summary>
    /// 位移转向点位置(世界坐标)
    /// </summary>
    public Vector3 endPos = Vector3.zero;
    private string coinType = "22";

    /// <summary>
    /// Added to the first four path points only; the last point is endPos as given.
    /// </summary>
    protected Vector3 offset = new Vector3();
    protected List<Vector3> pathPos = new List<Vector3>();


    /// <summary>
    /// With currPos (0,0) and offset (-50,0), the path is (-50,0), (-50,100), (-50,0), (-50,20),
    /// then endPos. That is a rise of 100 and a small second hop before the target.
    /// </summary>
    private void initFishAttribute()
    {
        //计算一个轨迹
		spriteNum = 20;
        speed = 600;
        framePerSec = 40;

        Vector3 currPos = transform.localPosition;

        pathPos.Add(currPos + offset);
        pathPos.Add(new Vector3(currPos.x, currPos.y + 100) + offset);
        pathPos.Add(currPos + offset);
        pathPos.Add(new Vector3(currPos.x, currPos.y + 20) + offset);
        pathPos.Add(endPos);
    }

    void Start()
    {
        // Must run before Dead, which destroys the piece when pathPos is empty. GetOne sets offset
        // and endPos right after Instantiate, and Unity calls Start later, so both are in place
        // when the path is built.
        initFishAttribute();
        Dead();
    }


	public void Dead()
	{
        // Only a piece whose path was never built is destroyed here.
        if (pathPos.Count == 0)
        {
            Destroy(gameObject);
            return;
        }
        Vector3 v3EndPos = pathPos[0];


        Hashtable h = new Hashtable();
    }

	void Update ()
	{
        time += Time.deltaTime;
		
        int index = (int)(time * framePerSec) + 1;

        index = (index + 1) % spriteNum;
        gameObject.GetComponent<UISprite>().spriteName = coinType;
    }

    /// <summary>
    /// 获取一个金币对象，用于掉落分裂金币
    /// </summary>
    /// <param name="v"></param>
    /// <param name="endPos"></param>
    /// <returns></returns>
	public static void GetOne(Vector3 v, Vector3 endPos, Vector3 offset, string coinType)
	{
        GameObject prefab = ResManager.Load(ResPrefabEnum.Buyu_Drops_LuckPoint);
		GameObject obj = (GameObject)Instantiate(prefab);
		// Pieces are parented under UI Root/UI and all named jinbi. If that path is missing,
		// GameObject.Find returns null and reading its transform throws.
		obj.transform.parent = GameObject.Find("UI Root/UI").transform;
		obj.name = "jinbi";
		obj.transform.localPosition = v;
		obj.transform.localEulerAngles = Vector3.zero;
		obj.transform.localScale = Vector3.one;
        obj.GetComponent<Suipian>().offset = offset;
        obj.GetComponent<Suipian>().endPos = endPos;
        obj.GetComponent<Suipian>().coinType = coinType;
	}

	/// <summary>
	/// 获取N个碎片
	/// </summary>
	/// <param name="scoreNum"></param>
	public static void GetOne(Vector3 v, Vector3 endPos, long scoreNum)
	{
		// Under 100, one piece is placed 50 below v. From 100 to 999 there are scoreNum/100 + 1
		// pieces, because the loop includes num: 350 gives num 3, start -75 and offsets -75, -25,
		// 25, 75. From 1000 up the score is capped at 10000, so there are at most 11 pieces, from
		// -250 to 250. Negative scores fall into the first branch.
		int gap = 50;
        if(scoreNum < 100)
        {
            GetOne(v, endPos, new Vector3(0, -gap), "22");
        }
        else if (scoreNum < 1000)
        {
            int num = (int)(scoreNum / 100);
            int start = -(gap * num / 2);
            Vector3 offset = Vector3.zero;
            for (int i = 0; i <= num; ++i)
            {
                offset = new Vector3(start + i * gap, 0);
                GetOne(v, endPos, offset, "22");
            }
        }
        else
        {
             if(scoreNum > 10000)
            {
                scoreNum = 10000;
            }
            int num = (int)(scoreNum / 1000);
            int start = -(gap * num / 2);
            Vector3 offset = Vector3.zero;
            for (int i = 0; i <= num; ++i)
            {
                offset = new Vector3(start + i * gap, 0);
                GetOne(v, endPos, offset, "22");
            }
        }
	}
}
}
