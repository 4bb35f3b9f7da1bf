/*
 * Opens the settings panel through UIManager and keeps the returned instance so CancelPanel can
 * destroy it and clear the reference.
 */
using Demo.Common.Network;

namespace SOLMEREN.Set
{
    public class SetController : Singleton<SetController>
    {
        private SetPanel Setpanel;

        public void Show()
        {
            Setpanel = (SetPanel)UIManager.GetInstance.PushPanel(UIPanelTypeEnum.SetPanel, true, false);
        }

        public void CancelPanel()
        {
            // Needs a prior Show; Setpanel is null before that and after a cancel.
            UnityEngine.Object.Destroy(Setpanel.gameObject);
            Setpanel = null;
        }
    }
}
