/*
 * Animates a sprite from a launch point to a target along a three-point arc, then removes itself.
 * A static Show overload instantiates the prefab, parents it, fills startPos, endPos and the
 * optional fishObj, and picks the sprite by type. Unity runs Start later, before the first frame
 * update, so Start already sees those fields when it builds the iTween path. When the one-second
 * move ends, iTween calls destroy, which re-enables fishObj if it was set and destroys the effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Buyu.View;

public class DanTou : MonoBehaviour
{
    public UISprite spriteDanTou;
    private Vector3 startPos;
    private Vector3 endPos;

    private static GameObject instance = null;
    private GameObject fishObj;

    // Use this for initialization
    void Start()
    {
        // The middle control point sits at the horizontal midpoint and 100 units above the end y,
        // which bends the path upward; for start (0,0) and end (400,200) the points are (0,0),
        // (200,300), (400,200).
        List<Vector3> path = new List<Vector3>();
        path.Add(new Vector3(startPos.x, startPos.y, 0));
        path.Add(new Vector3((startPos.x + endPos.x) / 2, endPos.y + 100, 0));
        path.Add(new Vector3(endPos.x, endPos.y, 0));
        Hashtable hashTable = new Hashtable();
        hashTable.Add("path", path.ToArray());
        hashTable.Add("isLocal", true);
        hashTable.Add("easetype", iTween.EaseType.linear);
        hashTable.Add("time", 1f);
        hashTable.Add("movetopath", false);
        hashTable.Add("orienttopath", true);
        hashTable.Add("looktime", 0.05f);
        hashTable.Add("lookahead", 0.05f);
        // iTween invokes the method named by this string on oncompletetarget, so renaming destroy
        // stops the cleanup.
        hashTable.Add("oncomplete", "destroy");
        hashTable.Add("oncompletetarget", gameObject);
        iTween.MoveTo(gameObject, hashTable);
    }

    void destroy()
    {
        // Only the fish overload of Show sets fishObj; the position overload sets it to null, so
        // there only the effect is destroyed.
        if (fishObj != null)
        {
            fishObj.SetActive(true);
        }
        GameObject.Destroy(gameObject);
    }

    /// <summary>
    /// The start point comes from PitX and PitY of the Pao looked up for userId. The end point is
    /// the fish's local position read at this moment, so later fish movement does not change the
    /// target. Types 0 to 4 pick a sprite, and any other value keeps the prefab's sprite.
    /// </summary>
    public static void Show(GameObject fish,uint userId,int type)
    {
        Pao pao = Pao.GetUserPao(userId); ;
        GameObject resource = ResManager.getOne().Load(ResKey.Buyu_FX_DanTou, string.Empty) as GameObject;
        // instance holds only the most recent effect; each call overwrites it.
        instance = GameObject.Instantiate(resource) as GameObject;
        instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water", string.Empty, true).transform;
        instance.transform.localPosition = new Vector3(pao.PitX, pao.PitY);
        instance.transform.localScale = Vector3.one;
        Vector3 tempEndPos = fish.transform.localPosition;
        instance.GetComponent<DanTou>().startPos = instance.transform.localPosition;
        instance.GetComponent<DanTou>().endPos = tempEndPos;
        instance.GetComponent<DanTou>().fishObj = fish;
        if (type == 0)
        {
            instance.GetComponent<DanTou>().spriteDanTou.spriteName = "shoot_94";
        }
        else if(type == 1)
        {
            instance.GetComponent<DanTou>().spriteDanTou.spriteName = "shoot_99";
        }
        else if (type == 2)
        {
            instance.GetComponent<DanTou>().spriteDanTou.spriteName = "shoot_100";
        }
        else if (type == 3)
        {
            instance.GetComponent<DanTou>().spriteDanTou.spriteName = "shoot_101";
        }
        else if (type == 4)
        {
            instance.GetComponent<DanTou>().spriteDanTou.spriteName = "shoot_102";
        }
        SoundCommon.PlayBombDown();
    }


    /// <summary>
    /// Note the parameter order: endPos comes before startPos. Types 1 to 4 and 99 to 102 map to
    /// the same sprites, while 0 and any other value keep the prefab's sprite.
    /// </summary>
    public static void Show(Vector3 endPos,Vector3 startPos,int type)
    {
        GameObject resource = ResManager.getOne().Load(ResKey.Buyu_FX_DanTou, string.Empty) as GameObject;
        instance = GameObject.Instantiate(resource) as GameObject;
        instance.transform.parent = GOManager.getOne().Get("3DGameObject/Water", string.Empty, true).transform;
        instance.transform.localPosition = (Vector3)startPos;
        instance.transform.localScale = Vector3.one;
        // Only this overload rotates the child named Sprite.
        instance.transform.Find("Sprite").localEulerAngles = new Vector3(0, 90, 90);
        instance.GetComponent<DanTou>().startPos = instance.transform.localPosition;
        instance.GetComponent<DanTou>().endPos = endPos;
        instance.GetComponent<DanTou>().fishObj = null;
        if (type == 1 || type == 99)
        {
            instance.GetComponent<DanTou>().spriteDanTou.spriteName = "shoot_99";
        }
        else if (type == 2 || type == 100)
        {
            instance.GetComponent<DanTou>().spriteDanTou.spriteName = "shoot_100";
        }
        else if (type == 3 || type == 101)
        {
            instance.GetComponent<DanTou>().spriteDanTou.spriteName = "shoot_101";
        }
        else if (type == 4 || type == 102)
        {
            instance.GetComponent<DanTou>().spriteDanTou.spriteName = "shoot_102";
        }
        SoundCommon.PlayBombDown();
    }
}
