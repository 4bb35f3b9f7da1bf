using Demo.Common.Network;

using System.Runtime.InteropServices;

/// <summary>
/// 玩家邮件数据模型
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
public struct SMailInfo
{
    /// <summary>
    /// 邮件id
    /// </summary>
    public int MailID;
    /// <summary>
    /// 玩家id,自己的时候为临时数据，请求详细数据不发送给服务器
    /// </summary>
    public int UserID;
    /// <summary>
    /// 邮件来源信息
    /// </summary>
    public SFriendInfo fromInfo;
    /// <summary>
    /// 邮件类型， 系统邮件为-1、好友请求、回复邮件为0、好友聊天为1
    /// </summary>
    public E_MaillType MsgType;
    /// <summary>
    /// 邮件创建时间
    /// </summary>
    public long timestamp;
    /// <summary>
    /// 是否已读，已读为1否则为0
    /// </summary>
    public int m_bIsRead;
    /// <summary>
    /// 邮件是否有效，无效为0有效为1 (基本无用)
    /// </summary>
    public int m_Isvalid;
    /// <summary>
    /// 邮件内容（根据类型不同存储jsonString）
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 100)]
    public string strInfo;
}
