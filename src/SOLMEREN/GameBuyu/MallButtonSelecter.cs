/*
 * Decides which shop-related buttons are visible, using three flags and alterZhiShengType.
 */
using SOLMEREN.ShoppingMall;
using UnityEngine;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;

namespace SOLMEREN.GameBuyu {
    public class MallButtonSelecter : MonoBehaviour {
        /// <summary>
        /// 商店按钮
        /// </summary>
        public GameObject buttonMall;

        /// <summary>
        /// 首充按钮
        /// </summary>
        public GameObject buttonShouChong;

        /// <summary>
        /// 每日特惠
        /// </summary>
        public GameObject buttonEverydayMall;

        /// <summary>
        /// 显示商城按钮
        /// </summary>
        private bool showMall=false;

        /// <summary>
        /// 显示每日特惠
        /// </summary>
        private bool showEverydayMall=false;

        /// <summary>
        /// 显示首冲按钮
        /// </summary>
        private bool showShouChong=true;

        private int alterZhiShengType = 1;

        /// <summary>
        /// The daily-offer button shows only when alterZhiShengType is 0 and showEverydayMall is
        /// set, so with the initial value 1 it stays hidden. The general shop button is updated
        /// afterwards in either case.
        /// </summary>
        private void doShowEverydayMall() {
            if (alterZhiShengType == 0 && showEverydayMall) {
                buttonEverydayMall.SetActive(true);
            } else {
                buttonEverydayMall.SetActive(false);
            }
            doShowMall();
        }

        /// <summary>
        /// The shop button hides while either the first-charge flag or the daily-offer flag is on.
        /// With the defaults (showShouChong true) it stays hidden.
        /// </summary>
        private void doShowMall() {
            if (showShouChong || showEverydayMall) {
                buttonMall.SetActive(false);
            } else {
                buttonMall.SetActive(true);
            }
        }
    }
}
