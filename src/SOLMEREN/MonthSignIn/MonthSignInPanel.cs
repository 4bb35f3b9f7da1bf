/*
 * Draws the monthly sign-in calendar and the VIP hint from MonthSignInModel and UserInfoModel. It
 * sends sign-in (type 1) or check-in (type 2) requests through MonthSignInNet. Show can run again
 * on the same panel when the controller refreshes it, so the calendar rebuild first destroys the
 * clones made last time. It then clones the template dateItem once per day of the month. Closing
 * the window also posts QueueWindowEvent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using SOLMEREN.Common;
using Msg;
using SOLMEREN.UserInfo;
using SOLMEREN.Lib;
using SOLMEREN.VIP;

namespace SOLMEREN.MonthSignIn
{
	public class MonthSignInPanel : BasePanel
	{
        public GameObject BtnClose;
        public GameObject BtnSignIn;
		public GameObject BtnCheckIn;
		public GameObject RestTimes;
		public GameObject LeiJiTimes;
		public GameObject dateItem;
		public GameObject VipLevel;
		public GameObject RightContent;
		public GameObject BtnVip;

		/// <summary>
		/// Clones created by the last ShowSginInInfo call, kept so that the next call can destroy
		/// them.
		/// </summary>
		List<GameObject> DateItems=new List<GameObject>();

		public void Start()
        {
			UIEventListener.Get(BtnSignIn).onClick = OnSignIn;
			UIEventListener.Get(BtnCheckIn).onClick = OnCheckIn;
			UIEventListener.Get(BtnVip).onClick = OnVip;
			UIEventListener.Get(BtnClose).onClick = OnClose;
		}
		public void Show()
        {
			ShowSginInInfo();
			ShowVipInfo();
		}

		void ShowSginInInfo(){
			var dataInfo=Singleton<MonthSignInModel>.Instance.SignInStatedata;
			for(int i=0;i<DateItems.Count;i++)
                Destroy(DateItems[i]);
			DateItems.Clear();
			// Days run from 1 to MonthDay, and i is also the config key for that day's reward. For
			// example, with SignInDay 5 and SignInState 0, days 1 to 5 show AlreadySign and day 6
			// shows CurrentSign and signs in when clicked. Once SignInState is 1, no day is
			// clickable.
			for(int i=1;i<=dataInfo.MonthDay;i++)
            {
				GameObject NewdateItem = Instantiate(dateItem);
				NewdateItem.transform.parent = dateItem.transform.parent;
                NewdateItem.transform.localEulerAngles = Vector3.zero;
                NewdateItem.transform.localScale = Vector3.one;
                NewdateItem.transform.localPosition = new Vector3(0, 0, 0);
                var cfg_month = CfgModel.Instance.GetCfg_MonthSign(i);
				if(dataInfo.SignInState == 0 && i == dataInfo.SignInDay+1){
					NewdateItem.transform.Find("CurrentSign").gameObject.SetActive(true);
					UIEventListener.Get(NewdateItem).onClick = OnSignIn;
				}else{
					NewdateItem.transform.Find("CurrentSign").gameObject.SetActive(false);
					UIEventListener.Get(NewdateItem).onClick = null;
				}
				NewdateItem.transform.Find("AlreadySign").gameObject.SetActive(dataInfo.SignInDay >= i?true:false);
				NewdateItem.transform.Find("VipTag").gameObject.SetActive(cfg_month.Vip>0?true:false);
				NewdateItem.transform.Find("VipTag/Label").GetComponent<UILabel>().text = YLanguage.Translate("贵族")+ cfg_month.Vip+" x"+cfg_month.Multiple;
				// Reward is read as two colon-separated parts. The first, parsed as an int,
				// becomes the icon sprite name, and the second, parsed as a long, becomes the
				// count after x. Convert throws if either part is not numeric.
				NewdateItem.transform.Find("Icon").GetComponent<UISprite>().spriteName = Convert.ToInt32(cfg_month.Reward.Split(':')[0]).ToString();
                NewdateItem.transform.Find("Num").GetComponent<UILabel>().text = "x"+Convert.ToInt64(cfg_month.Reward.Split(':')[1]).ToString();
				NewdateItem.SetActive(true);
				DateItems.Add(NewdateItem);
			}
			// The template is hidden after cloning, and the grid repositions the clones, which
			// were all placed at the origin.
			dateItem.SetActive(false);
			dateItem.transform.parent.GetComponent<UIGrid>().repositionNow = true;
			RestTimes.GetComponent<UILabel>().text = YLanguage.Format("[CCFAFFFF]本月剩余补签次数：[FFD200FF]{0}",dataInfo.CheckInNum);
			LeiJiTimes.GetComponent<UILabel>().text = YLanguage.Format("[CCFAFFFF]本月累计签到次数：[FFD200FF]{0}/{1}", dataInfo.SignInDay,dataInfo.MonthDay);
			// Signing in today greys out the button and swaps Label1 for Label2.
			if(dataInfo.SignInState == 1){
				BtnSignIn.GetComponent<UISprite_shader>().SetEnabled(false);
				BtnSignIn.transform.Find("Label1").gameObject.SetActive(false);
				BtnSignIn.transform.Find("Label2").gameObject.SetActive(true);
			}else{
				BtnSignIn.GetComponent<UISprite_shader>().SetEnabled(true);
				BtnSignIn.transform.Find("Label1").gameObject.SetActive(true);
				BtnSignIn.transform.Find("Label2").gameObject.SetActive(false);
			}
			// Check-in is enabled only while make-up uses remain and CheckState is 0. Otherwise
			// the button is greyed and shows Label2.
			if(dataInfo.CheckInNum>0 && dataInfo.CheckState ==0){
			BtnCheckIn.GetComponent<UISprite_shader>().SetEnabled(true);
				BtnCheckIn.transform.Find("Label1").gameObject.SetActive(true);
				BtnCheckIn.transform.Find("Label2").gameObject.SetActive(false);
			}else{
				BtnCheckIn.GetComponent<UISprite_shader>().SetEnabled(false);
				BtnCheckIn.transform.Find("Label1").gameObject.SetActive(false);
				BtnCheckIn.transform.Find("Label2").gameObject.SetActive(true);
			}
		}

		void ShowVipInfo(){
			var userInfo = Singleton<UserInfoModel>.Instance.UserInfo;
          
            VipLevel.GetComponent<UILabel>().text = userInfo.Vip.ToString();
			// Vip0 shows for level 0 and Vip+ for any higher level.
			if(userInfo.Vip>0){
				RightContent.transform.Find("Vip0").gameObject.SetActive(false);
				RightContent.transform.Find("Vip+").gameObject.SetActive(true);
			}else
			{
				RightContent.transform.Find("Vip0").gameObject.SetActive(true);
				RightContent.transform.Find("Vip+").gameObject.SetActive(false);
			}
			
		}

		void OnCheckIn(GameObject go){
			Singleton<MonthSignInNet>.Instance.SendMonthSignInReceiveReq(2);
		}
		void OnSignIn(GameObject go){
            Singleton<MonthSignInNet>.Instance.SendMonthSignInReceiveReq(1);
		}
       
		void OnVip(GameObject go)
        {
            VIP.VIPController.Instance.Show();
        }

		 void OnClose(GameObject go)
        {
            UIManager.GetInstance.CloseWin(this);
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.QueueWindowEvent, null);
        }

    
    }
}
