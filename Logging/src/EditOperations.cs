/*
 * Finds edit operations stored as ini sections named "EditOper_<n>_<kind>", works out each one's
 * kind from the name, loads the matching settings object and passes it to a caller callback.
 * BuildOperationKey makes such names from a zero-based index, and TryParseOperation reads the kind
 * back. The two enumerators differ only in how they sort and in whether they also pass the section
 * name and list position. Sections whose kind does not parse, or parses to a kind with no loader
 * here, are skipped without error.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Logging
{
    public static class EditOperations
    {
        /// <summary>
        /// Returns false on any failure, including an exception from a null key, so callers should
        /// use kind only when the result is true.
        /// </summary>
        public static bool TryParseOperation(string key, out EditOperationKind kind)
        {
            kind = EditOperationKind.H;
            try
            {
                // Enum.TryParse here is case-sensitive, so the text must match the member name
                // exactly, and r and w are lowercase; numeric text also parses, and the switches
                // then ignore it unless it equals a handled kind.
                if (Enum.TryParse<EditOperationKind>(key.Substring(StringExtensions.IndexOfNth(key, "_", 2) + 1), out kind))
                {
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        public static string BuildOperationKey(int index, EditOperationKind kind)
        {
            // The index is zero-based and written one-based: index 0 with kind G gives
            // "EditOper_1_G".
            return string.Format("EditOper_{0}_{1}", index + 1, kind.ToString());
        }

        public static void ForEachOperation(IniFile ini, Action<EditOperationKind, SettingsSection> handler, bool sorted = false)
        {
            // A null ini is a silent no-op, and the handler is not called.
            if (ini == null)
            {
                return;
            }
            List<string> list = ini.GetSectionNames("EditOper_");
            if (list != null)
            {
                if (sorted)
                {
                    // The sort is by operation number, so "EditOper_2_..." comes before "EditOper_10_...".
                    list = list.OrderBy(name => int.TryParse(name.Split('_').ElementAtOrDefault(1), out int number) ? number : 0).ToList();
                }
                foreach (string item in list)
                {
                    EditOperationKind kind;
                    if (TryParseOperation(item, out kind))
                    {
                        // Each handled kind gets a freshly loaded object read from its section
                        // with an empty prefix; rotation uses Create where the others use Load.
                        switch (kind)
                        {
                            case EditOperationKind.G:
                                {
                                    handler(kind, ImageOverlayOptions.Load(ini, item, ""));
                                    break;
                                }
                            case EditOperationKind.Z:
                                {
                                    handler(kind, TextWatermark.Load(ini, item, ""));
                                    break;
                                }
                            case EditOperationKind.r:
                                {
                                    handler(kind, PageSettings.Load(ini, item, ""));
                                    break;
                                }
                            case EditOperationKind.w:
                                {
                                    handler(kind, RotationSettings.Create(ini, item, ""));
                                    break;
                                }
                            case EditOperationKind.L:
                                {
                                    handler(kind, BarcodeOptions.Load(ini, item, ""));
                                    break;
                                }
                        }
                    }
                }
            }
        }

        public static void ForEachOperationIndexed(IniFile ini, Action<EditOperationKind, string, int, SettingsSection> handler, bool sorted = false)
        {
            if (ini == null)
            {
                return;
            }
            List<string> list = ini.GetSectionNames("EditOper_");
            if (list != null)
            {
                if (sorted)
                {
                    // Unlike ForEachOperation, this sorts the names as strings, so "EditOper_10_G"
                    // comes before "EditOper_2_G".
                    list.Sort();
                }
                int index = 0;
                foreach (string item in list)
                {
                    EditOperationKind kind;
                    if (TryParseOperation(item, out kind))
                    {
                        switch (kind)
                        {
                            case EditOperationKind.G:
                                {
                                    handler(kind, item, index, ImageOverlayOptions.Load(ini, item, ""));
                                    break;
                                }
                            case EditOperationKind.Z:
                                {
                                    handler(kind, item, index, TextWatermark.Load(ini, item, ""));
                                    break;
                                }
                            case EditOperationKind.r:
                                {
                                    handler(kind, item, index, PageSettings.Load(ini, item, ""));
                                    break;
                                }
                            case EditOperationKind.w:
                                {
                                    handler(kind, item, index, RotationSettings.Create(ini, item, ""));
                                    break;
                                }
                            case EditOperationKind.L:
                                {
                                    handler(kind, item, index, BarcodeOptions.Load(ini, item, ""));
                                    break;
                                }
                        }
                    }
                    // The index advances for every section name, parsed or not, so it is the
                    // position in the list: if the second of three names fails to parse, the
                    // handler sees indexes 0 and 2.
                    index++;
                }
            }
        }
    }
}
