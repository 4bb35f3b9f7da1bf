// Stands in for the game server: one client connection, its frames and the request table.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using Msg;

/// <summary>
/// A frame is a 32-byte little-endian head (int dataLength = body bytes, int userId, ulong sessionId,
/// uint reqId, uint repId, uint tag, int cmd) and the protobuf body, as SocketManager writes it.
/// </summary>
partial class Session
{
    static readonly object Lock = new object();
    static readonly Dictionary<PCK, Action<Session, byte[]>> table = new Dictionary<PCK, Action<Session, byte[]>>();
    static readonly List<Session> all = new List<Session>();

    readonly TcpClient client;
    readonly Stream stream;
    uint reqId;
    public Account Acc;

    public Session(TcpClient c)
    {
        client = c;
        stream = c.GetStream();
    }

    static readonly HashSet<PCK> open = new HashSet<PCK> { PCK.GetLoginConfigReqId, PCK.LoginReqId, PCK.RegReqId, PCK.SendPhoneCodeReqId };

    static Session()
    {
        Accounts();
        Items();
        Fishing();
        Rewards();
        Social();
        Races();
        WorldBoss();
        Activities();
        Guilds();
        SmallGames();
        Towers();
        Packs();
    }

    static void On(PCK id, Action<Session, byte[]> handler)
    {
        table[id] = handler;
    }

    /// <summary>
    /// A reply with Tag 1 and MsgId ok when err is 0, else Tag 0 and MsgId err (ids of the config's error table).
    /// </summary>
    static T Res<T>(int err, string param = null, int ok = 0) where T : IMessage, new()
    {
        T m = new T();
        foreach (FieldDescriptor f in m.Descriptor.Fields.InFieldNumberOrder())
        {
            if (f.Name == "Tag")
            {
                f.Accessor.SetValue(m, err == 0 ? 1 : 0);
            }
            else if (f.Name == "MsgId" || f.Name == "MsgID")
            {
                f.Accessor.SetValue(m, err == 0 ? ok : err);
            }
            else if (f.Name == "MsgParam" && param != null)
            {
                f.Accessor.SetValue(m, param);
            }
        }
        return m;
    }

    public void Run()
    {
        lock (Lock)
        {
            all.Add(this);
        }
        try
        {
            BinaryReader r = new BinaryReader(stream);
            while (true)
            {
                int length = r.ReadInt32();
                int userId = r.ReadInt32();
                ulong sessionId = r.ReadUInt64();
                reqId = r.ReadUInt32();
                r.ReadUInt32();
                r.ReadUInt32();
                PCK cmd = (PCK)r.ReadInt32();
                byte[] body = r.ReadBytes(length);
                lock (Lock)
                {
                    if (Acc == null && userId != 0)
                    {
                        Acc = Account.BySession(userId, sessionId);
                    }
                    if (table.TryGetValue(cmd, out Action<Session, byte[]> h) && (Acc != null || open.Contains(cmd)))
                    {
                        try
                        {
                            h(this, body);
                        }
                        catch (Exception e) when (!(e is IOException))
                        {
                            Console.WriteLine(cmd + ": " + e.Message);
                        }
                    }
                    else
                    {
                        Console.WriteLine("not answered: " + cmd);
                    }
                }
            }
        }
        catch (Exception e) when (e is IOException || e is EndOfStreamException || e is ObjectDisposedException)
        {
        }
        lock (Lock)
        {
            all.Remove(this);
            Leave();
        }
        client.Close();
    }

    public void Send(PCK cmd, IMessage msg = null)
    {
        byte[] body = msg == null ? new byte[0] : msg.ToByteArray();
        MemoryStream ms = new MemoryStream();
        BinaryWriter w = new BinaryWriter(ms);
        w.Write(body.Length);
        w.Write(Acc == null ? 0 : Acc.Id);
        w.Write(Acc == null ? 0UL : Acc.SessionId);
        w.Write(0u);
        w.Write(reqId);
        w.Write(0u);
        w.Write((int)cmd);
        w.Write(body);
        try
        {
            stream.Write(ms.GetBuffer(), 0, (int)ms.Length);
        }
        catch (IOException)
        {
        }
    }
}
