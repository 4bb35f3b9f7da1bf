/*
 * Reassembles frames from received bytes. push appends the bytes to the shared BaseRecvData.Data
 * buffer under a lock, then process cuts every complete header-plus-body frame off the front of
 * that buffer. Each frame becomes a NetPackage, and its handling, trigger tasks and DragonBall
 * count are queued with GlobalTaskQueue.AddTask rather than run on the calling thread.
 */
using System;
using System.Collections.Generic;
using Demo.Common.Controller;
using Demo.Common.Network;

namespace Demo.Lib
{
    public class BaseRecvData
    {
        public static List<byte> Data = new List<byte>();

        public static void Clear()
        {
            lock (Data)
            {
                Data.Clear();
            }
        }
    }

    public class HeartBeatPackage
    {
        public static long lastHeartBeatTime = 0;
    }

    public class NetworkException
    {
        public static void OnNetworkClose()
        {
            OfflineTips.Show();
        }
    }

    public class RecvPool
    {
        public static void push(byte[] buffer, int length)
        {
            // Only the first length bytes of buffer are appended; the rest of the array is
            // ignored.
            lock (BaseRecvData.Data)
            {
                for (int i = 0; i < length; i++)
                {
                    BaseRecvData.Data.Add(buffer[i]);
                }
            }
            process();
        }

        public static void process()
        {
            int headLen = NetPackage.GetPackHeadLength();
            while (true)
            {
                byte[] pack;
                lock (BaseRecvData.Data)
                {
                    if (BaseRecvData.Data.Count < headLen)
                    {
                        return;
                    }
                    PackageHead head = NetUtil.Bytes2Struct<PackageHead>(BaseRecvData.Data.GetRange(0, headLen).ToArray(), 0);
                    // The cast to long keeps a very large Len from overflowing the sum. With a
                    // 32-byte header and Len 10, 40 buffered bytes wait for more data, while 42
                    // bytes yield one frame.
                    if (BaseRecvData.Data.Count < headLen + (long)head.Len)
                    {
                        return;
                    }
                    pack = BaseRecvData.Data.GetRange(0, headLen + (int)head.Len).ToArray();
                    BaseRecvData.Data.RemoveRange(0, pack.Length);
                }
                NetPackage np = new NetPackage(pack);
                Message_First_CMD cmd = (Message_First_CMD)np.GetCmd();
                if (cmd == Message_First_CMD.CMD_STR || cmd == Message_First_CMD.CMD_KEEP_ONLINE)
                {
                    // Stamped here on the receiving thread, before the queued task runs.
                    HeartBeatPackage.lastHeartBeatTime = DateTime.Now.Ticks;
                }
                GlobalTaskQueue.AddTask(() =>
                {
                    ProcAbs proc = Factory.GetProcObjectByCmd(np);
                    if (proc != null)
                    {
                        proc.Handle(np);
                    }
                    GlobalTaskQueue.DoTriggerTask(np.GetCmd(), np.GetSecCmd());
                    Singleton<Common.Guild.DragonBall>.Instance.AddOne((Msg.PCK)np.GetCmd());
                });
            }
        }
    }
}
