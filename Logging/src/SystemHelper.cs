using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace Logging
{
    /// <summary>
    /// Registry reads, system messages, processes and the Windows version.
    /// </summary>
    public static class SystemHelper
    {
        /// <summary>
        /// Reads a value from a key of the hive in the given view. A missing key or value gives
        /// defaultValue.
        /// </summary>
        public static object GetRegistryValue(RegistryHive hive, string keyPath, string valueName, object defaultValue, RegistryView view)
        {
            using (RegistryKey baseKey = RegistryKey.OpenBaseKey(hive, view))
            using (RegistryKey key = baseKey.OpenSubKey(keyPath))
                return key == null ? defaultValue : key.GetValue(valueName, defaultValue);
        }

        public static string GetRegistryString(RegistryHive hive, string keyPath, string valueName, string defaultValue, RegistryView view)
        {
            return GetRegistryValue(hive, keyPath, valueName, defaultValue, view) as string ?? defaultValue;
        }

        public static void WriteDebugLine(string text)
        {
            Trace.WriteLine(text);
        }

        /// <summary>
        /// Names the processes that hold the file open, as "Locked by: name (pid), ...", through the
        /// Windows Restart Manager. Null when none is found or the query fails.
        /// </summary>
        public static string DescribeFileLock(string path)
        {
            try
            {
                if (NativeMethods.RmStartSession(out uint session, 0, new StringBuilder(33)) != 0)
                    return null;
                try
                {
                    if (NativeMethods.RmRegisterResources(session, 1, new[] { path }, 0, IntPtr.Zero, 0, null) != 0)
                        return null;
                    // The first call only asks how many processes there are.
                    uint count = 0, reasons = 0;
                    NativeMethods.RmGetList(session, out uint needed, ref count, null, ref reasons);
                    if (needed == 0)
                        return null;
                    var infos = new NativeMethods.RmProcessInfo[needed];
                    count = needed;
                    if (NativeMethods.RmGetList(session, out needed, ref count, infos, ref reasons) != 0)
                        return null;
                    return "Locked by: " + string.Join(", ", infos.Take((int)count).Select(i => i.AppName + " (" + i.Process.ProcessId + ")"));
                }
                finally
                {
                    NativeMethods.RmEndSession(session);
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The system's text for a Win32 error code.
        /// </summary>
        public static string FormatSystemMessage(int error)
        {
            return new Win32Exception(error).Message;
        }

        /// <summary>
        /// Kills every running process with one of the names (".exe" may be given). Each attempt is
        /// listed as (name, terminated, message); the count of attempts is returned.
        /// </summary>
        public static int TerminateProcessesByName(List<string> names, out List<Tuple<string, bool, string>> results)
        {
            results = new List<Tuple<string, bool, string>>();
            foreach (string name in names.Where(n => !StringExtensions.IsNullOrEmptyString(n)))
            {
                string processName = name.EndsWith(".exe", StringComparison.OrdinalIgnoreCase) ? name.Substring(0, name.Length - 4) : name;
                foreach (Process process in Process.GetProcessesByName(processName))
                {
                    try
                    {
                        process.Kill();
                        results.Add(Tuple.Create(name, true, "pid " + process.Id));
                    }
                    catch (Exception ex)
                    {
                        results.Add(Tuple.Create(name, false, ex.Message));
                    }
                }
            }
            return results.Count;
        }

        /// <summary>
        /// The true version and product type (1 for a workstation) from RtlGetVersion, which is
        /// not bound by the application manifest as Environment.OSVersion is.
        /// </summary>
        public static bool GetWindowsVersion(out int major, out int minor, out int productType)
        {
            var info = new NativeMethods.OsVersionInfoEx { Size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(NativeMethods.OsVersionInfoEx)) };
            major = minor = productType = 0;
            if (NativeMethods.RtlGetVersion(ref info) != 0)
                return false;
            major = info.MajorVersion;
            minor = info.MinorVersion;
            productType = info.ProductType;
            return true;
        }

        /// <summary>
        /// Finds the server of a COM class through HKEY_CLASSES_ROOT: the ProgID's CLSID, then the
        /// CLSID's LocalServer32 or InprocServer32 path.
        /// </summary>
        public class ComServerResolver
        {
            private readonly string progId;
            private readonly FileLogger tracer;

            public string ServerPath = "";

            public ComServerResolver(string progId, FileLogger tracer)
            {
                this.progId = progId;
                this.tracer = tracer;
            }

            public bool TryGetClsidFromProgId(ref Guid clsid)
            {
                try
                {
                    string text = GetRegistryString(RegistryHive.ClassesRoot, progId + "\\CLSID", "", null, RegistryView.Default);
                    return text != null && Guid.TryParse(text, out clsid);
                }
                catch
                {
                    return false;
                }
            }

            public bool Resolve()
            {
                Guid clsid = Guid.Empty;
                if (!TryGetClsidFromProgId(ref clsid))
                {
                    tracer?.Trace("No CLSID for \"" + progId + "\"");
                    return false;
                }
                foreach (string server in new[] { "LocalServer32", "InprocServer32" })
                {
                    string path = GetRegistryString(RegistryHive.ClassesRoot, "CLSID\\" + clsid.ToString("B") + "\\" + server, "", null, RegistryView.Default);
                    if (StringExtensions.IsNullOrEmptyString(path))
                        continue;
                    // A quoted path ends at its closing quote; what follows are arguments.
                    if (path[0] == '"')
                    {
                        int end = path.IndexOf('"', 1);
                        path = end == -1 ? path.Substring(1) : path.Substring(1, end - 1);
                    }
                    else
                        // An unquoted path, which may hold spaces, ends at the first ".exe" or ".dll"
                        // followed by a space; what follows are arguments.
                        path = Regex.Match(path, @"^.*?\.(exe|dll)(?= )|^.*", RegexOptions.IgnoreCase).Value;
                    ServerPath = path;
                    tracer?.Trace(server + " of \"" + progId + "\": \"" + path + "\"");
                    return true;
                }
                return false;
            }
        }
    }
}
