/*
 * Singleton holding an icon flag, remaining seconds, a deadline and a reward string, with no logic
 * of its own.
 */
using System;

public class FirstCharge7DayData : DevelopEngine.MonoSingleton<FirstCharge7DayData>
{
    public bool isShowIcon;
    public int remainSecTime;
    public DateTime DaFanLiBuyDeadLineTime;
    public string reward;
}
