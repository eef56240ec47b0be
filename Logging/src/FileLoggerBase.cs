/*
 * Writes log output to a file or an in-memory stream. It works out the file path from Location,
 * SubFolder and the name settings, then deals with any existing file by deleting it, renaming it,
 * opening it or choosing a suffixed path. Every write goes through RunLocked, which serialises
 * access on a private lock. The daily rotation check runs before each write and the size check
 * after it. Rotation writes a warning and footer, closes the stream, can rename the old file by
 * ArchiveNameTemplate, reopens with the path first given to Open and writes a new header.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.IO;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Logging
{
    public abstract class FileLoggerBase : LogWriter
    {
        /// <summary>
        /// CustomFile creates the given path as a folder, then adds SubFolder and a file name to
        /// it. CustomFolder keeps the given path as the full file path and only creates its
        /// directory.
        /// </summary>
        public enum LogLocation
        {
            ExecutingFolder,
            CurrentFolder,
            CommonDocuments,
            CommonAppData,
            AppData,
            CustomFile,
            CustomFolder,
            Memory, // Memory.
        }
        /// <summary>
        /// Only used when the resolved file already exists. NewFile, like any value without its own
        /// case, goes to the default branch, which picks a path with a copy suffix.
        /// </summary>
        public enum ExistingFileAction
        {
            Overwrite,
            Append,
            NewFile,
            Backup,
        }
        /// <summary>
        /// Disabled matches neither rotation check, and Rotate relies on that while it runs. The
        /// backing field starts at its default of 0, so size rotation is on unless changed.
        /// </summary>
        public enum RotationMode2
        {
            Size = 0,
            Daily = 1,
            Disabled = -1,
        }

        public LogLocation Location { get { return location; } set { location = value; } }
        public ExistingFileAction ExistingFileBehavior { get { return existingFileBehavior; } set { existingFileBehavior = value; } }
        public RotationMode2 RotationMode { get { return rotationMode; } set { rotationMode = value; } }
        public bool DeleteOnClose { get { return deleteOnClose; } set { deleteOnClose = value; } }
        /// <summary>
        /// Zero or less turns off the pruning of old logs in Close.
        /// </summary>
        public int MaxFiles { get { return maxFiles; } set { maxFiles = value; } }
        public string FilePath { get { return filePath; } protected set { filePath = value; } }
        public string SubFolder { get { return subFolder; } set { subFolder = value; } }
        public string FileName { get { return fileName; } set { fileName = value; } }
        public string FileNamePrefix { get { return fileNamePrefix; } set { fileNamePrefix = value; } }
        public string FileExtension { get { return fileExtension; } set { fileExtension = value; } }
        public string ArchiveNameTemplate { get { return archiveNameTemplate; } set { archiveNameTemplate = value; } }
        public long MaxFileSize { get { return maxFileSize; } set { maxFileSize = value; } }
        public bool WriteHeaderOnOpen { get { return writeHeaderOnOpen; } set { writeHeaderOnOpen = value; } }
        public bool WriteFooterOnClose { get { return writeFooterOnClose; } set { writeFooterOnClose = value; } }


        /// <summary>
        /// A log counts as opened when a stream exists. Open calls Close first, so a failed Open
        /// leaves this false.
        /// </summary>
        public override bool IsOpened { get { return OutputStream != null; } }


        public const string FileNameDateFormat = "yyyy-MM-dd HH-mm-ss";
        public const string TimestampFormat = "yyyy-MM-dd HH:mm:ss";
        public const string TimestampMillisFormat = "yyyy-MM-dd HH:mm:ss.fff";


        protected const int EnabledFlag = 1;
        protected const int DisabledFlag = 0;


        private LogLocation location = LogLocation.CurrentFolder;
        private ExistingFileAction existingFileBehavior = ExistingFileAction.NewFile;
        /// <summary>
        /// Monitor lets the thread holding the lock enter it again, so nested locked calls on one
        /// thread do not block.
        /// </summary>
        private readonly System.Object syncRoot = new object();
        protected System.IO.Stream OutputStream;
        private bool deleteOnClose;
        private int maxFiles = 8;
        private string filePath;
        private string subFolder;
        private string fileName;
        private string fileNamePrefix = "Log ";
        private string fileExtension = "xml";
        private string archiveNameTemplate;
        /// <summary>
        /// 16 * 1024 * 1024 = 16777216 bytes.
        /// </summary>
        private long maxFileSize = 16 * 1024 * 1024;
        private bool writeHeaderOnOpen = true;
        private bool writeFooterOnClose;
        private RotationMode2 rotationMode;


        /// <summary>
        /// Set on each successful Open and reset by daily rotation. The daily check measures
        /// elapsed time from this value.
        /// </summary>
        protected System.DateTime OpenedAt;
        private const double SecondsPerDay = 24 * 60 * 60;
        /// <summary>
        /// Rotate reopens with this value. With no FileName set, resolution stamps the current time
        /// into the name, so the reopened log gets a new file.
        /// </summary>
        private String requestedPath;


        protected FileLoggerBase() { }


        /// <summary>
        /// Reports failure through the return value, error and failedPath rather than by throwing.
        /// For locations other than CustomFile and CustomFolder, resolution replaces the passed
        /// path.
        /// </summary>
        public virtual bool Open(string path, out string error, out string failedPath)
        {
            error = "";
            failedPath = "";
            requestedPath = path;

            // Closing first runs the previous log's delete and pruning steps before the new file
            // is created.
            Close();

            try
            {
                //
                // Decide real path (mode).
                //

                string resolveError;
                if (!TryResolvePath(out resolveError, ref path))
                {
                    if (!StringExtensions.IsNullOrEmptyString(resolveError))
                        error += resolveError;
                    failedPath = path;

                    return false;
                }

                //
                // Open file log.
                //

                if (Location == LogLocation.Memory)
                    OutputStream = new System.IO.MemoryStream();
                else
                {
                    // OpenOrCreate stays for every case except Append. After Overwrite deletes the
                    // file or Backup renames it, a fresh file is created, and in the default case
                    // the suffixed path is new.
                    System.IO.FileMode mode = System.IO.FileMode.OpenOrCreate;

                    if (FileHelper.Exists(path))
                    {
                        switch (ExistingFileBehavior)
                        {
                            case ExistingFileAction.Overwrite: // Clear old log.
                                FileHelper.Delete(path);
                                break;

                            case ExistingFileAction.Backup: // Unique path.
                                {
                                    string backupPath = FileHelpers.AppendCopySuffix(path);
                                    FileHelpers.RenameFile(path, backupPath, CopyMode.Fail);
                                }
                                break;

                            // Open requires the file to exist, which has just been checked.
                            case ExistingFileAction.Append:

                                // Continue append.
                                mode = System.IO.FileMode.Open;
                                break;

                            default:
                                path = FileHelpers.AppendCopySuffix(path); // Load unique path.
                                break;
                        }
                    }

                    // ReadWrite access lets SaveCopyTo read the content back. FileShare.Read lets
                    // other processes read the file but not write it while it is open.
                    OutputStream = new System.IO.FileStream(path, mode, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Read);
                }

                // Both values are set only after the stream exists, so on failure FilePath stays
                // empty from the earlier Close.
                FilePath = path;
                OpenedAt = DateTime.Now;
            }
            catch (System.IO.IOException ex) when ((IoExceptionExtensions.GetHResult(ex) & 0xFFFF) == 32)
            {
                // The filter keeps the low 16 bits of the HResult and compares them with 32.
                // Matching exceptions are reported the same way as in the general catch below.
                error = ex.ToString();
                failedPath = path;

                return false;
            }
            catch (System.Exception ex)
            {
                error = ex.ToString();
                failedPath = path;

                return false;
            }

            return true;
        }

        //
        // Stop this log if exists.
        //

        public override void Close()
        {
            // Has no effect when no stream is open, so repeated calls, or a call before Open, do
            // nothing.
            if (!IsOpened) return;

            // The path is kept before FilePath is cleared because deletion and pruning need it
            // afterwards.
            string path = FilePath;

            // Errors from closing are ignored so that the stream reference is still cleared.
            try { OutputStream.Close(); } catch { }

            OutputStream = null;
            FilePath = "";

            if (Location != LogLocation.Memory)
            {
                if (DeleteOnClose) FileHelper.Delete(path);

                // Pruning runs in the closed file's folder and matches files by FileNamePrefix and
                // FileExtension. CustomFolder logs are excluded.
                if (MaxFiles > 0 && Location != LogLocation.CustomFolder)
                    FileHelpers.CleanupOldFiles(PathHelper.GetSafeDirectoryName(path), FileNamePrefix, FileExtension, MaxFiles);
            }
        }


        /// <summary>
        /// Skips the action when nothing is open and swallows any exception it throws, so callers
        /// get no failure signal. The lock is released only if Enter actually took it.
        /// </summary>
        protected void RunLocked(System.Action action)
        {
            if (!IsOpened) return;

            bool lockTaken = false;

            try
            {
                Monitor.Enter(syncRoot, ref lockTaken);

                action();
            }
            catch { /* And skipped */ }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(syncRoot);
            }
        }


        protected override void RawPrint(byte[] data)
        {
            // The daily check can rotate before the bytes are written, so they land in the new
            // file. The size check runs after the flush, so a file can pass MaxFileSize by one
            // write. For example, at 16777216, a file of 16777200 bytes that gets a 100-byte entry
            // grows to 16777300 and then rotates.
            RunLocked(() => { BeforeWriteText(); OutputStream.Write(data, 0, data.Length); OutputStream.Flush(); AfterWriteText(); });
        }
        protected override void RawPrintAction(System.Action action)
        {
            RunLocked(() => { BeforeWriteText(); action(); AfterWriteText(); });
        }


        /// <summary>
        /// Compares elapsed time since OpenedAt with 86400 seconds. A log opened at 10:00 rotates
        /// on the first write at or after 10:00 the next day.
        /// </summary>
        protected virtual void BeforeWriteText()
        {
            // Close by day.

            if (RotationMode == RotationMode2.Daily)
            {
                if ((DateTime.Now - OpenedAt).TotalSeconds >= SecondsPerDay)
                {
                    OpenedAt = DateTime.Now;
                    Rotate("Logfile has been closed at 23:59:59. Please find new \"everyday\" log in the same folder.");
                }
            }
        }

        /// <summary>
        /// Measures the stream's full length rather than its position.
        /// </summary>
        protected virtual void AfterWriteText()
        {
            // Close by size.

            if (RotationMode == RotationMode2.Size && OutputStream.Length >= MaxFileSize)
                Rotate(string.Format("Logfile size limit was exceeded! ({0} > {1}). Please find new log in the same folder.", OutputStream.Length, MaxFileSize));
        }

        /// <summary>
        /// Rotate calls this before it writes the warning and footer to the old log.
        /// </summary>
        protected virtual void BeforeCloseLogByClearLogEvent() { }

        /// <summary>
        /// Rotate calls this after the new header is written. It receives the archive path when
        /// ArchiveNameTemplate renamed the old file, and the old path otherwise.
        /// </summary>
        protected virtual void AfterOpenNextLog(string newPath) { }


        /// <summary>
        /// Rotation is set to Disabled for the whole run and restored in finally. Writes made while
        /// rotating therefore cannot start another rotation, and the mode is restored even on an
        /// exception.
        /// </summary>
        private void Rotate(string message)
        {
            RotationMode2 previousMode = RotationMode; RotationMode = RotationMode2.Disabled;
            try
            {
                // A log marked for deletion on close is only closed, not reopened.
                if (DeleteOnClose) { Close(); return; }

                BeforeCloseLogByClearLogEvent();

                Warning(message);
                PrintFooter();
                string oldPath = FilePath;

                string newPath = FilePath;

                Close();

                if (!StringExtensions.IsNullOrEmptyString(ArchiveNameTemplate))
                {
                    OutputContext context = new OutputContext() { OutputFolder = oldPath };
                    string archiveName = context.Expand(ArchiveNameTemplate, null, null);
                    // The expanded name goes into the old file's folder with the old extension and
                    // replaces any file already there. newPath then holds that archive path.
                    FileHelpers.RenameFile(oldPath, newPath = PathHelper.CombinePath(PathHelper.GetSafeDirectoryName(oldPath), archiveName + PathHelper.GetExtension(oldPath)), CopyMode.Overwrite);
                }
                // Reopening repeats path resolution and the existing-file handling with the
                // originally requested path; errors are discarded.
                Open(requestedPath, out _, out _);
                ResetFileTimes();

                PrintHeader(null, null);
                AfterOpenNextLog(newPath);
            }
            finally
            {
                RotationMode = previousMode;
            }
        }


        /// <summary>
        /// Only file streams are touched, so memory logs are skipped. Creation time is set to now
        /// as a UTC file time, and zero is passed for the access and write times.
        /// </summary>
        protected void ResetFileTimes()
        {
            System.IO.FileStream fileStream = (OutputStream as System.IO.FileStream);
            if (fileStream != null)
            {
                long creationTime = DateTime.Now.ToFileTimeUtc();
                long lastAccessTime = 0;
                long lastWriteTime = 0;

                NativeMethods.SetFileTime(fileStream.SafeFileHandle, ref creationTime, ref lastAccessTime, ref lastWriteTime);
            }
        }


        /// <summary>
        /// Copies the whole log into a new file under the lock. CreateNew makes the copy fail if
        /// path exists; a failure or a closed log returns false.
        /// </summary>
        public bool SaveCopyTo(string path)
        {
            bool copied = false;

            RunLocked(() =>
                {
                    // -1 marks that no position was saved, so finally restores only one it
                    // actually read.
                    long temp = -1;

                    try
                    {
                        temp = OutputStream.Position;

                        using (System.IO.FileStream target = new System.IO.FileStream(path, System.IO.FileMode.CreateNew, System.IO.FileAccess.Write))
                        {
                            OutputStream.Position = 0;
                            OutputStream.CopyTo(target);
                        }
                        copied = true;
                    }
                    catch
                        { }
                    finally
                    {
                        // Restore pos.

                        if (temp != -1)
                            OutputStream.Position = temp;
                    }
                }
            );

            return copied;
        }


        /// <summary>
        /// The file is written as one raw entry, so rotation checks apply to it as to any write.
        /// Read errors return false.
        /// </summary>
        public override bool AppendFrom(string path)
        {
            if (!IsOpened) return false;

            try
            {
                RawPrint(FileHelper.ReadAllBytes(path)); return true;
            }
            catch { }
            return false;
        }


        /// <summary>
        /// fileTime changes only when FilePath's creation time can be read, and then holds it as a
        /// local file time.
        /// </summary>
        public override bool GetPos(ref long position, ref long fileTime)
        {
            if (!IsOpened) return false;

            try
            {
                position = OutputStream.Position;

                DateTime creationTime;
                if (FileHelper.TryGetCreationTime(this.FilePath, out creationTime))
                    fileTime = creationTime.ToFileTime();

                return true;
            }
            catch { }
            return false;
        }


        /// <summary>
        /// Returns null unless the log is in memory. GetBuffer can be longer than the data, so
        /// exactly Length bytes are copied.
        /// </summary>
        public byte[] GetMemoryBytes()
        {
            System.IO.MemoryStream memory = OutputStream as System.IO.MemoryStream;
            if (memory == null) return null;

            try
            {
                byte[] temp = null;
                RunLocked(() =>
                    {
                        temp = new byte[memory.Length];
                        Array.Copy(memory.GetBuffer(), temp, memory.Length);
                    });
                return temp;
            }
            catch { }
            return null;
        }


        /// <summary>
        /// Turns Location into a full file path in path. error collects exception text, each ending
        /// in a newline. An unknown Location throws, and Open catches that.
        /// </summary>
        private bool TryResolvePath(out string error, ref string path)
        {
            error = null;

            switch (Location)
            {
                case LogLocation.ExecutingFolder:
                    path = PathHelper.GetSafeDirectoryName(Assembly.GetExecutingAssembly().Location);
                    break;

                case LogLocation.CurrentFolder:
                    path = Environment.CurrentDirectory;
                    break;

                case LogLocation.CommonDocuments:
                    path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments);
                    break;

                case LogLocation.CommonAppData:
                    path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                    break;

                case LogLocation.AppData:
                    path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    break;

                case LogLocation.CustomFile:
                    Exception customError;
                    // The given path itself is created as a folder. Processing then goes on like
                    // the preset locations.
                    if (!FileHelpers.TryCreateFolder(path, out customError))
                    {
                        error += customError.ToString() + "\n";
                        return false;
                    }
                    break;

                case LogLocation.CustomFolder:
                    Exception folderError;
                    // Only the directory part is created, and path stays unchanged as the file
                    // path.
                    if (!FileHelpers.TryCreateFolder(PathHelper.GetSafeDirectoryName(path), out folderError))
                    {
                        error += folderError.ToString() + "\n";
                        return false;
                    }
                    break;

                case LogLocation.Memory:
                    // Returns early with a marker path, skipping folder and name handling.
                    path = "*mem";
                    return true;

                default:
                    throw new NotSupportedException();
            }

            // Every location that reaches this point except CustomFolder gets SubFolder and a file
            // name appended.
            if (Location != LogLocation.CustomFolder)
            {
                //
                // Make sure path exists.
                //

                if (!StringExtensions.IsNullOrEmptyString(this.SubFolder))
                    path = PathHelper.CombinePath(path, this.SubFolder);

                Exception createError;
                if (!FileHelpers.TryCreateFolder(path, out createError))
                {
                    error += createError.ToString() + "\n";
                    return false;
                }

                // Formating name of file.

                string name;

                // Without FileName, the name is the prefix, the local time in FileNameDateFormat's
                // pattern, a dot and the extension; with the defaults that is "Log ", the
                // timestamp and ".xml". Two opens within one second give the same name, and the
                // existing-file rules then apply.
                if (StringExtensions.IsNullOrEmptyString(FileName))
                    name = this.FileNamePrefix + System.DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss", System.Globalization.CultureInfo.InvariantCulture) + "." + this.FileExtension;
                else
                    name = FileName;

                path = PathHelper.CombinePath(path, name);
            }
            return true;
        }
    }
}
