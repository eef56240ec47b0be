using System;
using System.IO;
using System.Text;
using System.Linq;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
namespace Logging
{
    /// <summary>
    /// Wraps System.IO file calls; a path of MaxPath characters or more goes through the
    /// extended-length form from LongPathHelper.ToLongPath and native calls instead.
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        /// The classic Windows path limit; paths with Length below it use System.IO, all others
        /// take the native branch.
        /// </summary>
        private const int MaxPath = 260;

        /// <summary>
        /// Access masks passed straight to CreateFile as its desired access argument.
        /// </summary>
        private const uint FileGenericRead = 0x120089;
        private const uint FileGenericWrite = 0x120116;
        private const uint FileGenericReadWrite = 0x12019F;

        /// <summary>
        /// Share flags for CreateFile; ShareNone means no other handle may open the file while this
        /// one is open.
        /// </summary>
        private const uint ShareNone = 0;
        private const uint ShareRead = 1;
        private const uint ShareWrite = 2;
        private const uint ShareDelete = 4;

        /// <summary>
        /// CreateFile creation dispositions, numbered 1 to 5 as Windows defines them.
        /// </summary>
        private const uint CreateNewFile = 1;
        private const uint CreateAlways = 2;
        private const uint OpenExisting = 3;
        private const uint OpenAlways = 4;
        private const uint TruncateExisting = 5;

        /// <summary>
        /// Determines whether the specified file exists.
        /// </summary>
        /// <param name="path">The file to check. can be an extended length path.</param>
        /// <returns>true if path contains the name of an existing file; otherwise, false.</returns>
        public static bool Exists(string path)
        {
            if (path.Length < MaxPath)
                return File.Exists(path);
            // GetFileAttributes returns uint.MaxValue on failure, so any error, not only a missing
            // file, reads as false. A directory reads as false too, as File.Exists gives.
            uint attributes = NativeMethods.GetFileAttributes(LongPathHelper.ToLongPath(path));
            return attributes != uint.MaxValue && ((FileAttributes)attributes & FileAttributes.Directory) == 0;
        }

        /// <summary>
        /// Deletes the specified file.
        /// </summary>
        /// <param name="path">The name of the file to be deleted. can be an extended length path.
        /// Wildcard characters are not supported.</param>
        public static void Delete(string path)
        {
            if (path.Length < MaxPath)
                File.Delete(path);
            else
            {
                if (!NativeMethods.DeleteFile(LongPathHelper.ToLongPath(path)))
                    LongPathHelper.ThrowLastWin32Error();
            }
        }

        /// <summary>
        /// Opens a file, appends the specified string to the file, and then closes the file.
        /// If the file does not exist, this method creates a file, writes the specified string to the file, then closes the file.
        /// </summary>
        /// <param name="path">The file to append the specified contents to. can be an extended length path.</param>
        /// <param name="contents">The characters to append to the file.</param>
        public static void AppendText(string path, string contents)
        {
            FileHelper.AppendTextEncoded(path, contents, Encoding.UTF8);
        }

        /// <summary>
        /// Opens a file, appends the specified string to the file, and then closes the file.
        /// If the file does not exist, this method creates a file, writes the specified string to the file, then closes the file.
        /// </summary>
        /// <param name="path">The file to append the specified string to. can be an extended length path.</param>
        /// <param name="contents">The characters to append to the file.</param>
        /// <param name="encoding">The character encoding to use.</param>
        public static void AppendTextEncoded(string path, string contents, Encoding encoding)
        {
            if (path.Length < MaxPath)
                File.AppendAllText(path, contents, encoding);
            else
            {
                // The native branch writes raw encoded bytes, so unlike File.AppendAllText no
                // preamble is ever written here.
                using (var h = FileHelper.OpenAppendHandle(LongPathHelper.ToLongPath(path)))
                using (var s = new FileStream(h, FileAccess.Write))
                {
                    var bytes = encoding.GetBytes(contents);
                    // Moving to the end before writing is what makes this an append; the handle
                    // opens at offset 0.
                    s.Position = s.Length;
                    s.Write(bytes, 0, bytes.Length);
                }
            }
        }

        /// <summary>
        /// Creates a new file, writes the specified string to the file, and then closes the file. If the target file already exists, it is overwritten.
        /// </summary>
        /// <param name="path">The file to write to. can be an extended length path.</param>
        /// <param name="contents">The string to write to the file.</param>
        public static void WriteText(string path, string contents)
        {
            FileHelper.WriteTextEncoded(path, contents, Encoding.UTF8);
        }

        /// <summary>
        /// Creates a new file, writes the specified string to the file, and then closes the file. If the target file already exists, it is overwritten.
        /// </summary>
        /// <param name="path">The file to write to. can be an extended length path.</param>
        /// <param name="contents">The string to write to the file.</param>
        /// <param name="encoding">The encoding to apply to the string.</param>
        public static void WriteTextEncoded(string path, string contents, Encoding encoding)
        {
            if (path.Length < MaxPath)
                File.WriteAllText(path, contents, encoding);
            else
            {
                // CreateAlways truncates an existing file, giving the overwrite that
                // File.WriteAllText would give.
                using (var h = FileHelper.OpenCreateHandle(LongPathHelper.ToLongPath(path)))
                using (var s = new FileStream(h, FileAccess.Write))
                {
                    var bytes = encoding.GetBytes(contents);
                    s.Write(bytes, 0, bytes.Length);
                }
            }
        }

        /// <summary>
        /// Creates a new file, write the specified string array to the file, and then closes the file. In UTF8.
        /// </summary>
        /// <param name="path">The file to write lines to. can be an extended length path.</param>
        /// <param name="contents">The lines to write to the file.</param>
        public static void WriteLines(string path, string[] contents)
        {
            if (path.Length < MaxPath)
                File.WriteAllLines(path, contents, Encoding.UTF8);
            else
            {
                using (var h = FileHelper.OpenCreateHandle(LongPathHelper.ToLongPath(path)))
                using (var s = new FileStream(h, FileAccess.Write))
                using (TextWriter w = new StreamWriter(s, Encoding.UTF8))
                {
                    foreach (var b in contents)
                        w.WriteLine(b);
                }
            }
        }

        /// <summary>
        /// Creates a new file, writes the specified byte array to the file, and then closes the file. If the target file already exists, it is overwritten.
        /// </summary>
        /// <param name="path">The file to write to. can be an extended length path.</param>
        /// <param name="bytes">The bytes to write to the file.</param>
        public static void WriteBytes(string path, byte[] bytes)
        {
            if (path.Length < MaxPath)
                File.WriteAllBytes(path, bytes);
            else
            {
                using (var h = FileHelper.OpenCreateHandle(LongPathHelper.ToLongPath(path)))
                using (var s = new FileStream(h, FileAccess.Write))
                {
                    s.Write(bytes, 0, bytes.Length);
                }
            }
        }

        /// <summary>
        /// Copies an existing file to a new file. Overwriting a file of the same name is not allowed.
        /// </summary>
        /// <param name="sourceFileName">The file to copy. can be an extended length path.</param>
        /// <param name="destFileName">The name of the destination file. can be an extended length path.</param>
        public static void CopyFile(string sourceFileName, string destFileName)
        {
            FileHelper.CopyFileEx(sourceFileName, destFileName, false);
        }

        /// <summary>
        /// Copies an existing file to a new file. Overwriting a file of the same name is allowed.
        /// </summary>
        /// <param name="sourceFileName">The file to copy. can be an extended length path.</param>
        /// <param name="destFileName">The name of the destination file. can be an extended length path.</param>
        /// <param name="overwrite">true if the destination file can be overwritten; otherwise, false.</param>
        public static void CopyFileEx(string sourceFileName, string destFileName, bool overwrite)
        {
            if (sourceFileName.Length < MaxPath && destFileName.Length < MaxPath)
                File.Copy(sourceFileName, destFileName, overwrite);
            else
            {
                if (!NativeMethods.CopyFile(LongPathHelper.ToLongPath(sourceFileName), LongPathHelper.ToLongPath(destFileName), !overwrite))
                    LongPathHelper.ThrowLastWin32Error();
            }
        }

        /// <summary>
        /// Moves a file to a new location.
        /// </summary>
        /// <param name="sourceFileName">The name of the file to be moved. can be an extended length path.</param>
        /// <param name="destFileName">The new path for the file. can be an extended length path.</param>
        public static void MoveFile(string sourceFileName, string destFileName)
        {
            if (sourceFileName.Length < MaxPath && destFileName.Length < MaxPath)
                File.Move(sourceFileName, destFileName);
            else
            {
                if (!NativeMethods.MoveFile(LongPathHelper.ToLongPath(sourceFileName), LongPathHelper.ToLongPath(destFileName)))
                    LongPathHelper.ThrowLastWin32Error();
            }
        }

        /// <summary>
        /// Opens a text file, reads all lines of the file with UTF8 encoding, and then closes the file.
        /// </summary>
        /// <param name="path">The file to open for reading. can be an extended length path.</param>
        /// <returns>A string containing all lines of the file.</returns>
        public static string ReadText(string path)
        {
            return FileHelper.ReadTextEncoded(path, Encoding.UTF8);
        }

        /// <summary>
        /// Opens a text file, reads all lines of the file, and then closes the file.
        /// </summary>
        /// <param name="path">The file to open for reading. can be an extended length path.</param>
        /// <param name="encoding">The encoding applied to the contents of the file.</param>
        /// <returns>A string containing all lines of the file.</returns>
        public static string ReadTextEncoded(string path, Encoding encoding)
        {
            // Unlike its siblings this always uses the native path, even for a short path, and
            // reads with ShareRead and ShareWrite.
            using (var h = FileHelper.OpenReadHandle(LongPathHelper.ToLongPath(path)))
            using (var s = new FileStream(h, FileAccess.Read))
            {
                // One Read call on the whole length; the byte count it returns is not checked, and
                // a file of 2 GB or more cannot fit the array.
                var b = new byte[s.Length];
                s.Read(b, 0, b.Length);
                // A leading byte order mark of the encoding is skipped, as File.ReadAllText does.
                byte[] bom = encoding.GetPreamble();
                int skip = ByteArraySearch.AreEqual(b, 0, bom, 0, bom.Length) ? bom.Length : 0;
                return encoding.GetString(b, skip, b.Length - skip);
            }
        }

        /// <summary>
        /// Opens a text file, reads all the text in the file into a string array, and then closes the file.
        /// </summary>
        /// <param name="path">The file to open for reading. can be an extended length path.</param>
        /// <returns>Returns a string array containing all of the lines of the file.</returns>
        public static string[] ReadLines(string path)
        {
            return FileHelper.ReadLinesEncoded(path, Encoding.UTF8);
        }

        /// <summary>
        /// Opens a text file, reads all the text in the file into a string array, and then closes the file.
        /// An extended length path is opened without sharing.
        /// </summary>
        /// <param name="path">The file to open for reading. can be an extended length path.</param>
        /// <param name="encoding">The encoding applied to the contents of the file.</param>
        /// <returns>Returns a string array containing all of the lines of the file.</returns>
        public static string[] ReadLinesEncoded(string path, Encoding encoding)
        {
            if (path.Length < MaxPath)
            {
                return File.ReadAllLines(path, encoding);
            }

            string l;
            var list = new List<string>();

            // FileShare.None, so this fails while another process holds the file open, and keeps
            // others out while reading.
            using (var s = FileHelper.OpenStream(path, FileMode.Open, FileAccess.Read, FileShare.None))//don't share
            using (var sr = new StreamReader(s, encoding))
                while ((l = sr.ReadLine()) != null)
                    list.Add(l);

            return list.ToArray();
        }

        /// <summary>
        /// Opens a text file, reads all the text in the file into a string array, and then closes the file.
        /// The file will be opened for shared reading and writing.
        /// </summary>
        /// <param name="path">The file to open for reading. can be an extended length path.</param>
        /// <param name="encoding">The encoding applied to the contents of the file.</param>
        /// <returns>A string array containing all lines of the file.</returns>
        public static string[] ReadLinesShared(string path, Encoding encoding)
        {
            string l;
            var list = new List<string>();
            // ReadWrite sharing lets this read a file that another writer, such as a live log,
            // still has open.
            using (var s = FileHelper.OpenStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))//share
            using (var sr = new StreamReader(s, encoding))
            {
                while ((l = sr.ReadLine()) != null)
                    list.Add(l);
            }

            return list.ToArray();
        }

        /// <summary>
        /// Opens a binary file, reads the contents of the file into a byte array, and then closes the file.
        /// </summary>
        /// <param name="path">The file to open for reading. can be an extended length path.</param>
        /// <returns>A byte array containing the contents of the file.</returns>
        public static byte[] ReadAllBytes(string path)
        {
            if (path.Length < MaxPath)
                return File.ReadAllBytes(path);
            else
            {
                using (var h = FileHelper.OpenReadHandle(LongPathHelper.ToLongPath(path)))
                using (var s = new FileStream(h, FileAccess.Read))
                {
                    var b = new byte[s.Length];
                    s.Read(b, 0, b.Length);
                    return b;
                }
            }
        }

        /// <summary>
        /// Sets the specified System.IO.FileAttributes of the file on the specified path.
        /// </summary>
        /// <param name="path">The path to the file. can be an extended length path.</param>
        /// <param name="fileAttributes">A bitwise combination of the enumeration values.</param>
        public static void SetAttributes(string path, FileAttributes fileAttributes)
        {
            if (path.Length < MaxPath)
                File.SetAttributes(path, fileAttributes);
            else
            {
                if (!NativeMethods.SetFileAttributes(LongPathHelper.ToLongPath(path), (uint)fileAttributes))
                    LongPathHelper.ThrowLastWin32Error();
            }
        }

        /// <summary>
        /// Gets the System.IO.FileAttributes of the file on the path.
        /// </summary>
        /// <param name="path">The path to the file. can be an extended length path.</param>
        /// <returns>The System.IO.FileAttributes of the file on the path.</returns>
        public static FileAttributes GetAttributes(string path)
        {
            if (path.Length < MaxPath)
                return File.GetAttributes(path);
            else
            {
                // On failure GetFileAttributes gives uint.MaxValue, and the error is thrown.
                uint attributes = NativeMethods.GetFileAttributes(LongPathHelper.ToLongPath(path));
                if (attributes == uint.MaxValue)
                    LongPathHelper.ThrowLastWin32Error();
                return (FileAttributes)attributes;
            }
        }

        private static SafeFileHandle OpenCreateHandle(string path)
        {
            if (path.Length >= MaxPath)
                path = LongPathHelper.ToLongPath(path);
            var h = NativeMethods.CreateFile(path, FileGenericWrite, ShareNone, IntPtr.Zero, CreateAlways, 0, IntPtr.Zero);
            if (h.IsInvalid)
                LongPathHelper.ThrowLastWin32Error();
            return h;
        }

        private static SafeFileHandle OpenAppendHandle(string path)
        {
            if (path.Length >= MaxPath)
                path = LongPathHelper.ToLongPath(path);
            // Try CreateNewFile first and fall back to OpenExisting, giving open-or-create with a
            // new file at length 0.
            var h = NativeMethods.CreateFile(path, FileGenericWrite, ShareNone, IntPtr.Zero, CreateNewFile, 0, IntPtr.Zero);
            if (h.IsInvalid)
            {
                h = NativeMethods.CreateFile(path, FileGenericWrite, ShareNone, IntPtr.Zero, OpenExisting, 0, IntPtr.Zero);
                if (h.IsInvalid)
                    LongPathHelper.ThrowLastWin32Error();
            }
            return h;
        }

        internal static SafeFileHandle OpenReadHandle(string path)
        {
            if (path.Length >= MaxPath)
                path = LongPathHelper.ToLongPath(path);
            var h = NativeMethods.CreateFile(path, FileGenericRead, ShareRead | ShareWrite, IntPtr.Zero, OpenExisting, 0, IntPtr.Zero);
            if (h.IsInvalid)
                LongPathHelper.ThrowLastWin32Error();
            return h;
        }

        internal static SafeFileHandle OpenReadWriteHandle(string path)
        {
            if (path.Length >= MaxPath)
                path = LongPathHelper.ToLongPath(path);
            // SetFileTime needs write access, so SetTimes opens with read-write and no sharing; it
            // fails if another handle is open.
            var h = NativeMethods.CreateFile(path, FileGenericReadWrite, ShareNone, IntPtr.Zero, OpenExisting, 0, IntPtr.Zero);
            if (h.IsInvalid)
                LongPathHelper.ThrowLastWin32Error();
            return h;
        }

        public static FileStream OpenFileStream(string path, FileAccess access = FileAccess.Read)
        {
            var p = LongPathHelper.ToLongPath(path);
            SafeFileHandle h;
            if (access == FileAccess.Write)
            {
                // Write mode only opens an existing file; it never creates one.
                h = NativeMethods.CreateFile(p, FileGenericReadWrite, ShareNone, IntPtr.Zero, OpenExisting, 0, IntPtr.Zero);
            }
            else
            {
                h = NativeMethods.CreateFile(p, FileGenericRead, ShareRead, IntPtr.Zero, OpenExisting, 0, IntPtr.Zero);
            }
            if (h.IsInvalid)
                LongPathHelper.ThrowLastWin32Error();
            return new FileStream(h, access);
        }

        public static FileStream OpenWriteStream(string path)
        {
            return FileHelper.OpenFileStream(path, FileAccess.Write);
        }

        /// <summary>
        /// Maps FileMode, FileAccess and FileShare to CreateFile arguments; values outside the
        /// listed cases map to 0.
        /// </summary>
        public static FileStream OpenStream(string path, FileMode mode, FileAccess access, FileShare share)
        {
            uint c = 0;
            switch (mode)
            {
                case FileMode.CreateNew: c = CreateNewFile;
                    break;
                case FileMode.Create: c = CreateAlways;
                    break;
                case FileMode.Open: c = OpenExisting;
                    break;
                case FileMode.OpenOrCreate: c = OpenAlways;
                    break;
                case FileMode.Truncate: c = TruncateExisting;
                    break;
                // Append opens or creates, then seeks to the end below, since CreateFile has no
                // append disposition.
                case FileMode.Append: c = OpenAlways;
                    break;
                default: break;
            }

            uint a = 0;
            switch (access)
            {
                case FileAccess.Read: a = FileGenericRead;
                    break;
                case FileAccess.Write: a = FileGenericWrite;
                    break;
                case FileAccess.ReadWrite: a = FileGenericReadWrite;
                    break;
                default: break;
            }

            uint s = 0;
            switch (share)
            {
                case FileShare.None: s = ShareNone;
                    break;
                case FileShare.Read: s = ShareRead;
                    break;
                case FileShare.Write: s = ShareWrite;
                    break;
                // FileShare.ReadWrite is 3 and maps to ShareRead with ShareWrite, which have the
                // same bits.
                case FileShare.ReadWrite: s = ShareRead | ShareWrite;
                    break;
                case FileShare.Delete: s = ShareDelete;
                    break;
                // Inheritable passes its raw value, but CreateFile takes no inherit flag in the
                // share mode.
                case FileShare.Inheritable: s = (uint)share;
                    break;
                default: break;
            }

            var h = NativeMethods.CreateFile(LongPathHelper.ToLongPath(path), a, s, IntPtr.Zero, c, 0, IntPtr.Zero);
            if (h.IsInvalid)
                LongPathHelper.ThrowLastWin32Error();
            var fs = new FileStream(h, access);
            if (mode == FileMode.Append)
                fs.Seek(0, System.IO.SeekOrigin.End);//append
            return fs;
        }

        public static FileStream CreateStream(string path)
        {
            return FileHelper.OpenStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
        }

        /// <summary>
        /// Sets the file's last write, access and creation date.
        /// </summary>
        /// <param name="file">The file path. can be an extended length path.</param>
        /// <param name="creationTime">The file creation time. Null to leave it unchanged.</param>
        /// <param name="accessTime">The file last access time. Null to leave it unchanged.</param>
        /// <param name="lastWriteTime">The last file write time. Null to leave it unchanged.</param>
        public static void SetTimes(string file, DateTime? creationTime, DateTime? accessTime, DateTime? lastWriteTime)
        {
            // With nothing to set, return before opening, so a missing or locked file causes no
            // error.
            if (!creationTime.HasValue && !accessTime.HasValue && !lastWriteTime.HasValue)
                return;

            using (var r = FileHelper.OpenReadWriteHandle(file))
            {
                // A zero FILETIME tells SetFileTime to leave that time as it is, which is how null
                // keeps a value unchanged.
                long c = creationTime.HasValue ? creationTime.Value.ToFileTimeUtc() : 0;
                long a = accessTime.HasValue ? accessTime.Value.ToFileTimeUtc() : 0;
                long lw = lastWriteTime.HasValue ? lastWriteTime.Value.ToFileTimeUtc() : 0;
                // Win32Exception() with no arguments takes the last Win32 error set by
                // SetFileTime.
                if (!NativeMethods.SetFileTime(r, ref c, ref a, ref lw))
                    throw new Win32Exception();
            }
        }

        /// <summary>
        /// Set the file's creation time, converted to UTC first.
        /// </summary>
        /// <param name="file">The file path.</param>
        /// <param name="dateTime">The datetime to set.</param>
        /// <exception cref="System.ComponentModel.Win32Exception">
        /// </exception>
        public static void SetCreationTime(string file, DateTime dateTime)
        {
            // ToFileTimeUtc later converts again, and for a DateTime of Kind Utc both steps leave
            // the value as it is.
            FileHelper.ApplyCreationTime(file, dateTime.ToUniversalTime());
        }

        /// <summary>
        /// Set the file's last access time, converted to UTC first.
        /// </summary>
        /// <param name="file">The file path.</param>
        /// <param name="dateTime">The datetime to set.</param>
        /// <exception cref="System.ComponentModel.Win32Exception">
        /// </exception>
        public static void SetAccessTime(string file, DateTime dateTime)
        {
            FileHelper.ApplyAccessTime(file, dateTime.ToUniversalTime());
        }

        /// <summary>
        /// Set the file's last write time, converted to UTC first.
        /// </summary>
        /// <param name="file">The file path.</param>
        /// <param name="dateTime">The datetime to set.</param>
        /// <exception cref="System.ComponentModel.Win32Exception">
        /// </exception>
        public static void SetWriteTime(string file, DateTime dateTime)
        {
            FileHelper.ApplyWriteTime(file, dateTime.ToUniversalTime());
        }

        /// <summary>
        /// Set the file's creation time.
        /// </summary>
        /// <param name="file">The file path.</param>
        /// <param name="dateTime">The datetime to set.</param>
        /// <exception cref="System.ComponentModel.Win32Exception">
        /// </exception>
        public static void ApplyCreationTime(string file, DateTime dateTime)
        {
            FileHelper.SetTimes(file, dateTime, null, null);
        }

        /// <summary>
        /// Set the file's last access time.
        /// </summary>
        /// <param name="file">The file path.</param>
        /// <param name="dateTime">The datetime to set.</param>
        /// <exception cref="System.ComponentModel.Win32Exception">
        /// </exception>
        public static void ApplyAccessTime(string file, DateTime dateTime)
        {
            FileHelper.SetTimes(file, null, dateTime, null);
        }

        /// <summary>
        /// Set the file's last write time.
        /// </summary>
        /// <param name="file">The file path.</param>
        /// <param name="dateTime">The datetime to set.</param>
        /// <exception cref="System.ComponentModel.Win32Exception">
        /// </exception>
        public static void ApplyWriteTime(string file, DateTime dateTime)
        {
            FileHelper.SetTimes(file, null, null, dateTime);
        }

        /// <summary>
        /// Try to set the file's creation time.
        /// </summary>
        /// <param name="file">The file path.</param>
        /// <param name="dateTime">The datetime to set.</param>
        /// <returns>true on success, otherwise false</returns>
        public static bool TrySetCreationTime(string file, DateTime dateTime)
        {
            try
            {
                FileHelper.SetCreationTime(file, dateTime);
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Try to set the file's last access time.
        /// </summary>
        /// <param name="file">The file path.</param>
        /// <param name="dateTime">The datetime to set.</param>
        /// <returns>true on success, otherwise false</returns>
        public static bool TrySetAccessTime(string file, DateTime dateTime)
        {
            try
            {
                FileHelper.SetAccessTime(file, dateTime);
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Try to set the file's last write time.
        /// </summary>
        /// <param name="file">The file path.</param>
        /// <param name="dateTime">The datetime to set.</param>
        /// <returns>true on success, otherwise false</returns>
        public static bool TrySetWriteTime(string file, DateTime dateTime)
        {
            try
            {
                FileHelper.SetWriteTime(file, dateTime);
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Get the file's creation, last access, last write time.
        /// </summary>
        /// <param name="file">The file path.</param>
        /// <param name="utc">Set to true to get universal time (UTC), otherwise local time.</param>
        /// <param name="creationTime"></param>
        /// <param name="accessTime"></param>
        /// <param name="lastWriteTime"></param>
        /// <exception cref="System.ComponentModel.Win32Exception">
        /// </exception>
        public static void ReadTimes(string file, bool utc, out DateTime creationTime, out DateTime accessTime, out DateTime lastWriteTime)
        {
            TimeOptions options;
            options.UseUtc = utc;
            creationTime = accessTime = lastWriteTime = DateTime.MinValue;
            NativeMethods.NativeFileInfo attr;
            // FindFirstFile reads the times from the directory entry without opening the file, so
            // a lock held by another process does not block it.
            IntPtr h = NativeMethods.FindFirstFile(LongPathHelper.ToLongPath(file), out attr);
            // An invalid handle is -1; a valid handle must be closed with FindClose before
            // returning.
            if (h == new IntPtr(-1))
                throw new Win32Exception();
            NativeMethods.FindClose(h);
            creationTime = FileHelper.FileTimeToDateTime(attr.ftCreationTime, ref options);
            accessTime = FileHelper.FileTimeToDateTime(attr.ftLastAccessTime, ref options);
            lastWriteTime = FileHelper.FileTimeToDateTime(attr.ftLastWriteTime, ref options);
        }

        /// <summary>
        /// Get the file's system creation date in local time.
        /// </summary>
        /// <param name="file">The file path.</param>
        /// <returns>The file creation date.</returns>
        public static DateTime GetCreationTime(string file)
        {
            FileHelper.ReadTimes(file, false, out var creationTime, out _, out _);
            return creationTime;
        }

        /// <summary>
        /// Get the file's last access in local time.
        /// </summary>
        /// <param name="file">The file path.</param>
        /// <returns>The file last access date.</returns>
        public static DateTime GetAccessTime(string file)
        {
            FileHelper.ReadTimes(file, false, out _, out var accessTime, out _);
            return accessTime;
        }

        /// <summary>
        /// Get the file's last write time in local time.
        /// </summary>
        /// <param name="file">The file path.</param>
        /// <returns>The file last write date.</returns>
        public static DateTime GetWriteTime(string file)
        {
            FileHelper.ReadTimes(file, false, out _, out _, out var lastWriteTime);
            return lastWriteTime;
        }

        /// <summary>
        /// Get the file's creation time in UTC.
        /// </summary>
        /// <param name="file">The file path.</param>
        /// <returns>The file creation date.</returns>
        public static DateTime GetCreationTimeUtc(string file)
        {
            FileHelper.ReadTimes(file, true, out var creationTime, out _, out _);
            return creationTime;
        }

        /// <summary>
        /// Get the file's last access time in UTC.
        /// </summary>
        /// <param name="file">The file path.</param>
        /// <returns>The file last access date.</returns>
        public static DateTime GetAccessTimeUtc(string file)
        {
            FileHelper.ReadTimes(file, true, out _, out var accessTime, out _);
            return accessTime;
        }

        /// <summary>
        /// Get the file's last write time in UTC.
        /// </summary>
        /// <param name="file">The file path.</param>
        /// <returns>The file last write date.</returns>
        public static DateTime GetWriteTimeUtc(string file)
        {
            FileHelper.ReadTimes(file, true, out _, out _, out var lastWriteTime);
            return lastWriteTime;
        }

        /// <summary>
        /// Try to get the file's creation time in local time.
        /// </summary>
        /// <param name="file">The file path.</param>
        /// <param name="dateTime">The file creation date or DateTime.MinValue on failure(return false).</param>
        /// <returns>true on success, otherwise false</returns>
        public static bool TryGetCreationTime(string file, out DateTime dateTime)
        {
            dateTime = DateTime.MinValue;
            try
            {
                dateTime = FileHelper.GetCreationTime(file);
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Try to get the file's last access time in local time.
        /// </summary>
        /// <param name="file">The file path.</param>
        /// <param name="dateTime">The file last access date or DateTime.MinValue on failure(return false).</param>
        /// <returns>true on success, otherwise false</returns>
        public static bool TryGetAccessTime(string file, out DateTime dateTime)
        {
            dateTime = DateTime.MinValue;
            try
            {
                dateTime = FileHelper.GetAccessTime(file);
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Try to get the file's last write time in local time.
        /// </summary>
        /// <param name="file">The file path.</param>
        /// <param name="dateTime">The file last write date or DateTime.MinValue on failure(return false).</param>
        /// <returns>true on success, otherwise false</returns>
        public static bool TryGetWriteTime(string file, out DateTime dateTime)
        {
            dateTime = DateTime.MinValue;
            try
            {
                dateTime = FileHelper.GetWriteTime(file);
                return true;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// A struct holding one flag, passed by ref, so FileTimeToDateTime reads the UTC choice
        /// from one place.
        /// </summary>
        [StructLayout(LayoutKind.Auto)]
        private struct TimeOptions
        {
            public bool UseUtc;
        }

        private static DateTime FileTimeToDateTime(System.Runtime.InteropServices.ComTypes.FILETIME fileTime, ref TimeOptions options)
        {
            try
            {
                // Joins two 32-bit halves; the low half is cast to uint first so its sign does not
                // fill the high bits.
                long l = ((long)fileTime.dwHighDateTime << 32) | (uint)fileTime.dwLowDateTime;
                return options.UseUtc ? DateTime.FromFileTimeUtc(l) : DateTime.FromFileTime(l);
            }
            catch { }
            // A FILETIME out of DateTime range makes FromFileTime throw; that and any other
            // failure return DateTime.MinValue.
            return DateTime.MinValue;
        }
    }
}
