using System;
using System.Collections.Generic;
namespace Logging
{
    /// <summary>
    /// Provides functions for generic type.
    /// </summary>
    public static class RandomIds
    {
        /// <summary>
        /// Shared by all threads and updated atomically, so no two calls get the same value.
        /// </summary>
        private static int counter = 0;

        /// <summary>
        /// Swaps the value of the specified elements.
        /// </summary>
        /// <typeparam name="T">The specified type.</typeparam>
        /// <param name="a">The first element to swap.</param>
        /// <param name="b">The second element to swap.</param>
        public static void Swap<T>(ref T a, ref T b)
        {
            T temp = a;
            a = b;
            b = temp;
        }

        /// <summary>
        /// Swaps the value of the specified elements.
        /// </summary>
        /// <typeparam name="T">The specified type.</typeparam>
        /// <param name="list">The specified list to modify.</param>
        /// <param name="index1">The index of the first element to swap.</param>
        /// <param name="index2">The index of the second element to swap.</param>
        /// <returns></returns>
        public static IList<T> SwapAt<T>(this IList<T> list, int index1, int index2)
        {
            T temp = list[index1];
            list[index1] = list[index2];
            list[index2] = temp;
            return list;
        }

        private static int NextCounter => System.Threading.Interlocked.Increment(ref counter);

        /// <summary>
        /// Generates a random 64-bit integer.
        /// </summary>
        /// <returns>Returns a random 64-bit integer. Never returns 0.</returns>
        public static ulong NewRandomId64()
        {
            // The seed is 32 random bits from a new Guid, mixed with a counter.
            var r = new Random(Guid.NewGuid().GetHashCode() ^ RandomIds.NextCounter);
            ulong v;
            do
            {
                // Next never returns int.MaxValue, so each 32-bit half can't take the value
                // 0x7FFFFFFF.
                v = (uint)r.Next(int.MinValue, int.MaxValue) | ((ulong)r.Next(int.MinValue, int.MaxValue) << 32);
            }
            while (v == 0);
            return v;
        }

        /// <summary>
        /// Generates a random 32-bit integer.
        /// </summary>
        /// <returns>Returns a random 32-bit integer. Never returns 0.</returns>
        public static uint NewRandomId32()
        {
            var r = new Random(Guid.NewGuid().GetHashCode() ^ RandomIds.NextCounter);
            uint v;
            do
            {
                v = (uint)r.Next(int.MinValue, int.MaxValue);
            }
            while (v == 0);
            return v;
        }
    }
}
