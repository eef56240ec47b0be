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
	/// Sequential layout makes the marshaller fill fields in declaration order. Reordering, adding
	/// or resizing any field shifts every later one. CharSet.Auto selects Unicode on current
	/// Windows.
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
	[BestFitMapping(false)]
	class GetterAttr
	{
		public FileAttributes _ResolverAttr;
		public uint m_SingletonAttr;
		public uint databaseAttr;
		public uint m_ProducerAttr;
		public uint workerAttr;
		public uint m_SetterAttr;
		public uint tokenAttr;
		public uint m_StatusAttr;
		public uint m_RoleAttr;
		public int _ParamsAttr;
		public int rulesAttr;
		/// <summary>
		/// ByValTStr is a fixed inline buffer whose size counts the terminating null, so at most
		/// 259 characters survive here and 13 below.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 260)]
		public string configAttr;
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 14)]
		public string m_ProccesorAttr;
		/// <summary>
		/// Lists the attributes and the eight numeric fields one per line, separated by CRLF. The
		/// two ints and both strings are left out.
		/// </summary>
		public override string ToString()
		{
			string val = string.Empty;
			val = val + " _ResolverAttr 	= " + _ResolverAttr.ToString();
			val += "\r\n m_SingletonAttr 	= " + m_SingletonAttr.ToString();
			val += "\r\n databaseAttr 	= " + databaseAttr.ToString();
			val += "\r\n m_ProducerAttr 	= " + m_ProducerAttr.ToString();
			val += "\r\n workerAttr 	= " + workerAttr.ToString();
			val += "\r\n m_SetterAttr 	= " + m_SetterAttr.ToString();
			val += "\r\n tokenAttr 	= " + tokenAttr.ToString();
			val += "\r\n m_StatusAttr 	= " + m_StatusAttr.ToString();
			val += "\r\n m_RoleAttr 	= " + m_RoleAttr.ToString();
			return val;
		}
		public GetterAttr() { }
	}
}
#pragma warning restore 1587
#pragma warning restore 1572
#pragma warning restore 1573
#pragma warning restore 1591
