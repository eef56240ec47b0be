using System;
using System.IO;
using System.ComponentModel;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.InteropServices;

namespace Logging
{
	/// <summary>
	/// General helper functionality. System that could be tested before any other system.
	/// </summary>
	internal static class LongPathHelper
	{
		[System.Diagnostics.DebuggerStepThrough]
		internal static void ThrowLastWin32Error()
		{
			int win32Hr = System.Runtime.InteropServices.Marshal.GetLastWin32Error();

			if (win32Hr != 0)
				throw new System.ComponentModel.Win32Exception(win32Hr);
		}

		internal static string ToLongPath(string p)
		{
			if (p.StartsWith("\\\\?\\"))
				return p;

			if (p.StartsWith("\\"))
				p = "\\\\?\\UNC\\" + p.Substring(2);
			else if (p.Contains(":"))
				p = "\\\\?\\" + p;
			else
			{
				p = LongPathHelper.CombinePaths(Environment.CurrentDirectory, p); //ok
				while (p.Contains("\\.\\"))
					p = p.Replace("\\.\\", "\\"); //OK
				p = "\\\\?\\" + p;
			}

			return p.TrimEnd(new char[] { System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar }) //OK
				.Replace(System.IO.Path.AltDirectorySeparatorChar, System.IO.Path.DirectorySeparatorChar);
		}

		/// <summary>
		/// Mix two partial paths.
		/// </summary>
		/// <param name="p"></param>
		/// <param name="ppext"></param>
		/// <returns></returns>
		internal static string CombinePaths(string p, string ppext)
		{
			return p.TrimEnd(new char[] { System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar })
				+ "\\"
				+ ppext.TrimStart(new char[] { System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar })
					.TrimEnd(new char[] { System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar });
		}

		/// <summary>
		/// Remove long path qualification for external use.
		/// </summary>
		/// <param name="p"></param>
		/// <returns></returns>
		public static string FromLongPath(string p)
		{
			if (p.StartsWith("\\\\?\\UNC\\")) //OK
				return "\\\\" + p.Substring(8);
			else
				if (p.StartsWith("\\\\?\\"))
					return p.Substring(4); //OK
				else return p;
		}

	}
}
