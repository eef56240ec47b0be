using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Logging
{
	/// <summary>
	/// Extension methods.
	/// </summary>
	public static class LogExtensions
	{
		public static void WriteLastWin32Error(this LogWriter That, string msg)
		{
			int err = Marshal.GetLastWin32Error();
			if (err == 0)
				That.Error(msg);
			else
				That.Error(msg + "\nWin32Err: " + SystemHelper.FormatSystemMessage(err) + "\n");
		}

		/// <summary>
		/// Creates a log that is kept in memory.
		/// </summary>
		/// <returns></returns>
		public static FileLogger CreateLogWriter()
		{
			FileLogger theLog = new FileLogger();
			theLog.Location = FileLoggerBase.LogLocation.Memory;
			string errorString, resultString;
			theLog.Open("", out errorString, out resultString);
			return theLog;
		}

		/// <summary>
		/// Write the memory contents of a log into a destination log.
		/// </summary>
		/// <param name="This">Source log.</param>
		/// <param name="to">Destination log.</param>
		/// <param name="header">Entry that receives the source log.</param>
		/// <returns>false if an exception occurred</returns>
		public static bool RestoreFromBytes(this FileLogger This, FileLogger to, FileLogger.LogEntry header)
		{
			try
			{
				byte[] sourceData = This.GetMemoryBytes();
				if (sourceData != null)
				{
					using (MemoryStream ms = new MemoryStream(sourceData))
					{
						to.Push(header);
						try
						{
							header.AddSublogStream(ms, null);
						}
						finally
						{
							to.Pop(header, null);
						}
					}
				}
				return true;
			}
			catch (Exception)
			{
				// file access problems: ignore
				return false;
			}
		}

	}
}
