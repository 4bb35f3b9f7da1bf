/*
 * Component that lets a floating prize label destroy its own object.
 */
using UnityEngine;

public class XiuXiuAward : MonoBehaviour
{
    public XiuXiuAward()
    {

    }

    void Start()
    {

    }

    void Update()
    {

    }

    public void DestroySelf()
    {
        Destroy(this.gameObject);
    }
}
