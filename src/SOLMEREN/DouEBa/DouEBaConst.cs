namespace SOLMEREN.DouEBa
{
    public class DouEBaConst
    {
        /// <summary>DouEBa operations sent with ActivityNet.Send_Activity_UserOperation.</summary>
        public enum Index
        {
            HIT = 1,
            BOMBTIMURA = 2,
            COUNTINFO = 5,
            RECORDS = 6,
            USERINFO = 7,
            DUIHUAN = 9
        }

        /// <summary>What hit the target: the small hammer (hit) or the big one (bomb).</summary>
        public enum HiteItem
        {
            XIAO_CHUI = 1,
            WANG_DA_CHUI = 2
        }
    }

    /// <summary>The activity type whose id the QuanTao task operations go to.</summary>
    public class DouEBaPanelType
    {
        public const int QuanTao = (int)SOLMEREN.Activity.ActivitiesType.DouEBa;
    }

    public class Const
    {
        public class Item
        {
            /// <summary>DouEBa points (UserInfoModel.Money12).</summary>
            public const int JIFEN = 12;
        }
    }
}
