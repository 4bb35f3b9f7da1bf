namespace SOLMEREN
{
    /// <summary>Game-server ids the lobby selects (SendSelectGameSvr); they are the GameType numbers.</summary>
    public enum AppId
    {
        JAVA_SHOULING = GameType.ShouLing,
        JAVA_SHENMI = GameType.ShenMi
    }
}
