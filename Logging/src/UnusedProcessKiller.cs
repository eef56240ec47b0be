using System;
using System.Collections.Generic;
namespace Logging
{
    /// <summary>
    /// Terminates the running processes of the known applications.
    /// </summary>
    public class UnusedProcessKiller : AppCatalog
    {
        /// <summary>
        /// Initializes a new instance of the UnusedProcessKiller class.
        /// </summary>
        public UnusedProcessKiller()
            : base()
        {
        }

        /// <summary>
        /// Gathers the executable file names of catalog entries for each kind in ProcessKinds;
        /// kinds with no entry are skipped.
        /// </summary>
        private void CollectProcessNames()
        {
            foreach (var ki in this.ProcessKinds)
            {
                var l = base.GetEntry(ki);
                if (l != null)
                    ProcessNames.Add(System.IO.Path.GetFileName(l.ExecutablePath));
            }
        }

        public List<AppKind> ProcessKinds = new List<AppKind>()
        {
            AppKind.DLL,
            AppKind.Application,
            AppKind.Driver,
            AppKind.Mui,
            AppKind.Language,
            AppKind.Font,
            AppKind.OtherExt
        };

        public List<string> ProcessNames = new List<string>();

        public List<Tuple<string, bool, string>> KillResults = new List<Tuple<string, bool, string>>();

        public int KillUnusedProcesses()
        {
            // Names are collected only when the list is empty, so names a caller adds first
            // replace the catalog lookup.
            if (EnumerableExtensions.IsEmpty<string>(ProcessNames)) CollectProcessNames();
            return SystemHelper.TerminateProcessesByName(ProcessNames, out KillResults);
        }

        /// <summary>
        /// Attempts to terminate the processes of the known applications and logs the results.
        /// </summary>
        /// <param name="resultod">The log that receives the results.</param>
        /// <returns></returns>
        public static int RunWithLog(FileLogger resultod)
        {
            var taskclose = new UnusedProcessKiller();
            var r = taskclose.KillUnusedProcesses();
            // The log gets a block only when the count is positive; a null log skips all output.
            if (r > 0 && resultod != null)
            {
                var c = resultod.Push(resultod.CreateEntry(string.Format("Try to kill ({0}) unused process(es):", taskclose.KillResults.Count), "w"));
                foreach (var k in taskclose.KillResults)
                    resultod.Warning("\t" + k.Item1 + "\t" + (k.Item2 ? "Terminated" : "Can't terminate") + "\t" + k.Item3);
                resultod.Pop(c, null);
            }
            return r;
        }
    }
}
