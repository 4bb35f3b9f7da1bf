/*
 * Sends requests as NetPackage frames through the shared GlobalSocket, and converts fixed-layout
 * structs to and from raw bytes with Marshal. Overloads that take a Message_First_CMD send it as
 * the first command. Overloads that take only a second command use the current game id as the
 * first command. Request bodies are built by Struct2Bytes, and received bodies are read back with
 * Bytes2Struct or BytesToStructs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Demo.Common.Model;
using Demo.Common.Network;

namespace Demo.Lib
{
    public class NetUtil : SOLMEREN.Lib.NetUtil
    {
        public static void SendGameRequest(Message_First_CMD cmd)
        {
            GlobalSocket.GetInstance().sendMessage(new NetPackage((uint)cmd, new byte[0]));
        }

        public static void SendGameRequest<T>(Message_First_CMD cmd, T msg)
        {
            GlobalSocket.GetInstance().sendMessage(new NetPackage((uint)cmd, Struct2Bytes(msg)));
        }

        public static void SendGameRequest(uint secCmd)
        {
            GlobalSocket.GetInstance().sendMessage(new NetPackage((uint)Game.GetOne().GetGameId(), secCmd, new byte[0]));
        }

        public static void SendGameRequest<T>(uint secCmd, T msg)
        {
            GlobalSocket.GetInstance().sendMessage(new NetPackage((uint)Game.GetOne().GetGameId(), secCmd, Struct2Bytes(msg)));
        }

        /// <summary>
        /// Copies obj through a temporary unmanaged block of Marshal.SizeOf(T) bytes. fDeleteOld is
        /// false because the fresh block holds nothing to free, and the finally block frees the
        /// block even if marshalling throws.
        /// </summary>
        public static byte[] Struct2Bytes<T>(T obj)
        {
            int size = Marshal.SizeOf(typeof(T));
            byte[] bytes = new byte[size];
            IntPtr ptr = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.StructureToPtr(obj, ptr, false);
                Marshal.Copy(ptr, bytes, 0, size);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
            return bytes;
        }

        public static T Bytes2Struct<T>(byte[] bytes, int offset)
        {
            int size = Marshal.SizeOf(typeof(T));
            IntPtr ptr = Marshal.AllocHGlobal(size);
            try
            {
                Marshal.Copy(bytes, offset, ptr, size);
                return (T)Marshal.PtrToStructure(ptr, typeof(T));
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        public static T BytesToStruct<T>(byte[] bytes)
        {
            return Bytes2Struct<T>(bytes, 0);
        }

        /// <summary>
        /// The stride comes from type, and a record is read only while a full one fits. For
        /// example, 40 bytes with offset 4 and size 12 give records at 4, 16 and 28, and any
        /// shorter tail is dropped.
        /// </summary>
        public static List<T> BytesToStructs<T>(byte[] bytes, int offset, Type type)
        {
            int size = Marshal.SizeOf(type);
            List<T> list = new List<T>();
            for (int i = offset; i + size <= bytes.Length; i += size)
            {
                list.Add(Bytes2Struct<T>(bytes, i));
            }
            return list;
        }
    }
}
