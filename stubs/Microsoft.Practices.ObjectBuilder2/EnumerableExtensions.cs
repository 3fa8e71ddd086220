// Stand-in for the old Unity container's Microsoft.Practices.ObjectBuilder2 helpers (gone from
// Unity 5): runs an action on each item of a sequence.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.ObjectBuilder2
{
    public static class EnumerableExtensions
    {
        public static void ForEach<TItem>(this IEnumerable<TItem> sequence, Action<TItem> action)
        {
            foreach (var item in sequence)
                action(item);
        }
    }
}
