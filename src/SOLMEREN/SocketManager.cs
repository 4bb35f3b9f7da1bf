/*
 * Makes SocketManager usable by its short name in every file. One shared instance frames each
 * outgoing protobuf message with the 32-byte head and writes it under a lock. A connection is
 * opened on the first send or on _ReConnect, and a background thread per connection reads frames
 * and hands them to MessageCenter.AddFrame. A failed send closes the connection, so the next send
 * connects again. userId and sessionId start at 0 after InitHead and are taken from any received
 * head with a non-zero userId.
 */
global using SocketManager = SOLMEREN.SocketManager;
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Google.Protobuf;
using Msg;
using SOLMEREN.Lib;
using UnityEngine;

namespace SOLMEREN
{
    /// <summary>
    /// The game connection over TCP to Define.IP:Define.Port. A frame is a 32-byte little-endian
    /// head after sSocketData (int dataLength = body bytes, int userId, ulong sessionId, uint reqId,
    /// uint repId, uint tag, int cmdType) followed by the protobuf body.
    /// </summary>
    public partial class SocketManager
    {
        public static readonly SocketManager Instance = new SocketManager();

        private TcpClient client;
        private int userId;
        private ulong sessionId;
        private uint reqId;

        partial void OnSend(PCK cmd);

        public static T ProtoBuf_Deserialize<T>(byte[] data) where T : IMessage<T>, new()
        {
            return new MessageParser<T>(() => new T()).ParseFrom(data);
        }

        public int GetUserId()
        {
            return userId;
        }

        public void InitHead()
        {
            userId = 0;
            sessionId = 0;
            reqId = 0;
        }

        public void SendMsg(PCK cmd)
        {
            SendMsg(cmd, null);
        }

        public void SendMsg(PCK cmd, IMessage message)
        {
            // A null message gives an empty body, so dataLength is 0 and only the head is sent.
            byte[] body = message == null ? new byte[0] : message.ToByteArray();
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(body.Length);
            w.Write(userId);
            w.Write(sessionId);
            // The counter is incremented before it is written, so the first request after InitHead
            // carries 1.
            w.Write(++reqId);
            // repId and tag are always 0 on outgoing frames.
            w.Write(0u);
            w.Write(0u);
            w.Write((int)cmd);
            w.Write(body);
            try
            {
                // The lock is the same one Close and the receive thread's cleanup take, so the
                // client field is not swapped during a write.
                lock (this)
                {
                    if (client == null)
                    {
                        Connect();
                    }
                    // GetBuffer can be longer than the data written, so only ms.Length bytes are
                    // sent.
                    client.GetStream().Write(ms.GetBuffer(), 0, (int)ms.Length);
                }
                OnSend(cmd);
            }
            catch (Exception e)
            {
                Debug.LogError("SendMsg " + cmd + ": " + e.Message);
                // After a failure the client is dropped, so the next SendMsg opens a new
                // connection.
                Close();
            }
        }

        public void Close()
        {
            lock (this)
            {
                if (client != null)
                {
                    client.Close();
                    client = null;
                }
            }
        }

        public void _ReConnect()
        {
            Close();
            try
            {
                lock (this)
                {
                    Connect();
                }
            }
            catch (Exception e)
            {
                Debug.LogError("ReConnect: " + e.Message);
            }
        }

        private void Connect()
        {
            TcpClient c = new TcpClient();
            c.Connect(Define.IP, Define.Port);
            // client is set only after Connect succeeds, so a failed connect leaves it null.
            client = c;
            // Each connection gets its own background reader thread, which receives that TcpClient
            // as its argument.
            new Thread(() => Receive(c)) { IsBackground = true }.Start();
        }

        private void Receive(TcpClient c)
        {
            try
            {
                BinaryReader r = new BinaryReader(c.GetStream());
                while (true)
                {
                    sSocketData d = new sSocketData();
                    d.dataLength = r.ReadInt32();
                    d.userId = r.ReadInt32();
                    d.sessionId = r.ReadUInt64();
                    d.reqId = r.ReadUInt32();
                    d.repId = r.ReadUInt32();
                    d.tag = r.ReadUInt32();
                    d.cmdType = (PCK)r.ReadInt32();
                    // ReadBytes returns fewer bytes at the end of the stream, so a short body ends
                    // the loop.
                    d._data = r.ReadBytes(d.dataLength);
                    if (d._data.Length < d.dataLength)
                    {
                        break;
                    }
                    if (d.userId != 0)
                    {
                        // These values go into the head of every later send.
                        userId = d.userId;
                        sessionId = d.sessionId;
                    }
                    MessageCenter.AddFrame(d);
                }
            }
            catch (Exception)
            {
            }
            lock (this)
            {
                // The client is cleared only if it is still this connection, so a newer one opened
                // by _ReConnect is kept.
                if (client == c)
                {
                    client = null;
                }
            }
            c.Close();
        }
    }
}
