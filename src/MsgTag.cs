/// <summary>Tag of a reply: 1 means the request succeeded.</summary>
public enum MsgTag
{
    success = 1
}

/// <summary>Error table ids (CfgModel.GetErrMsg) named in code.</summary>
public enum ErrorCode
{
    EE_MALL_BUY_NOT_ENOUGH_MONEY = 10000210
}
