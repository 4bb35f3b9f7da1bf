/*
 * Four lobby kinds, numbered 1 to 4 in declared order.
 */
using SOLMEREN.Common;
using SOLMEREN.YY;
using UnityEngine;
namespace SOLMEREN.YY
{
    public enum YYLobbyType
    {
        newPlayer = 1,
        login,//废弃
        paobei,//炮倍
        yyLevel,//语音等级
    }
}
