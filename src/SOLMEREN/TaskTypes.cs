namespace SOLMEREN
{
    /// <summary>State of a daily or weekly task in DailyTaskGetListRep.</summary>
    public enum TaskStatus
    {
        inProgress = 0,
        canreward = 1,
        rewarded = 2
    }

    /// <summary>State of a task's or an activity tier's reward (same values as TaskStatus).</summary>
    public enum TaskReward
    {
        noReward = 0,
        canReward = 1,
        rewarded = 2
    }
}
