// Stand-in for the Quirco common library: makes a collection match a source collection.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quirco.Common.Infrastructure.Linq
{
    public static class AddOrUpdateOrDeleteExtensions
    {
        /// <summary>
        /// Items of the target matched by a source item are updated from it, source items without a
        /// match are added, and target items matching no source item are passed to delete.
        /// </summary>
        public static void AddOrUpdateOrDelete<T>(this ICollection<T> target, IEnumerable<T> source, Func<T, T, bool> match, Action<T, T> update, Action<T> delete)
        {
            var sourceItems = source.ToList();
            foreach (var item in target.ToList())
            {
                var sourceItem = sourceItems.FirstOrDefault(s => match(item, s));
                if (sourceItem == null)
                {
                    delete(item);
                    continue;
                }
                update(item, sourceItem);
                sourceItems.Remove(sourceItem);
            }
            foreach (var sourceItem in sourceItems)
                target.Add(sourceItem);
        }
    }
}
