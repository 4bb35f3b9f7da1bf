/*
 * Shows a single picture as an activity and turns a click on it into a jump elsewhere in the game.
 * setContent starts loading the picture from the model's picUrl into the UITexture and binds the
 * texture and the default sprite to one click handler. The handler first rejects clicks when the
 * activity status is 0. It then switches on the model's picType. The mall targets open a mall
 * panel over the activities panel, and the other named targets close the activities panel before
 * going on. Refresh only hides the waiting text.
 */
using SOLMEREN.Bag;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using SOLMEREN.DouEBa;
using SOLMEREN.GameBuyu;
using SOLMEREN.Lib;
using SOLMEREN.Lobby;
using SOLMEREN.ShoppingMall;
using UnityEngine;

namespace SOLMEREN.Activity
{
    public class V6ZhiShengPanel : ActivityBasePanel
    {
        public UIPanel ActivityWindowPanel;
        public UISprite DefaultSprite;
        public UITexture V6ZhiShengImg;
        public UILabel WaitingText;
        public override void setContent()
        {
            // Loading runs as a coroutine on this panel, so the image appears once it finishes.
            StartCoroutine(FileUtil.LoadImage(V6ZhiShengModel.GetOne(activityId).picUrl, V6ZhiShengImg, false));
            // Both the loaded image and the default sprite go to the same handler.
            UIEventListener.Get(V6ZhiShengImg.gameObject).onClick = OnV6ZhiShengImgClick;
            UIEventListener.Get(DefaultSprite.gameObject).onClick = OnV6ZhiShengImgClick;
        }
        public override void Hide()
        {
            if (isShow == true)
            {
                isShow = false;

                ActivityWindowPanel.sortingOrder = 0;
                ActivityWindowPanel.depth = 0;
            }
        }

        public override void DoItemAim()
        {
            ActivityWindowPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
            // Both sortingOrder and depth sit two below the activities panel depth.
            ActivityWindowPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
        }

        #region ButtonEvent
        private void OnV6ZhiShengImgClick(GameObject go)
        {
            // Status 0 shows the activity-closed message and stops.
            if (V6ZhiShengModel.GetOne(activityId).GetActivityStatus() == 0)
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg((int)ErrorCodeEnum.ActivityClosed));
                return;
            }
            // Mall cases leave the activities panel open; the bag, game and event cases close it
            // first, and None or unknown values do nothing.
            switch (V6ZhiShengModel.GetOne(activityId).picType)
            {
                case GoWhere_Enum.None:
                    break;
                case GoWhere_Enum.Mall_Skin:
                    ShoppingMallController.Instance.ShowNormalMallPanel(MallType.CannonSkinBuy);
                    break;
                case GoWhere_Enum.Mall_Coin:
                    ShoppingMallController.Instance.ShowNormalMallPanel(MallType.Gold);
                    break;
                case GoWhere_Enum.Mall_ZuanShi:
                    ShoppingMallController.Instance.ShowNormalMallPanel(MallType.ZuanShi);
                    break;
                case GoWhere_Enum.Mall_YuanBao:
                    // Mall_YuanBao opens the same ZuanShi mall as Mall_ZuanShi.
                    ShoppingMallController.Instance.ShowNormalMallPanel(MallType.ZuanShi);
                    break;
                case GoWhere_Enum.Bag:
                    ActivityController.Instance.ActivitiesPanelInstance.OnClose(null);
                    BagController.Instance.ShowBag();
                    break;
                case GoWhere_Enum.FastGame:
                    // 关闭活动面板
                    ActivityController.Instance.ActivitiesPanelInstance.OnClose(null);
                    FastStart.StartGame();
                    break;
                case GoWhere_Enum.JingDianChang:
                    ActivityController.Instance.ActivitiesPanelInstance.OnClose(null);
                    LobbyController.Instance.OnJingdian(null);
                    break;
                case GoWhere_Enum.DaJiangSai:
                    ActivityController.Instance.ActivitiesPanelInstance.OnClose(null);
                    UIManager.GetInstance.PushPanel(UIPanelTypeEnum.DaJiangSaiPanel, true, false);
                    break;
                case GoWhere_Enum.JuLongChang:
                    ActivityController.Instance.ActivitiesPanelInstance.OnClose(null);
                    GamePuTongController.Instance.SendSelectGameSvr(7, false);
                    break;
                case GoWhere_Enum.DouEBa:
                    ActivityController.Instance.ActivitiesPanelInstance.OnClose(null);
                    // A DouEBa activity id of 0 shows the DouEBa error message instead of its
                    // panel.
                    if (ActivityBaseModel.Instance.GetIdByType((int)ActivitiesType.DouEBa) != 0)
                    {
                        DouEBaController.Instance.ShowDouEBaPanel();
                    }
                    else
                    {
                        MessageToast.Show(CfgModel.Instance.GetErrMsg((int)ErrorCodeEnum.DouEBaAllcate));
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion

        //消息响应之后刷新界面
        public override void Refresh()
        {
            // Refresh only hides the waiting text.
            WaitingText.gameObject.SetActive(false);
        }
    }
}
