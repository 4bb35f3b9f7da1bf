/*
 * Moves its object in a straight line, with iTween, to the position LastPlace has at call time,
 * then calls an optional callback with this object.
 */
using UnityEngine;
using System.Collections;

public class ToTarget : MonoBehaviour  {
    public GameObject LastPlace;

    bool isTime;

	void Start () {
	
	}

    public void SpeedChangeToTime()
    {
        isTime = true;
    }

    public void ToLastPlace(float speed = 1.4f, UIEventListener.VoidDelegate callback = null)
    {
        Vector3 target = LastPlace.transform.position;
        Hashtable param = new Hashtable();

        // After SpeedChangeToTime, the same number is the move's duration in seconds instead of
        // its speed; nothing here clears the flag.
        if (isTime)
        {
            param.Add("time", speed);
        }
        else
        {
            param.Add("speed", speed);
        }

        param.Add("x", target.x);
        param.Add("y", target.y);
        param.Add("z", target.z);
        param.Add("easetype", iTween.EaseType.linear);
        // iTween calls ToLastPlaceEnd on this object when the move ends and passes it the
        // callback.
        param.Add("oncomplete", "ToLastPlaceEnd");
        param.Add("oncompletetarget", gameObject);
        param.Add("oncompleteparams", callback);

        iTween.MoveTo(gameObject, param);
    }

    void ToLastPlaceEnd(UIEventListener.VoidDelegate callback = null)
    {
        if (callback != null)
        {
            callback(gameObject);
        }
    }

}
