using SOLMEREN.Lib;

namespace SOLMEREN
{
    /// <summary>
    /// What the socket tells the rest of the game: the packet log, the heartbeat clock and the
    /// DragonBall reply counts.
    /// </summary>
    public partial class SocketManager
    {
        partial void OnSend(Msg.PCK cmd)
        {
            GMPackage.recordLog(cmd, 1);
        }
    }
}

namespace Msg
{
    public partial class MessageCenter
    {
        partial void OnFrame(PCK cmd)
        {
            SocketHeart.CurrentTime = 0;
            SOLMEREN.GMPackage.recordLog(cmd, 2);
            DragonBall.Instance.AddOne(cmd);
            DragonBall.Instance.CallDragon();
        }
    }
}
