/*
 * Opens and tracks the bag-purchase panel and decides whether its red dot shows. Show pushes the
 * panel through UIManager, draws it, then runs JudgeShowTime, which sets the first missing
 * per-user storage flag and posts the red-dot status. The network callback calls RefreshShow,
 * which redraws only while a panel reference is held. CancleHappyPlayBuyBagsPanel destroys the
 * panel and drops that reference.
 */
using System;
using SOLMEREN.Lib;
using UnityEngine;

namespace SOLMEREN.HappyPlayBuyBags
{
    public class HappyPlayBuyBagsController : Singleton<HappyPlayBuyBagsController>
    {
        private HappyPlayBuyBagsPanel happyPlayBuyBagsPanel;

        public void Show()
        {
            happyPlayBuyBagsPanel = (HappyPlayBuyBagsPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.HappyPlayBuyBagsPanel, true, false);
            happyPlayBuyBagsPanel.Show();
            JudgeShowTime();
        }

        public void CancleHappyPlayBuyBagsPanel()
        {
            // Called from the panel's OnClose after UIManager closes it; the reference is cleared
            // so a later RefreshShow skips the destroyed panel.
            GameObject.Destroy(happyPlayBuyBagsPanel.gameObject);
            happyPlayBuyBagsPanel = null;
        }

        public void RefreshShow()
        {
            if(happyPlayBuyBagsPanel != null)
            {
                happyPlayBuyBagsPanel.Show();
            }
        }
            
        /// <summary>
        /// 判断是否还能弹出欢乐背包界面
        /// </summary>
        private void JudgeShowTime()
        {
            //判断默认值
            if(YStorage.HasKey("happyBuyRedDot1" + Singleton<UserInfo.UserInfoModel>.Instance.Id) == false)
            {
                // Each Show sets at most one flag: the first opening writes flag 1, the second
                // writes flag 2, and later openings write nothing.
                YStorage.SetInt("happyBuyRedDot1" + Singleton<UserInfo.UserInfoModel>.Instance.Id, 1);
            }
            else if(YStorage.HasKey("happyBuyRedDot2" + Singleton<UserInfo.UserInfoModel>.Instance.Id) == false)
            {
                YStorage.SetInt("happyBuyRedDot2" + Singleton<UserInfo.UserInfoModel>.Instance.Id, 1);
            }

            // Evaluated after the flag write. After the first opening flag 2 is still missing, so
            // 1 is posted if fewer than three goods are bought; after the second opening 0 is
            // posted.
            SingletonMonoBehaviour<MessageCenter>.Instance.PostEvent(eGameLogicEventType.PlayGiftRedDotStatusChange, IsShowRedDot() ? 1 : 0);
        }

        public bool IsShowRedDot()
        {
            bool result = false;
            // With three or more purchased ids the dot is off whatever the flags say.
            if(Singleton<HappyPlayBuyBagsModel>.Instance.GetAlreadyBuyGoodsIds().Count < 3)
            {
                if(YStorage.HasKey("happyBuyRedDot1" + Singleton<UserInfo.UserInfoModel>.Instance.Id) == false 
                    || YStorage.HasKey("happyBuyRedDot2" + Singleton<UserInfo.UserInfoModel>.Instance.Id) == false)
                {
                    result = true;
                }
            }
            return result;
        }
    }    
}
