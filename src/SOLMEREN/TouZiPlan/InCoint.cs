namespace SOLMEREN.TouZiPlan
{
    /// <summary>Reward item ids in a multiple-investment RewardList ("1:gold|2:diamond"), as TouZiPlanPanel reads them.</summary>
    public enum InCoint
    {
        golderType = 1,
        diamondType = 2
    }
}
