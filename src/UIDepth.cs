/*
 * On start, applies a fixed sorting order. For UI it makes sure a Canvas exists, overrides its
 * sorting and sets the order. Otherwise it sets the order on every renderer in this object and its
 * children.
 */
using UnityEngine;
using SOLMEREN.Lib;

public class UIDepth : MonoBehaviour
{
    public int order;
    public bool isUI = true;

    // Use this for initialization
    void Start()
    {
        if (isUI)
        {
            Canvas mCanvas = GetComponent<Canvas>();
            if (mCanvas == null)
                mCanvas = gameObject.AddComponent<Canvas>();
            mCanvas.overrideSorting = true;
            mCanvas.sortingOrder = order;
            YLog.Log("UIDepth-ui");
        }
        else
        {
            Renderer[] renderArray = GetComponentsInChildren<Renderer>();
            foreach (Renderer render in renderArray)
            {
                render.sortingOrder = order;
            }
            YLog.Log("UIDepth-render");
        }
    }
}
