/*
 * Reads whether a file or folder exists, its size and three timestamps through the Win32
 * FindFirstFile call on the long-path form of the path, and exposes them as read-only properties.
 * Populate does the work. The path constructor calls it with throwing enabled, while TryGet calls
 * it on an empty instance and reports failure as false instead.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Logging
{
	/// <summary>
	/// File or folder info
	/// </summary>
	public class FileStatus
	{
		private string originalPath;
		private string shortPath;
		private string normalizedPath;
		private long fileSize;
		private bool exists;
		private DateTime creationTime;
		private DateTime lastWriteTime;
		private DateTime lastAccessTime;
		/// <summary>
		/// Open and inspect properties for a given item
		/// </summary>
		/// <param name="path"></param>
		public FileStatus(string path)
		{
			Populate(path, true);
		}

		public FileStatus()
		{
		}

		/// <summary>
		/// Open and inspect properties for a given item
		/// </summary>
		/// <param name="path"></param>
		/// <param name="doThrow"></param>
		public bool Populate(string path, bool doThrow)
		{
			OriginalPath = path;
			ShortPath = PathHelper.GetFileName(path);
			NormalizedPath = PathHelper.GetExtension(path);

			// A missing item is not an error: the three path strings are set, Exists stays false,
			// and size and times keep their defaults.
			if (!FileHelper.Exists(path))
				return true; //dry info

			NativeMethods.NativeFileInfo fileInfo;
			var hFile = NativeMethods.FindFirstFile(LongPathHelper.ToLongPath(path), out fileInfo);
			// A handle value of -1 means the lookup failed; the Win32 error code is then read for
			// the exception.
			if (hFile == (IntPtr)(-1L))
			{
				if (doThrow)
					throw new Win32Exception(Marshal.GetLastWin32Error());
				return false;
			}

			// The search handle is needed only for this one entry, so it is closed before the data
			// copied into fileInfo is used.
			NativeMethods.FindClose(hFile);

			Exists = true;
			// The 64-bit size is built from two 32-bit halves; for example, high 1 and low 0 give
			// 4294967296.
			FileSize = (long)fileInfo.nFileSizeHigh << 32 | fileInfo.nFileSizeLow;
			CreationTime = ToDateTime(fileInfo.ftCreationTime);
			LastWriteTime = ToDateTime(fileInfo.ftLastWriteTime);
			LastAccessTime = ToDateTime(fileInfo.ftLastAccessTime);
			return true;
		}

		/// <summary>
		/// Open and inspect properties for a given item
		/// </summary>
		/// <param name="path"></param>
		/// <param name="status"></param>
		/// <returns></returns>
		public static bool TryGet(string path, out FileStatus status)
		{
			status = new FileStatus();
			return status.Populate(path, false);
		}

		/// <summary>
		/// Passed value
		/// </summary>
		public string OriginalPath
		{
			get
			{
				return this.originalPath;
			}
			private set
			{
				this.originalPath = value;
			}
		}

		public string ShortPath
		{
			get
			{
				return this.shortPath;
			}
			private set
			{
				this.shortPath = value;
			}
		}

		public string NormalizedPath
		{
			get
			{
				return this.normalizedPath;
			}
			private set
			{
				this.normalizedPath = value;
			}
		}

		public long FileSize
		{
			get
			{
				return this.fileSize;
			}
			private set
			{
				this.fileSize = value;
			}
		}

		public bool Exists
		{
			get
			{
				return this.exists;
			}
			private set
			{
				this.exists = value;
			}
		}

		public DateTime CreationTime
		{
			get
			{
				return this.creationTime;
			}
			private set
			{
				this.creationTime = value;
			}
		}

		public DateTime LastWriteTime
		{
			get
			{
				return this.lastWriteTime;
			}
			private set
			{
				this.lastWriteTime = value;
			}
		}

		public DateTime LastAccessTime
		{
			get
			{
				return this.lastAccessTime;
			}
			private set
			{
				this.lastAccessTime = value;
			}
		}

		internal static DateTime ToDateTime(System.Runtime.InteropServices.ComTypes.FILETIME ft)
		{
			// The low half is cast to uint so that a value with its top bit set is not
			// sign-extended over the high half. DateTime.FromFileTime converts to local time and
			// throws for out-of-range values, which then become DateTime.MinValue.
			try { return DateTime.FromFileTime((long)ft.dwHighDateTime << 32 | (uint)ft.dwLowDateTime); }
			catch { }
			return DateTime.MinValue; //align with .NET handling for core props
		}

	}
}
