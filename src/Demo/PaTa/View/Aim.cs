/*
 * Draws one shared aim marker under the Water node of the 3D UI. Show(fishId) uses one prefab and
 * tracks a fish each frame, while Show(pos, userId) uses another and pins the marker at a fixed
 * local position. Both reuse the existing instance if there is one, so the prefab only matters
 * when the marker is created. HideAim destroys it, and the next Show creates a new one.
 */
using Demo.Buyu.View;
using Demo.Lib;
using UnityEngine;
namespace Demo.PaTa.View
{

public class Aim : MonoBehaviour
{
	public ParticleSystem[] partis;
	public int targetId;
    public Vector3 pos = new Vector3();
    uint ownerId = 0;

    static GameObject instance;
    public static void Show(int fishId)
    {
        // The prefab is loaded on every call even when an instance already exists and it goes
        // unused.
        GameObject prefab = ResManager.getOne().Load(ResKey.Buyu_FX_Aim2, string.Empty) as GameObject;

        if (!instance)
        {
            instance = GameObject.Instantiate(prefab) as GameObject;
        }
        instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water", string.Empty, true).transform;
        instance.transform.localEulerAngles = Vector3.zero;
        instance.transform.localScale = Vector3.one;

        instance.GetComponent<Aim>().targetId = fishId;

        // Shrinks from 10x to normal size and fades in over 0.5 s; the child Sprite then starts a
        // looping 2 s turn after a 0.5 s delay.
        TweenUtil.TweenScale(instance , Vector3.one * 10 , Vector3.one , 0.5f , 0f , UITweener.Style.Once , UITweener.Method.EaseOut);
        TweenUtil.TweenAlpha(instance , 0f , 1f , 0.5f , 0f , UITweener.Style.Once , UITweener.Method.Linear);
        TweenUtil.TweenRotation(instance.transform.Find("Sprite").gameObject , 0 , 360f , 2f , 0.5f , UITweener.Style.Loop , UITweener.Method.Linear);

    }

    public static void HideAim(bool isEnd = false)
    {
        if (instance)
        {
            Destroy(instance);
        }
    }


    void Update()
    {
        // A zero pos means follow targetId; any other pos pins the marker there.
        if (pos.x == 0 && pos.y == 0 && pos.z == 0)
        {
            FishBase fishBase = FishBase.GetOne(targetId);
            if (fishBase == null)
            {
                // Once the fish is gone the marker destroys itself; Unity's null check on the
                // destroyed object then makes the next Show create a new one.
                HideAim();
                return;
            }

            Vector3 p = FishBase.GetOne(targetId).GetFishPos();
            // Only the fish's x and y are used; z is forced to 0.
            transform.localPosition = new Vector3(p.x, p.y, 0);
        }
        else
        {
            transform.localPosition = pos;
        }
        
    }

    public static void Show(Vector3 pos, uint userId)
    {
        GameObject prefab = ResManager.getOne().Load(ResKey.Buyu_FX_Aim, string.Empty) as GameObject;
        
        if (!instance)
        {
            instance = GameObject.Instantiate(prefab) as GameObject;
        }
        instance.transform.parent = GOManager.getOne().Get("UI Root/Resolution/3DGameObject/Water", string.Empty, true).transform;
        instance.transform.localEulerAngles = Vector3.zero;
        instance.transform.localScale = Vector3.one;

        instance.GetComponent<Aim>().pos = pos;
        instance.GetComponent<Aim>().ownerId = userId;
    }
}




}
