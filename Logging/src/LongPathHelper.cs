/*
 * Converts paths to and from the \\?\ prefixed form that Win32 calls accept for long paths, and
 * throws the last Win32 error when one is set.
 */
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

		internal static string ToLongPath(string path)
		{
			if (path.StartsWith("\\\\?\\"))
				return path;

			// A leading backslash marks a UNC path, so \\server\share becomes
			// \\?\UNC\server\share. A colon marks a drive path such as C:\x, which only gets the
			// prefix.
			if (path.StartsWith("\\"))
				path = "\\\\?\\UNC\\" + path.Substring(2);
			else if (path.Contains(":"))
				path = "\\\\?\\" + path;
			else
			{
				// Relative paths are joined to the current directory, and their \.\ segments are
				// collapsed before prefixing.
				path = LongPathHelper.CombinePaths(Environment.CurrentDirectory, path);
				while (path.Contains("\\.\\"))
					path = path.Replace("\\.\\", "\\");
				path = "\\\\?\\" + path;
			}

			// Trailing separators are dropped and forward slashes are turned into backslashes.
			return path.TrimEnd(new char[] { System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar })
				.Replace(System.IO.Path.AltDirectorySeparatorChar, System.IO.Path.DirectorySeparatorChar);
		}

		/// <summary>
		/// Mix two partial paths.
		/// </summary>
		/// <param name="path"></param>
		/// <param name="subPath"></param>
		/// <returns></returns>
		internal static string CombinePaths(string path, string subPath)
		{
			// Separators at the join and at the end are trimmed so that exactly one backslash
			// joins the parts: C:\a\ and \b\ give C:\a\b.
			return path.TrimEnd(new char[] { System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar })
				+ "\\"
				+ subPath.TrimStart(new char[] { System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar })
					.TrimEnd(new char[] { System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar });
		}

		/// <summary>
		/// Remove long path qualification for external use.
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static string FromLongPath(string path)
		{
			// \\?\UNC\ is eight characters and \\?\ is four, so the UNC case puts back the leading
			// double backslash.
			if (path.StartsWith("\\\\?\\UNC\\"))
				return "\\\\" + path.Substring(8);
			else
				if (path.StartsWith("\\\\?\\"))
					return path.Substring(4);
				else return path;
		}

	}
}
