/// <summary>How a cannon fires: normally, in frenzy, or locked on a fish.</summary>
public enum FireType
{
    PuTong,
    KuangBao,
    SuoDing
}
