using UnityEngine;

//"自动匹配vip玩家对象 0：新用户 1：首次登陆老用户 2：炮倍提升1000倍 3，vip等级提升
public enum YYLobbyType
{
    /// <summary>
    /// The values follow the header comment's 0 to 3 mapping in order: newPlayer 0, login 1, paobei
    /// 2, yyLevel 3. Reordering changes that mapping.
    /// </summary>
    newPlayer,
    login,
    paobei,
    yyLevel
}
