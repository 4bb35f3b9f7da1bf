using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Google.Protobuf;
using Msg;
using SOLMEREN.Lib;

/// <summary>
/// A second player: its own connection to the server stand-in, logged in as a new guest, that
/// sends requests as the game client does (the frame head of SocketManager) and keeps the replies.
/// </summary>
public sealed class Peer : IDisposable
{
    readonly TcpClient tcp = new TcpClient("127.0.0.1", Define.Port);
    readonly List<(PCK cmd, byte[] body)> got = new List<(PCK, byte[])>();
    public readonly int Id;
    public readonly string Nick;

    public Peer()
    {
        new Thread(Read) { IsBackground = true }.Start();
        string name = "peer" + Guid.NewGuid().ToString("N").Substring(0, 8);
        Send(PCK.LoginReqId, new LoginReq { Type = 1, UserName = name, Password = name });
        LoginRep rep = Wait<LoginRep>(PCK.LoginRepId);
        Id = rep.UserId;
        Nick = rep.Nick;
    }

    public void Send(PCK cmd, IMessage msg)
    {
        byte[] body = msg.ToByteArray();
        BinaryWriter w = new BinaryWriter(tcp.GetStream());
        w.Write(body.Length);
        w.Write(0);
        w.Write(0UL);
        w.Write(0u);
        w.Write(0u);
        w.Write(0u);
        w.Write((int)cmd);
        w.Write(body);
    }

    /// <summary>Runs game frames (or, with frames false, none) until a reply of that id came that matches, and takes it.</summary>
    public T Wait<T>(PCK cmd, Func<T, bool> match = null, bool frames = true) where T : IMessage<T>, new()
    {
        MessageParser<T> parser = new MessageParser<T>(() => new T());
        T found = default(T);
        Func<bool> took = () =>
        {
            lock (got)
            {
                int i = got.FindIndex(g => g.cmd == cmd && (match == null || match(parser.ParseFrom(g.body))));
                if (i >= 0)
                {
                    found = parser.ParseFrom(got[i].body);
                    got.RemoveAt(i);
                }
                return i >= 0;
            }
        };
        if (frames)
        {
            GameFixture.Until(took);
        }
        else
        {
            SpinWait.SpinUntil(took, 20000);
        }
        return found;
    }

    void Read()
    {
        try
        {
            BinaryReader r = new BinaryReader(tcp.GetStream());
            while (true)
            {
                int length = r.ReadInt32();
                r.ReadBytes(24);
                PCK cmd = (PCK)r.ReadInt32();
                byte[] body = r.ReadBytes(length);
                lock (got)
                {
                    got.Add((cmd, body));
                }
            }
        }
        catch (Exception)
        {
        }
    }

    public void Dispose()
    {
        tcp.Close();
    }
}
