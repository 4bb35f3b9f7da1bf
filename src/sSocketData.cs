/*
 * Carries a socket message's length, ids, tag, command type and byte payload.
 */
using Msg;

[System.Serializable]
public struct sSocketData
{
    public int dataLength;  
    public int userId;
    public ulong sessionId;
    public uint reqId;   
    public uint repId;   
    public uint tag;       
    public PCK cmdType; 
    public byte[] _data;
}
