/*
 * Creates, deletes, moves, tests and lists directories, taking framework calls for paths under 260
 * characters and native Win32 calls on long-path strings from LongPathHelper for longer ones.
 * Listing is built on FindFirstFile/FindNextFile loops: FileFindFirst gathers subdirectories,
 * recursing when asked, and the file collectors first gather the root plus its subdirectories,
 * then search each one for non-directory entries. Wildcard expansion splits a path into a fixed
 * root and wildcard segments and resolves one level at a time through FileFindFirst. Results are
 * appended to lists the callers pass in or create, and a TraversalLimit lets a caller count
 * unreadable directories instead of failing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Diagnostics.CodeAnalysis;

namespace Logging
{
    /// <summary>
    /// Every member is static; nothing is kept between calls, and results live only in the lists
    /// each call creates or receives.
    /// </summary>
    public class DirectoryHelper
    {
        /// <summary>
        /// When limitEnabled is true, Step rethrows the last Win32 error; when it is false, Step
        /// only counts failed directory searches.
        /// </summary>
        public class TraversalLimit
        {
            /// <summary>
            /// Number of failed directory searches seen while limitEnabled is false; this class
            /// never resets it, so one instance accumulates over every listing it is passed to.
            /// </summary>
            public int count = 0;
            /// <summary>
            /// Called from FileFindFirst directly after a failed FindFirstFile, so the error it
            /// raises is the one from that search.
            /// </summary>
            public void Step()
            {
                if (limitEnabled)
                {
                    LongPathHelper.ThrowLastWin32Error();
                }
                else
                {
                    count++;
                }
            }

            /// <summary>
            /// Defaults to true, so a fresh TraversalLimit behaves like passing no counter at all:
            /// the first unreadable directory throws.
            /// </summary>
            public bool limitEnabled = true;
        }

        /// <summary>
        /// Short paths rely on Directory.CreateDirectory, which creates every missing level itself;
        /// long paths are built level by level with native calls.
        /// </summary>
        public static void CreateDirectoryDeep(string path)
        {
            if (path.Length < 260)
            {
                Directory.CreateDirectory(path);
                return;
            }

            // SplitLongPath expects the prefixed form, so the path is converted first; the
            // prefixes come back ordered from the shallowest level to the full path.
            var paths = SplitLongPath(LongPathHelper.ToLongPath(path));
            foreach (var pathTmp in paths)
            {
                // Each prefix of the path is created in turn, from the root down, and existing
                // levels are skipped.
                if (ExistsNative(pathTmp) == false && NativeMethods.CreateDirectory(pathTmp, IntPtr.Zero) == false)
                {
                    // The loop stops at the first level that cannot be created; levels made before
                    // it are left in place.
                    LongPathHelper.ThrowLastWin32Error();
                }
            }
        }

        /// <summary>
        /// Removes only an empty directory; a non-empty one fails through the framework or the
        /// native error, depending on length.
        /// </summary>
        public static void Delete(string path)
        {
            DeleteDirectory(path, false);
        }

        public static void DeleteDirectory(string path, bool forceOnUNC)
        {
            // forceOnUNC always takes the native route; the framework call is used only for short
            // paths, and it deletes only empty directories.
            if (path.Length < 260 && forceOnUNC == false)
            {
                // With recursive false the framework refuses a directory that still has entries.
                Directory.Delete(path, false);
                return;
            }

            if (forceOnUNC == false)
            {
                // RemoveDirectory likewise removes only an empty directory.
                if (NativeMethods.RemoveDirectory(LongPathHelper.ToLongPath(path)) == false)
                {
                    LongPathHelper.ThrowLastWin32Error();
                }
            }
            else
            {
                // The forced route deletes contents first; files that fail to delete are ignored,
                // and the directory removal then reports the error.
                DeleteRecursive(new[] { LongPathHelper.ToLongPath(path) });
            }
        }

        /// <summary>
        /// Depth first: the files of each directory are deleted, then its subdirectories are
        /// handled recursively, then the directory itself is removed, so only files that failed to
        /// delete can block the removal.
        /// </summary>
        private static void DeleteRecursive(string[] paths)
        {
            foreach (var path in paths)
            {
                // GetFiles returns paths without the long-path prefix, and that is the form passed
                // to FileHelper.Delete.
                foreach (var file in GetFiles(path, null, SearchOption.TopDirectoryOnly))
                {
                    try
                    {
                        FileHelper.Delete(file);
                    }
                    catch
                    {
                    }
                }

                // The paths parameter is reassigned here; the foreach keeps iterating over the
                // original array.
                paths = GetSubdirectories(path, null, SearchOption.TopDirectoryOnly);
                // Children are emptied and removed before the parent, since RemoveDirectory needs
                // an empty directory.
                DeleteRecursive(paths);

                // Subdirectory paths arrive without the prefix, so each is converted again before
                // the native call; a failure here stops the whole deletion.
                if (NativeMethods.RemoveDirectory(LongPathHelper.ToLongPath(path)) == false)
                {
                    LongPathHelper.ThrowLastWin32Error();
                }
            }
        }

        /// <summary>
        /// Short paths use the framework check; longer ones query attributes natively.
        /// </summary>
        public static bool Exists(string path)
        {
            if (path.Length < 260)
            {
                return Directory.Exists(path);
            }

            return ExistsNative(LongPathHelper.ToLongPath(path));
        }

        /// <summary>
        /// Returns false both for a missing path and for a path that names a file, since the
        /// directory bit must be set.
        /// </summary>
        private static bool ExistsNative(string path)
        {
            var attributes = NativeMethods.GetFileAttributes(path);
            // uint.MaxValue is the invalid-attributes result, meaning the path does not exist or
            // could not be queried.
            return attributes != uint.MaxValue && (attributes & (int)FileAttributes.Directory) == (int)FileAttributes.Directory;
        }

        public static string[] GetSubdirectories(string path)
        {
            return GetSubdirectories(path, null, SearchOption.TopDirectoryOnly);
        }

        public static string[] GetSubdirectories(string path, string searchPattern)
        {
            return GetSubdirectories(path, searchPattern, SearchOption.TopDirectoryOnly);
        }

        /// <summary>
        /// A null pattern becomes "*". With AllDirectories the pattern is applied at every level,
        /// and only directories that match it are descended into, because recursion follows the
        /// listed entries; each directory is listed before its own subdirectories.
        /// </summary>
        public static string[] GetSubdirectories(string path, string searchPattern, SearchOption searchOption)
        {
            searchPattern = searchPattern ?? "*";
            List<string> list = new List<string>();
            FileFindFirst(path, searchPattern, searchOption, ref list);
            return list.ToArray();
        }

        /// <summary>
        /// Same listing, but a TraversalLimit with limitEnabled false turns unreadable directories
        /// into a count instead of an exception.
        /// </summary>
        public static string[] GetSubdirectoriesLimited(string path, string searchPattern, SearchOption searchOption, TraversalLimit counter)
        {
            searchPattern = searchPattern ?? "*";
            List<string> list = new List<string>();
            FileFindFirst(path, searchPattern, searchOption, ref list, counter);
            return list.ToArray();
        }

        private static string GetSearchRoot(string path)
        {
            string result = LongPathHelper.ToLongPath(path);
            // A bare drive such as "C:" needs a trailing separator, or the search would match
            // against the drive's current directory.
            if (result.EndsWith(":"))
            {
                result += @"\";
            }

            return result;
        }

        /// <summary>
        /// Appends only directory entries to the shared list, which the recursive calls keep
        /// filling; the counter is passed down so every level handles failures the same way.
        /// </summary>
        private static void FileFindFirst(string path, string searchPattern, SearchOption searchOption, ref List<string> list, TraversalLimit counter = null)
        {
            IntPtr ptr;
            NativeMethods.NativeFileInfo FindFileData;

            ptr = NativeMethods.FindFirstFile(Path.Combine(GetSearchRoot(path), searchPattern), out FindFileData);

            try
            {
                // -1 is the invalid handle value FindFirstFile returns when the search cannot
                // start.
                if (ptr != new IntPtr(-1))
                {
                    do
                    {
                        if ((FindFileData.dwFileAttributes & FileAttributes.Directory) != 0)
                        {
                            // The "." and ".." entries are skipped to avoid listing the directory
                            // itself and its parent, and to avoid endless recursion.
                            if (FindFileData.cFileName != "." && FindFileData.cFileName != "..")
                            {
                                // The child path is built from the caller's path rather than the
                                // search root; the prefix is stripped only for the stored copy,
                                // and recursion uses pathTmp as built.
                                var pathTmp = Path.Combine(path, FindFileData.cFileName);
                                list.Add(LongPathHelper.FromLongPath(pathTmp));

                                if (searchOption == SearchOption.AllDirectories)
                                {
                                    FileFindFirst(pathTmp, searchPattern, searchOption, ref list, counter);
                                }
                            }
                        }
                    }
                    while (NativeMethods.FindNextFile(ptr, out FindFileData));
                    // The loop ends when FindNextFile reports no further entry, and the handle is
                    // closed on this normal path.
                    NativeMethods.FindClose(ptr);
                }
                else if (counter != null)
                {
                    // The failed directory adds nothing, and when Step does not throw, the
                    // caller's loop carries on with the remaining entries.
                    counter.Step();
                }
                else
                {
                    // Without a counter, any missing or unreadable directory aborts the whole
                    // listing.
                    LongPathHelper.ThrowLastWin32Error();
                }
            }
            catch (Exception e)
            {
                // The search handle is closed before the exception is passed on.
                NativeMethods.FindClose(ptr);
                throw e;
            }
        }

        public static string[] GetFiles(string path)
        {
            return GetFiles(path, null, SearchOption.TopDirectoryOnly);
        }

        public static string[] GetFiles(string path, string searchPattern)
        {
            return GetFiles(path, searchPattern, SearchOption.TopDirectoryOnly);
        }

        public static string[] GetFiles(string path, string searchPattern, SearchOption searchOption)
        {
            List<string> list = new List<string>();
            CollectFiles(path, searchPattern, searchOption, list);
            return list.ToArray();
        }

        /// <summary>
        /// Appends file paths to the caller's list, so repeated calls with one list accumulate
        /// results. Directories to search are gathered first, and only then are files read from
        /// each of them.
        /// </summary>
        public static void CollectFiles(string path, string searchPattern, SearchOption searchOption, List<string> list)
        {
            searchPattern = searchPattern ?? "*";

            var stack = new List<string>() { path };
            if (searchOption == SearchOption.AllDirectories)
            {
                // Subdirectories are gathered with the "*" pattern, so searchPattern filters files
                // only and never restricts which directories are visited; an unreadable
                // subdirectory makes this listing throw.
                stack.AddRange(GetSubdirectories(path, null, SearchOption.AllDirectories));
            }

            foreach (var pathxTmp in stack)
            {
                IntPtr ptr;
                NativeMethods.NativeFileInfo FindFileData;
                ptr = NativeMethods.FindFirstFile(Path.Combine(GetSearchRoot(pathxTmp), searchPattern), out FindFileData);

                // A directory that cannot be searched is skipped silently here, unlike in
                // FileFindFirst.
                try
                {
                    if (ptr != new IntPtr(-1))
                    {
                        do
                        {
                            // Only entries without the directory bit are taken, so "." and ".."
                            // never appear.
                            if ((FindFileData.dwFileAttributes & FileAttributes.Directory) == 0)
                            {
                                var pathTmp = Path.Combine(pathxTmp, FindFileData.cFileName);
                                list.Add(LongPathHelper.FromLongPath(pathTmp));
                            }
                        } while (NativeMethods.FindNextFile(ptr, out FindFileData));

                        NativeMethods.FindClose(ptr);
                    }
                }
                catch (Exception)
                {
                    NativeMethods.FindClose(ptr);
                    throw;
                }
            }
        }

        /// <summary>
        /// Like CollectFiles but with optional predicates: folderCondition chooses which
        /// subdirectories are searched, and fileCondition chooses which files are kept. The root
        /// path is always searched, whatever folderCondition says.
        /// </summary>
        public static List<string> GetFilesFiltered(string path, string searchPattern, SearchOption searchOption, Func<string, bool> folderCondition, Func<string, bool> fileCondition, TraversalLimit counter = null)
        {
            searchPattern = searchPattern ?? "*";
            List<string> list = new List<string>();
            var stack = new List<string>() { path };

            if (searchOption == SearchOption.AllDirectories)
            {
                // The counter applies only to this directory listing; the file searches below skip
                // failed directories without counting them.
                foreach (var folder in GetSubdirectoriesLimited(path, null, SearchOption.AllDirectories, counter))
                {
                    // A subdirectory rejected by folderCondition is not searched for files, but
                    // its own subdirectories were already listed and may still pass.
                    if (folderCondition == null || folderCondition(folder))
                    {
                        stack.Add(folder);
                    }
                }
            }

            foreach (var pathx in stack)
            {
                IntPtr ptr;
                NativeMethods.NativeFileInfo FindFileData;
                ptr = NativeMethods.FindFirstFile(Path.Combine(GetSearchRoot(pathx), searchPattern), out FindFileData);

                try
                {
                    if (ptr != new IntPtr(-1))
                    {
                        do
                        {
                            if ((FindFileData.dwFileAttributes & FileAttributes.Directory) == 0)
                            {
                                var pathTmp = Path.Combine(pathx, FindFileData.cFileName);

                                // fileCondition sees the path before the long-path prefix is
                                // removed.
                                if (fileCondition == null || fileCondition(pathTmp))
                                {
                                    list.Add(LongPathHelper.FromLongPath(pathTmp));
                                }
                            }
                        } while (NativeMethods.FindNextFile(ptr, out FindFileData));

                        NativeMethods.FindClose(ptr);
                    }
                }
                catch (Exception)
                {
                    NativeMethods.FindClose(ptr);
                    throw;
                }
            }

            return list;
        }

        /// <summary>
        /// Returns the directories matched by a path with wildcard segments, and sets anyWildcard
        /// to tell the caller which branch produced the list.
        /// </summary>
        public static List<string> ExpandWildcardPath(string relativePath, string searchPattern, SearchOption searchOption, out bool anyWildcard)
        {
            anyWildcard = false;
            relativePath = LongPathHelper.FromLongPath(relativePath);
            relativePath = relativePath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar).Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);

            var splits = relativePath.Split('\\');
            string wildcartPartAbs = null;
            char[] wildcards = new[] { '*', '?' };
            int i = 0;
            // i is kept after the loop; it ends as the index of the first wildcard segment, or
            // splits.Length when none is found.
            for (; i < splits.Length; i++)
            {
                if (splits[i].IndexOfAny(wildcards) != -1)
                {
                    if (i == 0)
                    {
                        // The first segment has to be a fixed root to start the search from.
                        throw new ArgumentException("Wildcard in first part of path");
                    }
                    else
                    {
                        // The root is every segment before the first wildcard; for example
                        // "C:\a\*\b" gives root "C:\a" and the search continues from segment 2.
                        wildcartPartAbs = string.Join("\\", splits, 0, i);
                        break;
                    }
                }
            }

            var result = new List<string>();

            if (wildcartPartAbs != null)
            {
                anyWildcard = true;
                // Expansion starts at segment i, the first one holding a wildcard.
                FileFindFirstWildcard(wildcartPartAbs, i, splits, result);
                return result;
            }

            // Without a wildcard, this returns the subdirectories of relativePath rather than the
            // path itself.
            FileFindFirst(relativePath, searchPattern, searchOption, ref result);
            return result;
        }

        /// <summary>
        /// Collects files from every directory a wildcard path expands to, or from the path itself
        /// when it holds no wildcard.
        /// </summary>
        public static List<string> GetFilesFromWildcard(string path, string searchPattern, SearchOption searchOption)
        {
            List<string> paths;
            bool anyWildcard;
            // The expansion here uses a fixed "*" pattern at the top level only; the caller's
            // pattern applies only to the file search.
            paths = ExpandWildcardPath(path, "*", SearchOption.TopDirectoryOnly, out anyWildcard);

            var list = new List<string>();
            if (!anyWildcard)
            {
                // Without a wildcard, the path itself is searched rather than the subdirectories
                // ExpandWildcardPath listed.
                CollectFiles(path, searchPattern, searchOption, list);
                return list;
            }

            foreach (var pathx in paths)
            {
                // Each matched directory is searched with the caller's pattern and depth, and all
                // files go into one list.
                CollectFiles(pathx, searchPattern, searchOption, list);
            }

            return list;
        }

        public static string[] GetAllEntries(string path)
        {
            return GetAllEntries(path, null, SearchOption.TopDirectoryOnly);
        }

        public static string[] GetAllEntries(string path, string searchPattern)
        {
            return GetAllEntries(path, searchPattern, SearchOption.TopDirectoryOnly);
        }

        public static string[] GetAllEntries(string path, string searchPattern, SearchOption searchOption)
        {
            List<string> list = new List<string>();
            CollectAllEntries(path, searchPattern, searchOption, list);
            return list.ToArray();
        }

        /// <summary>
        /// Appends both directories and files to the caller's list; directories keep the form
        /// GetSubdirectories gave them, and files are stripped of the long-path prefix.
        /// </summary>
        public static void CollectAllEntries(string path, string searchPattern, SearchOption searchOption, List<string> list)
        {
            searchPattern = searchPattern ?? "*";

            var stack = new List<string>() { path };
            // With TopDirectoryOnly only direct subdirectories are added, so entries are taken
            // from one level below path.
            stack.AddRange(GetSubdirectories(path, null, searchOption));

            foreach (var pathxTmp in stack)
            {
                IntPtr ptr;
                NativeMethods.NativeFileInfo FindFileData;
                ptr = NativeMethods.FindFirstFile(Path.Combine(GetSearchRoot(pathxTmp), searchPattern), out FindFileData);

                try
                {
                    if (ptr != new IntPtr(-1))
                    {
                        // Directories are listed only after a successful search of them, and the
                        // root itself is never added.
                        if (pathxTmp != stack.First())
                        {
                            list.Add(pathxTmp);
                        }

                        do
                        {
                            if ((FindFileData.dwFileAttributes & FileAttributes.Directory) == 0)
                            {
                                var pathTmp = Path.Combine(pathxTmp, FindFileData.cFileName);
                                list.Add(LongPathHelper.FromLongPath(pathTmp));
                            }
                        } while (NativeMethods.FindNextFile(ptr, out FindFileData));

                        NativeMethods.FindClose(ptr);
                    }
                }
                catch (Exception e)
                {
                    NativeMethods.FindClose(ptr);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Paths are tested separately, so the framework handles the move only when both are short.
        /// </summary>
        public static void MoveDirectory(string path, string newPath)
        {
            // The framework call is used only when both paths are short; the native move takes
            // any long one.
            if (path.Length < 260 && newPath.Length < 260)
            {
                Directory.Move(path, newPath);
                return;
            }

            // MoveFile also moves directories, which is why the native route can serve here.
            if (NativeMethods.MoveFile(LongPathHelper.ToLongPath(path), LongPathHelper.ToLongPath(newPath)) == false)
            {
                LongPathHelper.ThrowLastWin32Error();
            }
        }

        /// <summary>
        /// True when the directory has no entries other than "." and "..". On the long-path route,
        /// a search that cannot start or that throws also yields true.
        /// </summary>
        public static bool IsEmpty(string path)
        {
            if (path.Length < 260)
            {
                return !Directory.EnumerateFileSystemEntries(path).Any();
            }

            IntPtr ptr;
            NativeMethods.NativeFileInfo findFileData;
            ptr = NativeMethods.FindFirstFile(Path.Combine(GetSearchRoot(path), "*"), out findFileData);

            try
            {
                // An invalid handle skips the loop and falls through to return true.
                if (ptr != (IntPtr)(-1))
                {
                    do
                    {
                        // The continue jumps to the while condition, so the next entry is still
                        // fetched.
                        if ((findFileData.dwFileAttributes & FileAttributes.Directory) != 0 && (findFileData.cFileName == "." || findFileData.cFileName == ".."))
                        {
                            continue;
                        }

                        // The first real entry, whether file or subdirectory, settles the answer
                        // as not empty.
                        return false;
                    }
                    while (NativeMethods.FindNextFile(ptr, out findFileData));
                }
            }
            catch
            {
            }
            finally
            {
                // The finally runs on every exit, including the early return false, so the handle
                // is closed in each case.
                NativeMethods.FindClose(ptr);
            }

            return true;
        }

        /// <summary>
        /// Checks path itself, then every subdirectory at any depth, and stops at the first
        /// directory that holds a file; the full subdirectory list is built before any of them is
        /// checked.
        /// </summary>
        public static bool ContainsFile(string path)
        {
            if (HasAnyFile(path))
            {
                return true;
            }

            foreach (var folder in GetSubdirectories(path, null, SearchOption.AllDirectories))
            {
                if (HasAnyFile(folder))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Resolves one wildcard segment per call. For "C:\a\*\b?" the splits are [C:, a, *, b?];
        /// the first call searches C:\a with "*", each match such as C:\a\x is then searched with
        /// "b?", and those last matches are the results. Only directories are ever matched, because
        /// FileFindFirst lists directories only.
        /// </summary>
        private static void FileFindFirstWildcard(string path, int nextPart, string[] splits, List<string> result)
        {
            List<string> partsFound = new List<string>();

            try
            {
                // Each wildcard segment is used as the search pattern at its level; a missing or
                // unreadable level just yields no matches.
                FileFindFirst(path, splits[nextPart], SearchOption.TopDirectoryOnly, ref partsFound);
            }
            catch
            {
            }

            // No match at this level ends this branch without adding anything.
            if (partsFound.IsNullOrEmpty())
            {
                return;
            }

            // Only matches for the last segment are results; earlier matches are only used as
            // roots for the next level.
            if (nextPart == splits.Length - 1)
            {
                result.AddRange(partsFound);
                return;
            }

            // The segment index moves on once and is shared by every match at this level, since
            // all of them sit at the same depth.
            nextPart++;
            foreach (var newPath in partsFound)
            {
                FileFindFirstWildcard(newPath, nextPart, splits, result);
            }
        }

        /// <summary>
        /// Expects a path in \\?\ form; the fixed root takes the first 4 components, or 6 for
        /// \\?\UNC\, so a shorter path has too few parts for the root loop.
        /// </summary>
        internal static List<string> SplitLongPath(string fullPath)
        {
            bool isUNCLong = false;
            if (fullPath.StartsWith(@"\\?\UNC\"))
            {
                isUNCLong = true;
            }

            var pathComponents = fullPath.Split('\\');

            // The leading parts are "", "", "?" and the drive (4), or "", "", "?", "UNC", server
            // and share (6); these form the fixed root that is never created.
            var firstItemIndex = isUNCLong ? 6 : 4;

            List<string> paths = new List<string>();
            string path = "";
            // The root components are joined back with backslashes, for example "", "", "?" and
            // "C:" give \\?\C:.
            for (int j = 0; j < firstItemIndex; j++)
            {
                if (j > 0)
                {
                    path += @"\";
                }

                path += pathComponents[j];
            }

            for (; firstItemIndex < pathComponents.Length; firstItemIndex++)
            {
                // Each further component extends the previous prefix, so every entry is the one
                // before it plus one more level.
                path = LongPathHelper.CombinePaths(path, pathComponents[firstItemIndex]);
                // The list grows one level at a time, for example root\a, root\a\b.
                paths.Add(path);
            }

            return paths;
        }

        /// <summary>
        /// Looks only at the top level of path; "." and ".." carry the directory bit and are passed
        /// over. A search that cannot start, or that throws, gives false.
        /// </summary>
        internal static bool HasAnyFile(string path)
        {
            IntPtr ptr;
            NativeMethods.NativeFileInfo findFileData;
            ptr = NativeMethods.FindFirstFile(Path.Combine(GetSearchRoot(path), "*"), out findFileData);
            try
            {
                if (ptr != (IntPtr)(-1))
                {
                    do
                    {
                        if ((findFileData.dwFileAttributes & FileAttributes.Directory) == 0)
                        {
                            return true;
                        }
                    }
                    while (NativeMethods.FindNextFile(ptr, out findFileData));
                }
            }
            catch
            {
            }
            finally
            {
                NativeMethods.FindClose(ptr);
            }

            return false;
        }
    }
}
