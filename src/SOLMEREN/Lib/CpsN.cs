namespace SOLMEREN.Lib
{
    /// <summary>Channel (cps) ids that the code tests by name.</summary>
    public class CpsN
    {
        public const int vivo = 13;
    }
}
