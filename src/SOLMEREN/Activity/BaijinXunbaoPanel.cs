/*
 * Activity panel that shows an image loaded from the activity's picUrl, with a default sprite
 * behind it. Clicking either the image or the sprite opens the gold mall, or shows a toast when
 * the activity status is 0. While shown, its window panel sits two below ActivitiesPanelDepth, and
 * Hide resets it to 0.
 */
using UnityEngine;
using SOLMEREN.Common;
using SOLMEREN.Common.View;
using GalveDor;
using SOLMEREN.ShoppingMall;

namespace SOLMEREN.Activity
{
    /// <summary>
    /// 捕鱼DJ界面
    /// </summary>
    public class BaiJinXunBaoPanel : ActivityBasePanel
    {
        public override void setContent()
        {
            // The image loads in a coroutine, so it appears later than the rest of the panel; the
            // click handlers are attached at once.
            StartCoroutine(SOLMEREN.Lib.FileUtil.LoadImage(BaiJinXunBaoModel.GetOne(activityId).picUrl, BaiJinXunBaoTexture));
            UIEventListener.Get(BaiJinXunBaoTexture.gameObject).onClick = OnBaiJinXunBaoImgClick;
            UIEventListener.Get(DefaultSprite.gameObject).onClick = OnBaiJinXunBaoImgClick;
        }

        public UIPanel ActivityWindowPanel;

        public UISprite DefaultSprite;
        public UITexture BaiJinXunBaoTexture;

        public UILabel WaitingText;

        public override void Hide()
        {
            if (isShow)
            {
                isShow = false;
                ActivityWindowPanel.sortingOrder = 0;
                ActivityWindowPanel.depth = 0;
            }
        }

        /// <summary>
        /// Runs on every Init, so the depth is restored each time the panel is shown again after
        /// Hide has zeroed it.
        /// </summary>
        public override void DoItemAim()
        {
            ActivityWindowPanel.sortingOrder = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
            ActivityWindowPanel.depth = Singleton<ActivityController>.Instance.ActivitiesPanelDepth - 2;
        }

        private void OnBaiJinXunBaoImgClick(GameObject go)
        {
            if (BaiJinXunBaoModel.GetOne(activityId).GetActivityStatus() == 0) //活动未开启
            {
                MessageToast.Show(CfgModel.Instance.GetErrMsg(16000010), MessageToast.speed.normal);
            }
            else
            {
                Singleton<ShoppingMallController>.Instance.ShowNormalMallPanel(MallType.Gold);
            }
        }

        /// <summary>
        /// Refresh only hides the waiting text; the image itself is loaded in setContent.
        /// </summary>
        public override void Refresh()
        {
            this.WaitingText.gameObject.SetActive(false);
        }
    }
}
