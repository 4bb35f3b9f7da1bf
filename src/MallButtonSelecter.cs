/*
 * Sets the daily pack and mall buttons from private flags. The daily button shows only when
 * alterZhiShengType is 0 and showEverydayMall is set, and the mall button shows only when both
 * showShouChong and showEverydayMall are false.
 */
using UnityEngine;
using Demo.Common;
using Demo.Common.View;

public class MallButtonSelecter : MonoBehaviour {
    public GameObject buttonMall;
    public GameObject buttonShouChong;
    public GameObject buttonEverydayMall;

    private bool showMall;
    private bool showEverydayMall;
    private bool showShouChong=true;

    private int alterZhiShengType = 1;


    //------每日礼包按钮------
    private void doShowEverydayMall() {
        if (alterZhiShengType == 0 && showEverydayMall) {
            buttonEverydayMall.SetActive(true);
        } else {
            buttonEverydayMall.SetActive(false);
        }
        // Mall visibility depends on showEverydayMall, so it is refreshed here after the daily
        // button.
        doShowMall();
    }

    private void doShowMall() {
        if (!showShouChong && !showEverydayMall) {
            buttonMall.SetActive(true);
        } else {
            buttonMall.SetActive(false);
        }
    }
    
}
