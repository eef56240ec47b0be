/*
 * Treats two dictionaries as equal when their key sets match and each value of first equals, by
 * object.Equals, the value under the same key in second.
 */
using System.Collections.Generic;
using System.Linq;

namespace Logging
{
  public static class DictionaryExtensions
  {
    public static bool DictionaryEquals<Key, Value>(this IDictionary<Key, Value> first, IDictionary<Key, Value> second)
    {
      IDictionary<Key, Value> dictionary = second;
      return EnumerableExtensions.ToHashSetOrNull(first.Keys).SetEquals(EnumerableExtensions.ToHashSetOrNull(dictionary.Keys)) && first.All(p => object.Equals(p.Value, dictionary[p.Key]));
    }
  }
}
