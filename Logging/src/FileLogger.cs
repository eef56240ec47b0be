/*
 * Writes a log as a UTF-8 XML file of <R> records, each with an encoded timestamp in T and a level
 * code in A, either straight to the file or nested under a tree of LogEntry objects. Push and Pop
 * keep a current entry under the sync lock. While an entry is open, PrintRecord hangs messages
 * under it, and the tree reaches the file through FlushRecord when its root is popped. Open strips
 * a trailing </Log> or writes the BOM and prolog, and Close adds the footer back, so a file can be
 * reopened and extended. Other methods copy byte ranges out, merge other logs or sublog files in,
 * and later blank out a written entry with spaces.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Logging
{
    public class FileLogger : FileLoggerBase
    {
        /// <summary>
        /// Guards current and the entry tree that Push, Pop and PrintRecord change.
        /// </summary>
        private readonly object sync = new object();
        /// <summary>
        /// Innermost open entry; null means records go straight to the file. Pushed entries link to
        /// it through Parent but join its Children only when popped.
        /// </summary>
        private FileLogger.LogEntry current;

        /// <summary>
        /// Escapes the text here, so callers pass raw text; the entry gets the owner and the
        /// current time but no parent until it is pushed.
        /// </summary>
        public FileLogger.LogEntry CreateEntry(string text, string level) {
            return new FileLogger.LogEntry {Owner = this, Text = XmlEscaping.Escape(text), Level = level};
        }

        /// <summary>
        /// These helpers only fix the level code and ignore Verbosity, so the entry is kept
        /// whatever the detail setting.
        /// </summary>
        public FileLogger.LogEntry CreateInfoEntry(string text) {
            return CreateEntry(text, InfoLevel);
        }

        public FileLogger.LogEntry CreateOkEntry(string text) {
            return CreateEntry(text, OkLevel);
        }

        public FileLogger.LogEntry CreateDetailsEntry(string text) {
            return CreateEntry(text, DetailsLevel);
        }

        public FileLogger.LogEntry CreateTraceEntry(string text) {
            return CreateEntry(text, TraceLevel);
        }

        public FileLogger.LogEntry CreateWarningEntry(string text) {
            return CreateEntry(text, WarningLevel);
        }

        public FileLogger.LogEntry CreateErrorEntry(string text) {
            return CreateEntry(text, ErrorLevel);
        }

        public FileLogger.LogEntry CreateFatalEntry(string text) {
            return CreateEntry(text, FatalLevel);
        }

        public FileLogger.LogEntry CreateDebugEntry(string text) {
            return CreateEntry(text, DebugLevel);
        }

        /// <summary>
        /// Makes entry current and links the previous current as its Parent. Pushing null sets
        /// current to null without touching the old chain, so later records go straight to the
        /// file.
        /// </summary>
        public FileLogger.LogEntry Push(FileLogger.LogEntry entry) {
            lock (sync) {
                if (entry != null) {
                    entry.Parent = current;
                }
                current = entry;
            }
            return entry;
        }

        /// <summary>
        /// With a null entry, unwinds the whole open chain into its root, applies level to that
        /// root if given, and flushes it. With the current entry, moves up one step, attaching the
        /// entry to its parent or flushing it when it is a root. Any other entry leaves the state
        /// unchanged, and level is used only in the null case.
        /// </summary>
        public void Pop(FileLogger.LogEntry entry, string level = null) {
            lock (sync) {
                if (entry == null) {
                    if (current != null) {
                        // Example: chain A <- B <- C with C current; C joins B.Children, B joins
                        // A.Children, and A, now parentless, is flushed with both nested.
                        while (current.Parent != null) {
                            current.Parent.Children.Add(current);
                            FileLogger.LogEntry parent = current.Parent;
                            current.Parent = null;
                            current = parent;
                        }
                        if (level != null) {
                            current.Level = level;
                        }
                        current.FlushRecord();
                    }
                    current = null;
                    return;
                }
                if (entry == current) {
                    current = entry.Parent;
                    if (current == null) {
                        entry.FlushRecord();
                        return;
                    }
                    current.Children.Add(entry);
                }
            }
        }

        /// <summary>
        /// Returns null below Full verbosity, so callers get no trace logger at those levels.
        /// </summary>
        public FileLogger TraceLog {
            get {
                if (Verbosity < LogWriter.LogDetail.Full) {
                    return null;
                }
                return this;
            }
        }

        /// <summary>
        /// The writers filter by Verbosity: Info, Ok and Warning need more than Brief, Details more
        /// than Normal, and Trace at least Full. Error, Fatal and Debug always print.
        /// </summary>
        public override void Info(string text) {
            if (Verbosity > LogWriter.LogDetail.Brief) {
                PrintRecord(text, InfoLevel);
            }
        }

        public override void Ok(string text) {
            if (Verbosity > LogWriter.LogDetail.Brief) {
                PrintRecord(text, OkLevel);
            }
        }

        public override void Details(string text) {
            if (Verbosity > LogWriter.LogDetail.Normal) {
                PrintRecord(text, DetailsLevel);
            }
        }

        public override void Trace(string text) {
            if (Verbosity >= LogWriter.LogDetail.Full) {
                PrintRecord(text, TraceLevel);
            }
        }

        public override void Warning(string text) {
            if (Verbosity > LogWriter.LogDetail.Brief) {
                PrintRecord(text, WarningLevel);
            }
        }

        public override void Error(string text) {
            PrintRecord(text, ErrorLevel);
        }

        public override void Fatal(string text) {
            PrintRecord(text, FatalLevel);
        }

        public override void Debug(string text) {
            PrintRecord(text, DebugLevel);
        }

        /// <summary>
        /// Inside an open entry, the text becomes an escaped child, and nothing reaches the file
        /// until that tree is flushed. Otherwise one self-contained &lt;R&gt; line with the current
        /// time is written at once.
        /// </summary>
        public virtual void PrintRecord(string text, string level) {
            if (current != null) {
                lock (sync) {
                    current.AddChild(text, level);
                }
            }
            else {
                string record = "<R T=\"" + BinaryDateCodec.Encode(DateTime.Now.ToBinary()) + "\" A=\"" + level + "\">" + XmlEscaping.Escape(text) + "</R>\n";
                RawPrint(record);
            }
        }

        /// <summary>
        /// The header step runs through RunLocked and only after a successful base open.
        /// </summary>
        public override bool Open(string fileName, out string message, out string error) {
            bool opened = base.Open(fileName, out message, out error);
            if (opened) {
                ScheduleHeader();
            }
            return opened;
        }

        public void ScheduleHeader() {
            RunLocked(OnHeaderWrite);
        }

        private void OnHeaderWrite() {
            WriteHeader();
        }

        /// <summary>
        /// A file ending in the six bytes of &lt;/Log&gt; loses that footer, so new records land
        /// inside the root element. A file of six bytes or fewer is emptied. An empty file then
        /// gets the byte order mark and the XML prolog with &lt;Log version="1.0"&gt; when
        /// WriteHeaderOnOpen is set.
        /// </summary>
        private void WriteHeader() {
            if (OutputStream.Length > 6) {
                byte[] tail = new byte[6];
                OutputStream.Seek(-6, SeekOrigin.End);
                if (6 == OutputStream.Read(tail, 0, 6) && ByteArraySearch.AreEqual(tail, StringExtensions.ToUtf8Bytes("</Log>"))) {
                    OutputStream.SetLength(OutputStream.Length - 6);
                }
            }
            else {
                OutputStream.SetLength(0);
            }
            if (OutputStream.Length == 0 && WriteHeaderOnOpen) {
                // These three bytes are the UTF-8 byte order mark.
                OutputStream.WriteByte(239);
                OutputStream.WriteByte(187);
                OutputStream.WriteByte(191);
                byte[] header = StringExtensions.ToUtf8Bytes(string.Format("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<Log version=\"{0}.{1}\">\n", 1, 0));
                OutputStream.Write(header, 0, header.Length);
            }
        }

        /// <summary>
        /// The footer depends on WriteHeaderOnOpen, matching WriteHeader, which removes the footer
        /// again on the next open. Any exception during close drops the stream reference instead of
        /// propagating.
        /// </summary>
        public override void Close() {
            try {
                if (IsOpened && WriteHeaderOnOpen) {
                    RawPrint("</Log>");
                }
                base.Close();
            }
            catch {
                OutputStream = null;
            }
        }

        /// <summary>
        /// Returns false without logging when the logger is not opened. A read failure is reported
        /// through Error, which nests under the current entry like any other record.
        /// </summary>
        public override bool AppendFrom(string path) {
            if (IsOpened) {
                string text;
                string error;
                if (TryReadLogText(path, out text, out error)) {
                    RawPrint(text);
                    return true;
                }
                Error(error);
            }
            return false;
        }

        /// <summary>
        /// Reduces another log file to bare record text. It drops a leading BOM and, for XML text,
        /// cuts everything before the first "&lt;R ", trims line breaks and removes a trailing
        /// &lt;/Log&gt;. XML text with no record, and non-XML text, are kept whole. Any exception
        /// gives an error message and false.
        /// </summary>
        public static bool TryReadLogText(string path, out string text, out string error) {
            text = null;
            error = null;
            try {
                text = FileHelper.ReadText(path);
                if (StringExtensions.StartsWithChar(text, '\uFEFF')) {
                    text = text.Substring(1);
                }
                if (text.StartsWith("<?xml")) {
                    int start = text.IndexOf("<R ");
                    if (start != -1) {
                        text = text.Substring(start).TrimEnd('\r', '\n');
                        if (text.EndsWith("</Log>")) {
                            text = text.Substring(0, text.Length - 6);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex) {
                error = "Append from \"" + path + "\" failed: " + ex.Message;
            }
            return false;
        }

        /// <summary>
        /// Copies bytes start..end of the live log into a new file wrapped in its own prolog and
        /// &lt;Log&gt; element. fileTime must equal the current creation time of FilePath;
        /// otherwise only a notice is written. The finally block restores the stream position, also
        /// on failure, so the logger's writes continue where they were.
        /// </summary>
        public override ErrorCode GetPart(long start, long end, long fileTime, string targetPath) {
            StreamWriter writer = null;
            long savedPosition = -1;
            try {
                savedPosition = OutputStream.Position;
                Stream stream = OutputStream;
                writer = new StreamWriter(targetPath, false, System.Text.Encoding.UTF8);
                writer.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?><Log>\n");
                long creationTime = File.GetCreationTime(base.FilePath).ToFileTime();
                if (fileTime != creationTime) {
                    writer.Write("Specified logfile was removed/renamed\n");
                }
                else {
                    // Flushes the header text before raw bytes go directly to BaseStream, which
                    // keeps them in order.
                    writer.Flush();
                    var buffer = new byte[1024];
                    stream.Position = start;
                    // Example: start 100 and end 2148 give 2048 bytes, read as two 1024-byte
                    // blocks. The next request asks for zero bytes, reads zero and ends the loop.
                    // Reading also stops early at the end of the stream.
                    int remaining = (int)(end - start);
                    while (true) {
                        int count = Math.Min(remaining, buffer.Length);
                        int read = stream.Read(buffer, 0, count);
                        if (read == 0) {
                            break;
                        }
                        remaining -= count;
                        writer.BaseStream.Write(buffer, 0, read);
                    }
                }
                writer.Write("</Log>");
            }
            catch {
                // The finally block still runs here, closing the target file and restoring the
                // position.
                return ErrorCode.GeneralError;
            }
            finally {
                if (writer != null) {
                    writer.Close();
                }
                if (savedPosition != -1) {
                    OutputStream.Position = savedPosition;
                }
            }
            return ErrorCode.Ok;
        }

        /// <summary>
        /// Level codes written to the A attribute. Below Full detail, ReadRecordNode drops any A
        /// value starting with "r", which covers TraceLevel and also the value of RawTag.
        /// </summary>
        public const string TraceLevel = "r";
        public const string DetailsLevel = "t";
        public const string InfoLevel = "i";
        public const string OkLevel = "io";
        public const string WarningLevel = "w";
        public const string ErrorLevel = "e";
        public const string FatalLevel = "f";
        public const string DebugLevel = "d";
        public const string ExoTag = "exo";
        public const string ExeTag = "exe";
        public const string IodTag = "iod";
        public const string EdTag = "ed";
        public const string RawTag = "raw";
        public const string PartSuffix = ".p";
        /// <summary>
        /// AddRawLogFile appends this suffix to DetailsLevel for entries that hold raw XML.
        /// </summary>
        public const string AppendSuffix = ".+";
        public const string DetailSuffix = ".dtl";
        public const char SeparatorChar = '\uE009';
        public const char SeparatorCharAlt = '\uE00A';

        /// <summary>
        /// Node of a record tree. It serializes to one &lt;R&gt; element that contains its
        /// children.
        /// </summary>
        public class LogEntry
        {
            public string Text;
            public string Level;
            internal FileLogger Owner;
            internal LogEntry Parent;
            /// <summary>
            /// Nesting depth, used only for indentation; AppendTo sets it on each child.
            /// </summary>
            private int depth;

            public LogEntry SetTextAndLevel(string text, string level) {
                Text = XmlEscaping.Escape(text);
                Level = level;
                return this;
            }

            /// <summary>
            /// A zero code gives the OkLevel code and any other code gives the ErrorLevel code.
            /// </summary>
            public LogEntry SetOutcome(ErrorCode code) {
                Level = code == 0 ? "io" : "e";
                return this;
            }

            /// <summary>
            /// Makes the same choice between the detail codes iod and ed.
            /// </summary>
            public LogEntry SetDetailOutcome(ErrorCode code) {
                Level = code == 0 ? IodTag : EdTag;
                return this;
            }

            public LogEntry AddChild(string text, string level) {
                var child = new LogEntry {Owner = Owner, Text = XmlEscaping.Escape(text), Level = level};
                Children.Add(child);
                return child;
            }

            /// <summary>
            /// Copies this entry's level and stores the text as given, without the escaping
            /// AddChild applies.
            /// </summary>
            public LogEntry AddChildSameLevel(string text) {
                var child = new LogEntry {Owner = Owner, Text = text, Level = Level};
                Children.Add(child);
                return child;
            }

            /// <summary>
            /// Inserts the file's content unescaped, so its markup becomes part of the output XML;
            /// only the path in the default label is escaped. A missing file adds a warning child,
            /// and an exception adds an error child instead.
            /// </summary>
            public void AddRawLogFile(string path, string prefix = null) {
                try {
                    if (!FileHelper.Exists(path)) {
                        AddChild("RawXml sublog file not found: \"" + FileHelpers.ReplaceTempPathWithVariable(path) + "\"", "w");
                        return;
                    }
                    var entry = new LogEntry {Owner = Owner, Text = StringExtensions.IsNullOrEmptyString(prefix) ? "RawXML (" + XmlEscaping.Escape(FileHelpers.ReplaceTempPathWithVariable(path)) + "): " + FileHelper.ReadText(path) : prefix + FileHelper.ReadText(path), Level = DetailsLevel + AppendSuffix};
                    Children.Add(entry);
                }
                catch (Exception ex) {
                    AddChild("Read raw logfile failed: " + ex, "e");
                }
            }

            /// <summary>
            /// Opens with FileShare.ReadWrite, so a file still open for writing elsewhere can be
            /// read. Every path returns this, and the finally block closes the stream after
            /// parsing.
            /// </summary>
            public LogEntry AddSublogFile(string path, LogWriter.LogDetail? detail = null) {
                FileStream stream = null;
                try {
                    if (!FileHelper.Exists(path)) {
                        AddChild("Sublog file not found: \"" + FileHelpers.ReplaceTempPathWithVariable(path) + "\"", "w");
                        return this;
                    }
                    stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    return AddSublogStream(stream, detail);
                }
                catch (Exception ex) {
                    AddChild("Read sublog file failed: " + ex, "e");
                }
                finally {
                    if (stream != null) {
                        stream.Close();
                    }
                }
                return this;
            }

            /// <summary>
            /// Parses the stream as XML and rebuilds its &lt;R&gt; elements as children of this
            /// entry, keeping their nesting. At top level only R tags are taken; inside a record,
            /// every child element is read as a record. detail overrides the owner's Verbosity for
            /// trace filtering. A parse error adds an error child, and records read before it stay.
            /// </summary>
            public LogEntry AddSublogStream(Stream stream, LogWriter.LogDetail? detail = null) {
                try {
                    if (stream == null) {
                        return this;
                    }
                    new SimpleXmlReader(stream) {ElementAction = HandleRecordNode}.ParseDocument();
                }
                catch (Exception ex) {
                    AddChild("Read sublog file failed: " + ex, "e");
                }
                return this;

                void HandleRecordNode(SimpleXmlReader reader) {
                    if (reader.TagName == "R") {
                        ReadRecordNode(reader, null);
                    }
                }

                LogEntry ReadRecordNode(SimpleXmlReader reader, LogEntry parent) {
                    string level = reader.GetAttribute("A");
                    // The record is skipped: no entry is created and no ReadChild is set up for
                    // its body.
                    if (((detail ?? Owner.Verbosity) < LogWriter.LogDetail.Full && level.StartsWith("r"))) {
                        return null;
                    }
                    // Unescaping and then escaping leaves the text escaped exactly once.
                    // Surrounding line breaks and spaces are trimmed, and the time comes from the
                    // record instead of now. Blank text becomes "*".
                    var entry = new LogEntry {Owner = Owner, Text = XmlEscaping.Escape(XmlEscaping.Unescape(reader.TextValue.Trim('\n', '\r', ' '))), Level = level, time = reader.ReadCreatedTime()};
                    if (string.IsNullOrWhiteSpace(entry.Text)) {
                        entry.Text = "*";
                    }
                    if (parent == null) {
                        Children.Add(entry);
                    }
                    else {
                        if (parent.Children == null) {
                            parent.Children = new List<LogEntry>();
                        }
                        parent.Children.Add(entry);
                    }
                    if (reader.HasBody) {
                        // Swaps the element callback so nested elements attach to entry, then
                        // restores it so siblings attach to the right parent; recursion handles
                        // any depth.
                        Action<SimpleXmlReader> previous = reader.ElementAction;
                        reader.ElementAction = ReadChild;
                        reader.ParseBody();
                        reader.ElementAction = previous;
                        void ReadChild(SimpleXmlReader child) {
                            ReadRecordNode(child, entry);
                        }
                    }
                    return entry;
                }
            }

            /// <summary>
            /// Serializes this entry and appends it to the log under RawPrintAction, reporting
            /// where it landed. offset is the stream position before the write, length is the UTF-8
            /// byte count, and fileTime is the file's creation time. Example: 40 bytes written at
            /// position 100 give offset 100 and length 40, which OverwritePadding and GetPart can
            /// take.
            /// </summary>
            public void GetSerializedSize(out long offset, out long length, out long fileTime) {
                offset = 0;
                fileTime = 0;
                var builder = new System.Text.StringBuilder();
                AppendTo(builder);
                byte[] data = StringExtensions.ToUtf8Bytes(builder.ToString());
                length = data.Length;
                DateTime created = DateTime.MinValue;
                bool hasTime = false;
                long position = 0;
                Owner.RawPrintAction(WriteData);
                void WriteData() {
                    hasTime = FileHelper.TryGetCreationTime(Owner.FilePath, out created);
                    position = Owner.OutputStream.Position;
                    Owner.OutputStream.Write(data, 0, data.Length);
                    Owner.OutputStream.Flush();
                }
                offset = position;
                // With no creation time (always so for a memory log) fileTime stays 0.
                if (hasTime)
                    fileTime = created.ToFileTime();
            }

            /// <summary>
            /// Replaces count bytes at position with spaces, keeping the file length and the XML
            /// around them. Nothing happens unless the file's creation time still equals fileTime,
            /// so a recreated file is not touched. The stream position is restored afterwards.
            /// </summary>
            public static void OverwritePadding(FileLogger log, long position, long count, long fileTime) {
                if (FileHelper.TryGetCreationTime(log.FilePath, out DateTime created) && fileTime == created.ToFileTime()) {
                    byte[] padding = System.Linq.Enumerable.ToArray<byte>(Enumerable.Repeat<byte>(32, (int)count));
                    log.RunLocked(WritePadding);
                    void WritePadding() {
                        long savedPosition = log.OutputStream.Position;
                        log.OutputStream.Position = position;
                        log.OutputStream.Write(padding, 0, padding.Length);
                        log.OutputStream.Flush();
                        log.OutputStream.Position = savedPosition;
                    }
                }
            }

            /// <summary>
            /// Writes the whole subtree as one block through RawPrint. The entry stays in memory,
            /// so flushing it twice writes it twice.
            /// </summary>
            public void FlushRecord() {
                var builder = new System.Text.StringBuilder();
                AppendTo(builder);
                Owner.RawPrint(StringExtensions.ToUtf8Bytes(builder.ToString()));
            }

            /// <summary>
            /// Writes the opening tag on its own line, then the text with no trailing newline, then
            /// the children one level deeper, then the closing tag. Indentation by depth is used
            /// only when WriteFooterOnClose is set. Example: root "A" with child "B" gives
            /// "&lt;R…&gt;\nA &lt;R…&gt;\n B &lt;/R&gt;\n&lt;/R&gt;\n".
            /// </summary>
            private void AppendTo(System.Text.StringBuilder builder) {
                string indent;
                if (Owner.WriteFooterOnClose) {
                    indent = new string(' ', depth);
                    builder.Append(indent + "<R T=\"" + BinaryDateCodec.Encode(time.ToBinary()) + "\" A=\"" + Level + "\">\n");
                }
                else {
                    indent = "";
                    builder.Append("<R T=\"" + BinaryDateCodec.Encode(time.ToBinary()) + "\" A=\"" + Level + "\">\n");
                }
                builder.Append(indent + Text);
                foreach (LogEntry child in Children) {
                    child.depth = depth + 1;
                    child.AppendTo(builder);
                }
                builder.Append(indent + "</R>\n");
            }

            /// <summary>
            /// Grows as children are added or popped in; flushing does not clear it.
            /// </summary>
            internal List<LogEntry> Children = new List<LogEntry>();
            /// <summary>
            /// Creation time of the entry, written as T. Sublog entries take theirs from the source
            /// record.
            /// </summary>
            private DateTime time = DateTime.Now;
        }
    }
}
