/*
 * Adds numeric constants to the partial MessageBox class in separate nested groups. YES_NO,
 * Confirm, CLOSE_BTN_SHOW, LayoutType.ConfirmCancel and problem all equal 3, and YES and Conform
 * both equal 2, so a bare int cannot tell which group it came from.
 */
namespace Demo.Common.View
{
    public partial class MessageBox
    {
        public class type
        {
            public const int YES = 2;
            public const int YES_NO = 3;
        }

        public class BrnType
        {
            public const int Conform = 2;
        }

        public class otherType
        {
            public const int Confirm = 3;
        }

        public class SHOW_MODE
        {
            public const int CLOSE_BTN_SHOW = 3;
        }

        public enum LayoutType
        {
            ConfirmCancel = 3
        }

        public class ImageStyle
        {
            public const int problem = 3;
        }
    }
}
