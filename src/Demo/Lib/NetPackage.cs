/*
 * Builds and reads the network packet: a 32-byte PackageHead converted with NetUtil, followed by
 * Len body bytes. The byte-array constructor reads a received packet, checks that the head and
 * body fit the data, and copies the body out. The command constructors fill in the head, convert
 * it to bytes and append the body in one send buffer. Both sizes come from GetTotalLength, which
 * is head plus Len.
 */
using System;
using System.IO;

namespace Demo.Lib
{
    public class NetPackage
    {
        /// <summary>
        /// The send constructors size the buffer as headLen + body but write the head at its
        /// converted length, so the converted PackageHead must be exactly 32 bytes.
        /// </summary>
        private const int headLen = 32;	// 头部信息总长度

        //头信息：可转化为结构体的部分，与转化后的结构体也可以互相转化
        //此外，这是包头部分，不包含content数据
        private PackageHead pHead;
        private byte[] bPack;		//二进制字节流
        private byte[] bContent;	//包体内容


        public NetPackage(byte[] bPack)
        {
            // For example, a 40-byte array with Len 8 gives an 8-byte body, and Len 9 throws.
            // Bytes after headLen + Len are ignored.
            if (bPack == null || bPack.Length < headLen)
            {
                throw new ArgumentException("package is shorter than its head", "bPack");
            }
            this.bPack = bPack;
            this.pHead = NetUtil.Bytes2Struct<PackageHead>(bPack, 0);
            // The comparison is done in uint, and the check above keeps the subtraction from going
            // below zero, so a huge Len is rejected before it is cast to int.
            if (pHead.Len > (uint)(bPack.Length - headLen))
            {
                throw new ArgumentException("package length exceeds received data", "bPack");
            }
            bContent = new byte[pHead.Len];
            Stream stream = new MemoryStream();
            stream.Write(this.bPack, headLen, (int)pHead.Len);
            stream.Position = 0;
            stream.Read(bContent, 0, (int)pHead.Len);
        }

        //发送数据时用的构造函数
        public NetPackage(uint cmd, byte[] bMsg)
        {
            // SecondCmd is not set here, and the tag field always gets the fixed value. bMsg must
            // not be null.
            pHead.Cmd = cmd;
            pHead.Len = (uint)bMsg.Length;
            pHead.dwTagIsPackHead = (uint)123456;

            byte[] head = NetUtil.Struct2Bytes<PackageHead>(pHead);
            // GetTotalLength reads the Len just set, so a 10-byte body gives a 42-byte buffer.
            int length = GetTotalLength();
            bPack = new byte[length];
            Stream stream = new MemoryStream();
            stream.Write(head, 0, head.Length);
            stream.Write(bMsg, 0, bMsg.Length);
            stream.Position = 0;
            stream.Read(bPack, 0, GetTotalLength());
        }

        public NetPackage(uint cmd, uint secCmd, byte[] bMsg)
        {
            // Same layout as the constructor above, with the second command also written into the
            // head.
            pHead.Cmd = cmd;
            pHead.SecondCmd = secCmd;
            pHead.Len = (uint)bMsg.Length;
            pHead.dwTagIsPackHead = (uint)123456;

            byte[] head = NetUtil.Struct2Bytes<PackageHead>(pHead);
            int length = GetTotalLength();
            bPack = new byte[length];
            Stream stream = new MemoryStream();
            stream.Write(head, 0, head.Length);
            stream.Write(bMsg, 0, bMsg.Length);
            stream.Position = 0;
            stream.Read(bPack, 0, GetTotalLength());
        }

        public byte[] GetBytes()
        {
            // Returns the internal array itself. For a received package this is the array passed
            // to the constructor.
            return this.bPack;
        }

        public uint GetUserId()
        {
            // Always throws. The message says the head may not carry a user id.
            throw new Exception("该函数已失效，包头不一定包含用户id，为防止异常情况，禁用该函数");
        }

        public uint GetCmd()
        {
            return this.pHead.Cmd;
        }
        public uint GetSecCmd()
        {
            return this.pHead.SecondCmd;
        }

        public bool IsValide()
        {
            return true;
        }

        public byte[] GetContent()
        {
            // Only the receiving constructor fills bContent, so packages built for sending return
            // null.
            return this.bContent;
        }

        /// <summary>
        /// 获得总长度
        /// </summary>
        /// <returns></returns>
        public int GetTotalLength()
        {
            return (int)pHead.Len + headLen;
        }

        /// <summary>
        /// 返回内容主要部分的内容，并不是包含内容部分也携带的包头的内容
        /// </summary>
        /// <returns></returns>
        public int GetContentLength()
        {
            // Body length only; the 32-byte head is not included.
            return (int)pHead.Len;
        }


        public static int GetPackHeadLength()
        {
            return NetPackage.headLen;
        }
    }
}
