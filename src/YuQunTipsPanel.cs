/*
 * Tip panel that destroys itself closeTime seconds after it starts, with a static check for
 * whether that span has passed since lastYuQunTime.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Demo.Lib;
using Demo.Common.Model;
using Demo.Common.Network;


public class YuQunTipsPanel : MonoBehaviour
{
    public static int closeTime = 0;
    public static long lastYuQunTime = 0;

    void Start()
    {
        StartCoroutine(lateClose());
    }

    IEnumerator lateClose()
    {
        yield return new WaitForSeconds(closeTime);
        Destroy(gameObject);
    }

    public static bool isYuQuning()
    {
        // lastYuQunTime is in ticks; with closeTime 5, this is true for under 5 seconds after it.
        return DateTime.Now.Ticks - lastYuQunTime < TimeSpan.TicksPerSecond * closeTime;
    }

    public static void Show(int closeTime)
    {
    }
}
