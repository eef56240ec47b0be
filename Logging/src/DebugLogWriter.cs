using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Markup;

namespace Logging
{
	/// <summary>
	/// File log: Message output to file.
	/// </summary>
	public class DebugLogWriter : FileLogger
	{
		/// <summary>
		/// Opens the log file.
		/// </summary>
		/// <param name="path">Log file name.</param>
		public DebugLogWriter(string path, FileLoggerBase.ExistingFileAction eType = FileLoggerBase.ExistingFileAction.Overwrite)
			: base()
		{
			Location = FileLoggerBase.LogLocation.CustomFolder;
			ExistingFileBehavior = eType; //handling of an existing file
			DeleteOnClose = false; //keep the file
			Verbosity = LogWriter.LogDetail.Full;
			string error, ignore;
			if (!Open(path, out error, out ignore))
				throw new Exception("Bad open for \"" + path + "\":\n" + error);
			PrintHeader();
		}

		public override void PrintHeader(string p = null, string additional = null)
		{
			if (IsOpened)
				RawPrint("<Header AppName=\"Debug\" LoggingStartTime=\"" + OpenedAt.ToString("o", CultureInfo.InvariantCulture) + "\">\n</Header>\n");
		}

		public override void PrintFooter()
		{
			//END must never be printed, since the file must be loaded while loggig is still active
		}

		public override void Close()
		{
			PrintFooter();
			base.Close();
		}

	}
}
