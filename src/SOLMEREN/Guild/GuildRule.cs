/*
 * A rule-text popup kept as a static singleton. Show opens the panel through the UI manager if
 * none is open, then sets the label to a configured message with one fixed ID per RuleType. Both
 * the close button and the static Close clear the instance before closing the window, so the next
 * Show opens a new panel.
 */
using UnityEngine;

namespace SOLMEREN.Guild
{
    public class GuildRule : BasePanel
    {
        static GuildRule instance = null;
        public GameObject BtnClose;
        public UILabel Rule;
        // Use this for initialization
        void Start()
        {
            UIEventListener.Get(BtnClose).onClick = Close;
        }

        public static void Show(RuleType type)
        {
            if (instance == null)
            {
                instance = UIManager.GetInstance.PushPanel(UIPanelTypeEnum.GuildRule, true, true) as GuildRule;
            }
            GetOne().SetContent(type);
        }
        
        void SetContent(RuleType type)
        {
            switch (type)
            {
                case RuleType.guild:
                    Rule.text = Common.CfgModel.Instance.GetErrMsg(17001001);
                    break;
                case RuleType.task:
                    Rule.text = Common.CfgModel.Instance.GetErrMsg(17001003);
                    break;
                case RuleType.upLevel:
                    Rule.text = Common.CfgModel.Instance.GetErrMsg(17001002);
                    break; 
                case RuleType.mall:
                    Rule.text = Common.CfgModel.Instance.GetErrMsg(17001004);
                    break;
                case RuleType.safe:
                    Rule.text = Common.CfgModel.Instance.GetErrMsg(17001006);
                    break;
                // An unlisted type leaves the earlier text in place.
                default:
                    break;
            }
        }
        public static GuildRule GetOne()
        {
            return instance;
        }
        public static void Close()
        {
            // Does nothing when no panel is open.
            if (GetOne() != null)
            {
                GetOne().Close(null);
            }
        }
        private void Close(GameObject go)
        {
            instance = null;
            UIManager.GetInstance.CloseWin(this);
        }
    }
}
