/*
 * Player seat, table and balance record marshalled sequentially with 1-byte packing and two-byte
 * characters: 164 bytes in all, with each 30-character string field holding at most 29 characters.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

namespace Demo.Buyu.Network
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct UserGameInfoSvr
    {
        public UInt32 userId;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)] public string nick;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)] public string title;
        public int fieldId;
        public int tableId;
        public UInt32 headImg;
        public Int64 gold;
        public Int64 score;
        public int seatId;
        public int userGameStatus;
        public int cannonId;
    }
}
