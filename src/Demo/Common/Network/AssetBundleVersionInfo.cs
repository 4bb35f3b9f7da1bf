/*
 * A fixed-layout record that names an asset bundle and gives its download address, bundle version,
 * asset name and client version.
 */
using System.Net.Sockets;

using System.Runtime.InteropServices;

namespace Demo.Common.Network
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct AssetBundleVersionInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string name;
        /// <summary>
        /// 256 UTF-16 units make 512 bytes and hold up to 255 characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string downloadUrl;
        public int version;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string assetName;
        public int clientVersion;
    }
}
