/*
 * Declares GetUserInfo from the native x86XiaoBingDll, passing a StringBuilder for Unicode text
 * and returning an int.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System.Text;

public class xiaobingDll  {
	[DllImport("x86XiaoBingDll", EntryPoint = "GetUserInfo", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]

	static public extern int GetUserInfo(StringBuilder str);

}
