namespace SOLMEREN.HappyPlayBuyBags
{
    /// <summary>Cfg_Item.ItemType values the gift rows treat specially.</summary>
    public enum ItemType
    {
        /// <summary>Time-limited item (a cannon skin, type 200): its count is hours, shown in days (SeaGoldActivityItem treats 200 the same way).</summary>
        LifeCost = 200
    }
}
