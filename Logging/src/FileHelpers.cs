using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Logging
{
    /// <summary>
    /// File and folder operations for the logs and the output names.
    /// </summary>
    public static class FileHelpers
    {
        /// <summary>
        /// Gives the first free path of the form "name (n).ext", counting n from 1.
        /// </summary>
        public static string AppendCopySuffix(string path)
        {
            string folder = PathHelper.GetSafeDirectoryName(path);
            string name = PathHelper.GetFileNameWithoutExtension(path);
            string extension = PathHelper.GetExtension(path);
            string result;
            int n = 1;
            do
            {
                result = PathHelper.CombinePath(folder, name + " (" + n++ + ")" + extension);
            }
            while (FileHelper.Exists(result));
            return result;
        }

        /// <summary>
        /// Moves src to dst. With CopyMode.Fail an existing dst makes the move throw; with
        /// CopyMode.Overwrite it is deleted first.
        /// </summary>
        public static void RenameFile(string src, string dst, CopyMode mode)
        {
            if (mode == CopyMode.Overwrite && FileHelper.Exists(dst))
                FileHelper.Delete(dst);
            FileHelper.MoveFile(src, dst);
        }

        /// <summary>
        /// Deletes the oldest files named prefix*.ext in the folder until at most max are left.
        /// A file that cannot be deleted is skipped.
        /// </summary>
        public static void CleanupOldFiles(string folder, string prefix, string extension, int max)
        {
            if (!Directory.Exists(folder))
                return;
            var files = new DirectoryInfo(folder).GetFiles(prefix + "*." + extension).OrderByDescending(f => f.LastWriteTimeUtc).Skip(max);
            foreach (var file in files)
            {
                try
                {
                    file.Delete();
                }
                catch
                {
                }
            }
        }

        public static bool TryCreateFolder(string path, out Exception error)
        {
            error = null;
            try
            {
                DirectoryHelper.CreateDirectoryDeep(path);
                return true;
            }
            catch (Exception ex)
            {
                error = ex;
                return false;
            }
        }

        public static bool CreateFolder(string path)
        {
            return TryCreateFolder(path, out _);
        }

        /// <summary>
        /// Writes a path under the temporary folder as %TEMP%\..., so logs do not show the user's
        /// profile folder.
        /// </summary>
        public static string ReplaceTempPathWithVariable(string path)
        {
            string temp = PathHelper.GetTempFolder();
            if (path != null && path.StartsWith(temp, StringComparison.OrdinalIgnoreCase))
                return PathHelper.CombinePath("%TEMP%", path.Substring(temp.Length));
            return path;
        }

        public static string ReplaceInvalidFileNameChars(string name, char replacement)
        {
            char[] invalidChars = Path.GetInvalidFileNameChars();
            StringBuilder result = new StringBuilder(name);
            for (int i = 0; i < result.Length; i++)
            {
                if (invalidChars.Contains(result[i]))
                    result[i] = replacement;
            }
            return result.ToString();
        }

        /// <summary>
        /// The extension of the path in lower case, without the dot; "" when it has none.
        /// </summary>
        public static string ResolvePathLower(string path)
        {
            return PathHelper.GetExtension(path).TrimStart('.').ToLowerInvariant();
        }

        /// <summary>
        /// Matches the whole text against a pattern where '*' stands for any run of characters
        /// and '?' for one character.
        /// </summary>
        public static bool IsWildcardMatch(string text, string pattern, bool ignoreCase)
        {
            string regex = "^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$";
            return Regex.IsMatch(text, regex, (ignoreCase ? RegexOptions.IgnoreCase : RegexOptions.None) | RegexOptions.Singleline);
        }
    }
}
