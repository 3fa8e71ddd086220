/*
 * Yields each element whose key has not appeared before, keeping the first element per key in
 * source order. It runs lazily, so each enumeration builds a new key set.
 */
using System;
using System.Collections.Generic;

namespace Torvitro.HMS.Desktop.BookingModule.BookingList
{
    public static class EnumerableExtensions
    {

        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            var seenKeys = new HashSet<TKey>();

            foreach (TSource element in source)
            {
                if (seenKeys.Add(keySelector(element)))
                {
                    yield return element;
                }
            }
        }
    }
}
