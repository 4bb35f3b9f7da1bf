/*
 * Each frame, turns the child named "Fish" through FishController.TurnTo to one of two mirrored
 * fixed angles. It picks the angle by whether local x fell since the previous frame.
 */
using UnityEngine;
using SOLMEREN.NewPaTa;

public class FishEulerAngles : MonoBehaviour {
    float lastX;
    bool isTrue = true;

	// Use this for initialization
	void Start () {
        
	}

	// Update is called once per frame
	void Update () {
        if (lastX > transform.localPosition.x)
        {
            lastX = transform.localPosition.x;
            Singleton<FishController>.Instance.TurnTo(transform.Find("Fish").transform, new Vector3(25f, -123f, 18f));
        }
        else
        {
            lastX = transform.localPosition.x;
            Singleton<FishController>.Instance.TurnTo(transform.Find("Fish").transform, new Vector3(25f, 123f, -18f));
        }
    }
}
