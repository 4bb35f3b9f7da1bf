/*
 * Show instantiates a new, unparented copy of the FennoVelShouJi prefab on every call.
 */
using UnityEngine;

public class FennoVelShouJi : MonoBehaviour
{
    public static void Show()
    {
        GameObject.Instantiate(Resources.Load("FennoVelShouJi"));
    }
}
