/*
 * Joins two arrays into a new array; when either side is null, the other array is returned as is,
 * without copying.
 */
using System.Collections.Generic;

namespace Logging
{
  public static class ArrayExtensions
  {
    public static T[] Concat<T>(this T[] first, params T[] second)
    {
      if (first == null)
        return second;
      if (second == null)
        return first;
      T[] objArray = new T[first.Length + second.Length];
      first.CopyTo(objArray, 0);
      second.CopyTo(objArray, first.Length);
      return objArray;
    }
  }
}
