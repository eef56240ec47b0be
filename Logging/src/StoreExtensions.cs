using System;
using System.Collections.Generic;
namespace Logging
{
    /// <summary>
    /// Provides extension functions for the IniFile class.
    /// </summary>
    public static class StoreExtensions
    {
        /// <summary>
        /// Returns whether this instance is null, or is empty.
        /// </summary>
        /// <param name="inf"></param>
        /// <returns></returns>
        public static bool IsNullOrEmpty(this IniFile inf)
        {
            return inf == null || inf.IsEmpty();
        }

        /// <summary>
        /// Returns this instance cleared; a null instance is replaced with a new IniFile object.
        /// </summary>
        /// <param name="inf"></param>
        /// <returns></returns>
        public static IniFile EnsureCleared(this IniFile inf)
        {
            // A null argument can't be replaced in the caller, so callers must use the returned
            // instance.
            if (inf == null) inf = new IniFile();
            else inf.ClearSections();
            return inf;
        }

        /// <summary>
        /// Get a <see cref="Dictionary{String, Int32}"/> instance from a section with Key,Value Inf notation.
        /// </summary>
        /// <param name="self"></param>
        /// <param name="sectionName">The specified section name</param>
        /// <param name="key">The specified key</param>
        /// <param name="collection">the collection to fill</param>
        /// <returns>Returns empty if the key does not exist.</returns>
        public static Dictionary<string, int> ReadDictionary(this IniFile self, string sectionName, string key, Dictionary<string, int> collection)
        {
            var result = collection ?? new Dictionary<string, int>();
            // A dictionary passed in is cleared first and filled again in place.
            result.Clear();
            if (self.HasValue(sectionName, key, -1))
            {
                int i = 0;
                while (true)
                {
                    var nm = self.GetRawString(sectionName, key, null, i);
                    // The values are stored as name, number pairs at positions i and i+1; a
                    // missing number reads as -1.
                    var va = self.GetInt32(sectionName, key, -1, i + 1);
                    if (nm == null)
                        break;
                    // A repeated name keeps its last number.
                    result[nm] = va;
                    i += 2;
                }
            }
            return result;
        }

        /// <summary>
        /// Set a <see cref="Dictionary{String, Int32}"/> instance into a section with Key,Value Inf notation.
        /// </summary>
        /// <param name="self"></param>
        /// <param name="sectionName">The specified section name</param>
        /// <param name="key">The specified key</param>
        /// <param name="collection">the collection to set</param>
        /// <returns></returns>
        public static void WriteDictionary(this IniFile self, string sectionName, string key, Dictionary<string, int> collection)
        {
            // An empty collection writes nothing, so old values under the key stay.
            if (!EnumerableExtensions.IsNullOrEmpty<KeyValuePair<string, int>>(collection))
            {
                int i = 0;
                foreach (var j in collection)
                {
                    self.SetString(sectionName, key, j.Key, i);
                    self.SetInt32(sectionName, key, j.Value, i + 1, null);
                    i += 2;
                }
            }
        }

        /// <summary>
        /// Get a list of name and number pairs from a section with Key,Value Inf notation.
        /// </summary>
        /// <param name="self"></param>
        /// <param name="sectionName">The specified section name</param>
        /// <param name="key">The specified key</param>
        /// <returns>Returns empty if the key does not exist.</returns>
        public static List<Tuple<string, int>> ReadTuples(this IniFile self, string sectionName, string key)
        {
            var result = new List<Tuple<string, int>>();
            if (self.HasValue(sectionName, key, -1))
            {
                int i = 0;
                while (true)
                {
                    var nm = self.GetRawString(sectionName, key, null, i);
                    var va = self.GetInt32(sectionName, key, -1, i + 1);
                    if (nm == null)
                        break;
                    // Unlike ReadDictionary, repeated names are all kept, in stored order.
                    result.Add(new Tuple<string, int>(nm, va));
                    i += 2;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns whether this instance is null, or is empty.
        /// </summary>
        /// <param name="set"></param>
        /// <returns></returns>
        public static bool IsNullOrEmptyCursor(this IniFile.IniEntry set)
        {
            return set == null || set.IsEmpty();
        }
    }
}
