using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32.SafeHandles;

namespace Logging
{
    /// <summary>
    /// The Windows functions the library calls. They are the real ones: off Windows (under Mono)
    /// a call throws, since the DLLs are not there.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Mirrors WIN32_FIND_DATAW. Field order and sizes must match the native struct, and the
        /// fixed lengths 260 and 14 are its own. Unicode pairs it with the W entry points.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct NativeFileInfo
        {
            public FileAttributes dwFileAttributes;
            public System.Runtime.InteropServices.ComTypes.FILETIME ftCreationTime;
            public System.Runtime.InteropServices.ComTypes.FILETIME ftLastAccessTime;
            public System.Runtime.InteropServices.ComTypes.FILETIME ftLastWriteTime;
            /// <summary>
            /// The high half comes first, as in the native layout. FileStatus joins the two halves.
            /// </summary>
            public uint nFileSizeHigh;
            public uint nFileSizeLow;
            public uint dwReserved0;
            public uint dwReserved1;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string cFileName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
            public string cAlternateFileName;
        }

        /// <summary>
        /// Mirrors OSVERSIONINFOEXW. Size must hold the struct's marshaled size before GetVersionEx
        /// or RtlGetVersion is called.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct OsVersionInfoEx
        {
            public int Size;
            public int MajorVersion;
            public int MinorVersion;
            public int BuildNumber;
            public int PlatformId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string CSDVersion;
            public ushort ServicePackMajor;
            public ushort ServicePackMinor;
            public ushort SuiteMask;
            public byte ProductType;
            public byte Reserved;
        }

        /// <summary>
        /// Returns INVALID_HANDLE_VALUE on failure. A valid handle must be freed with FindClose.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr FindFirstFile(string lpFileName, out NativeFileInfo lpFindFileData);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool FindNextFile(IntPtr hFindFile, out NativeFileInfo lpFindFileData);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool FindClose(IntPtr hFindFile);

        /// <summary>
        /// Returns INVALID_FILE_ATTRIBUTES, all bits set, on failure.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern uint GetFileAttributes(string lpFileName);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool SetFileAttributes(string lpFileName, uint dwFileAttributes);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool CreateDirectory(string lpPathName, IntPtr lpSecurityAttributes);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool RemoveDirectory(string lpPathName);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool DeleteFile(string lpFileName);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool CopyFile(string lpExistingFileName, string lpNewFileName, bool bFailIfExists);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool MoveFile(string lpExistingFileName, string lpNewFileName);

        /// <summary>
        /// Returns 0 on failure. If the buffer is too small, it returns the needed length including
        /// the terminator.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern uint GetFullPathName(string lpFileName, uint nBufferLength, StringBuilder lpBuffer, IntPtr lpFilePart);

        /// <summary>
        /// Check IsInvalid on the returned handle. Disposing the SafeFileHandle closes it.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern SafeFileHandle CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool SetFileTime(SafeFileHandle hFile, ref long lpCreationTime, ref long lpLastAccessTime, ref long lpLastWriteTime);

        /// <summary>
        /// nSize counts characters. The return value is the needed size including the terminator,
        /// or 0 on failure.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern uint ExpandEnvironmentStrings(string lpSrc, StringBuilder lpDst, int nSize);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool GetProductInfo(int dwOSMajorVersion, int dwOSMinorVersion, int dwSpMajorVersion, int dwSpMinorVersion, out int pdwReturnedProductType);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool GetVersionEx(ref OsVersionInfoEx lpVersionInformation);

        /// <summary>
        /// Returns an NTSTATUS, 0 on success, and does not set the last Win32 error.
        /// </summary>
        [DllImport("ntdll.dll")]
        internal static extern int RtlGetVersion(ref OsVersionInfoEx lpVersionInformation);

        /// <summary>
        /// Bound by ordinal, so the number must match the export in shlwapi.dll.
        /// </summary>
        [DllImport("shlwapi.dll", EntryPoint = "#437")]
        internal static extern bool IsOS(int dwOS);

        /// <summary>
        /// This is SendMessageTimeoutW under another name. It returns zero on failure or timeout,
        /// and the message's own result comes back in lpdwResult.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessageTimeoutW", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr BroadcastSettingChange(IntPtr hWnd, uint Msg, UIntPtr wParam, string lParam, uint fuFlags, uint uTimeout, out UIntPtr lpdwResult);

        /// <summary>
        /// The start time tells apart two processes that had the same id at different times.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct RmUniqueProcess
        {
            public int ProcessId;
            public System.Runtime.InteropServices.ComTypes.FILETIME ProcessStartTime;
        }

        /// <summary>
        /// Mirrors RM_PROCESS_INFO with its native fixed lengths. The bool marshals as a 4-byte
        /// BOOL by default, which keeps the layout right.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct RmProcessInfo
        {
            public RmUniqueProcess Process;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string AppName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string ServiceShortName;
            public int ApplicationType;
            public uint AppStatus;
            public uint TSSessionId;
            public bool Restartable;
        }

        /// <summary>
        /// Restart Manager functions return a Win32 error code directly instead of setting the last
        /// error. The key buffer needs room for the session key plus its terminator.
        /// </summary>
        [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
        internal static extern int RmStartSession(out uint pSessionHandle, int dwSessionFlags, StringBuilder strSessionKey);

        [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
        internal static extern int RmRegisterResources(uint dwSessionHandle, uint nFiles, string[] rgsFilenames, uint nApplications, IntPtr rgApplications, uint nServices, string[] rgsServiceNames);

        /// <summary>
        /// The usual pattern is a first call with pnProcInfo 0 to learn the count. ERROR_MORE_DATA
        /// means the array was too small, and the list can change between calls.
        /// </summary>
        [DllImport("rstrtmgr.dll")]
        internal static extern int RmGetList(uint dwSessionHandle, out uint pnProcInfoNeeded, ref uint pnProcInfo, [In, Out] RmProcessInfo[] rgAffectedApps, ref uint lpdwRebootReasons);

        /// <summary>
        /// Every session that RmStartSession opened must be ended here.
        /// </summary>
        [DllImport("rstrtmgr.dll")]
        internal static extern int RmEndSession(uint dwSessionHandle);
    }
}
