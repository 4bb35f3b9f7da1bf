namespace SOLMEREN.Lib
{
    /// <summary>Name of the language table YLanguage loads from Resources/Language/; the game ships in Simplified Chinese.</summary>
    public static class LanguageSetting
    {
        public static string Language = "zh-CN";
    }
}
