namespace SOLMEREN.Activity
{
    public class ActivityConst
    {
        public class Type
        {
            public const int DOU_E_BA = (int)ActivitiesType.DouEBa;
        }
    }

    public class ActivityBaseController
    {
        public enum UserOperationIndex
        {
            SUBMITINFO = 8
        }
    }

    /// <summary>ZaJinDan operations 3/4 (ZaJinDanModel shows their rewards in the generic gift popup; 1/2/5 are the smashes).</summary>
    public enum ZaJinDanOptType
    {
        GetChuiZi = 3,
        GetHuangJinChui = 4
    }

    /// <summary>DouEBa exchanges of phone credit and of posted goods.</summary>
    public class ActivityOperateType
    {
        public const int OperateTypeHuafei = 10;
        public const int OperateTypeBaoyou = 10;
    }
}

namespace SOLMEREN.Activity
{
    /// <summary>Error table ids (CfgModel.GetErrMsg) the activity panels show.</summary>
    public enum ErrorCodeEnum
    {
        ActivityClosed = 16000010,
        DouEBaAllcate = 16000011
    }
}

namespace SOLMEREN.ExchangeGift
{
    /// <summary>Mall type of the exchange goods that pay out gold (bought directly).</summary>
    public enum GoodsType
    {
        Money = SOLMEREN.Common.Cfg_Mall_Type.Mall_Duihuan_Type
    }
}

namespace SOLMEREN.Common
{
    /// <summary>Cfg_Mall.MallType of exchange goods bought directly (virtual goods, MallType.XuNiDaoJu); other exchange goods open the info panel.</summary>
    public enum Cfg_Mall_Type
    {
        Mall_Duihuan_Type = 13
    }
}

namespace SOLMEREN.ShoppingMall
{
    /// <summary>Cfg_Mall.DoubleGold: 1 when the goods give double gold.</summary>
    public enum DoubleGold
    {
        Avaliable = 1
    }
}
