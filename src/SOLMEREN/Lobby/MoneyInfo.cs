/*
 * Shows the player's three currency balances and offers buttons that open the shopping mall on the
 * matching tab. Start subscribes SetMoneyInfo to the UserInfoChange event and OnDestroy removes
 * that same delegate, so the labels follow each user info change while the panel lives. Start also
 * shows or hides the YuanBao row by client type and, for one channel id, passes role data to the
 * Android activity.
 */
using UnityEngine;
using SOLMEREN.ShoppingMall;
using GalveDor;

namespace SOLMEREN.Lobby
{
    public class MoneyInfo : BasePanel
    {
        public GameObject YuanBao;
        public GameObject AddGlod;
        public GameObject AddShell;
        public GameObject AddYuanBao;

        public UILabel TextGlod;
        public UILabel TextShell;
        public UILabel TextYuanBao;

        public void Start()
        {
            UIEventListener.Get(AddGlod).onClick = OnGlod;
            UIEventListener.Get(AddShell).onClick = OnShell;
            UIEventListener.Get(AddYuanBao).onClick = OnYuanBao;
            // Subscribing first and then calling SetMoneyInfo once fills the labels at once
            // instead of waiting for the first change event.
            SingletonMonoBehaviour<MessageCenter>.Instance.AddEventListener(eGameLogicEventType.UserInfoChange, SetMoneyInfo);
            SetMoneyInfo();
            if (Singleton<ShoppingMallModel>.Instance.IsYuanBaoClient())
            {
                YuanBao.SetActive(true);
            }
            else
            {
                YuanBao.SetActive(false);
            }
            //第三方数据上报
            if (SOLMEREN.Lib.ProductSetting.cpsId == 1073)
            {
                var unityPlay = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                var activity = unityPlay.GetStatic<AndroidJavaObject>("currentActivity");
                // Builds a pipe-separated string of id, nick, Money1 and Vip, e.g.
                // 1001|Nick|5000|3, and hands it to the Android activity's onUpRoleData method.
                string json = Singleton<UserInfo.UserInfoModel>.Instance.Id + "|" + Singleton<UserInfo.UserInfoModel>.Instance.UserInfo.Nick + "|" + Singleton<UserInfo.UserInfoModel>.Instance.UserInfo.Money1 + "|" + Singleton<UserInfo.UserInfoModel>.Instance.UserInfo.Vip;
                activity.Call("onUpRoleData", json);
            }
        }
        public void OnYuanBao(GameObject go)
        {
            Singleton<ShoppingMallController>.Instance.ShowNormalMallPanel(MallType.YuanBao);
        }
        public void OnShell(GameObject go)
        {
            Singleton<ShoppingMallController>.Instance.ShowNormalMallPanel(MallType.ZuanShi);
            Common.View.ClickMonitor.recordClick(Common.View.ClickMonitorType.ShoppingMall_ZuanShi);
        }

        public void OnGlod(GameObject go)
        {
            Singleton<ShoppingMallController>.Instance.ShowNormalMallPanel(MallType.Gold);
            Common.View.ClickMonitor.recordClick(Common.View.ClickMonitorType.ShoppingMall_JinBi);
        }

        /// <summary>
        /// The unused parameter lets the method serve as an event listener; Money1, Money2 and
        /// Money3 go to the gold, shell and YuanBao labels in that order.
        /// </summary>
        public void SetMoneyInfo(object a = null)
        {
            TextAddFunc.SetText(TextGlod, Singleton<UserInfo.UserInfoModel>.Instance.UserInfo.Money1.ToString());
            TextAddFunc.SetText(TextShell, Singleton<UserInfo.UserInfoModel>.Instance.UserInfo.Money2.ToString());
            TextAddFunc.SetText(TextYuanBao, Singleton<UserInfo.UserInfoModel>.Instance.UserInfo.Money3.ToString());
        }

        void OnDestroy()
        {
            SingletonMonoBehaviour<MessageCenter>.Instance.RemoveEventListener(eGameLogicEventType.UserInfoChange, SetMoneyInfo);
        }
    }
}
