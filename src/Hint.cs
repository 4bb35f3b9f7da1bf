/*
 * Shows the hint object while the pointer hovers, using NGUI's OnHover message, and hides it when
 * the pointer leaves.
 */
using UnityEngine;

public class Hint:MonoBehaviour{

    public GameObject hint;

    void OnHover(bool isShow)
    {
        hint.SetActive(isShow);
    }
}
