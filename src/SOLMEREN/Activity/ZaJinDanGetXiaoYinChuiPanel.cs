/*
 * Pops up a second panel over ZaJinDanPanel where the player claims silver or gold hammers or goes
 * to recharge. Show pushes the panel through UIManager, records it as the parent panel's
 * CurrentSecondPanel, and stores the activity id. It then calls SetInfo, which sets the model that
 * every button handler reads. The buttons check the activity status and then either go through
 * ShowFcmMessageBox to model.UserOperation or open the gold mall. OnClose clears both the parent's
 * reference and the static instance before closing the window.
 */
using SOLMEREN.Common.View;
using SOLMEREN.ShoppingMall;
using SOLMEREN.Lib;
using SOLMEREN.UserInfo;
using UnityEngine;
using GalveDor;
using Transform = UnityEngine.Transform;
using SOLMEREN.Common;

namespace SOLMEREN.Activity
{
    public class ZaJinDanGetXiaoYinChuiPanel : ActivitySecondBasePanel
    {
        /// <summary>
        /// Set by Show and cleared by OnClose.
        /// </summary>
        public static ZaJinDanGetXiaoYinChuiPanel instance = null;

        private int activityId;

        public GameObject CloseBtn;
        public Transform CanGetNums;
        public UISprite costItem1;
        public UISprite costItem2;
        public UILabel userCanGetItem1;
        public UILabel userCanGetItem2;
        public GameObject silverBtnGet;
        public GameObject silverBtnGray;
        public GameObject goldBtnGet;
        public GameObject goldBtnCharge;
        public UILabel chargeRMBText;

        /// <summary>
        /// Assigned only in SetInfo, so the button handlers need SetInfo to have run first.
        /// </summary>
        private ZaJinDanModel model;

        /// <summary>
        /// Handlers are rebound on every enable; assigning onClick replaces the old handler, so
        /// repeat enables do not stack handlers.
        /// </summary>
        void OnEnable()
        {
            UIEventListener.Get(CloseBtn).onClick = OnClose;
            UIEventListener.Get(silverBtnGet).onClick = GetSilver;
            UIEventListener.Get(goldBtnGet).onClick = GetGold;
            UIEventListener.Get(goldBtnCharge).onClick = Charge;
        }

        /// <summary>
        /// 获取小银锤子
        /// </summary>
        /// <param name="Btn"></param>
        public void GetSilver(GameObject Btn)
        {
            if (model.GetActivityStatus() == 0)
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg((int)ErrorCodeEnum.ActivityClosed));
                return;
            }
            // The claim is sent only through this callback.
            UserInfoController.Instance.ShowFcmMessageBox(UserOperation_GetSilver);
        }

        public void UserOperation_GetSilver(GameObject o)
        {
            // Silver uses the GetChuiZi operation with cost2ItemId, while gold uses
            // GetHuangJinChui with cost1ItemId.
            model.UserOperation((int)ZaJinDanOptType.GetChuiZi, model.cost2ItemId.ToString());
        }

        public void GetGold(GameObject Btn)
        {
            if (model.GetActivityStatus() == 0)
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg((int)ErrorCodeEnum.ActivityClosed));
                return;
            }
            UserInfoController.Instance.ShowFcmMessageBox(UserOperation_GetGold);
        }

        public void UserOperation_GetGold(GameObject o)
        {
            model.UserOperation((int)ZaJinDanOptType.GetHuangJinChui, model.cost1ItemId.ToString());
        }

        /// <summary>
        /// 充值
        /// </summary>
        /// <param name="Btn"></param>
        public void Charge(GameObject Btn)
        {
            if (model.GetActivityStatus() == 0)
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg((int)ErrorCodeEnum.ActivityClosed));
                return;
            }
            // Recharge opens the gold mall without closing this popup.
            ShoppingMallController.Instance.ShowNormalMallPanel(MallType.Gold);
        }

        public override void OnClose(GameObject Btn)
        {
            // The cast needs the child panel for this activity to be a ZaJinDanPanel.
            var m = (ZaJinDanPanel)ActivityController.Instance.GetChildActivityPanel(activityId);
            m.CurrentSecondPanel = null;
            instance = null;
            UIManager.GetInstance.CloseWin(this);
        }

        public static void Show(int id)
        {
            instance = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.ZaJinDan_GetChuiZiPanel) as ZaJinDanGetXiaoYinChuiPanel;
            var m = (ZaJinDanPanel)ActivityController.Instance.GetChildActivityPanel(id);
            m.CurrentSecondPanel = instance;
            // The id must be set before SetInfo, since SetInfo ignores any id that differs from
            // this field.
            instance.activityId = id;
            instance.SetInfo(id);
        }

        /// <summary>
        /// setinfo
        /// </summary>
        /// <param name="acId"></param>
        public void SetInfo(int acId)
        {
            // A call for another activity id changes nothing.
            if (activityId != acId)
                return;
            model = ZaJinDanModel.GetOne(activityId);

            int goldget = model.userInfo.goldNum;
            int silverget = model.userInfo.silverNum;

            // chargeRMB is cast to long for ToWan formatting, and its label is then made visible.
            TextAddFunc.SetText(chargeRMBText, NumberUtil.ToWan((long)model.userInfo.chargeRMB));
            chargeRMBText.gameObject.SetActive(true);

            SetItemSpriteAndNum(model, goldget, silverget);
            SetBtnStateShow(goldget, silverget);
            SetVipLevelGetSileverNum();
        }

        /// <summary>
        /// 获取物品Sprite并设置数值
        /// </summary>
        /// <param name="model"></param>
        /// <param name="goldGetNum"></param>
        /// <param name="silverGetNum"></param>
        public void SetItemSpriteAndNum(ZaJinDanModel model, int goldGetNum, int silverGetNum)
        {
            // Slot 1 shows cost1's icon with the gold count and slot 2 shows cost2's icon with the
            // silver count.
            costItem1.spriteName = CfgModel.Instance.GetCfgItem(model.cost1ItemId).PicID.ToString();
            costItem2.spriteName = CfgModel.Instance.GetCfgItem(model.cost2ItemId).PicID.ToString();
            TextAddFunc.SetText(userCanGetItem1, NumberUtil.ToWan(goldGetNum));
            TextAddFunc.SetText(userCanGetItem2, NumberUtil.ToWan(silverGetNum));
        }

        /// <summary>
        /// 设置按钮可见性
        /// </summary>
        /// <param name="goldGetNum"></param>
        /// <param name="silverGetNum"></param>
        public void SetBtnStateShow(int goldGetNum, int silverGetNum)
        {
            // A gold count of 0 or less swaps the get button for the recharge button; silver swaps
            // to the gray button instead.
            if (goldGetNum > 0)
            {
                goldBtnGet.SetActive(true);
                goldBtnCharge.SetActive(false);
            }
            else
            {
                goldBtnGet.SetActive(false);
                goldBtnCharge.SetActive(true);
            }
            if (silverGetNum > 0)
            {
                silverBtnGet.SetActive(true);
                silverBtnGray.SetActive(false);
            }
            else
            {
                silverBtnGet.SetActive(false);
                silverBtnGray.SetActive(true);
            }
        }
        public void SetVipLevelGetSileverNum()
        {
            var vipGetNum = ZaJinDanModel.GetOne(activityId).dicVipGetNum;
            int vipLv = 1;
            int vipGetNumCount = vipGetNum.Count;
            // Child n, counting from 1, shows vipGetNum[n - 1], the entry for VIP level n; with 10
            // children and 8 entries, the last two children are left as they were.
            foreach (Transform child in CanGetNums)
            {
                if (vipLv > vipGetNumCount)
                {
                    break;
                }
                var numLabel = child.Find("Label");
                TextAddFunc.SetText(numLabel.GetComponent<UILabel>(), vipGetNum[vipLv - 1].ToString());
                numLabel.gameObject.SetActive(true);
                vipLv += 1;
            }
        }
    }
}
