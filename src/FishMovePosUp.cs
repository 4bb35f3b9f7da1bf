/*
 * Every UpItemTime seconds, compares the object's local x with the x sampled at the previous
 * check, then turns Uptem to UpToLeftV3 if the object moved left or to UpToRightV3 if it moved
 * right.
 */
using SOLMEREN.GameBuyu;
using UnityEngine;

public class FishMovePosUp : MonoBehaviour
{
    public float UpItemTime = 0.1f;
    public Transform Uptem;
    public Vector3 UpToRightV3 = Vector3.zero;
    public Vector3 UpToLeftV3 = Vector3.zero;
    private float lastPosx;

    private float startTime;

    private void Start()
    {
        startTime = Time.time;
    }

    private void Update()
    {
        if ((float)(Time.time - startTime) > UpItemTime)
        {
            startTime = Time.time;
            // If x is exactly unchanged, neither branch runs and Uptem keeps its current facing.
            if ((float)transform.localPosition.x < lastPosx)
                Uptem.localEulerAngles = UpToLeftV3;
            else if ((float)transform.localPosition.x > lastPosx)
                Uptem.localEulerAngles = UpToRightV3;

            lastPosx = transform.localPosition.x;

        }

    }


}
