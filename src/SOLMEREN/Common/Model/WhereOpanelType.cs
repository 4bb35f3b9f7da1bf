namespace SOLMEREN.Common.Model
{
    /// <summary>Lobby pop-ups shown once a day; the value is their PlayerPrefs key.</summary>
    public enum WhereOpanelType
    {
        DownLoadActivityPanel = 1,
        ReceiedActivityPanel = 2,
        FirstBuySpeciallPanel = 3,
        HappyPlayBuyBagsPanel = 4
    }
}
