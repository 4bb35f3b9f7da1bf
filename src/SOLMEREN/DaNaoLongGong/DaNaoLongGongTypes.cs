/*
 * Two enums and a mutable record of four ints, with no behavior.
 */
namespace SOLMEREN.DaNaoLongGong
{
    public enum HeroicSkills
    {
        lijing = 1,
        nezha = 2,
        dasheng = 3
    }

    public struct RemoveInfo
    {
        public int SkillGridStartIndex;

        public int SkillID;

        public int Num;

        public int SourceSkillListStartIndex;
    }

    /// <summary>
    /// Same simple name as BaoShiMiCheng.ResultType, so a file importing both namespaces must
    /// qualify it; values 1 to 3 match, but 0 is named differently.
    /// </summary>
    public enum ResultType
    {
        BeiLv = 0,
        Piaoliang = 1,
        WaWoo = 2,
        TaiBangLe = 3
    }
}
