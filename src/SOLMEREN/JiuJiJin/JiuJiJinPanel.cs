using DG.Tweening;
using Msg;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SOLMEREN.Lib;
using SOLMEREN.Common.View;
using GalveDor;

namespace SOLMEREN.JiuJiJin
{
    /// <summary>
    /// Holds the relief-gold widget's child objects and registers itself with the controller in
    /// Start. It then hides the widget and runs a Check. SetUI switches the children for each
    /// status code. A click claims relief after a one-second delay when the controller allows it,
    /// and otherwise opens the mall.
    /// </summary>
    public class JiuJiJinPanel : MonoBehaviour
    {
        public GameObject JiuJiJin;
        public GameObject img;
        public GameObject timer;
        public GameObject tips;
        public GameObject tipsEnd;

        /// <summary>
        /// Set outside this code. In status 3, a value of 0 shows the end message and a value of 1
        /// hides the widget.
        /// </summary>
        public int type;

        private void Start()
        {
            UIEventListener.Get(JiuJiJin).onClick = SendLifegoldReq;
            Singleton<JiuJiJinController>.Instance.jiuJiJinPanel = this;
            onClose();
            Singleton<JiuJiJinController>.Instance.Check(false);
        }

        /// <summary>
        /// 1倒计时
        /// 2可以领取
        /// 3不可以领取
        /// </summary>
        public void SetUI(int status, string tips)
        {
            switch (status)
            {
                case 1:
                    this.JiuJiJin.SetActive(true);
                    img.GetComponent<TweenPosition>().enabled = false;
                    timer.SetActive(true);
                    this.tips.SetActive(false);
                    tipsEnd.SetActive(false);
                    UpdateTimer(tips);
                    break;
                case 2:
                    this.JiuJiJin.SetActive(true);
                    // The image animation runs only in the claimable state.
                    img.GetComponent<TweenPosition>().enabled = true;
                    timer.SetActive(false);
                    this.tips.SetActive(true);
                    tipsEnd.SetActive(false);
                    break;
                case 3:
                    if (type == 0)
                    {
                        this.JiuJiJin.SetActive(true);
                        img.GetComponent<TweenPosition>().enabled = false;
                        timer.SetActive(false);
                        this.tips.SetActive(false);
                        tipsEnd.SetActive(true);
                        tipsEnd.GetComponent<UILabel>().SetText(tips);
                    }
                    if(type == 1)
                    {
                        onClose();
                    }
                    break;
                default:
                    // Any unknown status hides the widget.
                    onClose();
                    break;
            }
        }

        public void UpdateTimer(string str)
        {
            timer.GetComponent<UILabel>().SetText(str);
        }

        public void SendLifegoldReq(GameObject button)
        {
            // Only EndTimer sets CanGet, so claiming needs a finished countdown.
            if (Singleton<JiuJiJinController>.Instance.CanGet)
            {
                StartCoroutine(laterSend(1));
            }
            else
            {
                Singleton<SOLMEREN.ShoppingMall.ShoppingMallController>.Instance.AutoShow();
            }
            ClickMonitor.recordClick(ClickMonitorType.gameHall_JiuJiJin);
        }

        public IEnumerator laterSend(int type)
        {
			// Waits one second, then sends the request and records the click.
			yield return new WaitForSeconds(1);
			Singleton<JiuJiJinNet>.Instance.SendLifeGoldReqId(type);
            ClickMonitor.recordClick(ClickMonitorType.JiuJiJin_get);
        }
        
        public void onClose()
        {
            // Unity's overloaded bool is false for a destroyed component, so a stale reference
            // held by the controller does nothing here.
            if (this)
            {
                this.JiuJiJin.SetActive(false);
            }
        }
    }
}
