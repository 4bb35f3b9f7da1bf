/*
 * Opens the title panel and keeps a reference to it so network replies can refresh it. Show pushes
 * the panel and switches it to the permanent tab through OnForever. refresh re-renders only while
 * that reference is set, and CancelPanel, called from the panel's OnExit, clears it, so later
 * refreshes do nothing.
 */
namespace SOLMEREN.UserTitle
{
    using UnityEngine;
    public class UserTitleController : Singleton<UserTitleController>
    {
        UserTitlePlane userTitlePlane;
		public UserTitleController()
        {	
		}
        #region 外部方法

		public void Show()
		{	
            userTitlePlane = (UserTitlePlane)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.UserTitle, true, true);
			SetUI();
		}

        public void CancelPanel()
        {
            userTitlePlane = null;
        }

        #endregion
		
        #region 内部方法

        void SetUI()
        {
            if (null != userTitlePlane)
            {
                userTitlePlane.OnForever(null);
            }
        }

        public void refresh()
        {
            if (null != userTitlePlane)
            {
                userTitlePlane.SetInfo();
            }
        }

        #endregion
    }
}
