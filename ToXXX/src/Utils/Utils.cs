/*
 * Declares the program's shared base types, each with virtual defaults that do nothing and report
 * success, so a subclass overrides only the hooks it needs. The defaults read no arguments and
 * keep no state, so no call order is needed among them. The enums declare no members, and the
 * Archive and Controls classes add nothing to their bases.
 */
using System.Collections.Generic;
using ToXXX.Strategies;

namespace Utils
{
    /// <summary>
    /// Base of the output items: a named item of one file type that fills the save settings of a
    /// conversion.
    /// </summary>
    public abstract class Scriptable
    {
        public virtual string Name { get; protected set; }

        public virtual FileType FileType { get; protected set; }

        public virtual void Init()
        {
        }

        public virtual void FillSaveSettings(AlgoEventStrategy spec)
        {
        }
    }

    /// <summary>
    /// Base of the composer steps, whose settings are saved to an ini file.
    /// </summary>
    public abstract class Map
    {
        public virtual string Name { get; protected set; }

        /// <summary>
        /// Returns Ok without writing to ini, so a step with nothing to save adds no entries.
        /// </summary>
        public virtual ErrorCode AddOperSettings(int position, IniFile ini)
        {
            return ErrorCode.Ok;
        }
    }

    /// <summary>
    /// Base of a conversion run and its callbacks.
    /// </summary>
    public abstract class Converter
    {
        /// <summary>
        /// False by default, so a run that checks this is not cancelled unless a subclass overrides
        /// it.
        /// </summary>
        protected virtual bool IsCancelling()
        {
            return false;
        }

        protected virtual void OnWaitForTL()
        {
        }

        protected virtual void OnAbnormalExit(ErrorCode code, string info)
        {
        }

        protected virtual void OnCallback(string path)
        {
        }

        /// <summary>
        /// The default hands back a new empty list, not null, with Ok, so callers can loop over
        /// files without a null check; passwords is not read.
        /// </summary>
        public virtual ErrorCode GetAttachments(string password, string bookmark, out List<Archive.Entry> files, in List<string> passwords)
        {
            files = new List<Archive.Entry>();
            return ErrorCode.Ok;
        }

        /// <summary>
        /// The default reports zero pages and Ok whatever the arguments are.
        /// </summary>
        public virtual ErrorCode GetPagesCount(string fileName, string password, out int count, bool countAll, bool isAsset, List<string> changes)
        {
            count = 0;
            return ErrorCode.Ok;
        }
    }

    public class Consumer
    {
    }

    /// <summary>
    /// Settings that load and save themselves.
    /// </summary>
    public class AppSettings
    {
        /// <summary>
        /// Both defaults return true without reading or writing anything, so callers see success.
        /// </summary>
        public virtual bool Load()
        {
            return true;
        }

        public virtual bool Save()
        {
            return true;
        }
    }

    public abstract class FieldTaskProperty
    {
        public virtual bool NewInitializer(string asset)
        {
            return true;
        }
    }

    public class InstallInfoData
    {
    }

    public abstract class InstallInfo
    {
        public virtual void OnSave_InstallInfoData(ref InstallInfoData data, IniFile ini)
        {
        }
    }

    public enum FileType
    {
    }

    public enum MultipageType
    {
    }

    public enum ProcId
    {
    }

    public enum UserResourceShareMode
    {
    }

    public enum RuleReevaluationBehavior
    {
    }

    public enum ReaderProduct
    {
    }
}

namespace Utils.Archive
{
    public class Entry
    {
    }
}

namespace Utils.Controls
{
    public class DecimalUpDown : System.Windows.Controls.Control
    {
    }

    public class MultiSelectComboBox : System.Windows.Controls.ComboBox
    {
    }

    public class PropertyGrid : System.Windows.Controls.Control
    {
    }
}
