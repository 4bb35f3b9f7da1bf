/*
 * Shows a time-limited coupon activity: a countdown to the model's end time, a description and one
 * button. The button's sprite and handler depend on the mall's superCouponData. When Tag is 1 the
 * button opens the gold mall. Otherwise it becomes a buy button that, while time remains, asks for
 * confirmation and then requests the first mall goods of type 18. The countdown runs as a
 * coroutine that rewrites the timer label every second, using the shared endtime field.
 */
using System.Collections;
using SOLMEREN.Lib;
using Msg;
using UnityEngine;
using System;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.ShoppingMall;
using SOLMEREN.UserInfo;
using GalveDor;

namespace SOLMEREN.Activity
{
    public class SuperCoupon : ActivityBasePanel
	{
        
        public UIPanel ActivityWindowPanel;
        public GameObject Btn;
        public UILabel Timer;
        public UILabel Desc;
        public override void setContent()
        {
            SuperCouponModel model = SuperCouponModel.GetOne(activityId);
            SuperCouponInfoRep reqModel = ShoppingMallModel.Instance.superCouponData;
            
            DateTime endtime = model.GetEndTime();
            // The label first shows the formatted end timestamp; the coroutine started next
            // replaces it with the remaining time.
            TextAddFunc.SetText(Timer, TimeUtil.seconds2FormatStr(TimeUtil.GetTimeStampByDateTime(endtime)));

            // Each setContent call starts another countdown coroutine, and every one of them
            // writes to the endtime field and to Timer.
            StartCoroutine(SetTimer(TimeUtil.GetTimeStampByDateTime(endtime)));
           
            // The handler is replaced on every call, so the button follows the latest Tag.
            if (reqModel.Tag == 1)
            {
                Btn.GetComponent<UISprite>().spriteName = "Bth_shiyong";
                UIEventListener.Get(Btn).onClick = openMall;
            }
            else
            {
                Btn.GetComponent<UISprite>().spriteName = "Bth_goumai";
                UIEventListener.Get(Btn).onClick = OnBuy;
            }
            TextAddFunc.SetText(Desc, model.GetDescription()); 
            
        }

        private long endtime;
        private IEnumerator SetTimer(long s)
        {
            endtime = s;
            // Loops until the current timestamp passes the end. With an end 90 s away, the first
            // pass formats 90, the next about 89, and so on.
            while (endtime >= TimeUtil.GetTimeStampByDateTime(DateTime.Now))
            {
                TextAddFunc.SetText(Timer.GetComponent<UILabel>(), TimeUtil.seconds2FormatStr2(endtime - TimeUtil.GetTimeStampByDateTime(DateTime.Now)));
                yield return new WaitForSeconds(1f);
            }
            // Once the end has passed, the label is set to zero and the coroutine finishes.
            TextAddFunc.SetText(Timer.GetComponent<UILabel>(), "00:00:00");
        }
        

        private void openMall(GameObject go)
        {
            Singleton<ShoppingMallController>.Instance.ShowNormalMallPanel(MallType.Gold);
        }

        private void OnBuy(GameObject go)
        {
            // The confirmation box opens only when the remaining time is positive; otherwise an
            // expiry toast is shown.
            if ((TimeUtil.GetTimeStampByDateTime(SuperCouponModel.GetOne(activityId).GetEndTime()) - TimeUtil.GetTimeStampByDateTime(DateTime.Now)) > 0 )
            {
                UserInfoController.Instance.ShowFcmMessageBox(OnConfirmBuy, null);
                
            } else
            {
                MessageToast.Show("活动已过期", MessageToast.speed.normal, "FFFFFF");
            }  
            
        }   

        private void OnConfirmBuy(GameObject go)
        {
            System.Collections.Generic.List<Cfg_Mall> cfg_mall = ShoppingMallModel.Instance.GetGoodsSortByMallType(18);
            // If the mall has no goods of that type, no request is sent.
            if(cfg_mall.Count > 0)
            {
                Cfg_Mall mall = cfg_mall[0];
                // Requests a quantity of 1 of the first listed goods.
                Singleton<ShoppingMallController>.Instance.SendGoodsReq(mall, 1);
            }
          
        }

        public override void Hide()
        {
            if (isShow)
            {
                isShow = false;
                ActivityWindowPanel.sortingOrder = 0;
                ActivityWindowPanel.depth = 0;
            }
        }

        public override void DoItemAim()
        {
            // Sorting order and depth are both set to ActivitiesPanelDepth minus 2.
            ActivityWindowPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
            ActivityWindowPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
        }


        public override void Refresh()
        { 
            // Refresh redraws everything, which also starts a new countdown.
            this.setContent();
        }
	}
}
