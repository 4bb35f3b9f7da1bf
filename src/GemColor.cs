/// <summary>Gem kinds of the gem city board (BaoShiMiChengModel.GewRowList values).</summary>
public enum GemColor
{
    green = 1,
    blue,
    yellow,
    red,
    purple
}
