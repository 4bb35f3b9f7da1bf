using System.IO;
using System.Net;
using System.Net.Sockets;
using Google.Protobuf;
using Msg;
using SOLMEREN;
using SOLMEREN.Lib;
using Xunit;

[Collection("game")]
public class NetworkTests
{
    /// <summary>
    /// SocketManager frames a request to Define.IP:Define.Port, and a reply frame from that peer
    /// reaches the observer that addObsever registered, whose body ProtoBuf_Deserialize reads.
    /// </summary>
    [Fact]
    public void ARequestReachesThePeerAndItsReplyReachesTheObserver()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        string ip = Define.IP;
        int port = Define.Port;
        LoginRep got = null;
        MessageCenter.Instance.addObsever(PCK.GetNewNameRepId, data => got = SocketManager.ProtoBuf_Deserialize<LoginRep>(data));
        try
        {
            SocketManager.Instance.Close();
            Define.IP = "127.0.0.1";
            Define.Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            SocketManager.Instance.SendMsg(PCK.GetNewNameReqId, new LoginReq { UserName = "guest", Password = "pw", Type = 2 });
            using (TcpClient peer = listener.AcceptTcpClient())
            {
                var r = new BinaryReader(peer.GetStream());
                // A frame is a four-byte body length, 24 header bytes, a four-byte command id,
                // then the body.
                int length = r.ReadInt32();
                r.ReadBytes(24);
                Assert.Equal(PCK.GetNewNameReqId, (PCK)r.ReadInt32());
                LoginReq req = LoginReq.Parser.ParseFrom(r.ReadBytes(length));
                Assert.Equal(("guest", "pw", 2), (req.UserName, req.Password, req.Type));

                byte[] body = new LoginRep { Tag = 1, Nick = "Nemo", UserId = 7 }.ToByteArray();
                var w = new BinaryWriter(peer.GetStream());
                w.Write(body.Length);
                // The 24 header bytes are an int, a ulong and three uints, here 0, 0, 1, 1 and 0.
                w.Write(0);
                w.Write(0UL);
                w.Write(1u);
                w.Write(1u);
                w.Write(0u);
                w.Write((int)PCK.GetNewNameRepId);
                w.Write(body);
                // Frames run until the observer has set got.
                GameFixture.Until(() => got != null);
            }
            Assert.Equal(("Nemo", 7), (got.Nick, got.UserId));
        }
        finally
        {
            // Restored even when an assertion fails, since every later test in the collection
            // shares these fields.
            Define.IP = ip;
            Define.Port = port;
            listener.Stop();
            // The game's session went with the closed connection: log out as the game does.
            ManagerRoot.Instance.DoLogout(null);
        }
    }
}
