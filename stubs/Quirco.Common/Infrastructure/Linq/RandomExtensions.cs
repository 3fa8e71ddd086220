// Stand-in for the Quirco common library: picking a random element.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quirco.Common.Infrastructure.Linq
{
    public static class RandomExtensions
    {
        public static T Random<T>(this IEnumerable<T> source)
        {
            var items = source as IList<T> ?? source.ToList();
            return items[System.Random.Shared.Next(items.Count)];
        }
    }
}
