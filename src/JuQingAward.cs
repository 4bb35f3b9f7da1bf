/// <summary>A story-mode star reward: the stars it needs and the item it gives.</summary>
public struct JuQingAward
{
    public int NeedStarNum;
    public int ItemID;
}
