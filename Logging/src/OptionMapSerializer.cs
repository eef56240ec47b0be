/*
 * Reads and writes a map from file format to a list of actions kept in one ini section. Each key
 * is the prefix plus a format name and holds several indexed values, one action name per index.
 * Reading turns each name back into a format through the detector.
 */
using System.Collections.Generic;

namespace Logging
{
    public static class OptionMapSerializer
    {
        public static bool TryReadActionMap(in IniFile ini, string section, string prefix, FormatDetector detector, out Dictionary<FileSignature, List<ActionItem>> dictionary)
        {
            dictionary = null;
            List<string> list = ini.GetKeyNames(section, prefix);
            if (list != null)
            {
                foreach (string key in list)
                {
                    // A key no longer than the prefix has no format part and is skipped.
                    if (key.Length > prefix.Length)
                    {
                        string text = key.Substring(prefix.Length);
                        FileSignature format;
                        // The suffix is treated as a file extension: with prefix "Act_" and key
                        // "Act_PDF" the detector gets "A.PDF". Only a zero result counts as
                        // recognized, and keys with any other result are ignored.
                        if (detector.DetectFormat("A." + text, out format, false) == 0u)
                        {
                            List<ActionItem> actions = new List<ActionItem>();
                            for (int i = 0; ; i++)
                            {
                                // Values are read at index 0, 1, 2 and so on until the first null
                                // or empty one, so a gap ends the list.
                                string value = ini.GetRawString(section, key, null, i);
                                if (StringExtensions.IsNullOrEmptyString(value))
                                {
                                    break;
                                }
                                // Names are matched ignoring case; unknown names become N and are
                                // dropped, and so is N itself.
                                ActionItem action = StringExtensions.ParseEnumOrDefault<ActionItem>(value, ActionItem.N, true);
                                if (action != ActionItem.N)
                                {
                                    actions.Add(action);
                                }
                            }
                            if (!EnumerableExtensions.IsEmpty<ActionItem>(actions))
                            {
                                if (dictionary == null)
                                {
                                    dictionary = new Dictionary<FileSignature, List<ActionItem>>();
                                }
                                // When two keys resolve to the same format, their actions are
                                // joined in the order GetKeyNames returned the keys.
                                if (dictionary.ContainsKey(format))
                                {
                                    dictionary[format].AddRange(actions);
                                }
                                else
                                {
                                    dictionary[format] = actions;
                                }
                            }
                        }
                    }
                }
            }
            // The map stays null when nothing was found, and the result is true only if at least
            // one format had an action.
            return !EnumerableExtensions.IsNullOrEmpty<KeyValuePair<FileSignature, List<ActionItem>>>(dictionary);
        }
        public static void WriteActionMap(IniFile ini, string section, string prefix, Dictionary<FileSignature, List<ActionItem>> map)
        {
            if (EnumerableExtensions.IsNullOrEmpty<KeyValuePair<FileSignature, List<ActionItem>>>(map))
            {
                return;
            }
            foreach (KeyValuePair<FileSignature, List<ActionItem>> keyValuePair in map)
            {
                for (int i = 0; i < keyValuePair.Value.Count; i++)
                {
                    // The key suffix is the format's ToString text, so TryReadActionMap reloads
                    // the entry only if the detector accepts that text as an extension.
                    ini.SetString(section, prefix + keyValuePair.Key.ToString(), keyValuePair.Value[i].ToString(), i);
                }
            }
        }
    }
}
