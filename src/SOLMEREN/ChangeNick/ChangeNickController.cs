/*
 * Pushes the rename panel and keeps the reference so CancelPanel can close it. CancelPanel clears
 * the reference even when no panel is held, so the next Show pushes a fresh panel.
 */
namespace SOLMEREN.ChangeNick
{
    /// <summary>Opens the rename panel (rename item 40, UserInfoPanel / bag).</summary>
    public class ChangeNickController : Singleton<ChangeNickController>
    {
        ChangeNickPanel changeNickPanel;

        public void Show()
        {
            changeNickPanel = (ChangeNickPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.ChangeNickPanel, true, true);
        }

        public void CancelPanel()
        {
            if (changeNickPanel != null)
            {
                UIManager.GetInstance.CloseWin(changeNickPanel);
            }
            changeNickPanel = null;
        }
    }
}
