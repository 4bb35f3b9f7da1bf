/*
 * Three explicitly numbered rule kinds, valued 0, 1 and 2.
 */
using UnityEngine;



namespace SOLMEREN.RuleExplain
{
public enum RuleExplainType
{
    RankRule = 0, DaJiangSai = 1, JinBiSai = 2
}
}
