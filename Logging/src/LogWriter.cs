/*
 * Abstract base for the application's log writers. Subclasses supply the open state, raw byte
 * output, the per-level message methods, Close, and operations on log file positions and excerpts.
 * The base supplies a default verbosity, empty header and footer hooks, UTF-8 encoding of text,
 * and a finalizer that calls Close.
 */
using System;

namespace Logging
{
    /// <summary>
    /// Implements basic logging for the whole application
    /// </summary>
    public abstract class LogWriter
    {
        /// <summary>
        /// Type of logging
        /// </summary>
        public enum LogDetail
        {
            /// <summary>
            /// Brief starts at 1, so Normal is 2, Verbose 3 and Full 4; no member is 0, so
            /// default(LogDetail) names no level.
            /// </summary>
            Brief = 1,

            Normal,

            Verbose,

            Full
        }

        /// <summary>
        /// Type of logging
        /// </summary>
        public LogDetail Verbosity { get; set; } = LogDetail.Verbose;

        /// <summary>
        /// Tells if the log is opened
        /// </summary>
        public abstract bool IsOpened { get; }

        /// <summary>
        /// The finalizer may run after an explicit Close, so Close implementations can be called
        /// twice.
        /// </summary>
        ~LogWriter()
        {
            Close();
        }

        #region Header / footer

        /// <summary>
        /// The header and footer hooks do nothing unless a subclass overrides them.
        /// </summary>
        public virtual void PrintHeader(string sessionName = null, string jobName = null)
        {
        }

        public virtual void PrintFooter()
        {
        }
        #endregion

        #region Abstract methods

        public abstract void Close();

        protected virtual void RawPrint(string str)
        {
            // When the log is not open, the text is dropped without being encoded.
            if (IsOpened == true)
            {
                RawPrint(StringExtensions.ToUtf8Bytes(str));
            }
        }

        protected abstract void RawPrint(byte[] bytes);

        protected abstract void RawPrintAction(Action action);

        public abstract void Info(string str);
        public abstract void Ok(string str);
        public abstract void Details(string str);
        public abstract void Trace(string str);
        public abstract void Warning(string str);
        public abstract void Error(string str);
        public abstract void Fatal(string str);
        public abstract void Debug(string str);

        public abstract bool AppendFrom(string path);

        public abstract bool GetPos(ref long position, ref long fileTime);

        public abstract ErrorCode GetPart(long start, long end, long fileTime, string targetPath);
        #endregion
    }
}
