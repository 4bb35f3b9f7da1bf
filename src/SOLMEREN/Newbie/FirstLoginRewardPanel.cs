/*
 * Shows the first-login gift with a Spine animation and hands off to QiHangPanel. Start records a
 * show event, turns the newbie state on, and makes the mask zhezhao the close control. A click
 * records the click, plays the dianji animation once while the mask fades, waits 1.5 seconds, and
 * then opens QiHangPanel and destroys this panel object.
 */
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.GameBuyu;
using Spine.Unity;
using SOLMEREN.Lib;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace SOLMEREN.Newbie
{
    public class FirstLoginRewardPanel:BasePanel
    {
        public SkeletonAnimation spineGift;
        public static GameObject instance = null;
        public GameObject zhezhao;
        private void Start()
        {
            BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Show_QiHangLiBag, string.Empty);
            NewbieGuide.SetNewbieState(true);
		  UIEventListener.Get(zhezhao).onClick = giftCloseClick;
            SOLMEREN.Common.Model.SoundCommon.PlayHuanYingRRBY();

        }


        //新手引导
        private void giftCloseClick(GameObject button)
        {
            BuryingPointManager.instance.AddBuryingPointMsg(BuryingPointType.Click_QiHangLiBagBtn, string.Empty);
	     Debug.LogError("=========================       打开新手引导状态        ========  1");
            StartCoroutine(PlayCloseAnimation());
            SOLMEREN.Common.View.ClickMonitor.recordClick(ClickMonitorType.welcome);
        }

        /// <summary>
        /// The 1.5 second wait lets the click animation and the mask tween run before the object is
        /// destroyed. Closing goes through Destroy here, not UIManager.CloseWin.
        /// </summary>
        IEnumerator PlayCloseAnimation()
        {
		 Debug.LogError("=========================       打开新手引导状态        ========  2");
            spineGift.state.SetAnimation(0, "dianji", false);
            zhezhao.GetComponent<TweenAlpha>().enabled = true;
		 Debug.LogError("=========================       打开新手引导状态        ========  3");
            yield return new WaitForSeconds(1.5f);
           
          
            OnClose();
        }
        private void OnClose()
        {
		Debug.LogError("=========================       打开新手引导状态        ========  4");
            QiHangPanel.Show();
            instance = null;
            Destroy(gameObject);
        }
        public static void Show()
        {
            UIManager.GetInstance.PushPanel(UIPanelTypeEnum.FirstLoginRewardPanel,true,true);
        }

    }
}
