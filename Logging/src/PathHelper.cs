/*
 * Path helpers that mostly delegate to System.IO.Path. The methods with their own logic handle
 * paths of 260 characters or more. For those, they either split the string by hand or convert it
 * through LongPathHelper and resolve it with the native GetFullPathName. SplitPathParts breaks a
 * local or UNC path into its folder names.
 */
using System;
using System.Text;
using System.Linq;
using System.IO;

namespace Logging
{
    public static class PathHelper
    {
        /// <summary>
        /// Null or empty input returns "". Short paths use Path.GetDirectoryName. If that throws,
        /// or the path is 260 characters or longer, the manual splitting below takes over.
        /// </summary>
        public static string GetSafeDirectoryName(string path)
        {
            if (StringExtensions.IsNullOrEmptyString(path))
            {
                return "";
            }

            try
            {
                if (path.Length < 260)
                {
                    return Path.GetDirectoryName(path);
                }
            }
            catch
            {
            }

            // Separators are turned into backslashes, and a path ending in one is returned whole.
            // Otherwise "C:\a\b\f.txt" splits into [C:, a, b, f.txt] and rebuilds as "C:\a\b".
            path = path.Replace("/", @"\");
            if (path.EndsWith(@"\"))
            {
                return path;
            }

            var splits = path.Split('\\');
            string parent = "";
            for (int i = 0; i < splits.Length - 1; i++)
            {
                parent += splits[i] + @"\";
            }

            // A path with no separator leaves parent empty, so the result is "".
            return parent.TrimEnd('\\');
        }

        /// <summary>
        /// Long paths are resolved into a buffer 256 characters larger than the input. A nonzero
        /// native result is converted back from long form; a zero result returns the long-form
        /// input.
        /// </summary>
        public static string GetFullPathLong(string path)
        {
            if (path.Length < 260)
            {
                return Path.GetFullPath(path);
            }

            path = LongPathHelper.ToLongPath(path);

            var stringBuilder = new StringBuilder(path.Length + 256);
            if (NativeMethods.GetFullPathName(path, (uint)stringBuilder.Capacity, stringBuilder, IntPtr.Zero) != 0)
            {
                return LongPathHelper.FromLongPath(stringBuilder.ToString());
            }

            return path;
        }

        /// <summary>
        /// Only paths of 260 characters or more are converted to long form.
        /// </summary>
        public static string GetLongPath(string path)
        {
            if (path.Length < 260)
            {
                return path;
            }

            return LongPathHelper.ToLongPath(path);
        }

        public static string GetExtension(string path)
        {
            return Path.GetExtension(path);
        }

        public static string GetFileName(string path)
        {
            return Path.GetFileName(path);
        }

        public static string GetFileNameWithoutExtension(string path)
        {
            return Path.GetFileNameWithoutExtension(path);
        }

        public static string GetTempFolder()
        {
            return Path.GetTempPath();
        }

        public static string CombinePath(string path1, string path2, string path3)
        {
            return Path.Combine(path1, path2, path3);
        }

        public static string CombinePath(string path1, string path2)
        {
            return Path.Combine(path1, path2);
        }

        public static string CombinePath(string path1, string path2, string path3, string path4)
        {
            return Path.Combine(path1, path2, path3, path4);
        }

        public static string CombineAll(params string[] paths)
        {
            return Path.Combine(paths);
        }

        public static bool IsRooted(string path)
        {
            return Path.IsPathRooted(path);
        }

        public static bool HasExtension(string path)
        {
            return Path.HasExtension(path);
        }

        /// <summary>
        /// Get Path components
        /// </summary>
        /// <param name="fullPath">Path for splitting</param>
        public static string[] SplitPathParts(string fullPath)
        {
            // Removes any long-path form, trims trailing separators and turns '/' into the primary
            // separator before splitting.
            fullPath = LongPathHelper.FromLongPath(fullPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar).Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);

            // UNC
            if (fullPath.StartsWith(@"\\"))
            {
                // Dropping the leading "\\" makes "\\server\share\dir" split into [server, share,
                // dir] with no empty leading parts.
                fullPath = fullPath.Substring(2);
            }

            var splits = fullPath.Split('\\');
            // Only the first part is checked for a colon, so "C:\a\b" yields [a, b] and the drive
            // is dropped.
            if (splits.IsNullOrEmpty() == false && splits[0].Contains(':'))
            {
                return splits.Skip(1).ToArray();
            }
            else
            {
                return splits;
            }
        }
    }
}
