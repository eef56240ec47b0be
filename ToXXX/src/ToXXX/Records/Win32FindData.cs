/*
 * Mirrors the Win32 WIN32_FIND_DATA record so native file-search calls can fill it through
 * marshalling. Each FILETIME and the file size arrive as two 32-bit halves, which FileRecord joins
 * into 64-bit values. ToString lists the attributes and the raw halves one per line, but leaves
 * out both names.
 */
#pragma warning disable 1591
#pragma warning disable 1573
#pragma warning disable 1572
#pragma warning disable 1587
using System;
using System.IO;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using ToXXX.Items;
namespace ToXXX.Records
{
	/// <summary>
	/// Sequential layout makes the field order the native layout, so reordering, removing or
	/// inserting a field shifts every later offset. BestFitMapping(false) stops the marshaller from
	/// substituting similar ANSI characters for Unicode ones.
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
	[BestFitMapping(false)]
	class Win32FindData
	{
		public FileAttributes dwFileAttributes;
		public uint ftCreationTimeLow;
		public uint ftCreationTimeHigh;
		public uint ftLastAccessTimeLow;
		public uint ftLastAccessTimeHigh;
		public uint ftLastWriteTimeLow;
		public uint ftLastWriteTimeHigh;
		public uint nFileSizeHigh;
		public uint nFileSizeLow;
		public int dwReserved0;
		public int dwReserved1;
		/// <summary>
		/// Marshalled as an inline buffer of 260 characters; the string ends at the first null
		/// character.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 260)]
		public string cFileName;
		/// <summary>
		/// Same inline form, with a buffer of 14 characters.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 14)]
		public string cAlternateFileName;
		public override string ToString()
		{
			string val = string.Empty;
			val = val + " dwFileAttributes 	= " + dwFileAttributes.ToString();
			val += "\r\n ftCreationTimeLow 	= " + ftCreationTimeLow.ToString();
			val += "\r\n ftCreationTimeHigh 	= " + ftCreationTimeHigh.ToString();
			val += "\r\n ftLastAccessTimeLow 	= " + ftLastAccessTimeLow.ToString();
			val += "\r\n ftLastAccessTimeHigh 	= " + ftLastAccessTimeHigh.ToString();
			val += "\r\n ftLastWriteTimeLow 	= " + ftLastWriteTimeLow.ToString();
			val += "\r\n ftLastWriteTimeHigh 	= " + ftLastWriteTimeHigh.ToString();
			val += "\r\n nFileSizeHigh 	= " + nFileSizeHigh.ToString();
			val += "\r\n nFileSizeLow 	= " + nFileSizeLow.ToString();
			return val;
		}
		public Win32FindData() { }
	}
}
#pragma warning restore 1587
#pragma warning restore 1572
#pragma warning restore 1573
#pragma warning restore 1591
