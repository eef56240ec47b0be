/*
 * Collection, list and enum helpers. IsNullOrEmpty treats null as empty, and AddAllChecked builds
 * on it. DistinctBy checks its arguments at once and hands off to a lazy iterator that keeps a set
 * of keys already seen. The two list comparers walk both lists index by index. GetDescription
 * reads an enum member's DescriptionAttribute through reflection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Reflection;

namespace Logging
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// A null collection counts as empty; otherwise Any() reads at most one element, so a lazy
        /// sequence is started but not walked to the end.
        /// </summary>
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> coll)
        {
            if (coll == null)
            {
                return true;
            }
            else
            {
                return coll.Any() == false;
            }
        }

        /// <summary>
        /// There is no null check here, so a null collection makes Any throw ArgumentNullException.
        /// </summary>
        public static bool IsEmpty<T>(this IEnumerable<T> coll)
        {
            return coll.Any() == false;
        }

        /// <summary>
        /// A null input returns null, not an empty set, so callers can tell missing input from
        /// empty input.
        /// </summary>
        public static HashSet<T> ToHashSetOrNull<T>(this IEnumerable<T> coll)
        {
            if (coll != null)
            {
                return new HashSet<T>(coll);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns false for null or empty input; otherwise true only if every item was new.
        /// Example: set {1} and items [1, 2] give Add(1) false and Add(2) true, so the result is
        /// false, yet 2 is still added.
        /// </summary>
        public static bool AddAllChecked<T>(this HashSet<T> set, IEnumerable<T> coll)
        {
            if (coll.IsNullOrEmpty())
            {
                return false;
            }

            bool result = true;
            foreach (var item in coll)
            {
                // The non-short-circuit &= keeps adding items after a duplicate has turned the
                // result false.
                result &= set.Add(item);
            }

            return result;
        }

        /// <summary>
        /// Each Clone result is cast back to T, so a Clone returning another type throws
        /// InvalidCastException.
        /// </summary>
        public static List<T> CloneAll<T>(this IList<T> original) where T : ICloneable
        {
            List<T> result = original.Select(item => (T)item.Clone()).ToList();
            return result;
        }

        /// <summary>
        /// Argument checks sit outside the iterator because an iterator body runs only when
        /// enumerated; inside it, these exceptions would be delayed until the first MoveNext.
        /// </summary>
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, IEqualityComparer<TKey> comparer = null)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }
            if (keySelector == null)
            {
                throw new ArgumentNullException("keySelector");
            }

            return DistinctByIterator<TSource, TKey>(source, keySelector, comparer);
        }

        private static IEnumerable<TSource> DistinctByIterator<TSource, TKey>(IEnumerable<TSource> source, Func<TSource, TKey> keySelector, IEqualityComparer<TKey> comparer)
        {
            // A null comparer means the default comparer for TKey. Items whose keys are a, b, a
            // yield only the first two, in source order.
            HashSet<TKey> set = new HashSet<TKey>(comparer);
            foreach (TSource item in source)
            {
                if (set.Add(keySelector(item)))
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Both lists being the same reference, or both null, gives true. One null or a count
        /// mismatch gives false. Otherwise elements are compared pairwise in order.
        /// </summary>
        public static bool ListEquals<T>(List<T> a, List<T> b) where T : IEquatable<T>
        {
            if (a == b)
            {
                return true;
            }
            else if (a == null || b == null || a.Count != b.Count)
            {
                return false;
            }
            else
            {
                for (int i = 0; i < a.Count; i++)
                {
                    if (a[i].Equals(b[i]) == false)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public static bool ListStructuralEquals<T>(List<T> a, List<T> b) where T : IStructuralEquatable
        {
            if (a == b)
            {
                return true;
            }
            else if (a == null || b == null || a.Count != b.Count)
            {
                return false;
            }
            else
            {
                for (int i = 0; i < a.Count; i++)
                {
                    // The structural comparer compares contents, so two distinct arrays holding
                    // equal elements count as equal.
                    if (a[i].Equals(b[i], StructuralComparisons.StructuralEqualityComparer) == false)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns null when the value has no single named member, the member has no
        /// DescriptionAttribute, or reflection throws, because the catch swallows every exception.
        /// </summary>
        public static string GetDescription(this Enum @enum)
        {
            try
            {
                var type = @enum.GetType();
                // GetName returns null for values that match no member, such as an undefined
                // number or a combination of flags.
                var name = Enum.GetName(type, @enum);
                if (name != null)
                {
                    var field = type.GetField(name);
                    if (field != null)
                    {
                        if (Attribute.GetCustomAttribute(field, typeof(System.ComponentModel.DescriptionAttribute)) is DescriptionAttribute attr)
                        {
                            return attr.Description;
                        }
                    }
                }
            }
            catch
            {
            }

            return null;
        }
    }
}
